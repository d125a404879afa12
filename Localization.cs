using Translations;

/// <summary>
/// A text by ID in the current language, one getter for each table.
/// </summary>
public static class Localization
{
    /// <summary>
    /// One of Row's columns: en, fr, es, it or pl.
    /// </summary>
    public static string language = "en";

    public static string getPopup(string ID) => Get(Popups.Instance, ID);
    public static string getSettings(string ID) => Get(Settings.Instance, ID);
    public static string getUpdaterManager(string ID) => Get(UpdaterManagerTexts.Instance, ID);
    public static string getGeneric(string ID) => Get(Generic.Instance, ID);
    public static string getKolossusUpdater(string ID) => Get(SelfUpdaterTexts.Instance, ID);

    static string Get(DB table, string ID)
    {
        // GetRow has logged an unknown ID; "NF:" keeps it visible on screen, as OptionButton does.
        Row row = table.GetRow(ID);
        return row == null ? "NF:" + ID : row.GetStringData(language);
    }
}
