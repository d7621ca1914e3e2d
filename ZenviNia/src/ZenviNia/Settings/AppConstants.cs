using System.Reflection;

namespace ZenviNia
{
    internal static class AppConstants
    {
        /// <summary>
        /// Name of the application settings file.
        /// </summary>
        internal const string JSON_APP_SETTINGS_NAME = "appSettings.json";

        /// <summary>
        /// The build part of this assembly's version.
        /// </summary>
        internal static int BuildNumber
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.Build; }
        }
    }

    internal static class ErrorMessages
    {
        /// <summary>
        /// The name messages give for the plug-in.
        /// </summary>
        internal const string ProductName = "ZenviNia";
    }
}
