/*
 * A disposable service that builds a thumbnail for one presenter item, as described by a
 * ThumbnailDescriptor.
 */
using System;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Presenter;

namespace Renmevik.Component.Media
{
	#region IPresenterItemThumbnailCreator

	public interface IPresenterItemThumbnailCreator : IDisposable
	{
		void	CreateThumbnail	(IPresenterItem    presenterItem,
		                         ThumbnailDescriptor    thumbnailDescriptor);
	}

	#endregion
}
