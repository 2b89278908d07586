using UnityEngine;

/// <summary>
/// The flyer: it falls under gravity and a tap lifts it. Passing a wall scores its index; touching
/// a wall or leaving the bottom of the screen ends the run.
/// </summary>
public class BirdController : MonoBehaviour {
	
	public static BirdController instanceObj = null;
	
	public float gravity = 1500.0f;
	public float tapSpeed = 500.0f;
	
	Vector3 startPos;
	float speedY;
	bool isDead;
	
	void Awake(){
		instanceObj = this;
		startPos = gameObject.transform.localPosition;
	}
	
	void Start(){
		StartNewGame();
	}
	
	public void StartNewGame(){
		GP.mCurSucceedWallIndex = 0;
		ShowScore();
		
		WallPanelScript.instanceObj.ResetPos();
		WallPanelScript.instanceObj.stopMove = false;
		ForeGroundTexPanelScript.instanceObj.ScrollBgTex();
		
		gameObject.transform.localPosition = startPos;
		speedY = 0;
		isDead = false;
	}
	
	public void OnScreenClicked(){
		if (isDead) {
			return;
		}
		
		speedY = tapSpeed;
	}
	
	void Update(){
		if (isDead) {
			return;
		}
		
		float dt = Time.deltaTime;
		speedY -= gravity * dt;
		
		Vector3 newPos = gameObject.transform.localPosition;
		newPos.y += speedY * dt;
		gameObject.transform.localPosition = newPos;
		
		// The screen is 1136 high around y=0.
		if (newPos.y < -GP.mTk2dScreenHeight * 0.5f) {
			OnDead();
			return;
		}
		
		// A wall is 100 wide: a cell is gone once its right edge passes the left edge of the screen.
		WallPanelScript wallPanel = WallPanelScript.instanceObj;
		foreach (WallCellRootScript cell in wallPanel.wallCellRootArray) {
			if (wallPanel.transform.localPosition.x + cell.transform.localPosition.x + 50 < -GP.mTk2dScreenWidth * 0.5f) {
				cell.OnLeaveScreen();
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (isDead) {
			return;
		}
		
		SucceedWallColliderScript succeedWall = other.GetComponent<SucceedWallColliderScript>();
		if (succeedWall != null) {
			GP.mCurSucceedWallIndex = succeedWall.parentObj.wallIndex;
			ShowScore();
		}
		else if (other.GetComponent<WallCellScript>() != null) {
			OnDead();
		}
	}
	
	void ShowScore(){
		GameLoopUIEffectPanelScript.instanceObj.ScoreLableObj.GetComponent<UILabel>().text = string.Empty + GP.mCurSucceedWallIndex;
	}
	
	void OnDead(){
		isDead = true;
		
		WallPanelScript.instanceObj.stopMove = true;
		ForeGroundTexPanelScript.instanceObj.StopScrollBgTex();
		
		GameCenterLogicManager.Instance.ReportLeaderBoardScore(GP.mLeaderBoardName, GP.mCurSucceedWallIndex);
		FailedLevelRetryPanelScript.Show();
	}
}
