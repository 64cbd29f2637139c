/*
 * Runs a grid snake. Each frame Update checks whether the head has reached its target cell; if so,
 * move() applies queued input, pulls in called loot, advances each element one cell and grows by
 * eaten loot. It then tests for death. Floor cells carry the shared state: turnSign marks where
 * the head turned so following elements turn there too, and lastElementWasThere marks occupied
 * cells for collisions. Loot called from a distance runs via RunningElement, waits in arriving,
 * then sits in toGrowQueue to be eaten one per step. Dying either offers a single respawn or ends
 * the run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveSnake : MonoBehaviour {

	[SerializeField] private GameObject respawnPanel;
	public GameObject noAdsrespawnPanel; 
	[SerializeField] private GameObject loosePanel;
	[SerializeField] private GameObject eatEffectPrefab;

	public Spawner spawner;

	private HeadLight headLight;

	const float DELAY = 2f;

	/// <summary>
	/// Called loot still running toward the head; calledArrive always takes the oldest entry,
	/// whichever timer fired.
	/// </summary>
	Queue<GameObject> arriving = new Queue<GameObject>();
	Queue<GameObject> toGrowQueue = new Queue<GameObject>();
	PartyFloor partyFloor;

	State snakeState;
	InputStacking inputStacking;

	/// <summary>
	/// Called loot in flight; each new call waits 1/speed longer per pending one, so with speed 2
	/// and two pending, goTime = 1.5 + 0.5*2 = 2.5 s.
	/// </summary>
	int toGrpowPendingCount = 0;

	/// <summary>
	/// Allows one respawn per run; cleared again in finalDie.
	/// </summary>
	bool wasRespawned;

	public Color snakeColor;

	void Start () {
		partyFloor = GameObject.Find("PartyFloor").GetComponent<PartyFloor>();
		snakeState = GameObject.Find("Snake").GetComponent<State>();
		inputStacking = GameObject.Find("InputStack").GetComponent<InputStacking>();
		headLight = GameObject.Find("HeadLight").GetComponent<HeadLight>();
	}

	void FixedUpdate () {
	}

	/// <summary>
	/// Loot taken at the end of one move() and consumed at the start of the next, so growth comes
	/// one step after the head reaches the loot.
	/// </summary>
	GameObject eatenLoot;


	// Update is called once per frame
	void Update () {
		if(snakeState.stoped) {
			return;
		}
		SnakeElement snakeHead = snakeState.head.GetComponent<SnakeElement>();
		float currX = snakeState.head.transform.position.x;
		float currY = snakeState.head.transform.position.y;
		float targetX = snakeHead.targetX;
		float targetY = snakeHead.targetY;
		// Within 0.05 on both axes the head counts as arrived and a new step begins; within 0.5
		// the cells are also relit every frame.
		if (Mathf.Abs(targetX - currX) < 0.05 && Mathf.Abs(targetY - currY) < 0.05) {
			snakeState.growing = false;
			move();
		}
		if (Mathf.Abs(targetX - currX) < 0.5 && Mathf.Abs(targetY - currY) < 0.5) {
			halfStep();
		}
	}

	void move() {
		checkInputStack();

		checkGrowFromCalled();
		checkMagnet();

		// While growing, the body stays put and only the head advances; the new segment inserted
		// behind the head fills the cell it leaves.
		snakeState.growing = eatenLoot != null;

		if(!snakeState.growing) {
			moveElementsExceptHead();
		}

		if(eatenLoot != null) {
			Instantiate(eatEffectPrefab, new Vector3(eatenLoot.transform.position.x,
				eatenLoot.transform.position.y, 0),
				Quaternion.identity);
			checkEffectOfEaten();
			grow();
			eatenLoot = null;
		}

		checkFloorSignAndUpdateTargetPos(snakeState.elements[0]);
		if(checkDeath()) {
			die();
			// A respawn is offered only to snakes longer than seven elements and only once per
			// run; otherwise the run ends.
			if(snakeState.elements.Count > 7 && !wasRespawned) {
				wasRespawned = true;

				if(SnakeConstants.isNoAdsUnlocked()){
					noAdsrespawnPanel.SetActive(true);
					noAdsrespawnPanel.GetComponentInChildren<RespawnDownTime>().start();
				} else {
					respawnPanel.SetActive(true);
					respawnPanel.GetComponentInChildren<RespawnDownTime>().start();
				}

				Debug.LogError("Res.");
			} else {
				Debug.LogError("Fin die.");
				finalDie();
			}
			GetComponent<AudioSource>().Play();
			spawner.GetComponent<AudioSource>().Stop();

			return;
		}

		// Loot on the head's new cell is lifted off the floor now but eaten on the next move(),
		// after that step's death check.
		SnakeElement snakeHead = snakeState.head.GetComponent<SnakeElement>();
		FloorCell fl = getFloorFor(snakeHead);
		eatenLoot = fl.loot;
		if(eatenLoot != null) {
			fl.loot = null;
			fl.GetComponent<ToLightUp>().reset();
			partyFloor.removeLoot(eatenLoot);
		}
	}

	public void finalDie() {
		loosePanel.SetActive(true);
		wasRespawned = false;
		addPoints();
	}

	private void addPoints() {
		// pointsWereAdded keeps the score from being paid out twice.
		if(!snakeState.pointsWereAdded) {
			SnakeConstants.addFunPoints(snakeState.score);
			snakeState.pointsWereAdded = true;
		}
	}

	/// <summary>
	/// Respawn path: drops all called loot, then removes up to shorterLength elements from the head
	/// end. It clears their floor marks, relights the body on a timer and restarts movement after 4
	/// s. Example: 10 elements with shorterLength 3 leave 7, and the old fourth element becomes the
	/// head.
	/// </summary>
	public void beShorter(int shorterLength) {
		foreach(GameObject arrivingElem in arriving) {
			Destroy(arrivingElem);
		}
		arriving.Clear();
		CancelInvoke("calledArrive");

		foreach(GameObject q in toGrowQueue) {
			Destroy(q);
		}
		toGrowQueue.Clear();
		toGrpowPendingCount = 0;
		
		// The Count > 2 test ends the loop early, so at least two elements remain however large
		// shorterLength is.
		for(int i = 0; i < shorterLength && snakeState.elements.Count > 2; ++i) {
			GameObject curr = snakeState.elements[0];
			SnakeElement elem = curr.GetComponent<SnakeElement>();
			// The dead head's target may lie off the grid or on a cell another element still
			// marks; for i == 0 such a cell is left alone so that mark survives.
			if(elem.targetX < partyFloor.getWidth() && elem.targetX >= 0 &&
				elem.targetY < partyFloor.height && elem.targetY >= 0 &&
				(i > 0 || getFloorFor(elem).lastElementWasThere == null)) {
				FloorCell f = getFloorFor(elem);
				f.lastElementWasThere = null;
				f.turnSign = InputStacking.Direction.NONE;
				partyFloor.lightCell(elem.targetX, elem.targetY);
			}

			inputStacking.inputStack.Clear();
			Destroy(curr);
			snakeState.elements.RemoveAt(0);
		}
		snakeState.head = snakeState.elements[0];
		float wait = 4f;
		// Six timed halfStep calls keep the body lit while stopped; afterRespawn at 4 s lifts the
		// stop.
		Invoke("halfStep", 0.7f);
		Invoke("halfStep", 1.4f);
		Invoke("halfStep", 2.1f);
		Invoke("halfStep", 2.7f);
		Invoke("halfStep", 3.3f);
		Invoke("halfStep", 3.9f);
		Invoke("afterRespawn", wait);
	}

	void afterRespawn() {
		snakeState.stoped = false;
		// The new head's target cell still holds the mark and turn sign left by the removed
		// element ahead of it. Clearing them keeps checkDeath from firing on it and the cell from
		// turning it.
		FloorCell f = getFloorFor(snakeState.elements[0].GetComponent<SnakeElement>());
		f.lastElementWasThere = null;
		f.turnSign = InputStacking.Direction.NONE;
	}

	void checkMagnet() {
		// Each step with magnet time left calls one loot from within 3 units of the head.
		if(snakeState.magnetRemaining > 0) {
			snakeState.magnetRemaining--;
			callEffectInRange(1, 3);
		}
	}

	void moveElementsExceptHead() {
		for(int i = 1; i < snakeState.elements.Count; ++i) {
			var curr = snakeState.elements[i];
			checkFloorSignAndUpdateTargetPos(curr);
		}
	}

	void checkEffectOfEaten() {
		var eEl = eatenLoot.GetComponent<SnakeElement>();
		// callRate loot are called from range 100, magnetTime adds steps and pulls once right
		// away, and summonCount spawns that many new loot.
		if(eEl.callRate > 0) {
			callEffectInRange(eEl.callRate, 100);
		}
		if(eEl.magnetTime > 0) {
			snakeState.magnetRemaining += eEl.magnetTime;
			checkMagnet();
		}

		if(eEl.summonCount > 0) {
			for(int i = 0; i < eEl.summonCount; ++i) {
				spawner.spawnRandomLoot();
			}
		}
	}


	void checkGrowFromCalled() {
		// At most one called loot is eaten per step, and only when nothing was taken from the
		// floor. It is placed on the head's cell and its RunningElement disabled, so grow() treats
		// it like loot eaten in place.
		if(eatenLoot == null && toGrowQueue.Count != 0) {
			Debug.Log("dequeue");
			eatenLoot = toGrowQueue.Dequeue();
			SnakeElement sEl = snakeState.head.GetComponent<SnakeElement>();
			SnakeElement eat = eatenLoot.GetComponent<SnakeElement>();
			eat.transform.position = sEl.transform.position;
			eat.targetX = sEl.targetX;
			eat.targetY = sEl.targetY;
			eatenLoot.GetComponent<RunningElement>().enabled = false;
		}
	}

	void callUnit(GameObject calledUnit) {
		float goTime = 1.5f + (1f / snakeState.speed) * toGrpowPendingCount;

		Instantiate(eatEffectPrefab, new Vector3(calledUnit.transform.position.x,
			calledUnit.transform.position.y, 0),
			Quaternion.identity);
		RunningElement runElem = calledUnit.AddComponent<RunningElement>();
		runElem.runTo(snakeState.head, goTime);
		partyFloor.removeLoot(calledUnit);
		toGrpowPendingCount++;
		arriving.Enqueue(calledUnit);
		// The timer carries no element; calledArrive pops the oldest entry of arriving.
		Invoke("calledArrive", goTime);
	}

	void calledArrive() {
		Debug.Log("Arrived");
		toGrowQueue.Enqueue(arriving.Dequeue());
		toGrpowPendingCount--;
	}

	void halfStep() {
		foreach(var curr in snakeState.elements) {
			var snEl = curr.GetComponent<SnakeElement>();
			// Brightness falls with distance from the head: an element 1.9 units away gets
			// snakeColor*1.8/(0.1+1.9) = 0.9 times the colour.
			partyFloor.lightCell(snEl.targetX, snEl.targetY, (snakeColor*1.8f)/
				(0.1f + Vector2.Distance(curr.transform.position,
				snakeState.head.transform.position)));
		}
	}

	bool checkDeath() {
		SnakeElement snakeHead = snakeState.head.GetComponent<SnakeElement>();
		// An off-grid target, a cell marked by a body element, or a wall each count as death.
		if(!(snakeHead.targetX < partyFloor.getWidth() && snakeHead.targetX >= 0 &&
			snakeHead.targetY < partyFloor.height && snakeHead.targetY >= 0)) {
			return true;
		}
		FloorCell fl = getFloorFor(snakeHead);
		if(fl.lastElementWasThere != null || fl.wall) {
			return true;
		}
		return false;
	}

	public void die() {
		// Stops Update and discards called loot both in flight and waiting, so none is eaten after
		// death.
		snakeState.stoped = true;
		Debug.Log("Death!");

		foreach(GameObject arrivingElem in arriving) {
			Destroy(arrivingElem);
		}
		arriving.Clear();
		CancelInvoke("calledArrive");

		foreach(GameObject q in toGrowQueue) {
			Destroy(q);
		}
		toGrowQueue.Clear();
		toGrpowPendingCount = 0;
	}

	void grow() {
		SnakeElement snakeHead = snakeState.head.GetComponent<SnakeElement>();
		// Index 1 places the new element right behind the head, on the cell the head just left,
		// facing the head's direction.
		snakeState.elements.Insert(1, eatenLoot);
		SnakeElement newEl = eatenLoot.GetComponent<SnakeElement>();
		newEl.enabled = true;
		newEl.setDirection(snakeHead.currDirection);
	}

	void callEffectInRange(int count, int range) {
		SnakeElement snakeHead = snakeState.head.GetComponent<SnakeElement>();
		// Passes speed 14 and time range/14, whose product is range.
		partyFloor.waveEffect(snakeHead.targetX, snakeHead.targetY, UnityEngine.Random.ColorHSV(0f, 0.45f, 0.6f,
			0.9f, 0.45f, 0.65f), 14, range/14f);
		headLight.Light();

		List<GameObject> loots = partyFloor.getLootList();

		// Each of count picks takes a random loot within range of the head; callUnit removes it
		// from the same live list, so no loot is picked twice.
		for(int i = 0; i < count; ++i) {
			if(loots.Count <= 0) {
				continue;
			}

			List<GameObject> validLoots = new List<GameObject>();
			foreach(GameObject l in loots) {
				if(Vector3.Distance(l.transform.position, snakeState.head.transform.position) <= range) {
					validLoots.Add(l);
				}
			}
			if(validLoots.Count == 0) {
				continue;
			}
			int randomLootNum = UnityEngine.Random.Range(0, validLoots.Count);
			callUnit(validLoots[randomLootNum]);
			
		}
	}

	void checkInputStack() {
		if(inputStacking.inputStack.Count != 0) {
			SnakeElement snakeHead = snakeState.head.GetComponent<SnakeElement>();
			InputStacking.Direction currDirection = snakeHead.currDirection;
			InputStacking.Direction inputted = inputStacking.inputStack.Dequeue();

			// A reversal straight into the body is discarded; default covers UP and any other
			// value and is rejected while moving DOWN.
			switch(inputted) {
				case InputStacking.Direction.LEFT : if(currDirection == InputStacking.Direction.RIGHT) return; break;
				case InputStacking.Direction.RIGHT : if(currDirection == InputStacking.Direction.LEFT) return; break;
				case InputStacking.Direction.DOWN : if(currDirection == InputStacking.Direction.UP) return; break;
				default : if(currDirection == InputStacking.Direction.DOWN) return; break;
			}

			// The turn is written onto the head's current cell, so each following element turns
			// when it reaches that cell.
			if(currDirection != inputted) {
				getFloorFor(snakeHead).turnSign = inputted;
			}
		}
	}

	void checkFloorSignAndUpdateTargetPos(GameObject elem) {
		SnakeElement snakeEl = elem.GetComponent<SnakeElement>();

		FloorCell fl = getFloorFor(snakeEl);

		InputStacking.Direction todo;
		// Only the tail clears a turn sign, after every element ahead of it has used it.
		if(fl.turnSign != InputStacking.Direction.NONE) {
			todo = fl.turnSign;
			if(elem == snakeState.tail) {
				fl.turnSign = InputStacking.Direction.NONE;
			}
		} else {
			todo = snakeEl.currDirection;
		}

		// The tail frees the cell it leaves; every other element marks that cell as occupied for
		// checkDeath.
		if(elem == snakeState.tail) {
			fl.lastElementWasThere = null;
		} else {
			fl.lastElementWasThere = snakeEl;
		}
		switch(todo) {
			case InputStacking.Direction.LEFT : snakeEl.targetX--;
				break;
			case InputStacking.Direction.RIGHT : snakeEl.targetX++;
				break;
			case InputStacking.Direction.DOWN : snakeEl.targetY--;
				break;
			// UP and any other value move one row up.
			case InputStacking.Direction.UP :
			default : snakeEl.targetY++;
				break;
		}
		snakeEl.setDirection(todo);
	}

	FloorCell getFloorFor(SnakeElement snakeElement) {
		// Indexes the grid directly with the target cell, so the coordinates must be in range;
		// checkDeath and beShorter test bounds first.
		return partyFloor.getCell(snakeElement.targetX, snakeElement.targetY);
	}
}
