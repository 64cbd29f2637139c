/*
 * Moves one snake segment each frame toward its integer target cell at the shared State speed,
 * plays a direction-specific animation, and credits score with a floating "+n" label at intervals.
 * It reads the pause and growth flags from the State component on the object named "Snake".
 */
using UnityEngine;

public class SnakeElement : MonoBehaviour {
	public int callRate, magnetTime, summonCount;
	public int score;
	public Color colorA;
	public InputStacking.Direction currDirection;
	public int targetX, targetY;
	private Animator animator;
	private State snakeState;
	public GameObject textPrefab;
	private float timeScore;
	public string upAnimName = "red_up", leftAnimName = "red_left", rightAnimName = "red_left", downAnimName = "red_left";
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		snakeState = GameObject.Find ("Snake").GetComponent<State> ();
	}

	public void setDirection(InputStacking.Direction newDir) {
		// The animator is fetched here if still null, because State.createSnakeElement calls this
		// right after Instantiate, before Start has run.
		if (animator == null) {
			animator = GetComponent<Animator> ();
		}
		currDirection = newDir;
		switch (currDirection) {
		case InputStacking.Direction.LEFT:
			animator.Play(leftAnimName);
			break;
		case InputStacking.Direction.RIGHT:
			animator.Play(rightAnimName);
			break;
		case InputStacking.Direction.UP:
			animator.Play(upAnimName);
			break;
		case InputStacking.Direction.DOWN:
			animator.Play(downAnimName);
			break;
		default:
			animator.Play(upAnimName);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (snakeState.stoped) {
			return;
		}
		// While growing, only the head advances; every other segment holds its position.
		if (snakeState.growing && gameObject != snakeState.head) {
			return;
		}
		float finalSpeed = snakeState.speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position, new Vector3(targetX, targetY, transform.position.z), finalSpeed);
		// scoring
		timeScore += Time.deltaTime;
		if (timeScore >= 5f) {
			timeScore = 0f;
			scoreGain();
		}
	}

	private void scoreGain () {
		snakeState.score += score;
		GameObject scoreText = Instantiate (textPrefab, transform.position, Quaternion.identity);
		scoreText.GetComponent<TextMesh> ().text = "+" + score;
	}
}
