/*
 * Moves this object toward a target over a set time, re-aimed each physics step, and keeps its
 * SnakeElement facing the target. runTo() starts the run; while runningTime is at or below 0 it
 * stays idle.
 */
using UnityEngine;

public class RunningElement : MonoBehaviour {

	[SerializeField] private GameObject danceTo;
	[SerializeField] private float runningTime = -1;

	void Start () {
	}

	public void runTo(GameObject to, float time) {
		danceTo = to;
		runningTime = time;
	}
	
	void FixedUpdate () {
		if(runningTime <= 0) {
			return;
		}


		setDirection();


		float deltaTime = Time.deltaTime;
		float deltaX = danceTo.transform.position.x - gameObject.transform.position.x;
		float deltaY = danceTo.transform.position.y - gameObject.transform.position.y;
		// Each step covers deltaTime/runningTime of the remaining gap, so it lands as time runs
		// out: with 0.5 s left, a 0.02 s step moves 4% of the way.
		float coef = deltaTime/runningTime;
		runningTime -= deltaTime;

		gameObject.transform.Translate(deltaX*coef, 0, deltaY*coef);
		

	}

	private void setDirection() {
		Vector3 dirs = danceTo.transform.position - transform.position;

		float angle = Vector3.Angle(dirs, transform.forward);

		SnakeElement s = GetComponent<SnakeElement>();

		// An angle from forward between 45 and 135 picks right or left by the sign of x; 135 to
		// 225 picks down; anything else picks up.
		if(angle > 45 && angle < 135) {
			if(dirs.x > 0) {
				s.setDirection(InputStacking.Direction.RIGHT);
			} else {
				s.setDirection(InputStacking.Direction.LEFT);
			}
		} else if(angle >= 135 && angle < 225) {
			s.setDirection(InputStacking.Direction.DOWN);
		} else {
			s.setDirection(InputStacking.Direction.UP);
		}
	}
}
