namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// An image resource that may live in memory, in a file, or both.
	/// </summary>
	public interface IMemoryImageResource : IImageResource
	{
		/// <summary>
		/// IsInMemory and IsInFile can both be true once an in-memory image has been pushed to a
		/// file.
		/// </summary>
		bool IsInMemory {get;}
		bool IsInFile {get;}

		/// <summary>
		/// Explicitly saves the image to JPEG file
		/// 
		/// /!\ This method will lock in the event loop
		/// if the image has been formatted or is not loaded
		/// </summary>
		/// <param name="url">the absolute path of the file. If the path is in an existing gix image resource
		/// it will be saved as a relative path</param>
		/// <param name="quality">JPEG quality (range 0.0-1.0)</param>
		/// <returns>Success</returns>
		bool PushToJPEGFile(string url, double quality);

		/// <summary>
		/// Explicitly saves the image to PNG file
		/// 
		/// /!\ This method will lock in the event loop
		/// if the image has been formatted or is not loaded
		/// </summary>
		/// <param name="url">the absolute path of the file. If the path is in an existing gix image resource
		/// it will be saved as a relative path</param>
		/// <returns>Success</returns>
		bool PushToPNGFile(string url);
	}
}
