using UnityEngine;

// the popups every scene adds (PelviRexMess, PelviRexSetting, PelviRexNapThe, ChuyenKhoanScript): one instance made
// from its Resources prefab, named after its class, as PelviRexLoadView does
public class PelviRexPopup<T> : MonoBehaviour where T : PelviRexPopup<T>
{
    private static T _instance = null;
    private static GameObject go;

    public void addTo(GameObject goPa)
    {
        go.transform.parent = goPa.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void setShow(GameObject goPa)
    {
        addTo(goPa);
        gameObject.SetActive(true);
    }

    static public T instance
    {
        get
        {
            if (_instance == null)
            {
                go = (GameObject)Instantiate(Resources.Load(typeof(T).Name));
                DontDestroyOnLoad(go);
                _instance = go.GetComponent<T>();
                go.SetActive(false);
            }
            return _instance;
        }
    }
}
