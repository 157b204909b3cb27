using UnityEngine;

public class Utils {
	/// <summary>
	/// First run after install: records the version that was installed.
	/// </summary>
	public static void FreshInstall() {
		PlayerPrefs.SetString(CONST.KEY_BUNDEL_ID, CONST.APP_VERSION);
	}

	/// <summary>
	/// The device's genuineness check decides; where it is not available the app is not valid.
	/// </summary>
	public static bool IsValidApp() {
		return iPhoneUtils.isApplicationGenuineAvailable && iPhoneUtils.isApplicationGenuine;
	}
}
