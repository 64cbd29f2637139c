/*
 * Sells one helper for 999 points; below that nothing happens. Otherwise the points are taken,
 * girlId 1, 2 or 3 adds a magnet, summoner or caller, and the popup shows that helper's localized
 * name, colour and picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyMachine : MonoBehaviour {

	public Sprite Mava;
	public Sprite Sava;
	public Sprite Cava;

	public Color Mcolor;
	public Color Scolor;
	public Color Ccolor;

	public Image ava;
	public GameObject popup;
	public Text name;

	System.Random random = new System.Random();


	public void rollAndCheckPrice(int girlId) {
		if(SnakeConstants.getFunPoints() < 999) {
			return;
		}
		SnakeConstants.addFunPoints(-999);
		switch(girlId) {
			case 1:
			SnakeConstants.addMagnetCount();
			name.text = I18n.Fields["magnet"];
			name.font = I18n.font;
			// Copies only RGB, so alpha becomes 1 whatever the inspector colour holds.
			name.color = new Color(Mcolor.r, Mcolor.g, Mcolor.b);
			ava.sprite = Mava;
			break;
			case 2:
			SnakeConstants.addSummonerCount();
			name.text = I18n.Fields["summoner"];
			name.font = I18n.font;
			name.color = new Color(Scolor.r, Scolor.g, Scolor.b);
			ava.sprite = Sava;
			break;
			case 3:
			SnakeConstants.addCallerCount();
			name.text = I18n.Fields["caller"];
			name.font = I18n.font;
			name.color = new Color(Ccolor.r, Ccolor.g, Ccolor.b);
			ava.sprite = Cava;
			break;
		}
		popup.SetActive(true);
	}
}
