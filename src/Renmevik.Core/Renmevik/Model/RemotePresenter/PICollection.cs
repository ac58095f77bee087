/*
 * Remote-presenter collection item that adds no behaviour. Its internal constructors, one empty
 * and one taking a CollectionBasic, pass straight to the web presenter base.
 */
using Renmevik.Model.PresenterCommon;
using Renmevik.Library.Base;
using System.Xml.Serialization;
using Renmevik.Model.Presenter;
using Renmevik.Model.RemotePresenter;
using Renmevik.Model.WebPresenter;
using Renmevik.Model.WebSession;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Session;

namespace Renmevik.Model.RemotePresenter
{
	public class PICollection : Renmevik.Model.WebPresenter.PICollection
	{
		internal PICollection() :
			base()
		{
		}

		internal PICollection(CollectionBasic collectionBasic) :
			base(collectionBasic)
		{
		}
	}
}
