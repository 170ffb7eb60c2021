public class Constant {
	// content provider id sent at login and charging; the register request (TuSocketSend.regedit) sends "cpid" 1
	public const int CP = 1;
	// the app's bundle id sent at login; the real id is not in these sources
	public const string BUNDLE_ID = "com.example.cardgame";
}
