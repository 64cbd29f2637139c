/*
 * Holds the shared snake state that segments, spawner and UI read: pause and growth flags, speed,
 * score, the ordered segment list, and the head and tail objects. Start loads the saved girl
 * counts into playerProgress for the Spawner, and restart destroys every segment and rebuilds a
 * two-segment snake.
 */
using System.Collections.Generic;
using UnityEngine;

public class State : MonoBehaviour {
	public GameObject girlPrefab;
	public PlayerProgress playerProgress;

	public int score;
	public bool growing, stoped;
	public GameObject head, tail;
	public float speed;
	public List<GameObject> elements = new List<GameObject>();
	public InputStacking.Direction startDirection;
	public int magnetRemaining;
	public bool pointsWereAdded;
	public int startX = 2, startY = 3;

	void Start() {
		LoadProgress ();
		// The head and tail already in the scene are registered here so that a later restart
		// destroys them too.
		elements.Add (head);
		elements.Add (tail);
	}

	public void restart () {
		foreach (GameObject el in elements) {
			Destroy (el);
		}
		elements.Clear ();
		head = createSnakeElement (startX, startY, startDirection);
		elements.Add (head);
		// The tail is placed one cell below the head whatever the direction; with start (2,3)
		// facing UP, the head targets (2,4) and the tail sits at (2,2) targeting (2,3).
		tail = createSnakeElement (startX, startY - 1, startDirection);
		elements.Add (tail);
		stoped = false;
		magnetRemaining = 0;
		score = 0;
		pointsWereAdded = false;
	}

	public GameObject createSnakeElement (int x, int y, InputStacking.Direction direction) {
		GameObject newElement = Instantiate (girlPrefab, new Vector3(x, y, 0), girlPrefab.transform.rotation);
		var nextRoute = newElement.GetComponent<SnakeElement> ();
		// setting target cell for element:
		switch (direction) {
		case InputStacking.Direction.LEFT:
			nextRoute.targetX = x-1;
			nextRoute.targetY = y;
			break;
		case InputStacking.Direction.RIGHT:
			nextRoute.targetX = x+1;
			nextRoute.targetY = y;
			break;
		case InputStacking.Direction.UP:
			nextRoute.targetX = x;
			nextRoute.targetY = y+1;
			break;
		case InputStacking.Direction.DOWN:
			nextRoute.targetX = x;
			nextRoute.targetY = y-1;
			break;
		default:
			nextRoute.targetX = x;
			nextRoute.targetY = y+1;
			break;
		}
		nextRoute.setDirection(direction);
		return newElement;
	}
	
	void Update () {
		
	}

	private void LoadProgress() {
		playerProgress = new PlayerProgress();
		playerProgress.score = 123;
		playerProgress.magnetCount = SnakeConstants.magnetCount () ;
		playerProgress.callerCount = SnakeConstants.callerCount ();
		playerProgress.summonerCount = SnakeConstants.summonerCount ();
	}
	
	private void SaveProgress() {
	}
}
