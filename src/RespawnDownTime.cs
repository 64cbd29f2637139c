/*
 * Countdown for the respawn choice: start() runs it for 2.8 s while filling progressBar. When time
 * is up it invokes cancelButton's click, and stop() halts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RespawnDownTime : MonoBehaviour {

	[SerializeField] public Image progressBar;
	[SerializeField] public Button cancelButton;

	float startX;
	[SerializeField] private float maxTime;
	[SerializeField] private float curTime;

	private float CHOISE_TIME = 2.8f;

	private bool active;

	void Update() {
		if(!active) {
			return;
		}
		if(curTime >= maxTime) {
			cancelButton.onClick.Invoke();
		}
		curTime += Time.deltaTime;

		// For example, 1.4 s into 2.8 s gives a fill of 0.5.
		progressBar.fillAmount = curTime/maxTime;
	}

	public void start() {
		reset();
		maxTime = CHOISE_TIME;
		curTime = 0;
		active = true;
	}

	public void stop() {
		curTime = 0;
		active = false;
	}

	public void reset() {
	}
}
