using UnityEngine;

/**
 * Объект всегда следует за параметром toFollow дистанция = смещение.
 * * **/

public class Follow : MonoBehaviour {

    public GameObject toFollow;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 toFollowTranformation = toFollow.transform.position;
        // Copies the target position every frame, raised 0.4 on y. toFollow must be assigned.
        this.transform.position = new Vector3(toFollowTranformation.x, toFollowTranformation.y + 0.4f, toFollowTranformation.z);
	}
}
