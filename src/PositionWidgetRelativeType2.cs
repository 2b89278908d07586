/*
 * Once, in Awake, fits an NGUI widget between two margins measured from the screen's left and
 * right edges. Each margin is a fraction of GP.mTk2dScreenWidth plus an offset. The widget is
 * centred between the margins and, for sprites, sized to fill the gap.
 */
using UnityEngine;

/// <summary>
/// This script is to position a widget relative to both sides of the screen
/// </summary>
public class PositionWidgetRelativeType2 : MonoBehaviour {
	
	public enum WidgetType
	{
		EmtpyNode,
		UIButton,
		UISprite,
		UILabel,
	}
	
	public WidgetType type;
	
	public bool useRelativePosition=true;
	public float relativePositionLeft=1;
    public float relativePositionRight = 1;
    private float relativePosition = 1;
	public float positionOffsetLeft=0;
    public float positionOffsetRight = 0;
    private float positionOffset = 0;
	
	public bool useRelativeScale=true;
	private float mulitScreenWidth=1;
	private float widthOffset=0;
	
	void Awake(){
		UpdatePosAndWidth();
	}
	
	void UpdatePosAndWidth(){
		float width=GP.mTk2dScreenWidth;
	
		GameObject posGameObj=gameObject;
		GameObject widthGameObj=gameObject;
	
		if(type==WidgetType.UIButton){
			widthGameObj=gameObject.GetComponentInChildren<UISprite>().gameObject;
		}

        float leftBorder = width * relativePositionLeft + positionOffsetLeft;
        float rightBorder = width * relativePositionRight + positionOffsetRight;
        float localWidth = width - leftBorder-rightBorder;
        // Converts the centre of the gap to a centre-origin x. For example, width 1000 with
        // margins 100 and 200 gives a width of 700 and x = 100+350-500 = -50.
        float localPositionX=(leftBorder+(localWidth/2))-(width/2);
		
		if(useRelativePosition){
			Vector3 pos=posGameObj.transform.localPosition;
            pos.x = localPositionX;
			posGameObj.transform.localPosition=pos;
		}
		
		if(useRelativeScale){
			UISprite sprite=widthGameObj.GetComponent<UISprite>();
            // The fractional width is rounded up to whole pixels.
            sprite.width = Mathf.CeilToInt(localWidth);
		}
		
	}
}
