/*
 * Adapts the static preferences to a key-based get/set interface by matching the incoming key
 * against known constants and forwarding to the corresponding property. Only string and int values
 * are backed by storage. The bool, double, long and float getters return their type's default for
 * any key, and the matching setters throw NotSupportedException. Unknown keys read as 0 or an
 * empty string and are ignored on write, so a misspelled key gives no error.
 */
using System;
using FenneMex.SettingsService;

namespace FenneMex.SettingsService
{
    public class LocalSettingsService : ILocalSettingsService
    {
        /// <summary>
        /// Fallback values for unsupported types and unknown keys: false, 0, 0L, 0.0, empty string
        /// and 0f.
        /// </summary>
        const bool BoolDefault = default(bool);
        const int IntDefault = default(int);
        const long LongDefault = default(long);
        const double DoubleDefault = default(double);
        const string StringDefault = "";
        const float FloatDefault = default(float);
        /// <summary>
        /// These strings only choose a branch below; the data is stored under the constants
        /// AppSettings declares for itself.
        /// </summary>
        public const string UsernameKey = "UsernameKey";
        public const string PasswordKey = "PasswordKey";
        public const string GuidIdKey = "GuidIdKey";
        public const string MultisedeIdKey = "MultisedeIdKey";
        public const string CurrentInstructorsIdsKey = "CurrentInstructorsIdsKey";
        /// <summary>
        /// Selects AppSettings.PresetCalendar, whose storage key is a different string, so changing
        /// this value does not move where the data lives.
        /// </summary>
        public const string CalendarViewKey = "CalendarViewKey";
        public const string DeviceNameIdKey = "DeviceNameIdKey";
        public const string StrokeWidthKey = "StrokeWidthKey";
        public const string StartPageKey = "StartPageKey";

        public bool GetBool(string key)
        {
            return BoolDefault;
        }

        public double GetDouble(string key)
        {
            return DoubleDefault;
        }

        /// <summary>
        /// key must not be null, since Equals is called on it. Example: GetInt(StartPageKey)
        /// returns AppSettings.StartPage, while GetInt("Other") returns 0.
        /// </summary>
        public int GetInt(string key)
        {
            if (key.Equals(StrokeWidthKey))
            {
                return AppSettings.StrokeWidth;
            }
            else if (key.Equals(CalendarViewKey))
            {
                return AppSettings.PresetCalendar;
            }
            else if (key.Equals(StartPageKey))
            {
                return AppSettings.StartPage;
            }
            return IntDefault;
        }

        public long GetLong(string key)
        {
            return LongDefault;
        }

        /// <summary>
        /// PasswordKey goes through AppSettings.Password, which blocks on secure storage and may
        /// move a plain-store value into secure storage as a side effect of this read.
        /// </summary>
        public string GetString(string key)
        {
            if (key.Equals(PasswordKey))
            {
                return AppSettings.Password;
            }
            if (key.Equals(UsernameKey))
            {
                return AppSettings.Username;
            }
            if(key.Equals(MultisedeIdKey))
            {
                return AppSettings.MultisedeId;
            }
            if (key.Equals(CurrentInstructorsIdsKey))
            {
                return AppSettings.CurrentInstructorsIds;
            }
            if (key.Equals(DeviceNameIdKey))
            {
                return AppSettings.DeviceNameIdValue;
            }
            if (key.Equals(GuidIdKey))
            {
                return AppSettings.GuidId;
            }
            return StringDefault;
        }

        public float GetFloat(string key)
        {
            return FloatDefault;
        }

        public void SetBool(string key, bool value)
        {
            throw new NotSupportedException();
        }

        public void SetDouble(string key, double value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Keys other than the three int keys are skipped without an error, unlike the
        /// unsupported-type setters, which throw.
        /// </summary>
        public void SetInt(string key, int value)
        {
            if (key.Equals(StrokeWidthKey))
            {
                AppSettings.StrokeWidth = value;
            }
            else if(key.Equals(CalendarViewKey))
            {
                AppSettings.PresetCalendar = value;
            }
            else if (key.Equals(StartPageKey))
            {
                AppSettings.StartPage = value;
            }
        }

        public void SetLong(string key, long value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Independent ifs rather than else-if; since the key constants are distinct, at most one
        /// branch runs. Writing null or empty under PasswordKey removes the stored password.
        /// </summary>
        public void SetString(string key, string value)
        {
            if (key.Equals(UsernameKey))
            {
                AppSettings.Username = value;
            }
            if(key.Equals(PasswordKey))
            {
                AppSettings.Password = value;
            }
            if(key.Equals(MultisedeIdKey))
            {
                AppSettings.MultisedeId = value;
            }
            if(key.Equals(CurrentInstructorsIdsKey))
            {
                AppSettings.CurrentInstructorsIds = value;
            }                    
            if (key.Equals(DeviceNameIdKey))
            {
                AppSettings.DeviceNameIdValue = value;
            }
            if(key.Equals(GuidIdKey))
            {
                AppSettings.GuidId = value;
            }
        }

        public void SetFloat(string key, float value)
        {
            throw new NotSupportedException();
        }
    }
}
