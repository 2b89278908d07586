using UnityEngine;

public class SucceedLKEffectGameObjectScript : MonoBehaviour {

	static float mTexScrollSpeed = 1.0f;
	static Vector2 mTextureOffset = Vector2.zero;
	
	// Use this for initialization
	void Start () {
		mTextureOffset = Vector2.zero;
	}
	
	static float BeginShowTime = 0;
	
	// Update is called once per frame
	void Update () {
	
		// The object hides 0.5 seconds after PrepareForShow. BeginShowTime is static, so all
		// instances share one start time.
		if( (Time.time - BeginShowTime) > 0.5 )
		{
			NGUITools.SetActive (gameObject, false);
		}
	}
	
	public static void PrepareForShow()
	{
		BeginShowTime = Time.time;
		mTextureOffset = Vector2.zero;
	}
}
