/*
 * Holds time-tracking entries and returns the first whose date falls on a given day, or null when
 * none does.
 */
using System;
using System.Collections.ObjectModel;


namespace DataProcessingBlocks
{

	/// <summary>
	/// Collection class of type TimeTrackingAddEntry
	/// </summary>
	public class TimeTrackingAddCollection : Collection<TimeTrackingAddEntry>
	{
		public TimeTrackingAddEntry FindTimeTrackingAddEntry(DateTime date)
		{


			foreach (TimeTrackingAddEntry value in this)
			{
				// Only the calendar day is compared; the time of day is ignored on both sides.
				if (value.TimeTrackingDate.Date == date.Date)
					return value;
			}

			return null;
		}
	}

}
