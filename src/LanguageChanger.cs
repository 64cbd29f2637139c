/*
 * Switches I18n first, so the level picker's refresh reads the new strings and font, then passes
 * the language on to SnakeConstants.
 */
using UnityEngine;

public class LanguageChanger : MonoBehaviour {

	public LevelChanger levelManager;

	public void changeLanguage(string anotherLang) {
		I18n.changeLanguage(anotherLang);
		levelManager.update();
		SnakeConstants.setLanguage(anotherLang);
	}
}
