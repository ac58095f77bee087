using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.ViewModel.Organizer;
using static Android.Views.View;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Favorites doc hub activity.
	/// </summary>
	[Activity(Theme = "@style/RenmevikExpressTheme", WindowSoftInputMode = SoftInput.AdjustPan)]
	public class FavoritesDocHubActivity : RemoteContentDocHubActivityBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FavoritesDocHubActivity"/> class.
		/// </summary>
		public FavoritesDocHubActivity() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FavoritesDocHubActivity"/> class.
		/// </summary>
		/// <param name="javaReference">The handle to the unmanaged peer.</param>
		/// <param name="transfer">Transfer.</param>
		public FavoritesDocHubActivity(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the doc hub fragment.
		/// </summary>
		/// <returns>The doc hub fragment.</returns>
		protected override RemoteContentDocHubFragmentBase CreateDocHubFragment()
		{
			// The fragment that shows the favorites content.
			return new FavoritesDocHubFragment();
		}

		/// <summary>
		/// Gets the lister view model.
		/// </summary>
		/// <value>The lister view model.</value>
		protected override IPresenterItemListerViewModel ListerViewModel
		{
			// Lists favorite items from the remote organizer view model. This assumes the
			// Application is a RenmevikExpressApplication; otherwise the cast gives null and this
			// throws.
			get { return (this.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel; }
		}

	}
}
