/*
 * Defines date format strings and measures the time elapsed since a start moment, using local time
 * from DateTime.Now.
 */
using System;

namespace Util
{
	public class DateUtil
	{
        public static string FORMAT_ISO_8601 = "yyyy-MM-dd";
        public static string FORMAT_ISO_8601_TIME = FORMAT_ISO_8601 + "-HHHmmss";
        public static string FORMAT_ISO_8601_LONG_TIME = FORMAT_ISO_8601 + " HHH:mm:ss";
        public static TimeSpan GetTimeSpanForNow(DateTime start)
        {
            return DateTime.Now.Subtract(start);
        }
	}
}
