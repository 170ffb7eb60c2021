/*
 * Static tween helpers: one shrinks and fades a popup and then deactivates it, the other activates
 * a popup and grows and fades it back in. m_ishidden is true from the start of a hide until onfish
 * runs at the end of its scale tween.
 */
using UnityEngine;

public static class PopupEffects  {
	public static bool m_ishidden;
	public static GameObject savedObject_pop ; 
	public static void ZoomInPop(GameObject go)
	{
		savedObject_pop = go;
		TweenAlpha fadeOut = UITweener.Begin<TweenAlpha> (go, 0.2f);
		fadeOut.from = 1;
		fadeOut.to = 0.5f;
		
		TweenScale ScaleDown = UITweener.Begin<TweenScale>(go,0.2f);
		ScaleDown.from = new Vector3(1,1,1);
		ScaleDown.to = new Vector3(0.2f,0.2f,0.2f);
		// The shrink starts 0.1 s after the fade, so it runs from 0.1 s to 0.3 s, and onfish
		// deactivates the object at about 0.3 s.
		ScaleDown.delay = 0.1f;
		EventDelegate.Add(ScaleDown.onFinished,()=>onfish(go));
		m_ishidden = true;
	}

	public static void ZoomOutPop(GameObject go)
	{
		TweenAlpha fadeOut = UITweener.Begin<TweenAlpha> (go, 0.2f);
		fadeOut.from = 0.5f;
		fadeOut.to = 1f;
		
		TweenScale ScaleDown = UITweener.Begin<TweenScale>(go,0.2f);
		ScaleDown.from = new Vector3(0.2f,0.2f,0.2f);
		ScaleDown.to = new Vector3(1f,1f,1f);
		ScaleDown.delay = 0;
		go.SetActive (true);
	}
	public static void onfish(GameObject go)
	{
		m_ishidden = false;
		go.SetActive (false);
	}
}
