using UnityEngine;

public class SelectLevelUIPanelScript : MonoBehaviour {
	
	public UISprite[] mSpriteList;
	
	private Vector3 activeTipScale=new Vector3(50,50,1);
	private Vector3 disableTipScale=new Vector3(40,40,1);
	
	public GameObject selectLevelPanelObj;
	
	private int curTipPage=0;
	private float halfTk2dScreenWidth;
	
	void Start () {
		
		halfTk2dScreenWidth=GP.mTk2dScreenWidth*0.5f;
		
		//set first page highlighted
		
		SetCurTipPage(0);
			
	}
	
	private void SetCurTipPage(int tipPage){
		curTipPage=tipPage;
		
		// Exactly five dots are expected, one per page, so mSpriteList needs at least five
		// entries.
		for(int i=0;i<5;i++){
			if(i!=tipPage){
				mSpriteList[i].spriteName="button_select_point_diasable";
				mSpriteList[i].width=40;
				mSpriteList[i].height=40;
			}
			else{
				mSpriteList[i].spriteName="button_select_point";
				mSpriteList[i].width=50;
				mSpriteList[i].height=50;
			}
		}
		
	}
	
	//this will watch the change of current selected level select panel, and update highlite
	void Update () {
	
		// The scroll panel moves left as pages advance, so the negated x gives the view offset.
		float screenX=-selectLevelPanelObj.transform.localPosition.x;//view is in opposite direction
		
		// Adding half a page rounds to the nearest page. With width 640, an offset of 330 gives
		// (330+320)/640, which is page 1.
		int currentPage=(int)((screenX+halfTk2dScreenWidth)/GP.mTk2dScreenWidth);
		
		if(currentPage!=curTipPage){
			
			// Dragging past either end can give -1 or 5, which is outside mSpriteList.
			SetCurTipPage(currentPage);
		}
		
	}
	
	
	/// <summary>
	/// called from child
	/// </summary>
	public void OnChildEventEntry(GameObject obj){
		if(obj.name=="BackToMainMenuButton"){
			Application.LoadLevel("MainMenu");
		}
	}
}
