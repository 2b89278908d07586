/*
 * Turns NGUI input events on a button into a message to its enclosing panel. When the chosen
 * trigger fires, it plays a click sound, then after delayTime sends "OnChildEventEntry" with this
 * button's GameObject. The panel scripts use that GameObject's name to dispatch. mHighlighted
 * remembers hover state so a re-enable can replay it.
 */
using UnityEngine;


/// <summary>
/// Attach this script to a clickable object and it will call the specified function when the object is clicked.
/// </summary>

public class MyButtonMessageScript : MonoBehaviour
{
    public enum Trigger
    {
        OnClick = 0,
        OnMouseOver = 1,
        OnMouseOut = 2,
        OnPress = 3,
        OnRelease = 4,
        OnDoubleClick = 5,
    }

    public GameObject target;
    /// <summary>
    /// Fixed to the handler name that the panel scripts implement; it is private, so it cannot be
    /// changed per button.
    /// </summary>
    private string functionName = "OnChildEventEntry";
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;

   
    /// <summary>
    /// In seconds. A value of approximately 0 dispatches synchronously, and anything else goes
    /// through Invoke.
    /// </summary>
    public float delayTime=0.1f;

    private string soundName = "multimedia-button-click-37";
    public bool mPlaySound = true;
    bool mStarted = false;
    bool mHighlighted = false;
    void Start()
    {
        UIPanel btnPanel = UIPanel.Find(this.gameObject.transform);
        // Overrides any target set in the inspector with the nearest enclosing UIPanel.
        target = btnPanel.gameObject;
        mStarted = true;
    }
    
    public void SetSoundName(string name)
    {
        soundName = name;
    }
    
    /// <summary>
    /// Replays hover only when the button was highlighted before it was disabled, so a mouse-out
    /// trigger can still fire after re-enabling.
    /// </summary>
    void OnEnable() { if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject)); }

    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if ((isOver && trigger == Trigger.OnMouseOver) ||
                (!isOver && trigger == Trigger.OnMouseOut))
            {
                Send();
            }
            mHighlighted = isOver;
        }
    }

    void PlaySound()
    {
        // Skips the sound when muted for this button or when no sound name is set.
        if (!mPlaySound || soundName==string.Empty)
            return;

        SoundManager.Instance.PlaySoundEffect(soundName);
    }
    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))
            {
                Send();
            }
        }
    }

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

    void OnDoubleClick() { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

    /// <summary>
    /// Notify the specified object of the selection.
    /// </summary>

    void Send()
    {
        // The sound plays at once, but the message follows after delayTime. With the default 0.1,
        // the panel reacts a tenth of a second after the click.
        PlaySound();
        if (Mathf.Approximately(delayTime, 0f))
            DoSend();
        else
            Invoke("DoSend", delayTime);
    }
    void DoSend()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        // Falls back to this button itself when no target is set.
        if (target == null) target = gameObject;

        if (includeChildren)
        {
            // GetComponentsInChildren includes the target's own Transform, so the target and every
            // descendant each receive the message.
            Transform[] transforms = target.GetComponentsInChildren<Transform>();
            for (int i = 0, imax = transforms.Length; i < imax; ++i)
            {
                Transform t = transforms[i];
                // DontRequireReceiver keeps objects without a handler from logging errors.
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
