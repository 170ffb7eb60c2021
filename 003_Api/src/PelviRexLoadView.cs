/*
 * Provides one lazily created loading overlay, instantiated from the PelviRexLoadView resource and
 * kept across scene loads. Callers get it through instance, then may call addTo, setText,
 * showLoading or hiddenLoading. Showing starts a TuTimer and hooks its onFinish. If the overlay is
 * still active when the timer finishes, it hides itself, destroys the PelviRexSocket object and
 * loads Login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PelviRexLoadView : MonoBehaviour
{
    private static PelviRexLoadView _instance = null;
    private static GameObject go;
    public GameObject goCircle;
    public GameObject lblLoad;
    bool isShow = false;
    int timeHiden = 0;
    void Start()
    {
        goCircle.GetComponent<TweenRotation>().enabled = true;
    }

    public void setText(String texts)
    {
        lblLoad.GetComponent<UILabel>().text = texts;
    }

    public void hiddenLoading()
    {

        gameObject.SetActive(false);

    }

    public void showLoading()
    {
        gameObject.SetActive(true);
        TuTimer.instance(gameObject).Begin(30);
        gameObject.GetComponent<TuTimer>().onFinish += Animation; ;
    }

    private void Animation(float timeDiff, GameObject goParent)
    {
        // The handler removes itself first, so each subscription made in showLoading is used once.
        goParent.GetComponent<TuTimer>().onFinish -= Animation;
        // If hiddenLoading ran before the timer finished, this check skips the return to Login.
        if (gameObject.activeSelf)
        {
            Debug.Log("gameObject.activeSelf " + gameObject.activeSelf);
            gameObject.SetActive(false);
            GameObject go = GameObject.Find("PelviRexSocket");
            Destroy(go);
            Application.LoadLevel("Login");
        }
     }
    IEnumerator startAnimation()
    {
        yield return null;
        goCircle.GetComponent<TweenRotation>().PlayForward();
    }
    
    IEnumerator timeOut()
    {
        yield return  new WaitForSeconds(15f);
        Debug.Log("gameObject.activeSelf " + gameObject.activeSelf);
        if (gameObject.activeSelf)
        {

            gameObject.SetActive(false);
            GameObject goSocket = GameObject.Find("PelviRexSocket");
            Destroy(goSocket);
            Application.LoadLevel("Login");
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void addTo(GameObject goPa)
    {
        // go is set only by the instance getter, so instance must be read before this runs.
        go.transform.parent = goPa.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
    }

	static public PelviRexLoadView instance
	{
		get
		{

            // The first access builds the prefab and marks it DontDestroyOnLoad, so later scenes
            // reuse the same overlay.
            if (_instance == null)
            {
                go =  (GameObject)Instantiate(Resources.Load("PelviRexLoadView"));
                DontDestroyOnLoad(go);
			    _instance = go.GetComponent<PelviRexLoadView>();

			}

			return _instance;
		}
	}
}
