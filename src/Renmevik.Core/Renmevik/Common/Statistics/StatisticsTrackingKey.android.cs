/*
 * Fixed key strings for tracking: two top-level keys that mark a screen or a tracking event, and
 * the four field names of an event. Each one is a get-only property that returns a literal.
 */
namespace Renmevik.Common.Statistics
{
    public static class StatisticsTrackingKey
    {
        public static string Screen { get { return "renmevik_screen"; } }
        public static string TrackingEvent { get { return "renmevik_trackingevent"; } }
    }

    public static class StatisticsTrackingEventKey
    {
        public static string Category { get { return "category"; } }
        public static string Action { get { return "action"; } }
        public static string Label { get { return "label"; } }
        public static string Value { get { return "value"; } }
    }
}
