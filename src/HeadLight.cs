using UnityEngine;


/**
 * Скрипт отвечает за освещение, которое предоставляет голова. Освещение меняется в зависимости от объема съеденного (максимального за всё время).
 * **/


public class HeadLight : MonoBehaviour {

    State snakeState;

    private float startIntensivity;
    private float extraIntensity;

    private Light lightSource;
    // Use this for initialization
    void Start () {
        // Needs an object named "Snake" with a State component.
        snakeState = GameObject.Find("Snake").GetComponent<State>();

        lightSource = GetComponent<Light>();
        startIntensivity = lightSource.intensity;
        
        extraIntensity = startIntensivity;
    }
	
	// Update is called once per frame
	void Update ()
    {
        
        // Keeps the light on the head every frame.
        transform.position = snakeState.head.transform.position;
        lightSource.intensity = extraIntensity;
    }

    void FixedUpdate ()
    {
        // Each Light() call adds 10, and it decays by 2 per second while above the start value.
        // One call takes about 5 seconds to fade.
        if (extraIntensity > startIntensivity)
        {
            extraIntensity -= Time.deltaTime * 2;
        }
    }

    public void Light()
    {
        extraIntensity += 10;
    }

    public void setColor(Color col)
    {
        lightSource.color = col;
    }
}
