using System;

namespace Renmevik.Model.Drawing {
	/// <summary>
	/// An image kept as a file in the media folder: its id, and its file's url once known.
	/// </summary>
	public class ImageResource : IImageResource {
		public ImageResource(string id) {
			Id = id;
		}

		public ImageResource(string url, string id) {
			Url = url;
			Id = id;
		}

		public string Id { get; private set; }
		public string Url { get; set; }

		public object Clone() {
			return new ImageResource(Url, Id);
		}
	}
}
