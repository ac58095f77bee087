/*
 * Deletes the local files that a document's media references point at. DoWorkInternal first runs
 * the nested LocalMediaLister visitor over the whole document to collect full paths, then deletes
 * each listed file that still exists. The lister drops empty and remote references and keeps each
 * resolved path once.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Last job of a publishing chain that had to download the media of a document: deletes the
	/// local copies the document now refers to, since its media stay remote.
	/// </summary>
	public class LocalMediaRemover : PublishingJobImp
	{
		public LocalMediaRemover(IDocument document, IMediaManager mediaManager)
		{
			m_document = document;
			m_mediaManager = mediaManager;
			State = BackgroundWorkerState.Pending;
		}

		/// <summary>
		/// Only local files are deleted, so the job can run offline.
		/// </summary>
		public override bool RequiresNetwork
		{
			get { return false; }
		}

		/// <summary>
		/// There is no partial progress: it reads 0 until the state is Completed, then 1.
		/// </summary>
		public override double Progress
		{
			get { return (State == BackgroundWorkerState.Completed) ? 1.0 : 0.0; }
		}

		protected override void DoWorkInternal()
		{
			LocalMediaLister lister = new LocalMediaLister(m_mediaManager);
			(m_document as Document).Accept(lister);
			// Every path is collected before any deletion, so a user request seen here stops the
			// job before any file is removed.
			CheckUserRequest();

			foreach (string file in lister.Files)
			{
				// A listed file that is already gone is skipped instead of failing the job.
				if (File.Exists(file))
				{
					LogInfo(string.Format("LocalMediaRemover: deleting local media {0}", file));
					File.Delete(file);
				}
			}
		}

		private IDocument m_document;
		private IMediaManager m_mediaManager;

		/// <summary>
		/// Collects the local files the media references of a document point at.
		/// </summary>
		private class LocalMediaLister : ILocalVisitor
		{
			public LocalMediaLister(IMediaManager mediaManager)
			{
				m_mediaManager = mediaManager;
				Files = new List<string>();
			}

			public List<string> Files { get; private set; }

			public void VisitAudioComment(AudioComment comment) { Add(comment.AudioURL); }
			public void VisitDocument(Document document) { Add(document.Thumbnail); }
			public void VisitDrawing(Drawing drawing) { Add(drawing.ImageUri); }
			public void VisitFileDescriptionItem(FileDescriptionItem fileDescItem) { Add(fileDescItem.DownloadURL); }
			public void VisitMedia(Media media) { Add(media.Thumbnail); Add(media.LocalURL); Add(media.PreviewPDURL); }
			public void VisitScene(Scene scene) { Add(scene.Thumbnail); }
			public void VisitSegment(Segment segment) { Add(segment.Thumbnail); }
			public void VisitMarker(Marker marker) { }
			public void VisitDeviceTrackProperty(DeviceTrackProperty dtp) { Add(dtp.Thumbnail); }
			public void VisitGraphicDataOverlay(GraphicDataOverlay go) { }

			private void Add(Uri uri)
			{
				// Absolute URIs give a path only when they are file URIs. Relative URIs keep their
				// original text, which the string overload resolves.
				if (uri != null)
					Add(uri.IsAbsoluteUri ? (uri.IsFile ? uri.LocalPath : null) : uri.OriginalString);
			}

			private void Add(string path)
			{
				// Remote references (http) have no local file
				if (string.IsNullOrEmpty(path) || Uri.IsWellFormedUriString(path, UriKind.Absolute))
					return;
				// A relative path such as "video/a.mp4" is made full through the media manager.
				string file = Path.IsPathRooted(path) ? path : m_mediaManager.GetFullPath(path);
				// A file referenced by several items is listed, and deleted, once.
				if (!Files.Contains(file))
					Files.Add(file);
			}

			private IMediaManager m_mediaManager;
		}
	}
}
