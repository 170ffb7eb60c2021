using System;
using UnityEngine;

// the message popup every scene shows its notices in
public class PelviRexMess : MonoBehaviour
{
    private static PelviRexMess _instance = null;
    private static GameObject go;
    public GameObject lblMess;

    public void setText(String texts)
    {
        lblMess.GetComponent<UILabel>().text = texts;
        gameObject.SetActive(true);
    }

    public void addTo(GameObject goPa)
    {
        go.transform.parent = goPa.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    static public PelviRexMess instance
    {
        get
        {
            if (_instance == null)
            {
                go = (GameObject)Instantiate(Resources.Load("PelviRexMess"));
                DontDestroyOnLoad(go);
                _instance = go.GetComponent<PelviRexMess>();
                go.SetActive(false);
            }
            return _instance;
        }
    }
}
