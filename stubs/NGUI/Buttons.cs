// Replacement for NGUI's UIButton and UIDragDropItem (global namespace), written for this project; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    // The button whose click is being handled (the host sets it before calling a handler).
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    Color mDefaultColor = Color.white;
    string mNormalSprite;

    // The colour of the button's sprite when it is neither hovered nor pressed.
    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.color = value;
        }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    // A click: runs onClick with this button as current.
    public void OnClick()
    {
        UIButton before = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = before;
    }
}

// The scripts only switch dragging on and off.
public class UIDragDropItem : MonoBehaviour
{
}
