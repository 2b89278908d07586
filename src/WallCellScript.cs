/*
 * Sizes the sprite's BoxCollider2D at Start to 100 wide and as tall as the sprite. The box is
 * shifted half its height up or down according to isUpSprite, so it spans from the pivot toward
 * that side.
 */
using UnityEngine;

public class WallCellScript : MonoBehaviour {
	public WallCellRootScript cellRootObj;

	UISprite wallSprite;
	public bool isUpSprite;
	

	void Awake(){
		wallSprite = GetComponent<UISprite>();
	}



	// Use this for initialization
	void Start () {
		SyncBoxColliderSize();

	}

	void SyncBoxColliderSize(){
		BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
		boxCollider.size = new Vector2(100 , wallSprite.height);
		if(isUpSprite){
			boxCollider.center = new Vector2(0 , wallSprite.height/2);
		}
		else{
			boxCollider.center = new Vector2(0 , -wallSprite.height/2);		
		}
	}
}
