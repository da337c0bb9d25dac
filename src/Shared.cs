/*
 * Static helpers for forms and user controls. They cover label text with a greyed placeholder,
 * window placement remembered per form class, and conversion of loosely typed values into dates
 * that fit the SQL datetime range and carry a UTC or local kind. They also play one audio file at
 * a time through NAudio. The placement methods share one dictionary, so RestoreFormLocationAndSize
 * has nothing to apply until SaveFormLocationAndSize has run for that form class. The audio
 * methods share one output device and one file reader held in static fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenLib.Utils;
using NAudio.Wave;

namespace WeighbridgeModule
{
    /// <summary>
    /// Shared functions to be shared between any UserControl and/or Forms.
    /// </summary>
    static class Shared
    {
        /// <summary>
        /// Snapshot of a form's bounds and window state, taken by SaveFormLocationAndSize and read
        /// by RestoreFormLocationAndSize.
        /// </summary>
        private class FormLocationSize
        {
            public Point Location { get; set; }
            public Size Size { get; set; }
            public FormWindowState WindowState { get; set; }
        }

        /// <summary>
        /// Keyed by the form's runtime type name without namespace, so every instance of one form
        /// class shares a slot and the latest save wins. Entries live only as long as the process.
        /// </summary>
        private static Dictionary<String, FormLocationSize> _formLocSize = new Dictionary<string, FormLocationSize>();

        /// <summary>
        /// Null or empty text shows nullText in grey, and real text uses the normal window text
        /// colour, so the colour tells a placeholder from a value.
        /// </summary>
        public static void SetLabelText(Label label, string text, string nullText)
        {
            if (String.IsNullOrEmpty(text))
            {
                label.Text = nullText;
                label.ForeColor = SystemColors.GrayText;
            }
            else
            {
                label.Text = text;
                label.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Same rule for tool strip labels, which are not Controls and so need their own overload.
        /// </summary>
        public static void SetLabelText(ToolStripLabel label, string text, string nullText)
        {
            if (String.IsNullOrEmpty(text))
            {
                label.Text = nullText;
                label.ForeColor = SystemColors.GrayText;
            }
            else
            {
                label.Text = text;
                label.ForeColor = SystemColors.WindowText;
            }
        }

        public static void SaveFormLocationAndSize(Form form)
        {
            if (form == null)
                return;

            string formName = form.GetType().Name;
            // Indexer assignment overwrites an earlier snapshot for the same form class instead of
            // throwing on a duplicate key.
            _formLocSize[formName] = new FormLocationSize
            {
                Location = form.Location,
                Size = form.Size,
                WindowState = form.WindowState
            };
        }

        public static void RestoreFormLocationAndSize(Form form)
        {
            if (form == null)
                return;

            string formName = form.GetType().Name;
            FormLocationSize formLocSize = null;
            // A form class that was never saved is left exactly as it is.
            if (_formLocSize.TryGetValue(formName, out formLocSize))
            {
                // A minimized snapshot is restored as Normal so the form does not reopen
                // minimized. This also rewrites the stored entry.
                if (formLocSize.WindowState == FormWindowState.Minimized)
                    formLocSize.WindowState = FormWindowState.Normal;
                form.WindowState = formLocSize.WindowState;
                // Bounds are applied only in Normal state. StartPosition must be Manual, or
                // WinForms replaces the restored Location with its default start position when the
                // form is shown.
                if (form.WindowState == FormWindowState.Normal)
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Size = formLocSize.Size;
                    form.Location = formLocSize.Location;
                }
            }
        }

        private static readonly string LogSource = "Shared";

        /// <summary>
        /// Finds the inner most exception.
        /// </summary>
        /// <returns>The find inner most exception.</returns>
        /// <param name="ex">Ex.</param>
        public static Exception FindInnerMostException(Exception ex)
        {
            if (ex == null)
			{
                return null;
            }
            // Recurses down the InnerException chain: A wrapping B wrapping C returns C, and an
            // exception with no inner one returns itself.
            if (ex.InnerException == null)
            {
                return ex;
            }
            return FindInnerMostException(ex.InnerException);
        }
        /// <summary>
        /// Returns null for null input, for unconvertible values (logged as errors) and for years
        /// before 1753. A Local value is shifted to UTC, while an Unspecified value keeps its clock
        /// reading and is only marked Utc.
        /// </summary>
        public static DateTime? GetSQLCompatibleDateTimeUtc(object value)
        {
            if (value == null)
                return null;

            try
			{
                var dt = Convert.ToDateTime(value);
                // 1753 is the lower bound of the SQL Server datetime type, so values such as
                // DateTime.MinValue become null instead of failing on insert.
                if (dt.Year < 1753)
                    return null;
                if (dt.Kind == DateTimeKind.Local)
                    dt = dt.ToUniversalTime();
                else if (dt.Kind == DateTimeKind.Unspecified)
                    dt = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
                return dt;
			} catch (Exception ex) {
				Logger.Error(LogSource, String.Format("Error when converting \"{0}\" to DateTime: {1}", value, ex.Message));
			}
			return null;
        }

        public static DateTime? GetSQLCompatibleDateTimeLocal(object value)
        {
            // Unlike the UTC variant, this also treats a value whose ToString is empty as null,
            // which covers DBNull.Value and empty strings.
            if (value == null || string.IsNullOrEmpty(value.ToString()))
                return null;

            try
            {
                var dt = Convert.ToDateTime(value);
                if (dt.Year < 1753)
                    return null;
                return EnsureLocalTime(dt);
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, String.Format("Error when converting \"{0}\" to DateTime: {1}", value, ex.Message));
            }
            return null;
        }

        public static DateTime? GetSQLCompatibleDateTimeLocal(object date, object time)
        {
            // Adds a count of seconds to the date: midnight plus a time of 3600 gives 01:00 the
            // same day. Zero or negative seconds leave the date as it is.
            DateTime? dt = GetSQLCompatibleDateTimeLocal(date);
            if (!dt.HasValue) return null;

            // Converted outside any try block, so a time that cannot become an int throws to the
            // caller instead of being logged.
            int seconds = Convert.ToInt32(time);
            if (seconds > 0)
                dt += new TimeSpan(0, 0, seconds);
            return dt;
        }

        /// <summary>
        /// Reads a Windows file time (100-nanosecond ticks since 1601 UTC) and returns it as local
        /// time. It has no 1753 check, and failures are logged as warnings with a null result.
        /// </summary>
        public static DateTime? GetSQLCompatibleDateTimeLocalFromFileTime(object time)
        {
            DateTime? result = null;
            try
            {
                long filetime = Convert.ToInt64(time);
                result = DateTime.FromFileTime(filetime);
            }
            catch (Exception ex)
            {
                Logger.Warn(LogSource, String.Format("Failed to convert filetime \"{0}\": {1}", Convert.ToString(time), ex.Message));
            }
            return result;
        }

        /// <summary>
        /// Makes sure the <see cref="DateTime"/> is local time. Assumes it's utc time if not already local
        /// </summary>
        /// <param name="time"><see cref="DateTime"/> to check</param>
        /// <returns><see cref="DateTime"/> with local time</returns>
        public static DateTime? EnsureLocalTime(DateTime? time)
        {
            if (!time.HasValue)
                return time;

            // Only a Utc value is shifted. An Unspecified value keeps its clock reading and is
            // just marked Local.
            if (time.Value.Kind == DateTimeKind.Unspecified)
                return DateTime.SpecifyKind(time.Value, DateTimeKind.Local);
            if (time.Value.Kind == DateTimeKind.Utc)
                return time.Value.ToLocalTime();
            return time;
        }

        /// <summary>
        /// Parses day/month/year in that order. A two-digit year such as 24 becomes 2024, and
        /// anything other than exactly three slash-separated integers gives null.
        /// </summary>
        public static DateTime? GetDateTimeFromDDYYMM(string value)
        {
            string[] vals = value.Split(new char[] { '/' });
            if (vals.Length != 3)
                return null;

            int d = -1, m = -1, y = -1;
            if (int.TryParse(vals[0], out d) && int.TryParse(vals[1], out m) && int.TryParse(vals[2], out y))
            {
                if (y < 100)
                    y += 2000; // 2 digits Y assume 21st century

                // Checked before construction so an impossible day, such as 31 in a 30-day month,
                // returns null instead of throwing. The year check must come first because
                // DaysInMonth throws for years outside 1 to 9999.
                if (y < 1 || y > 9999 || m < 1 || m > 12 || d < 1 || d > DateTime.DaysInMonth(y, m))
                    return null; // Not a day of the calendar.

                return new DateTime(y, m, d, 0, 0, 0, DateTimeKind.Local);
            }
            return null;
        }

        /// <summary>
        /// One device and one reader for the whole application, so a new sound replaces any sound
        /// still playing.
        /// </summary>
        private static WaveOutEvent _audioOutputDevice;
        private static AudioFileReader _audioFile;

        public static void PlayAudioFile(String filename)
        {
            Logger.Info(LogSource, String.Format("Playing audio file \"{0}\"...", filename));
            // Stops and releases the current pair. Afterwards both fields are null, so the blocks
            // below build a fresh device and reader on each call.
            if (_audioOutputDevice != null)
            {
                _audioOutputDevice.Stop();
                DisposeAudio();
            }

            if (_audioOutputDevice == null) {
                _audioOutputDevice = new WaveOutEvent();
                _audioOutputDevice.PlaybackStopped += OnPlaybackStopped;
            }
            if (_audioFile == null)
            {
                // Exceptions from opening the file reach the caller.
                _audioFile = new AudioFileReader(filename);
                _audioOutputDevice.Init(_audioFile);
            }
			_audioOutputDevice.Play();
        }

        /// <summary>
        /// Unsubscribes before disposing so the released device no longer calls back, and nulls the
        /// fields so the next PlayAudioFile rebuilds them. Exceptions are logged as warnings and
        /// not rethrown.
        /// </summary>
        private static void DisposeAudio()
        {
            try
            {
                if (_audioOutputDevice != null)
                {
                    _audioOutputDevice.PlaybackStopped -= OnPlaybackStopped;
                    _audioOutputDevice.Dispose();
                    _audioOutputDevice = null;
                }
                if (_audioFile != null)
                {
                    _audioFile.Dispose();
                    _audioFile = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(LogSource, String.Format("Error occured when disposing audio: {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Raised when playback ends or is stopped. args.Exception carries any playback error, and
        /// the device and file are released either way.
        /// </summary>
        static void OnPlaybackStopped(object sender, StoppedEventArgs args)
        {
            Logger.Info(LogSource, String.Format("Stopped playing audio file. Error: \"{0}\".", args.Exception));
            DisposeAudio();
        }
    }
}
