/*
 * On Start, hooks the Button on this object so each click plays its AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySoundOnClick : MonoBehaviour {

	void Start() {
		Button b = GetComponent<Button>();
		AudioSource audio = GetComponent<AudioSource>();
		b.onClick.AddListener(() => {
			audio.Play();
			});
	}
}
