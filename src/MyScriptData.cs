/*
 * Inspector-editable component holding a 0-to-1 animation curve and an integer score.
 */
using UnityEngine;

public class MyScriptData : MonoBehaviour
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	public int mAddScore;
}///class end
