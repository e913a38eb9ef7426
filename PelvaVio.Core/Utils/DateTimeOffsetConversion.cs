#region

using System;
using BelnoRen.Exceptions;

#endregion

namespace PelvaVio.Core.Utils
{
	public class DateTimeOffsetConversion
	{
		/// <summary>
		/// Fixed UTC-6; it does not follow daylight saving.
		/// </summary>
		public static readonly TimeSpan DBTimeZoneOffset = new TimeSpan( -06, 0, 0 );

		/// <summary>
		/// Converts a DateTimeOffset into a DateTime that represents the time in the database's time zone. This is intended to
		/// be relative to central time regardless of the user's timezone.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		/// <remarks>In the absence of a cast error, this function returns a DateTime of kind Unspecified</remarks>
		public static DateTime FromDateTimeOffset( DateTimeOffset dateTime )
		{
			// The extremes map across unchanged, because shifting them by six hours would fall
			// outside the DateTime range and throw.
			if ( dateTime == DateTimeOffset.MinValue )
				return System.DateTime.MinValue;

			if ( dateTime == DateTimeOffset.MaxValue )
				return System.DateTime.MaxValue;
			else
				return dateTime.ToOffset( DBTimeZoneOffset ).DateTime;

		}

		/// <summary>
		/// Converts a DateTime into a DateTimeOffset that represents the time in the database's time zone. This is intended to
		/// be relative to central time regardless of the user's timezone.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		/// <remarks>In the absence of a cast error, this function will return a DateTimeOffset with an offset of -6:00</remarks>
		public static DateTimeOffset FromDateTime( DateTime dateTime )
		{
			if ( dateTime == DateTime.MinValue )
				return DateTimeOffset.MinValue;

			if ( dateTime == DateTime.MaxValue )
				return DateTimeOffset.MaxValue;
			else
				return new DateTimeOffset( dateTime, DBTimeZoneOffset );
		}

		public static DateTime LocalizeDateTimeOffset( DateTimeOffset dateTime )
		{
			if ( dateTime == DateTimeOffset.MinValue )
				return System.DateTime.MinValue;

			if ( dateTime == DateTimeOffset.MaxValue )
				return System.DateTime.MaxValue;
			else
				return dateTime.ToLocalTime().DateTime;
		}

	}
}
