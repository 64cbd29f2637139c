/*
 * Each frame writes the score from the Snake object's State into this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreLableUpdate : MonoBehaviour {

	private State snakeState;
	private Text textField;

	void Start () {
		snakeState = GameObject.Find("Snake").GetComponent<State>();
		textField = GetComponent<Text>();
	}
	
	void Update () {
		textField.text = snakeState.score.ToString();
	}
}
