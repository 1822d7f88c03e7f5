// Stand-in for NGUI (Tasharen): the widgets, buttons, slider, input and EventDelegate that the game uses.
// They keep their values and draw nothing; the command loop taps buttons, sets sliders and types into inputs.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public void Execute() => callback?.Invoke();

    // Runs each delegate in turn; the list may change while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            var d = list[i];
            if (d == null) continue;
            d.Execute();
        }
    }
}

public class UIWidget : MonoBehaviour
{
    Color mColor = Color.white;
    public Color color { get => mColor; set => mColor = value; }
    public void SetDimensions(int w, int h) { }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UIBasicSprite : UIWidget
{
    float mFill = 1f;
    public float fillAmount { get => mFill; set => mFill = Mathf.Clamp01(value); }
}

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; } = "";
}

public class UITexture : UIBasicSprite { }

public class UIPanel : MonoBehaviour
{
    public int depth { get; set; }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled => enabled;

    // What a tap does: run the onClick list.
    public void Click()
    {
        if (!isEnabled) return;
        EventDelegate.Execute(onClick);
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;
    // Setting a new value runs onChange (while the bar's object is active), as NGUI does.
    public float value
    {
        get => mValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            if (current == null && gameObject != null && gameObject.activeInHierarchy)
            {
                current = this;
                try { EventDelegate.Execute(onChange); }
                finally { current = null; }
            }
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
    public UILabel label;

    string mValue = "";
    string mDefault = "";

    // The label shows the value, or the default text while the value is empty.
    public string value
    {
        get => mValue;
        set
        {
            value ??= "";
            if (value == mValue) return;
            mValue = value;
            UpdateLabel();
        }
    }
    public string defaultText { get => mDefault; set { mDefault = value ?? ""; UpdateLabel(); } }

    void UpdateLabel()
    {
        if (label != null) label.text = mValue.Length > 0 ? mValue : mDefault;
    }

    // What the `input` command does: type the text.
    public void Submit(string text) => value = text;
}
