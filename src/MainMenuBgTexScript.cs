/*
 * Scrolls the background by feeding elapsed time times scrollVect into a material float. For
 * example, scrollVect 0.5 after 4 seconds gives 2.0.
 */
using UnityEngine;

public class MainMenuBgTexScript : MonoBehaviour {
    public float scrollVect;
    private float uvScrollTime;

	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
        float dt = Time.deltaTime;
        // Accumulates without wrapping, so the value grows for as long as the object lives.
        uvScrollTime += dt;

        renderer.material.SetFloat("_tlipSharpness", uvScrollTime * scrollVect);
	}
}
