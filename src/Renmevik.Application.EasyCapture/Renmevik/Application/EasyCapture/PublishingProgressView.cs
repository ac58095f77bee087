/*
 * Inflates a publishing layout into itself and mirrors a publishing job view model onto a progress
 * bar and a phase label. Assigning the view model moves the PropertyChanged subscription to the
 * new model and redraws at once, and each later property change redraws again. In the error state
 * the label shows a retry message and the error is reported once. A flag guards that report, and
 * it is cleared together with the view model when the view leaves its window.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Publisher;

namespace Renmevik.Application.EasyCapture
{
	class PublishingProgressView : RelativeLayout
	{
		/// <summary>
		/// Either control can be null if the layout lacks the matching id, which is why the redraw
		/// checks each one before use.
		/// </summary>
		ProgressBar m_publishingProgressBar;
		TextView m_publishingPhaseTextView;

		public PublishingProgressView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public PublishingProgressView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		void Initialize()
		{
			//Here we are using the LayoutInflater to inflate our XML layout defined under Resources/Layout/easycapture_publishing.axml.
			//This view class is a wrapper for that layout so it can then be inflated and displayed as needed on the Activity.
			LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			// Passing this as the root attaches the inflated layout as a child of this view, so
			// the lookups below search this view's own tree.
			View view = inflater.Inflate(Resource.Layout.easycapture_publishing, this);

			m_publishingProgressBar = view.FindViewById<ProgressBar>(Resource.Id.publishingProgressBar);
			m_publishingPhaseTextView = view.FindViewById<TextView>(Resource.Id.publishingPhaseTextView);
		}

		protected override void OnDetachedFromWindow()
		{
			// Clearing the property unsubscribes from the model, so a detached view stops
			// redrawing and the model's event no longer holds a reference to it.
			PublishingJobViewModel = null;
			m_alertViewIsShown = false;

			base.OnDetachedFromWindow();
		}

		IPublishingJobViewModel m_publishingJobViewModel = null;

		/// <summary>
		/// Get/Set the associated PublishingJobViewModel
		/// </summary>
		public IPublishingJobViewModel PublishingJobViewModel
		{
			get { return m_publishingJobViewModel; }
			set
			{
				if (m_publishingJobViewModel != null)
				{
					// Unsubscribing from the previous model first keeps a replaced model from
					// still driving this view.
					m_publishingJobViewModel.PropertyChanged -= OnPublishingJobViewModelPropertyChanged;
				}

				m_publishingJobViewModel = value;

				if (m_publishingJobViewModel != null)
				{
					m_publishingJobViewModel.PropertyChanged += OnPublishingJobViewModelPropertyChanged;
				}

				// When the new value is null the redraw returns early, so the controls keep their
				// last values.
				ViewModelToView();
			}
		}

		void OnPublishingJobViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ViewModelToView();
		}

		/// <summary>
		/// Set after the first error report and cleared only on detach, so repeated changes while
		/// in error, or later errors before detach, are not reported again.
		/// </summary>
		bool m_alertViewIsShown;

		void ViewModelToView()
		{
			if (m_publishingJobViewModel == null)
				return;

			if (this.m_publishingProgressBar != null)
			{
				// Progress is scaled by 100 and truncated by the cast, so 0.429 becomes 42.
				m_publishingProgressBar.Progress = (int)(PublishingJobViewModel.Progress * 100);
			}

			if (m_publishingPhaseTextView != null)
			{
				if (PublishingJobViewModel.State == BackgroundWorkerState.Completed || PublishingJobViewModel.State == BackgroundWorkerState.Cancelled)
				{
					// Completed and Cancelled show the enum name itself, for example "Completed".
					m_publishingPhaseTextView.Text = PublishingJobViewModel.State.ToString();
				}
				else if (PublishingJobViewModel.State == BackgroundWorkerState.Error)
				{
					m_publishingPhaseTextView.Text = EasyCaptureStrings.IDS_PUBLISHING_ERRORTRYAGAIN;

					if (!m_alertViewIsShown)
					{
						ViewModel.ViewModelBase.SystemUIHandlerStatic.ReportException(PublishingJobViewModel.Error);
						m_alertViewIsShown = true;
					}
				}
				else
				{
					// Any other state shows the model's current phase text.
					m_publishingPhaseTextView.Text = PublishingJobViewModel.Phase;
				}
			}
		}
	}
}
