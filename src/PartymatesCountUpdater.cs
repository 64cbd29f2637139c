/*
 * Copies the magnet, summoner and caller counts from SnakeConstants into three labels when
 * update() is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartymatesCountUpdater : MonoBehaviour {

	public Text magnetsText;
	public Text summonerText;
	public Text callerText;

	public void update() {
		magnetsText.text = SnakeConstants.magnetCount().ToString();
		summonerText.text = SnakeConstants.summonerCount().ToString();
		callerText.text = SnakeConstants.callerCount().ToString();
	}
}
