using System;

using Android.Content;
using Android.Runtime;
using Android.Util;

using Renmevik.Component.Media;
using Renmevik.ViewModel.Media;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// The video view of the gallery importer: a CompositionView that is also the ICompositionView
	/// the VideoImporterViewModel's player draws into. Its composition container is the child
	/// CompositionContainer; the view box is the one of the bound player view model.
	/// </summary>
	public class ImporterCompositionView : CompositionView, ICompositionView
	{
		public ImporterCompositionView(Context context) : base(context)
		{
		}

		public ImporterCompositionView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ImporterCompositionView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		protected ImporterCompositionView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// The children exist once the layout is inflated: the container and drawing view are
		/// looked up then, before the activity registers its handlers, and the container is
		/// offered to the player.
		/// </summary>
		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
			InitializeLate(Resource.Id.compositionContentView, Resource.Id.drawingView);
			CompositionContainer = FindViewById<CompositionContainer>(Resource.Id.compositionContentView);
		}

		public new IVideoPlayerViewModel VideoPlayerViewModel
		{
			set
			{
				base.VideoPlayerViewModel = value;
				m_videoPlayerViewModel = value;
			}
		}

		#region ICompositionView interface

		public event CompositionContainerChangedHandler CompositionContainerChanged;

		public event InteractionContainerChangedHandler InteractionContainerChanged;

		public event AudioPlayerContainerChangedHandler AudioPlayerContainerChanged;

		public ICompositionContainer CompositionContainer
		{
			get { return m_compositionContainer; }
			set
			{
				m_compositionContainer = value;

				if (CompositionContainerChanged != null)
				{
					CompositionContainerChanged(this);
				}
			}
		}

		public IInteractionContainer InteractionContainer
		{
			get { return m_interactionContainer; }
			set
			{
				m_interactionContainer = value;

				if (InteractionContainerChanged != null)
				{
					InteractionContainerChanged(this);
				}
			}
		}

		/// <summary>
		/// The bound player view model's view box, which UpdateViewPort keeps at the view's size;
		/// before one is bound, a view box of this view's own.
		/// </summary>
		public IViewBoxManager ViewBoxManager
		{
			get { return m_videoPlayerViewModel != null ? m_videoPlayerViewModel.ViewBoxManager : m_viewBoxManager; }
		}

		public IAudioPlayerContainer AudioPlayerContainer
		{
			get { return m_audioPlayerContainer; }
			set
			{
				m_audioPlayerContainer = value;

				if (AudioPlayerContainerChanged != null)
				{
					AudioPlayerContainerChanged(this);
				}
			}
		}

		#endregion ICompositionView interface

		#region Fields

		private IVideoPlayerViewModel m_videoPlayerViewModel;
		private ICompositionContainer m_compositionContainer;
		private IInteractionContainer m_interactionContainer;
		private IAudioPlayerContainer m_audioPlayerContainer;
		private readonly IViewBoxManager m_viewBoxManager = new ViewBoxManager();

		#endregion
	}
}
