/// <summary>
/// The launcher window's settings, as the settings popup reads and sets them.
/// </summary>
public static class WindowManager
{
    public static bool closeAfterPlay = false;

    /// <summary>
    /// Minutes between two refreshes of the games; 0 means never.
    /// </summary>
    public static int autoRefresh = 0;
}
