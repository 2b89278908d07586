/*
 * One pooled wall column with an up wall, a down wall and a moving sprite. OnLeaveScreen recycles
 * it: it advances wallIndex by the pool size, moves the column past the one recorded as last in
 * WallPanelScript.instanceObj, redraws the gap and records itself as the new last. RefreshWall
 * picks the gap from wallIndex, and gaps and spacing shrink as the index grows.
 */
using UnityEngine;

public class WallCellRootScript : MonoBehaviour {

	public UISprite upWallSprite;
	public UISprite downWallSprite;
	public UISprite moveSprite;
	public int wallIndex;

	public float wallCellDistance = 450.0f;
	public int wallPoolCount = 5;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnLeaveScreen(){
		wallIndex += wallPoolCount;

		Vector3 newPos = gameObject.transform.localPosition;
		// Placed relative to the current last column, so the order of recycled columns is kept.
		newPos.x =  WallPanelScript.instanceObj.lastPosWallCellRootObj.gameObject.transform.localPosition.x + GetWallCellDistance(wallIndex);
		gameObject.transform.localPosition = newPos;

		RefreshWall();

		WallPanelScript.instanceObj.lastPosWallCellRootObj = this;
	}

	/// <summary>
	/// For example, index 6 gives 500 - 30 = 470; index 20 and above stays at 400.
	/// </summary>
	private float GetWallCellDistance(int index){
		int distance = 500 - index * 5;
		if (distance < 400) {
			distance = 400;
		}
		return distance;
	}

	/// <summary>
	/// For example, index 6 gives 440; from index 15 on it stays at 350.
	/// </summary>
	private int GetLeapSize(int index){
		int leapSize =  500 - index * 10;
		if (leapSize < 350) {
			leapSize = 350;		
		}
		return leapSize;
	}

	public void RefreshWall(){
		// Every tenth index uses fixed wall positions, shows the moving sprite and skips the
		// random gap.
		if ((wallIndex % 10) == 0) {
			Vector3 newPos = upWallSprite.transform.localPosition;
			newPos.y = 518;
			upWallSprite.transform.localPosition = newPos;

			newPos = downWallSprite.transform.localPosition;
			newPos.y = -468;
			downWallSprite.transform.localPosition = newPos;
			NGUITools.SetActiveSelf(moveSprite.gameObject , true);
			
			return;		
		} else {
			NGUITools.SetActiveSelf(moveSprite.gameObject , false);
		}

		int leapSize = GetLeapSize(wallIndex);
		// Random.Range with ints excludes the upper bound. Example: a gap of 440 and a random 600
		// are clamped to 560, giving a down height of 136, an up wall at y 8 and a down wall at y
		// -432, which leaves exactly 440 between them.
		int upWallHeight = Random.Range(50 , 1136- leapSize);
		if ((upWallHeight + leapSize) > 1000) {
			upWallHeight = 1000 -  leapSize;		
		} 
		
		int downWallHeight = 1136 - leapSize - upWallHeight;
		
		
		Vector3 newUpWallPos = upWallSprite.transform.localPosition;
		newUpWallPos.y =  568 - upWallHeight;
		upWallSprite.transform.localPosition = newUpWallPos;
		
		Vector3 newDownWallPos = downWallSprite.transform.localPosition;
		newDownWallPos.y = -(568 - downWallHeight);
		downWallSprite.transform.localPosition = newDownWallPos;	
	}
}
