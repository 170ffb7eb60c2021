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

	// money without its unit, as GameInfo writes it: "1000000" -> "1,000,000"
	public static string convertMoney(string value)
	{
		return GameInfo.convertMoneyNum(value);
	}
}
