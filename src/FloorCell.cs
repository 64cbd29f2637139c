using UnityEngine;


/**
 *  Объекты на уровне - бонусы, порталы, бустеры, предметы.
 **/
public class FloorCell : MonoBehaviour {

    public GameObject loot;
    public SnakeElement lastElementWasThere;
    public bool wall;
    /// <summary>
    /// Defaults to NONE, the enum value for no direction.
    /// </summary>
    public InputStacking.Direction turnSign = InputStacking.Direction.NONE;


	// Use this for initialization
	void Start () {
		
	}
	
}
