using System;
using System.Globalization;

public class Save {
	// settings
	public static bool isSound = true;
	public static bool isVibrate = true;
	public static bool isAutoInvite = true;
	public static bool m_isHiddenBuyGold;
	public static bool isTraking;
	// app state between scenes
	public static string lastScene = "SelectZone";
	public static bool isBack;
	public static bool isXocDia;
	public static bool isRegisterAccount;
	public static string strNotify = string.Empty;
	public static string strBonusFirstLogin = string.Empty;
	public static string urlWeb = string.Empty;

	/// <summary>
	/// "1000000" -> "1,000,000" ; "-5000" -> "-5,000" ; "0" -> "0"
	/// </summary>
	public static string convertMoney(string value)
	{
		if (value == null || value.Equals(string.Empty))
		{
			return string.Empty;
		}
		// "#,0" as the "0,0" of the other convertMoney helpers, without their leading zero below 10
		return Convert.ToInt64(value).ToString("#,0", CultureInfo.InvariantCulture);
	}
}
