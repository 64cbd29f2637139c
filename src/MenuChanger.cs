/*
 * Returns to the scene at build index 0 via Application.LoadLevel.
 */
using UnityEngine;

public class MenuChanger : MonoBehaviour {

	public void goLevelPickingMenu() {    
		Application.LoadLevel(0);
	}
}
