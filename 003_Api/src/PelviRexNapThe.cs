using UnityEngine;

// the top-up (nap the) popup: each scene adds it in Start and shows it from its "nap" button
public class PelviRexNapThe : MonoBehaviour
{
    private static PelviRexNapThe _instance = null;
    private static GameObject go;

    public void setShow()
    {
        gameObject.SetActive(true);
    }

    public void addTo(GameObject goPa)
    {
        go.transform.parent = goPa.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    static public PelviRexNapThe instance
    {
        get
        {
            if (_instance == null)
            {
                go = (GameObject)Instantiate(Resources.Load("PelviRexNapThe"));
                DontDestroyOnLoad(go);
                _instance = go.GetComponent<PelviRexNapThe>();
                go.SetActive(false);
            }
            return _instance;
        }
    }
}
