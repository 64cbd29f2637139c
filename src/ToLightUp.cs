/*
 * Fades a renderer's colour back toward colorA after a light-up and, in blink mode, pulses between
 * colorA and colorB instead; Update drives the fade and FixedUpdate the blink.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToLightUp : MonoBehaviour {
	[SerializeField] public Color colorA;
	[SerializeField] private float lightDownTime = 1f;
	[SerializeField] private float blinkTime = 0.3f;
	[SerializeField] private Color colorB;
	[SerializeField] private bool blinking;
	private float currentTime;
	private Color currentBaseColor;
	
	void Start () {
		colorB = Random.ColorHSV (0.0f, 0.45f, 0.6f, 0.9f, 0.45f, 0.65f);
		currentBaseColor = colorA;
	}
	
	void Update () {
		if (!blinking) {
			updateLightDown();
		}
		currentTime += Time.deltaTime;
	}

	void FixedUpdate () {
		if (blinking) {
			updateBlinking();
		}
	}

	public void lightUp (Color c) {
		currentBaseColor = c;
		blinking = false;
		currentTime = 0f;
	}

	/// <summary>
	/// Restarts the fade but keeps the current base colour, unlike the overload that also replaces
	/// it and stops blinking.
	/// </summary>
	public void lightUp (){
		currentTime = 0f;
	}

	public void blink (Color blinkColor) {
		blinking = true;
		colorB = blinkColor;
	}

	public void reset() {
		currentTime=0f;
		blinking = false;
		currentBaseColor = colorA;
	}

	// appearing
	private void updateLightDown() {
		if (currentTime >= lightDownTime / 2.0) {
			currentBaseColor = colorA;
		}
		if (currentTime >= lightDownTime) {
			return;
		}
		// "/ lightDownTime * lightDownTime" is evaluated left to right and cancels out, so
		// intensity is (L − t)² + 0.6: 1.6 at t = 0 and 0.85 at t = 0.5 with L = 1.
		float intensity = (lightDownTime - currentTime) * (lightDownTime - currentTime) / lightDownTime * lightDownTime + 0.6f;
		Color newColor = new Color (currentBaseColor.r * intensity, currentBaseColor.g * intensity, currentBaseColor.b * intensity);
		GetComponent<Renderer> ().material.color = newColor;
	}

	private void updateBlinking() {
		GetComponent<Renderer> ().material.color = Color.Lerp (colorA * 1.6f, colorB * 1.6f, Mathf.PingPong (Time.time * 3, 1));
	}
}
