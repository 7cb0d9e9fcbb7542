/*
 * Converts between DateTime values and millisecond counts from the Unix epoch, and holds shared
 * static state for server time. offsetTimestamp shifts GetUtcNowMillisOffset, and serverTimeZone,
 * in hours, shifts ConvertToServerTime.
 */
using System;

namespace Corgi {
    public static class CorgiTime {

        public static double ConvertToTimestamp(DateTime dt) {
            // The epoch is made local before subtracting, so a local dt gives milliseconds since
            // the Unix epoch.
            TimeSpan span = dt - (new DateTime(1970, 1, 1)).ToLocalTime();
            return span.TotalMilliseconds;
        }
        public static long offsetTimestamp = 0;
        public static long serverTimestamp = 0;
        public static long pastResetServerTimestamp = 0;
        public static long resetServerTimestamp = 0;
        public static long lastRequestTimestamp = 0;
        public static double serverTimeZone = 0;

        public static long GetUtcNowMillis() {
            TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1));
            return (long)span.TotalMilliseconds;
        }

        public static long GetUtcNowMillisOffset() {
            TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1));
            // offsetTimestamp is added unchanged: with an offset of 5000, this returns five
            // seconds past GetUtcNowMillis.
            return (long)span.TotalMilliseconds + offsetTimestamp;
        }

        public static long GetUtcNowTimeOfDayMillis() {
            TimeSpan span = DateTime.UtcNow.TimeOfDay;

            return (long)span.TotalMilliseconds;
        }
        public static long Get24HourTimestamp() {
            // 86,400,000: one day in milliseconds.
            return 24 * 60 * 60 * 1000;
        }

        public static DateTime ConvertToDatetime(double timestamp) {
            DateTime ret = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // ToLocalTime reads the Unspecified epoch as UTC, so the result is the local time of
            // that instant.
            ret = ret.AddMilliseconds(timestamp).ToLocalTime();
            return ret;
        }

        public static DateTime ConvertToDatetime(long timestamp) {
            DateTime ret = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            ret = ret.AddMilliseconds(timestamp).ToLocalTime();
            return ret;
        }

        public static DateTime ConvertToUniversalTime(long timestamp) {
            DateTime ret = ConvertToDatetime(timestamp).ToUniversalTime();
            return ret;
        }

        public static DateTime ConvertToUniversalTime(double timestamp) {
            DateTime ret = ConvertToDatetime(timestamp).ToUniversalTime();
            return ret;
        }

        public static DateTime ConvertToServerTime(long timestamp) {
            // Goes to UTC and adds serverTimeZone hours; with 9, timestamp 0 gives 09:00 on the
            // epoch day.
            DateTime ret = ConvertToUniversalTime(timestamp).AddHours(serverTimeZone);
            return ret;
        }

        public static DateTime ConvertToServerTime(double timestamp) {
            DateTime ret = ConvertToUniversalTime(timestamp).AddHours(serverTimeZone);
            return ret;
        }
    }
}
