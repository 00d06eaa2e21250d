// Stand-in for the game's localization: the instance and the selected language.
public class Localization
{
    public static Localization instance;

    // Set by the host.
    public string SelectedLanguage = "English";

    public string GetSelectedLanguage() => SelectedLanguage;
}
