// Replacement for NGUI's NGUITools (global namespace), written for this project; not NGUI's code.
using UnityEngine;

public static class NGUITools
{
    // Takes a game object out of its parent at once (so childCount drops now), then destroys it.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.SetActive(false);
            go.transform.parent = null;
        }
        Object.Destroy(obj);
    }
}
