/*
 * Web event categories, sent by name through GetCategoryValue as the first event field. An
 * undefined value makes Enum.GetName return null, which the script shows as an empty ''.
 */
namespace Renmevik.Common.Statistics
{
    public enum StatisticsWebTrackingEventCategory
    {
        Favorite = 0,
		Shared = 1,
		Published = 2,
		Downloaded = 3,
		Exported = 4,
		Printed = 5,
		Edited = 6,
		Search = 7,
		ShareLink = 8,
		Filter = 9,
		Browse = 10,
		Admin = 11,
		Dashboard = 12,
		Account = 13,
		Trial = 14,
		License = 15,
		BackOffice = 16,
		Billing = 17,
        AutoRenewal = 18,
        Sponsor = 19,
        AccountSettings = 20,
        Welcome = 21,
        Promo = 22,
		GoodBye = 23, 
        RenewSupport = 24,
        UpgradeSoftware = 25
    }
}
