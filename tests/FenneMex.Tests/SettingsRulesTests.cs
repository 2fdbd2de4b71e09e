/*
 * Exercises LocalSettingsService directly: ints and strings are kept only for a fixed set of keys.
 * The calendar view int lands in the shared CrossSettings store under "PresetCalendarKey" instead
 * of its own key. The bool, long, double and float setters throw, and their getters return type
 * defaults.
 */
using System;
using System.Linq;
using FenneMex.SettingsService;
using Plugin.Settings;
using Xunit;
using L = FenneMex.SettingsService.LocalSettingsService;

namespace FenneMex.Tests
{
    public class SettingsRulesTests
    {
        [Fact]
        public void IntKeysReachTheirSettingsAndTheCalendarViewIsThePresetCalendar()
        {
            var settings = new LocalSettingsService();
            // GetInt must still read this back as 2, although the CrossSettings checks below show
            // it is stored under another key.
            settings.SetInt(L.CalendarViewKey, 2);
            settings.SetInt(L.StrokeWidthKey, 5);
            settings.SetInt(L.StartPageKey, 1);
            settings.SetInt("AltraChiave", 9);

            // GetInt is passed as a method group, so the results follow the key order;
            // "AltraChiave" is not a known key and reads 0 despite SetInt(…, 9).
            Assert.Equal(new[] { 2, 5, 1, 0 }, new[] { L.CalendarViewKey, L.StrokeWidthKey, L.StartPageKey, "AltraChiave" }.Select(settings.GetInt));
            Assert.Equal(2, CrossSettings.Current.GetValueOrDefault("PresetCalendarKey", -1));
            Assert.Equal(-1, CrossSettings.Current.GetValueOrDefault(L.CalendarViewKey, -1));
            Assert.Equal(-1, CrossSettings.Current.GetValueOrDefault("AltraChiave", -1));
        }

        [Fact]
        public void EachStringKeyKeepsItsOwnValue()
        {
            var settings = new LocalSettingsService();
            var keys = new[] { L.UsernameKey, L.PasswordKey, L.MultisedeIdKey, L.CurrentInstructorsIdsKey, L.DeviceNameIdKey, L.GuidIdKey, "AltraChiave" };

            foreach (var key in keys)
            {
                settings.SetString(key, "valore di " + key);
            }

            // Take(6) pairs each known key with its stored text, while the seventh, "AltraChiave",
            // reads back as an empty string.
            Assert.Equal(keys.Take(6).Select(k => "valore di " + k).Concat(new[] { "" }), keys.Select(settings.GetString));
        }

        [Fact]
        public void BoolLongDoubleAndFloatAreNotStored()
        {
            var settings = new LocalSettingsService();

            Assert.Throws<NotSupportedException>(() => settings.SetBool(L.StrokeWidthKey, true));
            Assert.Throws<NotSupportedException>(() => settings.SetLong(L.StrokeWidthKey, 3));
            Assert.Throws<NotSupportedException>(() => settings.SetDouble(L.StrokeWidthKey, 3));
            Assert.Throws<NotSupportedException>(() => settings.SetFloat(L.StrokeWidthKey, 3));
            // An int stored on the same key still leaves the other getters at false, 0L, 0d and
            // 0f.
            settings.SetInt(L.StrokeWidthKey, 4);
            Assert.Equal(new object[] { false, 0L, 0d, 0f }, new object[] { settings.GetBool(L.StrokeWidthKey), settings.GetLong(L.StrokeWidthKey), settings.GetDouble(L.StrokeWidthKey), settings.GetFloat(L.StrokeWidthKey) });
        }
    }
}
