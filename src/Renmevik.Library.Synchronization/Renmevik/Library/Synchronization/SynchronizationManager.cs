using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Library.Synchronization.LocalDocumentToUpdate;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.Library.Synchronization
{
	/// <summary>
	/// Offline availability of the synchronized matches of the local library. Making a match
	/// available offline downloads its media (with its body) from its cloud counterpart, in a
	/// LocalDocumentToUpdate job run in the background; making it unavailable erases its local
	/// media files and records that its media are no longer local.
	/// </summary>
	public class SynchronizationManager
	{
		private readonly SynchronizationScheduler m_scheduler;
		private readonly SynchronizationJobScheduler m_jobRunner = new SynchronizationJobScheduler();

		internal SynchronizationManager(SynchronizationScheduler scheduler)
		{
			m_scheduler = scheduler;
		}

		public void SetAvailableOffLine(IPresenterItemMatch match, bool available)
		{
			IPresenterItemSynchronization synchronization = match as IPresenterItemSynchronization;
			if (synchronization == null || !synchronization.HasBeenSynchronized)
				return;

			if (available)
			{
				ISynchronizationJob job = m_scheduler.CreateJob(SynchronizationJobType.LocalDocumentToUpdate, match.ContentReference, synchronization.RemoteContentReference, null);
				m_jobRunner.Logger = job.Logger;
				Task.Run(() => m_jobRunner.Run(new List<ISynchronizationJob> { job }));
			}
			else
			{
				EraseLocalMedias(match);
				match.MediaAreLocal = false;
				match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
			}
		}

		private void EraseLocalMedias(IPresenterItemMatch match)
		{
			IMediaManager mediaManager = match.PresenterContext.MediaManager;
			Document document = ((Renmevik.Model.LocalPresenter.PIMatch)match).Match as Document;
			if (document == null)
				return;

			MediaListerVisitor mediaListerVisitor = new MediaListerVisitor(mediaManager);
			document.Accept(mediaListerVisitor);

			string mediaFolder = document.MediaRootDir;
			if (!Path.IsPathRooted(mediaFolder))
			{
				mediaFolder = mediaManager.GetFullPath(mediaFolder);
			}
			foreach (string fileName in mediaListerVisitor.MediaList)
			{
				string mediaPath = Path.Combine(mediaFolder, fileName);
				if (File.Exists(mediaPath))
				{
					File.Delete(mediaPath);
				}
			}
		}
	}
}
