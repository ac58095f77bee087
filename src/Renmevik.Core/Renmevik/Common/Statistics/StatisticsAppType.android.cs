/*
 * App types, stored as one byte by AppTrackingInfoBase and sent by member name as dimension4.
 */
namespace Renmevik.Common.Statistics
{
	public enum StatisticsAppType
	{
		WebPresenter = 0,
		WebSecurity = 1,
		BrandedApp = 2,
		RenmevikExpress = 3,
		RenmevikNote = 4,
		RenmevikSoftware = 5,
		MyRenmevik = 6
	}
}
