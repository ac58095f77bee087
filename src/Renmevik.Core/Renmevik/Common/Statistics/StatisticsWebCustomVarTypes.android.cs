/*
 * Enums whose member names become custom dimension values through Enum.GetName, so renaming a
 * member changes the reported text.
 */
namespace Renmevik.Common.Statistics
{
	public enum StatisticsMyRenmevikUserType
	{
		NoAccount = 0,
		MyRenmevikFree = 1,
		MyRenmevik = 2
	}

	public enum StatisticsWebAppType
	{
		Web = 0,
		HTML5 = 1,
		Silverlight = 2
	}

	public enum StatisticsWebEmbedType
	{
		Embedded = 0, // embed
		Hosted = 1  // non-embed
	}

    public enum StatisticsChannelType
    {
        TVChannel = 0,
        MyRenmevik = 1,
        PersonalChannel = 2,
        LicensesChannel = 3,
    }
}
