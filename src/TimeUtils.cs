/*
 * Static helpers that convert between DateTime and whole seconds since the Unix epoch, with the
 * epoch shifted to local time, and compare calendar days.
 */
using System;
using UnityEngine;

public class TimeUtils
{
		public TimeUtils ()
		{
		}

		public static long GetNowTimeStamp ()
		{
				DateTime st = DateTime.Now;
				return ConvertDateTimeToLong (st);
		}

		/// <summary>
		/// 把long类型的秒值转为时间对象
		/// </summary>
		public static DateTime ConvertLongToDateTime (long seconds)
		{
				DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1, 0, 0, 0, 0));
				return dtStart.AddSeconds (seconds);
		}

		public static long ConvertDateTimeToLong (DateTime time)
		{

				// ToLocalTime treats the unspecified epoch as UTC, so local times map to true
				// epoch seconds.
				DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1, 0, 0, 0, 0));
				TimeSpan toNow = time.Subtract (dtStart);
				// Convert.ToInt64 rounds fractional seconds rather than truncating: 2.6 becomes 3.
				return Convert.ToInt64 (toNow.TotalSeconds);
		}

		public static bool IsSameDay (DateTime date1, DateTime date2)
		{
				bool isSame = false;
				if (date1.Date == date2.Date) {
						isSame = true;
				}
				return isSame;
		}
}
