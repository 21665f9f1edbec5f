/*
 * Formats the time elapsed from a given moment until now as text using at most two units, largest
 * first. The TimeSpan is split into whole weeks, leftover days, hours and minutes; each nonzero
 * part is pluralized, and the first nonzero unit is paired with the next one. Seconds are ignored.
 */
using System;
using System.Web;
using StructureMap;

namespace Universum.Model.Services
{
    public static class PluralizeStringExtension
    {
        public static string Pluralize(this string originalString, int value)
        {
            // The number is prepended to a unit that begins with a space, so 1 with " minute"
            // gives "1 minute" and 3 gives "3 minutes".
            if (value == 1) return value + originalString;
            
            return (value + originalString) + "s";
        }
    }

    public class DurationServiceImpl : IDurationService
    {
        private const string MINUTE = " minute";
        private const string HOUR = " hour";
        private const string DAY = " day";
        private const string WEEK = " week";

        public string Since(DateTime dateTime)
        {
            // Uses local time. A future dateTime makes every component negative, so the result is
            // "less than a minute ".
            var timeSpan = DateTime.Now - dateTime;
            return get_from(timeSpan);
        }

        private string get_from(TimeSpan time_span)
        {
            var weeks = get_from_weeks(time_span);
            var days = get_from_days(time_span);
            var hours = get_from_hours(time_span);
            var minutes = get_from_minutes(time_span);

            var wholeWeeks = (weeks > 0) ? WEEK.Pluralize(weeks) : null;
            var wholeDays = (days > 0) ? DAY.Pluralize(days) : null;
            var wholeHours = (hours > 0) ? HOUR.Pluralize(hours) : null;
            var wholeMinutes = (minutes > 0) ? MINUTE.Pluralize(minutes) : "less than a minute ";

            // For example, 17 days and 5 hours gives 2 weeks plus 3 days, so "2 weeks and 3 days";
            // exactly 14 days gives just "2 weeks".
            if (wholeWeeks != null) return wholeDays == null ? wholeWeeks : wholeWeeks + " and " + wholeDays;
            if (wholeDays != null) return wholeHours == null ? wholeDays : wholeDays + " and " + wholeHours;
            // Hours are always paired with minutes, so 2 hours 0 minutes gives "2 hours and less
            // than a minute ".
            if (wholeHours != null) return wholeHours + " and " + wholeMinutes;
            return wholeMinutes;
        }

        private int get_from_weeks(TimeSpan time_span)
        {
            return time_span.Days / 7;
        }

        private int get_from_days(TimeSpan time_span)
        {
            return time_span.Days % 7;
        }

        private int get_from_hours(TimeSpan time_span)
        {
            return time_span.Hours;
        }

        private int get_from_minutes(TimeSpan time_span)
        {
            return time_span.Minutes;
        }
    }
}
