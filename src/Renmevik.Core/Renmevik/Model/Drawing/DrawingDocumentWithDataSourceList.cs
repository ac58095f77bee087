/*
 * Pairs a drawing document with a list of data sources so both can travel as one value. Neither
 * property checks for null, and the list is stored by reference.
 */
using System.Collections.Generic;
using Renmevik.Model.Data;
using Renmevik.Common;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A drawing document together with its data sources
	/// </summary>
	public class DrawingDocumentWithDataSourceList
	{
		public IDocument DrawingDocument
		{
			set { m_drawingDocument = value; }
			get { return m_drawingDocument; }
		}

		public List<IDataSource> DataSources
		{
			set { m_dataSources = value; }
			get { return m_dataSources; }
		}

		private IDocument m_drawingDocument;
		private List<IDataSource> m_dataSources;
	}
}
