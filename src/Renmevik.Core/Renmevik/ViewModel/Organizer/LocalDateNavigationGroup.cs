/*
 * Navigation group for a date range, named by the length of the span. A one-day range gives the
 * today or yesterday resource string or a weekday name. A seven-day range gives the this-week or
 * last-week string or a calendar week, and longer ranges give month and year. CompareTo sorts
 * longer spans first, then weeks, then days, and orders groups of the same kind by start date.
 */
using Renmevik.Common;
using System;
using System.Globalization;

namespace Renmevik.ViewModel.Organizer
{
	public class LocalDateNavigationGroup : LocalNavigationGroupBase
	{
		private DateTime m_startDateQuery;
		private DateTime m_endDateQuery;

		public LocalDateNavigationGroup(DateTime startDateQuery, DateTime endDateQuery)
		{
			// A DateTime can never be null, so this check cannot fail on null.
			m_startDateQuery = Guard.ArgumentNull<DateTime>("startDateQuery", startDateQuery);
			m_endDateQuery = Guard.ArgumentNull<DateTime>("endDateQuery", endDateQuery);
		}

		public DateTime StartDateQuery
		{
			get
			{
				return m_startDateQuery;
			}
		}

		public DateTime EndDateQuery
		{
			get
			{
				return m_endDateQuery;
			}
		}

		public override string GroupName
		{
			get
			{
				// Only the whole-day part counts: 1 day 5 hours is treated as one day, while 23
				// hours is 0 days and falls through to null.
				TimeSpan intervalDate = m_endDateQuery - m_startDateQuery;

				if (intervalDate.Days == 1)
				{
					// Midnight is taken from the UTC date, and DateTime equality compares ticks
					// only, so a start at 00:00 on the current UTC day matches but a start at
					// 06:00 falls through to the weekday name.
					DateTime nowAtMidnight = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0);
					DateTime nowDayMinusOneAtMidnight = nowAtMidnight.Subtract(TimeSpan.FromDays(1));
					if (m_startDateQuery == nowAtMidnight)
					{
						return Renmevik.ViewModel.Organizer.Resources.OrganizerViewModelStrings.IDS_GROUPNAME_TODAY;
					}
					else if (m_startDateQuery == nowDayMinusOneAtMidnight)
					{
						return Renmevik.ViewModel.Organizer.Resources.OrganizerViewModelStrings.IDS_GROUPNAME_YESTERDAY;
					}
					else
					{
						// otherwise return day name if location date is DayOfTheWeek 
						return DataFormatter.FormatDateTime(m_startDateQuery, "{0:dddd}", CultureInfo.CurrentCulture);
					}
				}
				else if (intervalDate.Days == 7)
				{
					DateTime nowAtMidnight = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0);
					DateTime nowDayMinus7AtMidnight = nowAtMidnight.Subtract(TimeSpan.FromDays(7));
					// The range is this week when it straddles today's midnight and last week when
					// it straddles the midnight seven days back; e.g. with today the 10th, a range
					// from the 28th to the 4th covers the 3rd and reads as last week.
					if (m_startDateQuery <= nowAtMidnight
						&& m_endDateQuery > nowAtMidnight)
					{
						return Renmevik.ViewModel.Organizer.Resources.OrganizerViewModelStrings.IDS_GROUPNAME_THISWEEK;
					}
					else if (m_startDateQuery <= nowDayMinus7AtMidnight
						&& m_endDateQuery > nowDayMinus7AtMidnight)
					{
						return Renmevik.ViewModel.Organizer.Resources.OrganizerViewModelStrings.IDS_GROUPNAME_LASTWEEK;
					}

					return DataFormatter.FormatCalendarWeek(m_startDateQuery, Renmevik.ViewModel.Organizer.Resources.OrganizerViewModelStrings.IDS_GROUPNAME_WEEKFORMATTER, CultureInfo.CurrentCulture);
				}
				else if (intervalDate.Days > 7)
				{
					// Spans over seven days show month and year through the "y" pattern.
					return DataFormatter.FormatDateTime(m_startDateQuery, "{0:y}", CultureInfo.CurrentCulture);
				}

				return null;  // null instead of the Unknown; it is is safe since this class is only for local browsing
			}
		}

		#region IComparable

		public override int CompareTo(object obj)
		{
			LocalDateNavigationGroup other = (LocalDateNavigationGroup)obj;

			TimeSpan intervalDate = this.EndDateQuery - this.StartDateQuery;
			TimeSpan intervalDateOther = other.EndDateQuery - other.StartDateQuery;

			// Uses exact TimeSpan equality, unlike GroupName's whole-day test, so a span of one
			// day plus some hours counts as longer than a day here.
			if (intervalDate == TimeSpan.FromDays(1))
			{
				if (intervalDateOther == TimeSpan.FromDays(1))
				{
					return this.StartDateQuery.CompareTo(other.StartDateQuery);
				}
				else if (intervalDateOther > TimeSpan.FromDays(1))
				{
					// A day group sorts after any longer group.
					return 1;
				}
			}
			if (intervalDate == TimeSpan.FromDays(7))
			{
				if (intervalDateOther < TimeSpan.FromDays(7))
				{
					// A week group sorts before shorter groups and after longer ones.
					return -1;
				}
				else if (intervalDateOther == TimeSpan.FromDays(7))
				{
					return this.StartDateQuery.CompareTo(other.StartDateQuery);
				}
				else if (intervalDateOther > TimeSpan.FromDays(7))
				{
					return 1;
				}
			}
			if (intervalDate > TimeSpan.FromDays(7))
			{
				if (intervalDateOther <= TimeSpan.FromDays(7))
				{
					return -1;
				}
			}

			// Fallback for spans under a day and for pairs of longer-than-week groups.
			return this.StartDateQuery.CompareTo(other.StartDateQuery);
		}

		#endregion
	}

}
