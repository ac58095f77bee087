/*
 * Callback signatures for a publisher job that completed, or failed with an exception.
 */
using System;

namespace Renmevik.Library.Publishing
{
	public delegate void PublishingJobCompletedHandler (IDocumentPublisher job);
	public delegate void PublishingJobFailedHandler (IDocumentPublisher job, Exception ex);
}
