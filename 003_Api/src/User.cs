using UnityEngine;

public class User {
	// the logged-in player
	public static string uuid = string.Empty;
	public static string userName = string.Empty;
	public static string money = "0";
	public static int level;
	public static int vip;
	public static bool isReconnect;
	// from the download config (Loadding)
	public static string ip = string.Empty;
	public static int port;
	public static string numberSupport = string.Empty;
	public static string email = string.Empty;
	public static string charing = string.Empty;//"-1" khong nap tien, "0" nap the
	public static Texture2D screenOld;
}
