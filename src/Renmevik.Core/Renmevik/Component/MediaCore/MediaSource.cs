/*
 * Wraps a Uri fixed at construction and exposed read-only.
 */
using System;

namespace Renmevik.Component.MediaCore
{
	public class MediaSource
	{
		private Uri m_uri;
		public MediaSource(Uri uri)
		{
			m_uri = uri ;
		}

		public Uri Uri
		{
			get { return m_uri; }
		}
	}
}
