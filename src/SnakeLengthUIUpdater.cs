using UnityEngine;
using UnityEngine.UI;

public class SnakeLengthUIUpdater : MonoBehaviour {

	private State snakeState;
	private Text textField;
	/// <summary>
	/// The label refreshes every 0.2 s instead of every frame. The count includes the head and the
	/// tail.
	/// </summary>
	private float time, updatePeriod = 0.2f;

	// Use this for initialization
	void Start () {
		snakeState = GameObject.Find ("Snake").GetComponent<State> ();
		textField = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time >= updatePeriod) {
			time = 0f;
			textField.text = snakeState.elements.Count.ToString ();
		}
	}
}
