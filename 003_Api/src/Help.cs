/*
 * Shows a support panel built once from the "pf_help" prefab through the lazy instance property.
 * On Start it writes the support number and email from User into three labels. ButtonDown picks
 * its action from the pressed button's name: open Viber, dial the support number or compose a
 * mail. Callers must read instance before setShow or setHidden, because panelHelp is only assigned
 * there.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
	public static GameObject panelHelp;
	public GameObject lbwhatsapp;
	public GameObject lbZalo;
	public GameObject lbMail;

	// Use this for initialization
	void Start () {
		lbwhatsapp.transform.GetChild (0).GetComponent<UILabel> ().text = "Gọi \n cho chúng tôi. \n"+User.numberSupport;
		lbZalo.transform.GetChild (0).GetComponent<UILabel> ().text = "Gọi Viber \n cho chúng tôi. \n"+User.numberSupport;
		lbMail.transform.GetChild (0).GetComponent<UILabel> ().text = "Gửi Email \n cho chúng tôi. \n"+User.email;
	}
	private static Help _instance;
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonDown(GameObject go)
	{
		// The action is chosen from the GameObject's name, so renaming a button in the prefab
		// silently disables it.
		if (go.name == "bt_viber") {
			Application.OpenURL("viber://");
		}else if(go.name == "bt_whatapp")
        {
			Application.OpenURL("tel://" + User.numberSupport);
		}else if(go.name == "bt_mail")
        {
			SendMail(string.Empty, string.Empty);
		}
	}
	private void SendMail(string title,string content)
	{
		UM_ShareUtility.SendMail (title,content, User.email);
	}
	public void setShow(GameObject goPa)
	{
		// Reparenting and then resetting the local position and scale centres the panel on the new
		// parent at unit size.
		panelHelp.transform.parent = goPa.transform;
		panelHelp.transform.localPosition = new Vector3(0,0,0);
		panelHelp.transform.localScale = new Vector3 (1, 1, 1);
		panelHelp.SetActive (true);
	}

	public void setHidden()
	{
		panelHelp.SetActive (false);
	}


	public static Help instance
	{
		get
		{
			if(_instance == null)
			{
				// The prefab is created only on first access. Later reads reuse the cached
				// component, and the panel stays hidden until setShow.
				panelHelp = (GameObject)Instantiate(Resources.Load("pf_help"));
				_instance = panelHelp.GetComponent<Help>(); 
				panelHelp.SetActive(false);				
			}
			return _instance;
		}
	}
}
