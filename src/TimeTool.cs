/*
 * Gives the absolute gap between two DateTime values in a chosen unit, with years and months
 * approximated as 365 and 30 days.
 */
using System;
using System.Collections.Generic;

public class TimeTool {
	private static Dictionary<string, int> agm;

	public TimeTool() {
	}

	public static int TimeDiff(DateTime dt1, DateTime dt2, string flag) {
		double num = 365.0;
		double num2 = 30.0;
		TimeSpan timeSpan = new TimeSpan(dt1.Ticks);
		TimeSpan timeSpan2 = new TimeSpan(dt2.Ticks);
		TimeSpan timeSpan3 = timeSpan.Subtract(timeSpan2).Duration();
		// Years and months round to nearest (548 days gives 2 years), other units truncate toward
		// zero, and an unknown flag returns 0.
		switch (flag) {
		case "y":
			return Convert.ToInt32((double)timeSpan3.Days / num);
		case "M":
			return Convert.ToInt32((double)timeSpan3.Days / num2);
		case "d":
			return (int)timeSpan3.TotalDays;
		case "h":
			return (int)timeSpan3.TotalHours;
		case "m":
			return (int)timeSpan3.TotalMinutes;
		case "s":
			return (int)timeSpan3.TotalSeconds;
		case "ms":
			return (int)timeSpan3.TotalMilliseconds;
		default:
			return 0;
		}
	}
}
