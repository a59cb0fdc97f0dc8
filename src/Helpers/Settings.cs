/*
 * Exposes typed static properties over the cross-platform settings store. Each getter reads a
 * value under its private key and falls back to a default. Each setter writes back under the same
 * key, so a value survives until overwritten. Two public constants hold the service address and
 * application code.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace IconMobileApp.Helpers
{
    /// <summary>
    ///     Application Settings Properties
    /// </summary>
    public static class Settings
    {
        #region SETTINGS KEYS

        #region GENERAL AND SITE SPECIFIC VARIABLES

        /// <summary>
        /// Fallback for string settings, so an unset key reads as an empty string rather than null.
        /// </summary>
        private static readonly string SettingsDefault = string.Empty;

        public const string ServiceURL = "http://icon.api.service.example/";
        public const string ApplicationCode = "00000000-0000-0000-0000-000000000000";
        private const string SettingsKey = "settings_key";
        private const string VoiceAssistantX = "voiceAssistant";
        private const string VoiceAssistantSpeedX = "voiceAssistantSpeed";
        private const string SToken = "sToken";
        private const string UserFullnameX = "UserFullname";
        private const string UserIDX = "UserIDX";

        #endregion

        #endregion

        /// <summary>
        /// Resolved on each access rather than cached, so every property uses the current platform
        /// store.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        public static string SessionToken
        {
            get { return AppSettings.GetValueOrDefault(SToken, SettingsDefault); }
            set { AppSettings.AddOrUpdateValue(SToken, value); }
        }

        public static string UserFullname
        {
            get { return AppSettings.GetValueOrDefault(UserFullnameX, SettingsDefault); }
            set { AppSettings.AddOrUpdateValue(UserFullnameX, value); }
        }

        public static bool VoiceAssistant
        {
            // Defaults to true, so the voice assistant is on until a value is stored.
            get { return AppSettings.GetValueOrDefault(VoiceAssistantX, true); }
            set { AppSettings.AddOrUpdateValue(VoiceAssistantX, value); }
        }

        public static int UserID
        {
            // Reads 0 when no user ID has been stored.
            get { return AppSettings.GetValueOrDefault(UserIDX, 0); }
            set { AppSettings.AddOrUpdateValue(UserIDX, value); }
        }

        public static int VoiceAssistantSpeed
        {
            // Reads 8 when no speed has been stored.
            get { return AppSettings.GetValueOrDefault(VoiceAssistantSpeedX, 8); }
            set { AppSettings.AddOrUpdateValue(VoiceAssistantSpeedX, value); }
        }

        public static string GeneralSettings
        {
            get { return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault); }
            set { AppSettings.AddOrUpdateValue(SettingsKey, value); }
        }
    }
}
