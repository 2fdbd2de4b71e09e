using System;
using static FenneMex.Enum.Enum;

namespace FenneMex.Utils
{
    /// <summary>
    /// Date conversions used with the cloud (Unix time, milliseconds from Config.StarterDateTime),
    /// week bounds (weeks run from Monday 00:00 to Sunday 23:59:59) and Italian day and month names.
    /// </summary>
    public static class SDateParser
    {
        private static readonly string[] _giorniEstesi = { "Domenica", "Lunedì", "Martedì", "Mercoledì", "Giovedì", "Venerdì", "Sabato" };
        private static readonly string[] _giorniBrevi = { "Dom", "Lun", "Mar", "Mer", "Gio", "Ven", "Sab" };
        private static readonly string[] _mesiEstesi = { "Gennaio", "Febbraio", "Marzo", "Aprile", "Maggio", "Giugno", "Luglio", "Agosto", "Settembre", "Ottobre", "Novembre", "Dicembre" };
        private static readonly string[] _mesiBrevi = { "Gen", "Feb", "Mar", "Apr", "Mag", "Giu", "Lug", "Ago", "Set", "Ott", "Nov", "Dic" };

        #region Conversioni

        /// <summary>
        /// Unix seconds of the given moment, as the "orario" of the bookings is stored. A local or
        /// unspecified date is taken as local time.
        /// </summary>
        public static int ToUnixDate(DateTime date)
        {
            return ToUnixDateTime(date);
        }

        public static int ToUnixDateTime(DateTime dateTime)
        {
            return (int)new DateTimeOffset(dateTime).ToUnixTimeSeconds();
        }

        public static long ToUnixDateTimeMilliseconds(DateTime dateTime)
        {
            return new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Milliseconds elapsed from Config.StarterDateTime, the scale of the booking change keys.
        /// </summary>
        public static long ToMillisecondFrom1900(DateTime dateTime)
        {
            return (long)(dateTime - Config.StarterDateTime).TotalMilliseconds;
        }

        #endregion

        #region Settimane

        /// <summary>
        /// Monday 00:00 of the week holding the date.
        /// </summary>
        public static DateTime GetLunediDellaData(DateTime date)
        {
            int giorniDaLunedi = ((int)date.DayOfWeek + 6) % 7;
            return date.Date.AddDays(-giorniDaLunedi);
        }

        /// <summary>
        /// Sunday 23:59:59 of the week holding the date.
        /// </summary>
        public static DateTime GetDomenicaDellaData(DateTime date)
        {
            return GetLunediDellaData(date).AddDays(7).AddSeconds(-1);
        }

        public static DateTime GetLunediDellaSettimanaPrecedente(DateTime date)
        {
            return GetLunediDellaData(date).AddDays(-7);
        }

        public static DateTime GetDomenicaDellaSettimanaSuccessiva(DateTime date)
        {
            return GetDomenicaDellaData(date).AddDays(7);
        }

        #endregion

        #region Nomi

        public static string GetGiornoDellaSettimana(ERappresentazioneData rappresentazione, DayOfWeek giorno)
        {
            return rappresentazione == ERappresentazioneData.Breve ? _giorniBrevi[(int)giorno] : _giorniEstesi[(int)giorno];
        }

        /// <summary>
        /// month runs from 1 (Gennaio) to 12 (Dicembre).
        /// </summary>
        public static string GetNomeDelMese(ERappresentazioneData rappresentazione, int month)
        {
            return rappresentazione == ERappresentazioneData.Breve ? _mesiBrevi[month - 1] : _mesiEstesi[month - 1];
        }

        #endregion
    }
}
