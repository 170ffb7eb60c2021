/*
 * Runs a loading screen that downloads a JSON config and copies its `ip`, `port`, `support`,
 * `charing` and `email` values into static `User` fields. After a successful parse, a 10 ms timer
 * raises `valueLoad` by 0.01 per tick. `Update` copies that value to the slider and loads the
 * Login scene once it reaches 1. A failed download or parse sets `isDisConnect`, which `Update`
 * handles by showing the alert and requesting again. The coroutine and the timer only set flags
 * and values, and `Update` acts on them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Timers;
using MiniJSON;
using UnityEngine;

public class Loadding : MonoBehaviour
{
	public bool isLoaded;

	public GameObject slider;

	public GameObject goAlert;

	private bool grab;

	private float valueLoad;

	/// <summary>
	/// Its `Elapsed` handler runs on a thread-pool thread, not Unity's main thread, so it only
	/// changes `valueLoad`.
	/// </summary>
	private System.Timers.Timer _timer;

	private WebClient client;

	private bool isDisConnect;

	private bool isConnect;

	/// <summary>
	/// Set after a successful download so the next `Update` hides the alert that `reconnect`
	/// showed.
	/// </summary>
	private bool isShowAlert;

	private float aa;

	private void Start()
	{
		Util.Log("Application.platform  == .>> " + Application.platform);
		goAlert.SetActive(false);
		slider.GetComponent<UISlider>().value = 0f;
		string requestString = "http://config.example/download/android1.json";
		WWW request = new WWW(requestString);
		StartCoroutine(WaitForRequest(request));
		Save.isTraking = true;
	}

	/// <summary>
	/// A missing key, a non-string value or a non-numeric port throws inside the try and marks a
	/// disconnect, which leads to a retry.
	/// </summary>
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		Util.Log("wwww" + www.text);
		if (www.error == null)
		{
			isDisConnect = false;
			isShowAlert = true;
			try
			{
				Dictionary<string, object> jsonData = Json.Deserialize(www.text) as Dictionary<string, object>;
				string ip = (string)jsonData["ip"];
				string port = (string)jsonData["port"];
				string support = (string)jsonData["support"];
				Util.Log("CHARING ON 1 : " + jsonData);
				string email = (string)jsonData["email"];
				string charing = (string)jsonData["charing"];
				Util.Log("CHARING ON 2 : " + charing);
				User.ip = ip;
				User.port = int.Parse(port);
				User.numberSupport = support;
				User.charing = charing;
				User.email = email;
				// With a 10 ms interval and +0.01 per tick, about 100 ticks, roughly one second,
				// bring `valueLoad` to 1.
				_timer = new System.Timers.Timer(10.0);
				_timer.Elapsed += _timer_Elapsed;
				_timer.Enabled = true;
			}
			catch (Exception)
			{
				isDisConnect = true;
			}
		}
		else
		{
			isDisConnect = true;
		}
	}

	private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{
		// Stores the raw 0–100 percentage, while `Update` treats any value of 1 or more as
		// finished.
		valueLoad = e.ProgressPercentage;
	}

	private void Completed(object sender, DownloadStringCompletedEventArgs e)
	{
		try
		{
			if (e.Result != null)
			{
				Util.Log("RUN Result != null ");
				isDisConnect = false;
				isShowAlert = true;
				Dictionary<string, object> jsonData = Json.Deserialize(e.Result) as Dictionary<string, object>;
				string ip = (string)jsonData["ip"];
				string port = (string)jsonData["port"];
				string support = (string)jsonData["support"];
				Util.Log("CHARING ON 1 : " + User.charing);
				string charing = (string)jsonData["charing"];
				string email = (string)jsonData["email"];
				Util.Log("CHARING ON 2 : " + charing);
				User.ip = ip;
				User.port = int.Parse(port);
				User.numberSupport = support;
				User.charing = charing;
				Debug.Log("CHARING ON 3 : " + User.charing);
				User.email = email;
				_timer = new System.Timers.Timer(10.0);
				_timer.Elapsed += _timer_Elapsed;
				_timer.Enabled = true;
			}
			else
			{
				Util.Log("ERERESULT NULL");
				isDisConnect = true;
			}
		}
		catch (Exception)
		{
			isDisConnect = true;
		}
		Util.Log("RUN COMPLETTE ");
		// Detaches itself so this handler runs at most once per subscription.
		client.DownloadStringCompleted -= Completed;
	}

	private void reconnect()
	{
		goAlert.SetActive(true);
		slider.GetComponent<UISlider>().value = 0f;
		string requestString = "http://config.example/download/ios1.json";
		WWW request = new WWW(requestString);
		StartCoroutine(WaitForRequest(request));
	}

	private void _timer_Elapsed(object sender, ElapsedEventArgs e)
	{
		// Locks because `Elapsed` fires off the main thread while `Update` reads `valueLoad`.
		lock (this)
		{
			valueLoad += 0.01f;
		}
	}

	private void OnPostRender()
	{
		// Copies the full rendered screen into `User.screenOld` once per `grab` request.
		if (grab)
		{
			User.screenOld = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			User.screenOld.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
			User.screenOld.Apply();
			grab = false;
		}
	}

	public void push()
	{
		grab = true;
		Application.LoadLevel("Login");
		isLoaded = true;
	}

	private void Update()
	{
		aa += Time.deltaTime;
		if (isShowAlert)
		{
			isShowAlert = false;
			goAlert.SetActive(false);
		}
		// Skipping zero keeps the slider at its reset value until the first timer tick.
		if (valueLoad != 0f)
		{
			slider.GetComponent<UISlider>().value = valueLoad;
		}
		// The `isLoaded` check makes the scene switch and the timer stop happen only once.
		if (valueLoad >= 1f && !isLoaded)
		{
			push();
			_timer.Enabled = false;
			isLoaded = true;
		}
		if (isDisConnect)
		{
			isDisConnect = false;
			reconnect();
		}
	}

	public void tess()
	{
	}
}
