using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Factory capable of creating any IData object used by the Drawing Library part.
	/// </summary>
	public class XMLDataFactory : Renmevik.Model.Data.XMLDataFactory, IXMLDataFactory
	{
		/// <summary>
		/// The three drawing attribute names are matched exactly, case included. Every other name
		/// goes to the base data factory.
		/// </summary>
		public override IData CreateIData(string xmlClassName)
		{
			//Drawing Library CreateIData Override Calls
			if (xmlClassName == LineAttributeConstData.XMLClassName)
				return new LineAttributeConstData();
			if (xmlClassName == FillAttributeConstData.XMLClassName)
				return new FillAttributeConstData();
			if (xmlClassName == TextAttributeConstData.XMLClassName)
				return new TextAttributeConstData();
			return base.CreateIData(xmlClassName);
		}

	}// XMLDataFactory
}
