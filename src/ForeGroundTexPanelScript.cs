/*
 * Swaps the renderer's main texture between a day and a night image and animates a shader float
 * while scrolling is on. ScrollBgTex restarts the elapsed time, Update drives the value each
 * frame, and StopScrollBgTex freezes it at its last value.
 */
using UnityEngine;

public class ForeGroundTexPanelScript : MonoBehaviour {
	
	
	public Texture2D day2DTex;
	public Texture2D night2DTex;
	// Use this for initialization
	void Awake () {
	
		instanceObj=this;
	}
	
	public static ForeGroundTexPanelScript instanceObj=null;
	
	
	public void UseDayTex()
	{
		// Texture names are compared, so a reassignment is skipped when the same image is already
		// set.
		if(renderer.material.mainTexture.name==day2DTex.name)
		{
			return;
		}
		
		renderer.material.mainTexture=day2DTex;
	}
	
	public void UseNightTex()
	{
		if(renderer.material.mainTexture.name==night2DTex.name)
		{
			return;
		}
		
		renderer.material.mainTexture=night2DTex;
	}
	
	private bool updateUv=false;
	private float uvScrollTime=0;
	
	public void ScrollBgTex()
	{
		uvScrollTime=0;
		updateUv=true;
	}
	
	public void StopScrollBgTex()
	{
		updateUv=false;
	}
	
	void Update()
	{
		if (!updateUv)
			return;
		
		float   scrollSpeed = 0.14f;
		float dt=Time.deltaTime;
		
		uvScrollTime+=dt;
		
		// The value grows linearly with elapsed time, so after 5 seconds it is 5 × 0.14 = 0.7.
		float newTlipSharpness=uvScrollTime*scrollSpeed;
		
		renderer.material.SetFloat("_tlipSharpness", newTlipSharpness);
	}
	
}
