using System;


namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// IImageTimelineObject: An ImageTimelineObject
	/// </summary>
	public interface IImageTimelineObject
		: ITimelineObject, IDisposable
	{
         /// <summary>
         /// The filename of the media (image) that this timeline contains
         /// </summary>
	      string MediaPath 
	      {
		      // The getter and setter let the image file be swapped after the object is created.
		      get;
		      set;
	      }
	   }
}
