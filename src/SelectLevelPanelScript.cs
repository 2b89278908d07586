/*
 * Builds the level-select grid. On Awake it loads the button prefab and sets GP.mTk2dScreenWidth
 * from the screen's aspect ratio. It then lays out five pages of 5 rows by 4 columns, 100 buttons
 * numbered 1 to 100, with each page shifted one screen width to the right, and places five scroll
 * anchors at the page origins. Each button is named "level_N", labelled N, tied to this panel's
 * UIScrollView for dragging and given this panel as its message target. OnChildEventEntry turns a
 * clicked button's name back into a level number, stores it in GP.mCurGameLevel and loads the
 * GameLoop scene. The static Hide and Show work only after Awake has set instanceObj.
 */
using UnityEngine;

public class SelectLevelPanelScript : MonoBehaviour {
	
	/// <summary>
	/// Loaded from Resources in Init; every level button is an instance of this prefab.
	/// </summary>
	private GameObject mSelectLevelButtonPrefab;
	
	/// <summary>
	/// the array to hold all button prefabs
	/// </summary>
	private GameObject[] mSelectLevelButtonArray;
	
	/// <summary>
	/// the anchors used to drive the progress view
	/// </summary>
	public GameObject scrollAnchor0;
	public GameObject scrollAnchor1;
	public GameObject scrollAnchor2;
	public GameObject scrollAnchor3;
	public GameObject scrollAnchor4;
	
	public static SelectLevelPanelScript instanceObj=null;
	
	void Awake(){
		// Must be set before Init, because Init parents each button to instanceObj's transform.
		instanceObj=this;
		
		// Init must run first, since LoadCurPageLevelStar reads the buttons that Init stores.
		Init ();
		
		LoadCurPageLevelStar();
		
	}
	
