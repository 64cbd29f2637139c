using UnityEngine;

/// <summary>
/// Holds only two colours. Start and Update do nothing.
/// </summary>
public class FloorBlinking : MonoBehaviour {

    public Color colorA;
    public Color colorB;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
