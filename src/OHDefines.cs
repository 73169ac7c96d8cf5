// The game's shared definitions.
public static class OHDefines
{
    public const int TUTORIAL_END = GameManager.GAMESTT_TUTORIAL_END;
    public const string BGM_HOME = "bgm01";
    // The PlayerPrefs key of the master versions (a JSON object of name to version).
    public const string MST_VER = "mst_ver";
}
