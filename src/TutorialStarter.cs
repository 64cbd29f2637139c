/*
 * Shows the tutorial and pauses the snake only on the first-ever launch.
 */
using UnityEngine;

public class TutorialStarter : MonoBehaviour {
	public State snakeState;
	public GameObject tutorialObject;
	
	void Start () {
		if (SnakeConstants.isFirstTime()) {
			tutorialObject.SetActive (true);
			snakeState.stoped = true;
		}
	}
}
