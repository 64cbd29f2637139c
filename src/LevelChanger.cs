/*
 * Drives the level-select menu. A static index cur picks the shown level, and next and prev wrap
 * it around the ends. update() copies that level's name, lock state and price into the UI and
 * swaps which preview object is current. Update() then slides the current preview toward here and
 * the previous one toward there. Unlocking spends points through SnakeConstants, records the
 * level, rebuilds unlockedIds and redraws. levelNames, levelIds, selectObjects and unlockedIds are
 * indexed in parallel by cur.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelChanger : MonoBehaviour {

	/// <summary>
	/// Static, so the index outlives this component and is kept when the menu scene loads again.
	/// </summary>
	static int cur = 0;
	public GameObject nameLabel;
	public GameObject levelPreviewImage;
	public GameObject unlockButton;
	public Button startButton;
	public Text levelPrice;
	public GameObject popup_UnlockError;

	/// <summary>
	/// Indexed by how many levels are already available, not by cur: with two levels available, the
	/// next unlock costs levelPrices[2] = 2000.
	/// </summary>
	private int[] levelPrices = {1500, 1500, 2000, 
		2500, 
		3000, 5000, 10000, 15000, 15000, 15000, 15000
	};

	public String[] levelNames;
	public string[] levelIds;
	public Sprite[] levelPreviews;
	public GameObject[] selectObjects;
	public bool[] unlockedIds;

	private GameObject prevSelectedObject;
	private GameObject curSelectObject;

	public Transform here;
	public Transform there;
	public Transform effectPlace;
	public ButtonsManager buttonsManager;
	public GameObject effectPrefab;

	private float SPEED = 40;

	void Start() {
		curSelectObject = selectObjects[cur];
		updateLevelAvailability();
		update();
	}

	void Update() {
		if(prevSelectedObject != null) {
			prevSelectedObject.transform.position = Vector3.MoveTowards(prevSelectedObject.transform.position,
				there.position, SPEED*Time.deltaTime);
		}
		curSelectObject.transform.position = Vector3.MoveTowards(curSelectObject.transform.position,
			here.position, SPEED*Time.deltaTime);
	}

	public void next() {
		cur++;
		// Stepping past the last name wraps to 0; prev wraps -1 to the last index the same way.
		if(levelNames.Length == cur) {
			cur = 0;
		}
		update();
	}

	public void prev() {
		cur--;
		if(cur == -1) {
			cur = levelNames.Length - 1;
		}
		update();
	}

	public void setLevel(int id) {
		cur = id;
		update();
	}

	public void update() {
		nameLabel.GetComponent<Text>().text = I18n.Fields[levelIds[cur]];
		nameLabel.GetComponent<Text>().font = I18n.font;
		unlockButton.SetActive(!unlockedIds[cur]);
		startButton.interactable = unlockedIds[cur];
		// The old selection becomes previous, so Update slides it out toward there while the new
		// one slides toward here.
		prevSelectedObject = curSelectObject;
		curSelectObject = selectObjects[cur];
		levelPrice.text = curLevelPrice().ToString();
	}

    //  DB STUFF:

	public void pickLevel() {
		Application.LoadLevel(levelIds[cur]);
	}

	public  int curLevelPrice() {
		return levelPrices[SnakeConstants.levelsAvailable().Count];
	}


	public void unlockCurrentLevel() {
		// Too few points only shows the error popup; nothing is spent.
		if(SnakeConstants.getFunPoints() < curLevelPrice()) {
			popup_UnlockError.SetActive(true);
		} else {
			// The price is read before addAvailableLevel, because adding a level raises the count
			// that curLevelPrice indexes by.
			SnakeConstants.addFunPoints(-1*curLevelPrice());
			SnakeConstants.addAvailableLevel(levelIds[cur]);
			updateLevelAvailability();
			buttonsManager.reset();
			Instantiate(effectPrefab, effectPlace.position, Quaternion.identity);
			update();
		}
	}

	private void updateLevelAvailability() {
		var availableLevels = SnakeConstants.levelsAvailable();
		// When no level is available, SnakeConstants.resetLevels() is called before the flags are
		// rebuilt.
		if(availableLevels.Count == 0) {
			SnakeConstants.resetLevels();
		}
		for(int i = 0; i < levelIds.Length; i++) {
			unlockedIds[i] = availableLevels.Contains(levelIds[i]);
		}
	}

	public void resetProgress() {
		SnakeConstants.reset();
		updateLevelAvailability();
		buttonsManager.reset();
		update();
	}

	public void cheat() {
		SnakeConstants.addFunPoints(500);
	}

}
