/*
 * Moves the wall panel left by scrollVec local units each frame unless stopMove is set, and
 * exposes itself through instanceObj for the recycled columns. ResetPos returns the panel to
 * panelInitPos, lays the columns 500 apart with wallIndex counting from 1, and redraws each one.
 */
using UnityEngine;

public class WallPanelScript : MonoBehaviour {
	public WallCellRootScript[] wallCellRootArray;

	public Vector3 panelInitPos;

	public static WallPanelScript instanceObj = null;

	public WallCellRootScript lastPosWallCellRootObj;

	public bool stopMove = false;
	
	float wallCellDistance = 500.0f;

	public float scrollVec = 10.0f;


	void Awake(){
		instanceObj = this;
	}

	// Update is called once per frame
	void Update () {

		if (stopMove) {
			return;		
		}

		Vector3 newPos = gameObject.transform.localPosition;
		newPos.x -= scrollVec;
		gameObject.transform.localPosition = newPos;

	}

	public void ResetPos(){

		gameObject.transform.localPosition = panelInitPos;
		
		Vector3 wallCellLocalPos = Vector3.zero;

		for (int index = 0; index < wallCellRootArray.Length; ++index) {
			wallCellRootArray[index].gameObject.transform.localPosition = wallCellLocalPos;
			wallCellRootArray[index].wallIndex = index + 1;
			wallCellRootArray[index].RefreshWall();
			wallCellLocalPos.x += wallCellDistance;
			
		}
		
		
		
		// The array must not be empty; this column is where OnLeaveScreen starts placing recycled
		// columns.
		lastPosWallCellRootObj = wallCellRootArray[wallCellRootArray.Length - 1];
	}
}
