/// <summary>
/// Static read-only build settings: per-platform game version numbers, tracking IDs and keys for
/// Android and iOS, the server host address, and a debug flag that is set to false.
/// </summary>
public static class GameSettings
{
	public static readonly int IOS_GAME_VERSION = 1;
	public static readonly int ANDROID_GAME_VERSION = 1;
	public static readonly int PARTYTRACK_ID_ANDROID = 0;
	public static readonly string PARTYTRACK_KEY_ANDROID = "YOUR_PARTYTRACK_ANDROID_KEY";
	public static readonly int PARTYTRACK_ID_IOS = 0;
	public static readonly string PARTYTRACK_KEY_IOS = "YOUR_PARTYTRACK_IOS_KEY";
	public static readonly int PARTYTRACK_REIN_ANDROID;
	public static readonly int PARTYTRACK_TUTO_ANDROID;
	public static readonly int PARTYTRACK_REIN_IOS;
	public static readonly int PARTYTRACK_TUTO_IOS;
	public static readonly string HOST_URL = "http://app.game.example";
	public static readonly bool isDebug = false;
}
