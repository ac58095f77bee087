using System;

using Renmevik.Common;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// Delegate for notifying that the media buffer source's properties have changed
	/// </summary>
	public delegate void MediaBufferSourceMediaPropertiesChangedHandler(IMediaBufferSource sender);
}