	/// <summary>
	/// Init all buttons, and locate them in place,
	/// set event entry to myself
	/// </summary>
	private void Init(){
		
		mSelectLevelButtonPrefab=Resources.Load("myprefab/SelectLevelButton") as GameObject;
		
		// Derives the width, in the same units as GP.mTk2dScreenHeight, from the aspect ratio; for
		// example, height 640 on a 1136x640 screen gives 1136. The page offsets and anchors below
		// depend on this value.
		GP.mTk2dScreenWidth=GP.mTk2dScreenHeight*Screen.width/Screen.height;
		
		
		//in a viewport lets say 4*5=20 levels
		mSelectLevelButtonArray=new GameObject[GP.mMaxLevelCount+1];
		
		//make grid
		float horizontalSpace=104;
		float verticalSpace=116;
		
		float horizontalGap=25;
		float verticalGap=38;
		
		// Each column step is 104+25=129, so xStart is -193.5 and the four columns sit at -193.5,
		// -64.5, 64.5 and 193.5, centred on the page origin.
		float xStart=-(1.5f)*(horizontalSpace+horizontalGap);
		// yStart is 2*38+2.2*116=331.2, and each row steps down 116+38=154, giving rows at 331.2,
		// 177.2, 23.2, -130.8 and -284.8.
		float yStart=(2)*(verticalGap)+(2.2f)*verticalSpace;
	
		UIScrollView sv=gameObject.GetComponent<UIScrollView>();
		
		//generate prefab
		int counter=1;//number of item now
		// First page holds levels 1 to 20. counter keeps running across all five pages, so it
		// matches both the array index and the button name.
		for(int i=0;i<5/* 5 is rows*/;i++){
			
			for(int j=0;j<4/* 4 is clounms*/;j++){
				GameObject obj=GameObject.Instantiate(mSelectLevelButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				
				// The name carries the level number that OnChildEventEntry parses back out.
				obj.name="level_"+counter;
				
				obj.transform.parent=instanceObj.gameObject.transform;
				// Reparenting can change the local scale, so it is reset to one after the parent
				// is set.
				obj.transform.localScale=Vector3.one;
				
				NGUITools.SetLayer(obj,8);//set layer to UI
				
				UILabel label=obj.GetComponentInChildren<UILabel>();
				label.text=string.Empty+counter;
				
				// Lets a drag that starts on the button scroll this panel's UIScrollView.
				obj.GetComponent<UIDragScrollView>().scrollView=sv;
				
				// Applies the column j and row i offsets; for example, level 6 (i=1, j=1) on the
				// first page lands at (-64.5, 177.2).
				obj.transform.localPosition=new Vector3(xStart+j*horizontalSpace+j*horizontalGap,yStart-i*verticalSpace-i*verticalGap,0);
					
				MyButtonMessageScript myBtnMsg=obj.GetComponent<MyButtonMessageScript>();
				// Clicks are reported to this panel, which identifies the level by the button's
				// name.
				myBtnMsg.target=gameObject;
				
				// Slot 0 stays empty, so level numbers map directly to indices.
				mSelectLevelButtonArray[counter]=obj;
				counter++;
				
			}
		}
		
		//generate prefab
		xStart+=GP.mTk2dScreenWidth;
		// Second page holds levels 21 to 40, one screen width to the right.
		for(int i=0;i<5/* 5 is rows*/;i++){
			
			for(int j=0;j<4/* 4 is clounms*/;j++){
				GameObject obj=GameObject.Instantiate(mSelectLevelButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				
				obj.name="level_"+counter;
				
				obj.transform.parent=instanceObj.gameObject.transform;
				obj.transform.localScale=Vector3.one;
				
				NGUITools.SetLayer(obj,8);//set layer to UI
				
				UILabel label=obj.GetComponentInChildren<UILabel>();
				label.text=string.Empty+counter;
				
				obj.GetComponent<UIDragScrollView>().scrollView=sv;
				
				obj.transform.localPosition=new Vector3(xStart+j*horizontalSpace+j*horizontalGap,yStart-i*verticalSpace-i*verticalGap,0);
					
				MyButtonMessageScript myBtnMsg=obj.GetComponent<MyButtonMessageScript>();
				myBtnMsg.target=gameObject;
				
				mSelectLevelButtonArray[counter]=obj;
				counter++;
				
			}
		}
		
		//generate prefab
		xStart+=GP.mTk2dScreenWidth;
		// Third page holds levels 41 to 60.
		for(int i=0;i<5/* 5 is rows*/;i++){
			
			for(int j=0;j<4/* 4 is clounms*/;j++){
				GameObject obj=GameObject.Instantiate(mSelectLevelButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				
				obj.name="level_"+counter;
				
				obj.transform.parent=instanceObj.gameObject.transform;
				obj.transform.localScale=Vector3.one;
				
				NGUITools.SetLayer(obj,8);//set layer to UI
				
				UILabel label=obj.GetComponentInChildren<UILabel>();
				label.text=string.Empty+counter;
				
				obj.GetComponent<UIDragScrollView>().scrollView=sv;
				
				obj.transform.localPosition=new Vector3(xStart+j*horizontalSpace+j*horizontalGap,yStart-i*verticalSpace-i*verticalGap,0);
					
				MyButtonMessageScript myBtnMsg=obj.GetComponent<MyButtonMessageScript>();
				myBtnMsg.target=gameObject;
				
				mSelectLevelButtonArray[counter]=obj;
				counter++;
				
			}
		}
		
		//generate prefab
		xStart+=GP.mTk2dScreenWidth;
		// Fourth page holds levels 61 to 80.
		for(int i=0;i<5/* 5 is rows*/;i++){
			
			for(int j=0;j<4/* 4 is clounms*/;j++){
				GameObject obj=GameObject.Instantiate(mSelectLevelButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				
				obj.name="level_"+counter;
				
				obj.transform.parent=instanceObj.gameObject.transform;
				obj.transform.localScale=Vector3.one;
				
				NGUITools.SetLayer(obj,8);//set layer to UI
				
				UILabel label=obj.GetComponentInChildren<UILabel>();
				label.text=string.Empty+counter;
				
				obj.GetComponent<UIDragScrollView>().scrollView=sv;
				
				obj.transform.localPosition=new Vector3(xStart+j*horizontalSpace+j*horizontalGap,yStart-i*verticalSpace-i*verticalGap,0);
					
				MyButtonMessageScript myBtnMsg=obj.GetComponent<MyButtonMessageScript>();
				myBtnMsg.target=gameObject;
				
				mSelectLevelButtonArray[counter]=obj;
				counter++;
				
			}
		}
		
		//generate prefab
		xStart+=GP.mTk2dScreenWidth;
		
		// Fifth page holds levels 81 to 100; after it, counter is 101.
		for(int i=0;i<5/* 5 is rows*/;i++){
			
			for(int j=0;j<4/* 4 is clounms*/;j++){
				GameObject obj=GameObject.Instantiate(mSelectLevelButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				
				obj.name="level_"+counter;
				
				obj.transform.parent=instanceObj.gameObject.transform;
				obj.transform.localScale=Vector3.one;
				
				NGUITools.SetLayer(obj,8);//set layer to UI
				
				UILabel label=obj.GetComponentInChildren<UILabel>();
				label.text=string.Empty+counter;
				
				obj.GetComponent<UIDragScrollView>().scrollView=sv;
				
				obj.transform.localPosition=new Vector3(xStart+j*horizontalSpace+j*horizontalGap,yStart-i*verticalSpace-i*verticalGap,0);
					
				MyButtonMessageScript myBtnMsg=obj.GetComponent<MyButtonMessageScript>();
				myBtnMsg.target=gameObject;
				
				mSelectLevelButtonArray[counter]=obj;
				counter++;
				
			}
		}
		
		
		//init the scroll anchor
		Vector3 pos=Vector3.zero;
		// Anchors sit at 0, W, 2W, 3W and 4W, where W is GP.mTk2dScreenWidth, matching the x
		// offsets of the five pages.
		scrollAnchor0.transform.localPosition=pos;
		
		pos.x+=GP.mTk2dScreenWidth;
		scrollAnchor1.transform.localPosition=pos;
		
		pos.x+=GP.mTk2dScreenWidth;
		scrollAnchor2.transform.localPosition=pos;
		
		pos.x+=GP.mTk2dScreenWidth;
		scrollAnchor3.transform.localPosition=pos;
		
		pos.x+=GP.mTk2dScreenWidth;
		scrollAnchor4.transform.localPosition=pos;
	}
	
	
	
	
	/// <summary>
	/// load the star level of every level
	/// </summary>
	public void LoadCurPageLevelStar(){

		// Starts at 1 because slot 0 of the button array holds no button.
		for(int i=1;i<=GP.mMaxLevelCount;i++){
			GameObject obj=mSelectLevelButtonArray[i];
			
			char starLevel='1';
			
			// Takes the first UISprite in the button's hierarchy and swaps its sprite name
			// according to the star value.
			UISprite mySprite=obj.GetComponentInChildren<UISprite>();
			
			if(starLevel=='0'){
				mySprite.spriteName="button_normal_0star";
			}
			else if(starLevel=='1'){
				mySprite.spriteName="button_normal_1star";
			}
			else if(starLevel=='2'){
				mySprite.spriteName="button_normal_2star";
			}
			else if(starLevel=='3'){
				mySprite.spriteName="button_normal_3star";
			}
			else if(starLevel=='9'){
				mySprite.spriteName="button_normal_lock";
			
				// A locked level also gets the Menu2 sound on its button.
				MyButtonMessageScript myBtnMsg=obj.GetComponent<MyButtonMessageScript>();
				
				myBtnMsg.SetSoundName("Menu2");
			}
		}
		
	}
	
	/// <summary>
	/// called from child
	/// </summary>
	public void OnChildEventEntry(GameObject obj){

		// Only buttons named level_N are handled; for example, level_37 splits on '_' into level
		// 37.
		if(obj.name.StartsWith("level_")){
			//this is a hack
			int level=int.Parse(obj.name.Split('_')[1]);
			// The level is stored in GP before the scene switch to GameLoop.
			GP.mCurGameLevel=level;
			Application.LoadLevel("GameLoop");
		}
	}
	
	public static void Hide(){
		// NGUITools.SetActive toggles the whole panel object, buttons included.
		NGUITools.SetActive(instanceObj.gameObject,false);
	}
	
	public static void Show(){
		NGUITools.SetActive(instanceObj.gameObject,true);
	}
}
