using System;
using System.IO;

using Newtonsoft.Json;

namespace ZenviNia
{
    /// <summary>
    /// Options kept between sessions in the application settings file: the number format and
    /// the licence message choice, and the latest date the plug-in has started on (encoded by
    /// DateCodec as "yyyyMMdd"). A new instance reads the saved file when there is one.
    /// </summary>
    public class MelmeBexOptions
    {
        /// <summary>
        /// The latest start date seen; it begins at 1 January 2000, so any first start moves it
        /// on to that day.
        /// </summary>
        public string binary = DateCodec.Encode("20000101");
        /// <summary>
        /// Numbers are written and read with a decimal point; otherwise with a decimal comma.
        /// </summary>
        public bool bDOT = true;
        /// <summary>
        /// The licence message is not shown when a licence check refuses.
        /// </summary>
        public bool bSuppressLicense = false;

        public MelmeBexOptions()
        {
            string path = SettingsPath(AppConstants.JSON_APP_SETTINGS_NAME);
            if (!File.Exists(path))
                return;
            // A file that cannot be read or parsed leaves the defaults in place.
            try
            {
                JsonConvert.PopulateObject(File.ReadAllText(path), this);
            }
            catch (IOException) { }
            catch (JsonException) { }
        }

        /// <summary>
        /// Writes the options to the settings file of that name and returns its path.
        /// </summary>
        public string SaveAppSettingsFile(string name)
        {
            string path = SettingsPath(name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
            return path;
        }

        private static string SettingsPath(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZenviNia", name);
        }
    }
}
