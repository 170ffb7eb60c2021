using UnityEngine;

// the bank-transfer (chuyen khoan) popup of DoiThuong; item_id is the item the player asked for
public class ChuyenKhoanScript : MonoBehaviour
{
    private static ChuyenKhoanScript _instance = null;
    private static GameObject go;
    public static int item_id;

    public void setShow(GameObject goPa)
    {
        go.transform.parent = goPa.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.SetActive(true);
    }

    static public ChuyenKhoanScript instance
    {
        get
        {
            if (_instance == null)
            {
                go = (GameObject)Instantiate(Resources.Load("ChuyenKhoanScript"));
                DontDestroyOnLoad(go);
                _instance = go.GetComponent<ChuyenKhoanScript>();
                go.SetActive(false);
            }
            return _instance;
        }
    }
}
