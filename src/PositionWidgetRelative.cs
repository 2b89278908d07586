/*
 * Once, in Awake, places an NGUI widget's x at a fraction of GP.mTk2dScreenWidth measured from the
 * centre, and sets a sprite width to a multiple of that width plus an offset.
 */
using UnityEngine;

/// <summary>
/// This script is to position a widget relative to the screen width,
/// with some offset
/// </summary>
public class PositionWidgetRelative : MonoBehaviour {
	
	public enum WidgetType
	{
		EmtpyNode,
		UIButton,
		UISprite,
		UILabel,
	}
	
	public WidgetType type;
	
	public bool useRelativePosition=true;
	public float relativePosition=1;
	public float positionOffset;
	
	public bool useRelativeScale=true;
	public float mulitScreenWidth=1;
	public float widthOffset=0;
	
	void Awake(){
		UpdatePosAndWidth();
	}
	
	void UpdatePosAndWidth(){
		float width=GP.mTk2dScreenWidth;
	
		GameObject posGameObj=gameObject;
		GameObject widthGameObj=gameObject;
	
		if(type==WidgetType.UIButton){
			// Buttons resize their child UISprite but still move themselves.
			widthGameObj=gameObject.GetComponentInChildren<UISprite>().gameObject;
		}
		
		if(useRelativePosition){
			Vector3 pos=posGameObj.transform.localPosition;
			// For example, with width 1136, relativePosition 1 gives 568 and 0.5 gives 0, before
			// positionOffset is added.
			pos.x=width*(relativePosition-0.5f)+positionOffset;
			posGameObj.transform.localPosition=pos;
		}
		
		if(useRelativeScale){
			UISprite sprite=widthGameObj.GetComponent<UISprite>();
			int localWidth=Mathf.CeilToInt(width*mulitScreenWidth+widthOffset);
			sprite.width=localWidth;
		}
		
	}
	
}
