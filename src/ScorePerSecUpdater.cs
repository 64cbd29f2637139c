/*
 * Every 0.2 s sums the score of every element except the head and shows a fifth of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePerSecUpdater : MonoBehaviour {

	private State snakeState;
	private Text textField;

	private float time;
	private float updatePeriod = 0.2f;

	void Start () {
		snakeState = GameObject.Find("Snake").GetComponent<State>();
		textField = GetComponent<Text>();
	}
	
	void Update () {
		time += Time.deltaTime;
		if(time >= updatePeriod) {
			time = 0;
			int sum = 0;
			// Starting at 1 skips the head; integer division turns a sum of 23 into 4.
			for(int i = 1; i < snakeState.elements.Count; ++i) {
				GameObject iter = snakeState.elements[i];
				sum += iter.GetComponent<SnakeElement>().score;
			}
			textField.text = (sum/5).ToString();
		}

	}
}
