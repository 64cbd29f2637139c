using UnityEngine;


/**
 * Отвечает за освещение, которое не требует источников света. Является компонентом сцены.
 **/
public class GlobalLight : MonoBehaviour {



    private Light globalLight;

    public Color colorA;
    public Color colorB;

    // Use this for initialization
    void Start () {
        globalLight = GetComponent<Light>();
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    void FixedUpdate ()
    {
        // PingPong on Time.time moves the blend 0→1→0 every two seconds, cycling between colorA
        // and colorB. This needs a Light on the same object.
        globalLight.color = Color.Lerp(colorA, colorB, Mathf.PingPong(Time.time, 1));
    }
}
