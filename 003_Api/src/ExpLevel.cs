/*
 * Runs a Unity screen that shows the player's name, money, a notice and a support number. Awake
 * sets the shared Save.urlWeb. Start fills the labels from the static User and Save values,
 * attaches the shared message and loading views to this object, and subscribes to the socket
 * object's plugin and private message events. The button handlers load other scenes or open the
 * settings, help and top-up panels. OnDestroy detaches both handlers if the socket object was
 * found.
 */
using UnityEngine;
using Telsarex.Electroserver5.Api;
using System.Security.Cryptography;

public class ExpLevel : MonoBehaviour
{
		private GameObject goSocket;
		public UILabel lblUseName;
		public UILabel lblMoney;
		public UILabel lbNotify;
		public UILabel lbSupport;

		public GameObject gO_Help;

		
		/// <summary>
		/// Awake runs when the component is created, before Start, so Save.urlWeb is already set by
		/// the time this screen's labels are filled.
		/// </summary>
		void Awake ()
		{		
				Save.urlWeb = "http://game-portal.example/inapp/exp";
		
		}
	
		void Start ()
		{
				PelviRexLoadView.instance.hiddenLoading();
				PelviRexMess.instance.addTo (this.gameObject);
				PelviRexLoadView.instance.addTo (this.gameObject);
				lblUseName.text = User.userName;
				lblMoney.text = GameInfo.convertMoney (User.money);
				lbNotify.text = Save.strNotify;
				lbSupport.text = "HỖ TRỢ : "+User.numberSupport;
				// The socket object is found by name, and the next lines use its component without
				// a null check, so that object must already exist in the scene.
				goSocket = GameObject.Find ("PelviRexSocket");
				isPush = false;
				goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += onPluginMessageEvent;
				
				goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent += onPrivateMessageEvent;
		
		}


		/// <summary>
		/// Each private message overwrites the notice label with its own text.
		/// </summary>
		private void onPrivateMessageEvent (PrivateMessageEvent ev)
		{
				Debug.Log ("sadasda asda sdas" + ev.Message);
				lbNotify.text = ev.Message;
		}

		void onFinishNotify (float timeDiff, GameObject goParent)
		{
				lbNotify.text = Save.strNotify;
		
		}

		private bool isPush;
		private bool isThoat;
	
		void Update ()
		{
		}

		void onPluginMessageEvent (PluginMessageEvent ev)
		{
				Util.Log ("onPluginMessageEvent " + ev.Parameters.ToString ());
				Util.Log (" Plugin Name " + ev.PluginName);
		}

		public void onClickSettings ()
		{			
				PelviRexSetting.instance.setShow (this.gameObject);

		}

		public void clickHelp ()
		{
				Util.Log ("clickHelp ");
				gO_Help.SetActive (true);
						
		}
		
		public void onClickNews ()
		{
				Application.LoadLevelAsync ("TinTuc");
				
		}
		
		public void onClickDoiThuong ()
		{
				Application.LoadLevelAsync ("DoiThuong");
		}
		
		public void onClickNhanThuong ()
		{
				Application.LoadLevelAsync ("NhanThuong");
		}
		
		public void onClickBXH ()
		{
				Application.LoadLevelAsync ("BXH");		
		}
		

		public void onClickNapTien ()
		{	
				PelviRexNapThe.instance.addTo (this.gameObject);
				PelviRexNapThe.instance.setShow ();	
		}
		
		/// <summary>
		/// Only the plugin handler is removed here; the private message handler stays until
		/// OnDestroy runs as Save.lastScene replaces this scene.
		/// </summary>
		public void back ()
		{
				Util.Log ("RUN BACK ");
				goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= onPluginMessageEvent;
				Application.LoadLevel (Save.lastScene);
		

		}	
		
		void OnDestroy ()
		{
				Util.Log ("HUY BEN CUA CHU " + Application.loadedLevelName);

				

				// goSocket stays null if Start never ran, so this check skips the unsubscribe in
				// that case.
				if (goSocket != null) {
						goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= onPluginMessageEvent;
						
						goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent -= onPrivateMessageEvent;
				}
		}
		
		
}
