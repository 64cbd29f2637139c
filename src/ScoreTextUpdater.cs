/*
 * Shows the stored fun points in this Text at Start and then every 0.7 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTextUpdater : MonoBehaviour {

	float timePassingBy;

	void Start () {
		updateScore();
	}
	
	void Update () {
		timePassingBy += Time.deltaTime;
		if(timePassingBy >= 0.7) {
			timePassingBy = 0;
			updateScore();
		}
	}

	public void updateScore() {
		this.GetComponent<Text>().text = SnakeConstants.getFunPoints().ToString();
	}
}
