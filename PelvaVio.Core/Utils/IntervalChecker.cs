/*
 * Decides whether a time falls in any of a comma-separated list of hour ranges such as "8-12,
 * 13:30-17", where "*" means always. The text is split once at construction, and each entry is
 * parsed again on every check.
 */
#region

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

#endregion

namespace PelvaVio.Core.Utils
{
	public class IntervalChecker
	{
		/// <summary>
		/// The regex string that can be used to parse the hours into matches.
		/// </summary>
		const string HoursRegex = @"(?<starthour>\d{1,2})(:(?<startminute>\d{2}))?-(?<endhour>\d{1,2})(:(?<endminute>\d{2}))?";
		/// <summary>
		/// The list of intervals created by this instance.
		/// </summary>
		private readonly List<string> _interval = new List<string>();

		public IntervalChecker( string interval )
		{
			//Format is comma separated values
			foreach ( string inter in interval.Split( ',' ) )
			{
				_interval.Add( inter.Trim() );
			}

		}

		public bool Check( DateTime now )
		{
			foreach ( string i in _interval )
			{
				// A "*" entry anywhere wins before any range is parsed.
				if ( i.Equals( "*" ) )
				{
					return true;
				}
			}


			// An entry that does not fit the pattern yields empty groups, and parsing an empty
			// string throws; that ends the whole check with false, even if a later entry would
			// match.
			try
			{
				//Check the intervals
				foreach ( string i in _interval )
				{
					Match m = Regex.Match( i, HoursRegex );
					string hourStart = m.Groups[ "starthour" ].Value;
					string hourEnd = m.Groups[ "endhour" ].Value;
					string minuteStart = m.Groups[ "startminute" ].Success ? m.Groups[ "startminute" ].Value : "0";
					string minuteEnd = m.Groups[ "endminute" ].Success ? m.Groups[ "endminute" ].Value : "0";

					int hs = Int32.Parse( hourStart );
					int he = Int32.Parse( hourEnd );
					int ms = Int32.Parse( minuteStart );
					int me = Int32.Parse( minuteEnd );

					// For "9:30-17": at 9:45 the start-hour test passes because 45 >= 30, at 17:00
					// the end-hour test passes because 0 <= 0, at 12:10 the hour lies strictly
					// between, and at 17:01 nothing matches.
					if ( now.Hour == hs && now.Hour == he && now.Minute >= ms && now.Minute <= me )
					{
						return true;
					}
					if ( now.Hour == hs && now.Hour != he && now.Minute >= ms )
					{
						return true;
					}
					if ( now.Hour == he && now.Hour != hs && now.Minute <= me )
					{
						return true;
					}
					if ( now.Hour > hs && now.Hour < he )
					{
						return true;
					}
				}
			}
			catch ( Exception )
			{
			}
			return false;
		}
	}
}
