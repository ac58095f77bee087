using System.ComponentModel;

namespace Renmevik.Library
{
	/// <summary>
	/// Exposes the stored device track property through IDeviceTrackProperty; the members forward
	/// to the base and the setters raise their change.
	/// </summary>
	internal class DeviceTrackProperty : Data.DeviceTrackProperty, IDeviceTrackProperty
	{
		public event PropertyChangedEventHandler PropertyChanged;

		int IDeviceTrackProperty.DeviceTrackIndex
		{
			get { return this.DeviceTrackIndex; }
			set { this.DeviceTrackIndex = value; NotifyPropertyChanged("DeviceTrackIndex"); }
		}

		string IDeviceTrackProperty.Thumbnail
		{
			get { return this.Thumbnail; }
			set { this.Thumbnail = value; NotifyPropertyChanged("Thumbnail"); }
		}

		string IDeviceTrackProperty.ThumbnailRemote
		{
			get { return this.ThumbnailRemote; }
			set { this.ThumbnailRemote = value; NotifyPropertyChanged("ThumbnailRemote"); }
		}

		IDrawing IDeviceTrackProperty.Drawing
		{
			get { return (IDrawing)this.Drawing; }
			// Only Base.Drawing instances can be assigned; null passes through.
			set { this.Drawing = (Renmevik.Library.Base.Drawing)value; NotifyPropertyChanged("Drawing"); }
		}

		private void NotifyPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
