/*
 * WriteLine builds a prefix of a timestamp and the managed thread id in front of the format
 * string. It keeps the result only in its own parameter, and WriteLog has an empty body.
 */
using System;
using System.Threading;

namespace NoPass.Utils
{
    public static class Logger
    {
		private static int LOG_LEVEL = 1;
		public static void WriteLine(string format, params Object[] arg)
		{
			// "hh" is a 12-hour clock with no AM/PM marker.
			string d = DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff");
			format = d + "  " + Thread.CurrentThread.ManagedThreadId + "  " + format;
		}

		public static void WriteLog(string msg)
		{
		}
    }
}
