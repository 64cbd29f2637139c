using UnityEngine;

/**
 *  * Объекты поведятся как 3d текст, который появляется при получении апгрейдов.
 *  **/ 
public class FloatingText : MonoBehaviour {

	private float t;
    
	private Vector3 moveVector;


	public float speed = 0.1f;
	public float time = 1.3f;

	public FloatingText()
	{

	}
	    // Use this for initialization
	void Start ()
	{
		moveVector = new Vector3(0, 0, speed);
	}
    
	private void FixedUpdate()
	{
		// The step is fixed per physics tick, so speed is in units per FixedUpdate and the text
		// moves toward -z.
		this.transform.position -= moveVector;

		// Inside FixedUpdate, Time.deltaTime is the fixed step, so t counts seconds.
		t += Time.deltaTime;

		if(t > time){
			Destroy(this.gameObject);
		}
	}
}
