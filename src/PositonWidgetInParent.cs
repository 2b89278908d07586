using UnityEngine;

/// <summary>
/// This script is to position a widget relative to another widget's width
/// </summary>
public class PositonWidgetInParent : MonoBehaviour {

	public GameObject target;
	
	public float relativePosition=1;
	public float positionOffset;
		
	// Use this for initialization
	void Start () {

		UpdatePos();
	}
	
	/// <summary>
	/// The position is recomputed at once, so callers can move the widget after Start.
	/// </summary>
	public void SetPosition(float relativePos,float offset){
		relativePosition=relativePos;
		positionOffset=offset;
		UpdatePos();
	}
	
	void UpdatePos(){
		UIWidget widget=target.GetComponent<UIWidget>();
		
		// x is measured from the target's local origin and scales with the target's width. With
		// width 200, relativePosition 0.5 and offset 10, x is 110.
		float x = widget.width * relativePosition + positionOffset;
		
		Vector3 pos=gameObject.transform.localPosition;
		pos.x=x;
		gameObject.transform.localPosition=pos;
		
		Debug.Log("PositonWidgetInParent called ");
	}
}
