/// <summary>
/// Settings shared by every scene.
/// </summary>
public static class GameSetting {
	public static bool isOpenMusic = true;
	public static bool isPlayeSounds = true;
	public static bool isCanTalk;
	public static bool isCan;
	public static int loadingId;
	public static int levelId;
	public static bool pausing;
	public static bool B;
}
