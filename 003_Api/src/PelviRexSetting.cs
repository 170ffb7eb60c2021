using UnityEngine;

// the settings popup, opened from a scene's settings button
public class PelviRexSetting : MonoBehaviour
{
    private static PelviRexSetting _instance = null;
    private static GameObject go;

    public void setShow(GameObject goPa)
    {
        go.transform.parent = goPa.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.SetActive(true);
    }

    static public PelviRexSetting instance
    {
        get
        {
            if (_instance == null)
            {
                go = (GameObject)Instantiate(Resources.Load("PelviRexSetting"));
                DontDestroyOnLoad(go);
                _instance = go.GetComponent<PelviRexSetting>();
                go.SetActive(false);
            }
            return _instance;
        }
    }
}
