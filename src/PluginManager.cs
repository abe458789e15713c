using UnityEngine;

public static class PluginManager
{
	/// <summary>
	/// The version of the running platform's build, from GameSettings.
	/// </summary>
	public static string GetBundleVersion ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return GameSettings.IOS_GAME_VERSION.ToString ();
		}
		return GameSettings.ANDROID_GAME_VERSION.ToString ();
	}
}
