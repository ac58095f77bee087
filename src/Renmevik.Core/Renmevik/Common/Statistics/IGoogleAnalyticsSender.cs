/*
 * Contract for sending analytics page views and events; one event overload also carries a size in
 * kilobytes.
 */
namespace Renmevik.Common.Statistics
{
    public interface IGoogleAnalyticsSender
    {
        void SendGoogleAnalyticsPageView(string url);

		void SendGoogleAnalyticsEvent(string category, string action, string url);

        void SendGoogleAnalyticsEvent(string category, string action, string label, float sizeInKB);
    }
}
