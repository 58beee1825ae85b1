using System.Configuration;

namespace DRATELOR
{
    /// <summary>
    /// Reads the program's appSettings (DRATELOR.exe.config).
    /// </summary>
    public static class AppSettingsLoader
    {
        /// <summary>
        /// The value of the setting key, or null when it is missing.
        /// </summary>
        public static string GetProperty(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
