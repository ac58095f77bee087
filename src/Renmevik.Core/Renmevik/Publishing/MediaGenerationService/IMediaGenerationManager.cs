/*
 * Defines the kinds of media generation job and the manager contract for creating, looking up and
 * removing jobs by identifier, singly or grouped by session, with a write-only video component
 * factory and a logger.
 */
using System;
using Renmevik.Component.ReporterLib;
using Renmevik.Component.Media;
using Renmevik.Model.Session;

namespace Renmevik.Publishing.MediaGenerationService
{
	public enum MediaGenerationType
	{
		Thumbnail = 0,
		DrawingImage,
		/// <summary>
		/// ThumbnailCreation is an alias with the same value 0 as Thumbnail, so either name selects
		/// the same switch case.
		/// </summary>
		ThumbnailCreation = Thumbnail
	}

	public interface IMediaGenerationManager
	{
		#region configuration

		IVideoComponentFactory VideoComponentFactory { set; }
		#endregion
		#region methods

		IMediaGenerationJob CreateJob(MediaGenerationType type);

		IMediaGenerationJob GetJob(Guid identifier);

		void RemoveJob(Guid identifier);

		// sessions
		IMediaGenerationJob CreateJobInSession(Guid SessionId, MediaGenerationType type);
		IMediaGenerationJobSession GetJobsInSession(Guid sessionId);
		void RemoveJobsOfSession(Guid SessionIdentifier);
		#endregion


		#region implemented
		IComponentLogger Logger { get; set; }
		#endregion
	}


}
