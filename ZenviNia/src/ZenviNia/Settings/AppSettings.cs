namespace ZenviNia
{
    /// <summary>
    /// The application's preferences. A default set exists from the start, so that the
    /// Grasshopper side, which never runs the Rhino plug-in's start-up, can read them too.
    /// </summary>
    public class AppSettings
    {
        public static AppSettings Preferences = new AppSettings();

        public MelmeBexOptions LicenseSettings = new MelmeBexOptions();
    }
}
