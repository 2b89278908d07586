/*
 * Keeps a sprite or label on this object showing the text or sprite for `key` in the current
 * language of MyLanguageManager. It updates on Start, on each re-enable after Start, and when
 * OnMyLocalize reports a language or key change. mLanguage records which language was last
 * applied, so OnMyLocalize can skip work when nothing changed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LanguageScript : MonoBehaviour
{
    public string key;
    public string key1;
    public string key2;
    public string key3;

    public string mLanguage = null;
    public bool mKeyChanged;
    private bool mStarted = false;


    /// <summary>
    /// Re-localizes only if the manager's language differs from the one last applied or mKeyChanged
    /// is set. The flag is cleared either way, so a key change is applied once.
    /// </summary>
    void OnMyLocalize(MyLanguageManager loc)
    {
        if (mLanguage != loc.currentLanguage || mKeyChanged)
            Localize();
        mKeyChanged = false;

    }
    void OnEnable()
    {
        // mStarted keeps the first enable from localizing, because Start does that. The null check
        // covers a manager that does not exist yet.
        if (mStarted && MyLanguageManager.Instance != null)
        {
            Localize();
        }
    }

    void Start()
    {
        mStarted = true;
        if (MyLanguageManager.Instance != null)
        {
            Localize();
        }
    }


    public void Localize()
    {
        // Reads the manager without a null check, so a direct caller must make sure the instance
        // exists, as Start and OnEnable do.
        MyLanguageManager loc = MyLanguageManager.Instance;

        UIWidget w = GetComponent<UIWidget>();
        UILabel label = w as UILabel;
        UISprite sprite = GetComponent<UISprite>();

        // A UISprite takes precedence over a UILabel. With neither component, nothing changes, but
        // mLanguage is still updated.
        if (sprite != null)
        {
            sprite.spriteName = loc.GetMulitLanguageSpriteName(key);
        }
        else if (label != null)
        {
            label.text = loc.Get(key);
        }

        mLanguage = loc.currentLanguage;
    }
}
