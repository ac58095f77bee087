/*
 * Control contract that takes a scene drawing document, adds image resources or removes them by
 * id, and exposes media properties with change notification.
 */
using System.ComponentModel;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;


namespace Renmevik.Component.Media
{
	#region ISceneDrawingControl

	public interface ISceneDrawingControl : IControlInterface, INotifyPropertyChanged
	{
		MediaProperties MediaProperties { get; }
		void			SetSceneDrawing		(Model.Drawing.IDocument        group);
		void			AddImageResource    (IImageResource image);
		void			RemoveImageResource (string id);
	}

	#endregion
}
