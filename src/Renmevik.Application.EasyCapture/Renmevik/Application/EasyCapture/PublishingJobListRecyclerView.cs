/*
 * Supplies the rows of the publishing job list. The adapter reads jobs straight from the view
 * model's PublishingJobs by position and creates holders that cache their child views and tint
 * their status icons once. Row taps are forwarded as ItemClick events carrying the tapped
 * position. The holder's static update method either renders a job fully on bind or updates only
 * the part named by a changed property, which lets the fragment refresh a single row when a job's
 * Progress or State changes.
 */
using System;

using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Renmevik.Library.Publishing;

using AndroidX.RecyclerView.Widget;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	///  View holder represents the container for a single publishing job shown in the publishing job list
	/// </summary>
	internal class PublishingJobListRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
	{
		public PublishingJobListRecyclerViewHolder(global::Android.Views.View itemView, Action<int> onItemClicked)
			: base(itemView)
		{
			// init the main action of the holder
			this.Name = itemView.FindViewById<TextView>(Resource.Id.publishing_joblist_item_name);
			this.PublishingProgressText = itemView.FindViewById<TextView>(Resource.Id.publishing_joblist_item_capiton);
			this.PublishingProgressBar = itemView.FindViewById<ProgressBar>(Resource.Id.publishing_joblist_item_progress);
			this.PublishingIdle = itemView.FindViewById<ImageView>(Resource.Id.publishing_joblist_item_idle);
			// Each status icon is tinted only if the layout contains it, using SrcAtop so the icon
			// keeps its shape and takes the color.
			if (null != this.PublishingIdle)
				this.PublishingIdle.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(itemView.Context, Resource.Color.publishing_blue), Android.Graphics.PorterDuff.Mode.SrcAtop));
			this.PublishingFinishedOk = itemView.FindViewById<ImageView>(Resource.Id.publishing_joblist_item_finishedok);
			if (null != this.PublishingFinishedOk)
				this.PublishingFinishedOk.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(itemView.Context, Resource.Color.publishing_completed), Android.Graphics.PorterDuff.Mode.SrcAtop));
			this.PublishingFinishedError = itemView.FindViewById<ImageView>(Resource.Id.publishing_joblist_item_problem);
			if (null != this.PublishingFinishedError)
				this.PublishingFinishedError.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(itemView.Context, Resource.Color.publishing_error), Android.Graphics.PorterDuff.Mode.SrcAtop));
			this.Separator = itemView.FindViewById<View>(Resource.Id.publishing_joblist_item_separator);

			// add a click listener to the holder
			itemView.Click += (object sender, EventArgs e) => onItemClicked(this.BindingAdapterPosition);
		}

		protected PublishingJobListRecyclerViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		#region Public Member

		public TextView Name { get; private set; }
		public TextView PublishingProgressText { get; private set; }
		public ProgressBar PublishingProgressBar { get; private set; }
		public ImageView PublishingIdle { get; private set; }
		public ImageView PublishingFinishedOk { get; private set; }
		public ImageView PublishingFinishedError { get; private set; }
		public View Separator { get; private set; }

		/// <summary>
		/// A null property name updates every part, as on bind, while a name such as Progress
		/// updates only that part. Names other than Name, Progress and State change nothing, and a
		/// null job or holder leaves the row untouched.
		/// </summary>
		public static void UpdateRecyclerViewHolderWithPublishingJobItem(PublishingJobListRecyclerViewHolder holder, PublishingJobItem publishingJobItem, string optPropertyName)
		{
			if (publishingJobItem == null)
				return;
			if (holder == null)
				return;

			if ((optPropertyName == null) || (optPropertyName == "Name"))
			{
				if (null != holder.Name)
					holder.Name.Text = publishingJobItem.Name;
			}

			if ((optPropertyName == null) || (optPropertyName == "Progress"))
			{
				if (null != holder.PublishingProgressText)
					holder.PublishingProgressText.Text = string.Format("{0:F0}%", publishingJobItem.Progress * 100.0);
				if (null != holder.PublishingProgressBar)
					holder.PublishingProgressBar.Progress = (int)(publishingJobItem.Progress * 100.0);
			}

			// Exactly one indicator group is shown per state. Text and bar show for active states,
			// the idle icon for NotReady or Resuming, the OK icon for Completed, and the error
			// icon for Error. Any other state shows no indicator.
			if ((optPropertyName == null) || (optPropertyName == "State"))
			{
				if (null != holder.PublishingProgressText)
					holder.PublishingProgressText.Visibility =
						((publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Running)
						|| (publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Suspended)
						|| (publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Pending)
						|| (publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Cancelling))
						? ViewStates.Visible
						: ViewStates.Gone;

				if (null != holder.PublishingProgressBar)
					holder.PublishingProgressBar.Visibility =
						((publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Running)
						|| (publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Suspended)
						|| (publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Pending)
						|| (publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Cancelling))
						? ViewStates.Visible
						: ViewStates.Gone;

				if (null != holder.PublishingIdle)
					holder.PublishingIdle.Visibility =
						((publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.NotReady)
						|| (publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Resuming))
						? ViewStates.Visible
						: ViewStates.Gone;
				if (null != holder.PublishingFinishedOk)
					holder.PublishingFinishedOk.Visibility =
						((publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Completed))
						? ViewStates.Visible
						: ViewStates.Gone;
				if (null != holder.PublishingFinishedError)
					holder.PublishingFinishedError.Visibility =
						((publishingJobItem.State == Renmevik.Common.BackgroundWorkerState.Error))
						? ViewStates.Visible
						: ViewStates.Gone;
			}
		}

		#endregion
	}

	/// <summary>Represents the Source for the recycler view</summary>
	internal class PublishingJobRecyclerAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
	{
		#region Private Member

		private Renmevik.ViewModel.Publisher.IDocumentPublisherViewModel m_documentPublisherViewModel;

		#endregion

		#region Construction

		public PublishingJobRecyclerAdapter() : base()
		{
		}

		#endregion

		#region Public Member

		public event EventHandler<int> ItemClick;

		public Renmevik.ViewModel.Publisher.IDocumentPublisherViewModel DocumentPublisherViewModel
		{
			get { return m_documentPublisherViewModel; }
			internal set
			{
				m_documentPublisherViewModel = value;

				// Let the adapter know that our data changed and we need a complete refresh
				this.NotifyDataSetChanged();
			}
		}

		/// <summary>
		/// The list has zero rows when either the view model or its job list is null.
		/// </summary>
		public override int ItemCount
		{
			get
			{
				if ((DocumentPublisherViewModel != null) && (DocumentPublisherViewModel.PublishingJobs != null))
					return DocumentPublisherViewModel.PublishingJobs.Count;

				return 0;
			}
		}

		/// <summary>
		/// A position at or past the end yields a null job, which leaves the row's contents
		/// unchanged. The separator is hidden only on the last row: with 3 jobs, rows 0 and 1 show
		/// it and row 2 does not, and Invisible keeps the row height unchanged. The cast assumes
		/// the holder came from OnCreateViewHolder.
		/// </summary>
		public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
		{
			PublishingJobItem publishingJobItem = GetPublishingJobItemFromPosition(position);
			PublishingJobListRecyclerViewHolder.UpdateRecyclerViewHolderWithPublishingJobItem(holder as PublishingJobListRecyclerViewHolder, publishingJobItem, null);
			(holder as PublishingJobListRecyclerViewHolder).Separator.Visibility = ((position != (ItemCount - 1)) ? ViewStates.Visible : ViewStates.Invisible);
		}

		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// attachToRoot is false because the RecyclerView attaches the row itself.
			// OnItemClicked is passed in so that every holder reports its taps through this
			// adapter.
			return new PublishingJobListRecyclerViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dialog_publishingjoblist_item, parent, false), OnItemClicked);
		}


		#endregion

		#region Private Member

		/// <summary>
		/// This returns null when there is no view model or job list, or when the position is at or
		/// past Count.
		/// </summary>
		private PublishingJobItem GetPublishingJobItemFromPosition(int position)
		{
			if ((DocumentPublisherViewModel != null) && (DocumentPublisherViewModel.PublishingJobs != null)
				 && (DocumentPublisherViewModel.PublishingJobs.Count > position))
			{
				return DocumentPublisherViewModel.PublishingJobs[position];
			}

			return null;
		}

		/// <summary>
		/// ItemClick is raised only when a handler is attached; the fragment attaches one only
		/// while it is resumed.
		/// </summary>
		private void OnItemClicked(int position)
		{
			if (ItemClick != null)
			{
				ItemClick(this, position);
			}
		}

		#endregion

	}
}
