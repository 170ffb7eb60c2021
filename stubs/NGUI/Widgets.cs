// Replacement for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UIAtlas, UITexture, UIPanel, UIInput, UISlider; global namespace), written for this project; not NGUI's code.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    // Raised whenever a label's text changes (the host prints it).
    public static event Action<UILabel> TextChanged;

    string mText = "";

    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = "";
            if (mText == value) return;
            mText = value;
            if (TextChanged != null) TextChanged(this);
        }
    }
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
    // Raised whenever a sprite's name changes (the host prints it).
    public static event Action<UISprite> SpriteChanged;

    UIAtlas mAtlas;
    string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            if (mSpriteName == value) return;
            mSpriteName = value;
            if (SpriteChanged != null) SpriteChanged(this);
        }
    }
    public float fillAmount = 1f;

    // A sprite of the scene always has its atlas; a blank one gets a blank atlas (an asset, outside the tree).
    public UIAtlas atlas
    {
        get
        {
            if (mAtlas == null) mAtlas = new GameObject("Atlas").AddComponent<UIAtlas>();
            return mAtlas;
        }
        set { mAtlas = value; }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : UIRect
{
    public float alpha = 1f;
    public float height;
}

public class UIInput : MonoBehaviour
{
    string mValue = "";

    // As in NGUI, setting the value shows it in the input's label (here the label on the input's object).
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            UILabel label = GetComponent<UILabel>();
            if (label != null) label.text = value;
        }
    }
}

public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public Transform thumb;
    // What the scene wires to the slider; run when its value changes while it is active, whoever moves it.
    public System.Collections.Generic.List<EventDelegate> onChange = new System.Collections.Generic.List<EventDelegate>();

    public float value
    {
        get { return mValue; }
        set
        {
            float before = mValue;
            mValue = Mathf.Clamp01(value);
            if (mValue != before && enabled && gameObject.activeInHierarchy)
                EventDelegate.Execute(onChange);
        }
    }
}
