/*
 * Exposes typed, app-wide preferences as static properties backed by the cross-platform settings
 * store, each property pairing a fixed key with a default returned when nothing is stored. Every
 * getter reads the store on each access and every setter writes straight through, so there is no
 * in-memory cache to keep in step. The password is the exception: it is kept in Xamarin.Essentials
 * secure storage. A value still found under the same key in the plain store is moved over the
 * first time it is read. Callers use these members directly or through the key-based service that
 * dispatches to them.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Essentials;

namespace FenneMex.SettingsService
{
    internal static class AppSettings
    {
        /// <summary>
        /// Resolved on every access rather than cached, so each read and write goes to whatever
        /// CrossSettings.Current returns at that moment.
        /// </summary>
        private static ISettings Settings => CrossSettings.Current;
        private const string StrokeWidthKey = "StrokeWidthKey";

        #region Username
        private const string UsernameKey = "UsernameKey";

        private static readonly string UsernameDefault = string.Empty;

        public static string Username
        {
            get => Settings.GetValueOrDefault(UsernameKey, UsernameDefault);
            set => Settings.AddOrUpdateValue(UsernameKey, value);
        }
        #endregion

        #region Password
        private const string PasswordKey = "PasswordKey";

        private static readonly string PasswordDefault = string.Empty;

        public static string Password
        {
            get
            {
                // Blocks the calling thread until the secure-storage read completes; a null result
                // means nothing has been saved there under this key.
                var stored = SecureStorage.GetAsync(PasswordKey).GetAwaiter().GetResult();
                if (stored != null)
                {
                    return stored;
                }

                // Falls back to the plain settings store under the same key; when nothing is there
                // the empty default comes back and is returned as is.
                var previous = Settings.GetValueOrDefault(PasswordKey, PasswordDefault);
                if (!string.IsNullOrEmpty(previous))
                {
                    // Copies a non-empty plain-store value into secure storage and deletes it from
                    // the plain store, so the next read returns from the secure-storage branch
                    // above.
                    StorePassword(previous);
                }
                return previous;
            }
            set => StorePassword(value);
        }

        /// <summary>
        /// Null or empty clears the secure entry and anything else overwrites it; in both cases the
        /// plain-store entry under the same key is removed afterwards.
        /// </summary>
        private static void StorePassword(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                SecureStorage.Remove(PasswordKey);
            }
            else
            {
                SecureStorage.SetAsync(PasswordKey, value).GetAwaiter().GetResult();
            }
            // Runs on both branches so no copy is left in the plain store after any write.
            Settings.Remove(PasswordKey);
        }
        #endregion 

        #region GuidId
        private const string GuidIdKey = "GuidIdKey";

        private static readonly string GuidIdDefault = string.Empty;

        public static string GuidId
        {
            get => Settings.GetValueOrDefault(GuidIdKey, GuidIdDefault);
            set => Settings.AddOrUpdateValue(GuidIdKey, value);
        }
        #endregion

        #region MultiSedeId
        private const string MultisedeIdKey = "MultisedeIdKey";

        private static readonly string MultisedeIdDefault = string.Empty;

        public static string MultisedeId
        {
            get => Settings.GetValueOrDefault(MultisedeIdKey, MultisedeIdDefault);

            set => Settings.AddOrUpdateValue(MultisedeIdKey, value);
        }
        #endregion

        #region Preset Calendar for numeroGiorni multifunction in schedule View

        private const string PresetCalendarKey = "PresetCalendarKey";

        private static readonly int PresetCalendarDefault = 0;

        /// <summary>
        /// The key-based service reaches this property through its calendar-view key, while the
        /// value itself is stored under PresetCalendarKey.
        /// </summary>
        public static int PresetCalendar
        {
            get => Settings.GetValueOrDefault(PresetCalendarKey, PresetCalendarDefault);

            set => Settings.AddOrUpdateValue(PresetCalendarKey, value);
        }
        #endregion

        #region Current Instructors Ids for Instructors Filter in Schedule View

        private const string CurrentInstructorsIdsKey = "CurrentInstructorsIdsKey";

        /// <summary>
        /// Empty string when unset; the ids text is stored and returned untouched, with no parsing
        /// here.
        /// </summary>
        private static readonly string CurrentInstructorsIdsDefault = "";

        public static string CurrentInstructorsIds
        {
            get => Settings.GetValueOrDefault(CurrentInstructorsIdsKey, CurrentInstructorsIdsDefault);
            set => Settings.AddOrUpdateValue(CurrentInstructorsIdsKey, value);
        }
        #endregion

        #region Device Name
        private const string DeviceNameIdKey = "DeviceNameIdKey";

        private static readonly string DeviceNameIdDefault = "";

        public static string DeviceNameIdValue
        {
            get => Settings.GetValueOrDefault(DeviceNameIdKey, DeviceNameIdDefault);
            set => Settings.AddOrUpdateValue(DeviceNameIdKey, value);
        }
        #endregion

        #region StrokeWidth
        private static readonly int StrokeWidthDefault = 0;

        public static int StrokeWidth
        {
            get => Settings.GetValueOrDefault(StrokeWidthKey, StrokeWidthDefault);

            set => Settings.AddOrUpdateValue(StrokeWidthKey, value);
        }
        #endregion
        #region StartPage
        private const string StartPageKey = "StartPageKey";

        private static readonly int StartPageDefault = 0;

        /// <summary>
        /// Zero when nothing is stored, which the start-page picker shows as its first option,
        /// Home.
        /// </summary>
        public static int StartPage
        {
            get => Settings.GetValueOrDefault(StartPageKey, StartPageDefault);

            set => Settings.AddOrUpdateValue(StartPageKey, value);
        }
        #endregion
    }
}
