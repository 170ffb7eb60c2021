// Replacement for NGUI's UIGrid, UITable and NGUIMath (global namespace), written for this project; not NGUI's code.
using UnityEngine;

// A layout of its children: laid out when it starts and on the frame after repositionNow is set.
public abstract class UIWidgetContainer : MonoBehaviour
{
    public bool repositionNow;

    protected void Start()
    {
        Reposition();
    }

    protected void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public abstract void Reposition();
}

// Lays its active children out in cells, left to right, maxPerLine to a row (0: one row), rows going down.
public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    public override void Reposition()
    {
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            x++;
            if (maxPerLine > 0 && x >= maxPerLine)
            {
                x = 0;
                y++;
            }
        }
    }
}

// Lays its active children out one under another, each as tall as its widgets.
public class UITable : UIWidgetContainer
{
    public override void Reposition()
    {
        float top = 0f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            t.localPosition = new Vector3(-b.min.x, top - b.max.y, t.localPosition.z);
            top -= b.size.y;
        }
    }
}

public static class NGUIMath
{
    // The box around the enabled widgets under t (t's own included), in t's local space; widgets are centred.
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        bool found = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            Vector3 a = new Vector3(-w.width * 0.5f, -w.height * 0.5f, 0f);
            Vector3 b = new Vector3(w.width * 0.5f, w.height * 0.5f, 0f);
            for (Transform p = w.transform; p != t; p = p.parent)
            {
                a = Vector3.Scale(a, p.localScale) + p.localPosition;
                b = Vector3.Scale(b, p.localScale) + p.localPosition;
            }
            if (!found)
            {
                min = Vector3.Min(a, b);
                max = Vector3.Max(a, b);
                found = true;
            }
            else
            {
                min = Vector3.Min(min, Vector3.Min(a, b));
                max = Vector3.Max(max, Vector3.Max(a, b));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
