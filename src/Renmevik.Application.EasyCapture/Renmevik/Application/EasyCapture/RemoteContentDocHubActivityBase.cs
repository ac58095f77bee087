/*
 * Shows the current item of a lister view model in a doc hub fragment that the subclass supplies,
 * and keeps that fragment in step with the lister while the activity is started. OnCreate reuses
 * the fragment the fragment manager restored or adds a new one. OnStart subscribes to the lister's
 * CurrentItem changes and to the fragment's thumbnail click, then refreshes once; OnStop
 * unsubscribes. A thumbnail click asks the application controller to enter tagger mode and opens
 * TaggerActivity once the controller reports the mode as entered.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Single-pane doc hub of a remote list (no side pane on the phone): shows the lister's current
	/// item in the fragment the subclass creates, and follows the current item while shown.
	/// </summary>
	public abstract class RemoteContentDocHubActivityBase : AppCompatActivity, IDocHubCurrentItem
	{
		/// <summary>
		/// Set in OnCreate and cleared in OnDestroy; OnStart and OnStop use it without a null
		/// check, so they rely on OnCreate having set it.
		/// </summary>
		private RemoteContentDocHubFragmentBase m_docHubFragment;

		protected RemoteContentDocHubActivityBase()
		{
		}

		protected RemoteContentDocHubActivityBase(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Called only when no fragment of this type sits in the hubFragment container; the result
		/// is added there.
		/// </summary>
		protected abstract RemoteContentDocHubFragmentBase CreateDocHubFragment();

		/// <summary>
		/// Read on every call, with no null check in GetCurrentItem, OnStart or OnStop.
		/// </summary>
		protected abstract IPresenterItemListerViewModel ListerViewModel { get; }

		public IPresenterItem GetCurrentItem()
		{
			return ListerViewModel.CurrentItem;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.OrganizerDocHubActivity);

			var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
			toolbar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.foreground));
			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// After recreation the FragmentManager restores the fragment itself.
			var fragment = SupportFragmentManager.FindFragmentById(Resource.Id.hubFragment) as RemoteContentDocHubFragmentBase;
			// The cast gives null both for an empty container and for a fragment of another type;
			// either way a new fragment is added.
			if (fragment != null)
			{
				m_docHubFragment = fragment;
			}
			else
			{
				m_docHubFragment = CreateDocHubFragment();
				var transaction = SupportFragmentManager.BeginTransaction();
				transaction.Add(Resource.Id.hubFragment, m_docHubFragment);
				transaction.Commit();
			}
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Handlers live from OnStart to OnStop, so the hub follows the lister only while
			// visible; the UpdateDocHub call below catches up on changes missed while stopped.
			ListerViewModel.PropertyChanged += OnListerPropertyChanged;
			m_docHubFragment.ThumbnailClicked += OnHandleDocHubThumbnailClick;
			UpdateDocHub();
		}

		protected override void OnStop()
		{
			base.OnStop();
			ListerViewModel.PropertyChanged -= OnListerPropertyChanged;
			m_docHubFragment.ThumbnailClicked -= OnHandleDocHubThumbnailClick;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			m_docHubFragment = null;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		private void OnListerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The property name is compared as a plain string, and any other property change is
			// ignored.
			if (e.PropertyName == "CurrentItem")
			{
				UpdateDocHub();
			}
		}

		/// <summary>
		/// The thumbnail opens the current item in the tagger, as the remote organizer's hub does.
		/// </summary>
		private void OnHandleDocHubThumbnailClick()
		{
			IPresenterItem item = GetCurrentItem();
			// The click is ignored unless there is a current item whose Extension is an
			// IPresenterItemViewModel and which has a non-empty thumbnail.
			if (item == null || !(item.Extension is IPresenterItemViewModel) || string.IsNullOrEmpty(item.Thumbnail))
				return;

			var controller = ((RenmevikExpressApplication)Application).ApplicationController;
			// The handler is attached before EnterTaggerMode, so a synchronous raise is still
			// caught; it detaches itself, making it a one-shot handler per click.
			controller.TaggerModeEntered += OnTaggerModeEntered;
			controller.EnterTaggerMode(item);
		}

		private void OnTaggerModeEntered(IPresenterItem presenterItem)
		{
			var controller = ((RenmevikExpressApplication)Application).ApplicationController;
			controller.TaggerModeEntered -= OnTaggerModeEntered;
			// TaggerActivity opens only when the controller now holds a tagger view model.
			if (controller.ApplicationViewModel.TaggerViewModel != null)
				StartActivity(new Intent(this, typeof(TaggerActivity)));
		}

		private void UpdateDocHub()
		{
			// Null after OnDestroy, when a late lister change has no fragment to update.
			if (m_docHubFragment != null)
			{
				var application = (RenmevikExpressApplication)Application;
				// The organizer view model comes from the application, while the item comes from
				// the subclass's lister.
				m_docHubFragment.UpdateViewWithViewModelCurrentItem(application.ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel, GetCurrentItem());
			}
		}
	}
}
