/*
 * Turns a TimeSpan into readable text without letting Humanizer exceptions escape. It tries the
 * current culture first, retries with en-GB if that throws, and returns an empty string if both
 * attempts fail.
 */
using System;
using System.Globalization;
using Humanizer;
using Humanizer.Localisation;

namespace GalmeDor.Models.DTO
{
    public static class HumanizerExtensions
    {
        public static string SafeHumanize(this TimeSpan time, TimeUnit? maxUnit = null)
        {
            try
            {
                // With a maxUnit, precision 1 keeps only the largest non-zero unit up to that cap,
                // so 90 minutes capped at Hour comes out as a single hour part.
                return maxUnit.HasValue ? time.Humanize(1, null, maxUnit.Value, TimeUnit.Millisecond, ", ") : time.Humanize();
            }
            catch (Exception)
            {
                try
                {
                    CultureInfo culture = new CultureInfo("en-GB");
                    return maxUnit.HasValue ? time.Humanize(1, culture, maxUnit.Value, TimeUnit.Millisecond, ", ") : time.Humanize(1, culture);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
    }
}
