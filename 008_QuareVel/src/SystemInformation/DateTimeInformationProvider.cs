/*
 * Supplies the current local time, the start of today (midnight) and the last millisecond of
 * today, each read fresh from the system clock.
 */
using System;

using QuareVel.Contracts.Services;

namespace QuareVel.SystemInformation
{
	public class DateTimeInformationProvider : IProvideDateTimeInformation
	{
	    public DateTime Now => DateTime.Now;

	    public DateTime Today
		{
			get
			{
				var now = DateTime.Now;

				return new DateTime(now.Year, now.Month, now.Day);
			}
		}

		public DateTime EndOfToday
		{
			get
			{
				var now = DateTime.Now;

				return new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999);
			}
		}
	}
}
