/*
 * Shows an upload-channel picker: a spinner listing the channels from an uploadable-channel lister
 * view model, plus the chosen channel's logo, end date and space left. SetViewModel hands the
 * lister to SelectedChannelView, which subscribes to its PropertyChanged. When the list changes,
 * the view rebuilds the ChannelAdapter's ChannelViewModel wrappers. When the selection changes, it
 * finds that channel's manager view model and subscribes to it instead, so quota, expiry and logo
 * follow the chosen channel. Spinner picks go the other way, writing the picked channel's Id back
 * to the lister. The adapter's Selection index, kept in step by the view, marks which dropdown row
 * shows the arrow icon.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Wraps a channel view model so ArrayAdapter, which renders items through ToString, shows the
    /// channel's Name as the row text.
    /// </summary>
    class ChannelViewModel
    {
        public ChannelViewModel(Renmevik.ViewModel.Publisher.IUploadableChannelViewModel vm)
        {
            vm_ = vm;
        }

        public Renmevik.ViewModel.Publisher.IUploadableChannelViewModel VM { get { return vm_; } }
        public override string ToString()
        {
            return vm_.Name;
        }

        readonly Renmevik.ViewModel.Publisher.IUploadableChannelViewModel vm_;
    }




    /// <summary>
    /// Spinner adapter whose rows use one layout with a text1 label and an iconArrow image; the
    /// arrow is hidden in the collapsed spinner and shown in the dropdown only on the row at
    /// Selection.
    /// </summary>
    class ChannelAdapter :
        ArrayAdapter<ChannelViewModel>
    {
        /// <summary>
        /// The base adapter fills text1 from each item's ToString. A selection of -1 means no row
        /// carries the arrow.
        /// </summary>
        public ChannelAdapter(Context context, List<ChannelViewModel> entries, int selection)
            : base(context, Resource.Layout.simple_channel_dropdown_item_1line, Resource.Id.text1, entries)
        {
            Selection = selection;
        }

        protected ChannelAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Zero-based index of the dropdown row that shows the arrow; -1 or any index outside the
        /// list marks no row.
        /// </summary>
        public int Selection { get; set; }

        /// <summary>
        /// The collapsed spinner uses the same layout as the dropdown rows, so the arrow is removed
        /// here with Gone, which also frees its space.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var result = base.GetView(position, convertView, parent);

            if (result != null)
            {
                var iconView = result.FindViewById(Resource.Id.iconArrow);

                if (iconView != null)
                {
                    iconView.Visibility = ViewStates.Gone;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Builds dropdown rows itself rather than through the base adapter, so it can set both the
        /// label and the arrow state on reused rows.
        /// </summary>
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused as is. Its text and arrow state are both overwritten below,
            // so stale values from an earlier position do not carry over.
            View result = convertView ?? LayoutInflater.From(Context).Inflate(Resource.Layout.simple_channel_dropdown_item_1line, null);

            TextView view = result.FindViewById<TextView>(Resource.Id.text1);

            if (view != null)
            {
                view.Text = GetItem(position).ToString();
            }

            ImageView iconView = result.FindViewById<ImageView>(Resource.Id.iconArrow);

            if (iconView != null)
            {
                // Invisible rather than Gone keeps the icon's space, so every label stays aligned
                // whether or not its row is selected.
                iconView.Visibility = position == Selection ? ViewStates.Visible : ViewStates.Invisible;
                // Tints the arrow with the selected_pic color; SrcAtop recolours only the
                // drawable's opaque pixels.
                iconView.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(result.Context, Resource.Color.selected_pic), PorterDuff.Mode.SrcAtop));
            }


            return result;
        }
    }


    /// <summary>
    /// Compound view that inflates SelectedChannelViewLayout into itself and binds it to an upload
    /// destination's channel lister and the selected channel's manager view model.
    /// </summary>
    public class SelectedChannelView : RelativeLayout
    {
        public SelectedChannelView(Context context, Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {

            Initialize();
        }

        public SelectedChannelView(Context context, Android.Util.IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {

            Initialize();
        }

        protected SelectedChannelView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Runs from both inflation constructors. It starts the spinner with an empty adapter and
        /// Selection -1, so the control is usable before SetViewModel supplies channels.
        /// </summary>
        private void Initialize()
        {
            var view = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            View contentView = view.Inflate(Resource.Layout.SelectedChannelViewLayout, this);

            m_channelLogoImageView = contentView.FindViewById<ImageView>(Resource.Id.channel_logo_image_view);




            m_spinner_channelList = contentView.FindViewById<Spinner>(Resource.Id.spinner_channelList);
            // This handler is removed in OnDetachedFromWindow, which stops a detached view from
            // still writing picks to the lister.
            m_spinner_channelList.ItemSelected += M_spinner_channelList_ItemSelected;
            m_spinner_channelList.Prompt = Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CHANGE_CHANNEL;

            var channels = new List<ChannelViewModel>();
            m_channelAdapter = new ChannelAdapter(Context, channels, -1);
            m_spinner_channelList.Adapter = m_channelAdapter;

            



            m_endDateLabelTextView = contentView.FindViewById<TextView>(Resource.Id.textview_end_date_label);
            if (m_endDateLabelTextView != null)
            {
                m_endDateLabelTextView.Text = Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_END_DATE;
            }
            m_channelEndDateTextView = contentView.FindViewById<TextView>(Resource.Id.textview_channel_end_date);
            if (m_channelEndDateTextView != null)
            {
                // The value fields start empty and are filled by UpdateExpirationDate and
                // UpdateQuota once a channel manager is known.
                m_channelEndDateTextView.Text = "";
            }


            m_usedSpaceLabelTextView = contentView.FindViewById<TextView>(Resource.Id.textview_used_space_label);
            if (m_usedSpaceLabelTextView != null)
            {
                m_usedSpaceLabelTextView.Text = Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SPACE_LEFT;
            }
            m_channelUsedSpaceTextView = contentView.FindViewById<TextView>(Resource.Id.textview_channel_used_space);
            if (m_channelUsedSpaceTextView != null)
            {
                m_channelUsedSpaceTextView.Text = "";
            }


        }

        /// <summary>
        /// Unsubscribing here matches the subscription made in Initialize.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            if (m_spinner_channelList != null)
            {
                m_spinner_channelList.ItemSelected -= M_spinner_channelList_ItemSelected;
            }
            base.OnDetachedFromWindow();
        }

        /// <summary>
        /// Passing null clears the lister, which empties the spinner. UpdateSelectedChannel runs
        /// even when the lister is unchanged, so the selection, stored default channel and manager
        /// binding are re-synchronised on every call.
        /// </summary>
        public void SetViewModel(Renmevik.ViewModel.Publisher.IUploadDestinationViewModel uploadDestinationViewModel)
        {
            if (uploadDestinationViewModel != null)
                SetChannelLister(uploadDestinationViewModel.ChannelListerViewModel);
            else
                SetChannelLister(null);

            UpdateSelectedChannel();
        }


        /// <summary>
        /// Moves the PropertyChanged subscription from the old manager to the new one. The identity
        /// check stops a repeat call from subscribing twice. With a null value, the text fields
        /// keep their last values, because the update methods skip a missing manager.
        /// </summary>
        private void SetChannelManager(Renmevik.ViewModel.Publisher.IChannelManagerViewModel value)
        {
            if (m_channelManager != value)
            {
                if (m_channelManager != null) m_channelManager.PropertyChanged -= OnChannelManagerViewModelPropertyChanged;

                m_channelManager = value;

                if (m_channelManager != null) m_channelManager.PropertyChanged += OnChannelManagerViewModelPropertyChanged;

                ChannelManagerViewModelToView();
            }
        }

        /// <summary>
        /// Same subscription swap for the lister. Passing false keeps the no-channel dialog from
        /// appearing just because a view model was attached.
        /// </summary>
        private void SetChannelLister(Renmevik.ViewModel.Publisher.IUploadableChannelListerViewModel channelLister)
        {
            if (m_channelLister != channelLister)
            {
                if (m_channelLister != null) m_channelLister.PropertyChanged -= M_channelListerViewModel_PropertyChanged;

                m_channelLister = channelLister;

                if (m_channelLister != null) m_channelLister.PropertyChanged += M_channelListerViewModel_PropertyChanged;

                UpdateChannelList(false);
            }
        }

        /// <summary>
        /// List changes rebuild the spinner and may show the no-upload-rights dialog. Selection
        /// changes only rebind the manager and the highlighted row.
        /// </summary>
        private void M_channelListerViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Renmevik.Common.BindableObject.IsProperty(sender, e, "UploadableChannelList"))
            {
                UpdateChannelList(true);
            }
            else if (Renmevik.Common.BindableObject.IsProperty(sender, e, "SelectedChannel"))
            {
                UpdateSelectedChannel();
            }
        }

        /// <summary>
        /// Fires when the user picks a row, and also after SetSelection moves the spinner, so
        /// writing the Id back to the lister may lead to UpdateSelectedChannel running again.
        /// </summary>
        private void M_spinner_channelList_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (m_channelAdapter != null)
            {
                m_channelAdapter.Selection = e.Position;

                var selection = m_channelAdapter.GetItem(e.Position);
                if (selection != null)
                {
                    m_channelLister.SelectedChannelId = selection.VM.Id;
                }
            }
        }

        /// <summary>
        /// Maps manager property names to the single field each one affects. An Error is reported
        /// only when it carries a non-empty message.
        /// </summary>
        private void OnChannelManagerViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Renmevik.Common.BindableObject.IsProperty(sender, e, "Error"))
            {
                if (m_channelManager != null && m_channelManager.Error != null && !string.IsNullOrEmpty(m_channelManager.Error.Message))
                {
                    Renmevik.ViewModel.ViewModelBase.SystemUIHandlerStatic.ReportException(m_channelManager.Error);
                }
            }
            else if (Renmevik.Common.BindableObject.IsProperty(sender, e, "CurrentQuotaInBytes"))
            {
                UpdateQuota();
            }
            else if (Renmevik.Common.BindableObject.IsProperty(sender, e, "ExpirationDate"))
            {
                UpdateExpirationDate();
            }
            else if (Renmevik.Common.BindableObject.IsProperty(sender, e, "CanUploadTo"))
            {
                UpdateChannelStatus();
            }
            else if (Renmevik.Common.BindableObject.IsProperty(sender, e, "ChannelLogoUrl"))
            {
                SetThumbnailImage();
            }
            else if (Renmevik.Common.BindableObject.IsProperty(sender, e, "CanCreateCollection"))
            {
                UpdateDestinationCollection();
            }
            else if (Renmevik.Common.BindableObject.IsProperty(sender, e, "CanExtendFeatures"))
            {
                UpdateDestinationCollection();
            }
            else if (Renmevik.Common.BindableObject.IsProperty(sender, e, "ChannelType"))
            {
                UpdateAccessType();
            }
        }

        /// <summary>
        /// Takes the lister's selected channel and finds its index, binds that channel's manager
        /// view model, and moves the spinner and arrow to it. It also stores the choice as the
        /// default channel in the login settings, which resets the default collection to -1.
        /// </summary>
        private void UpdateSelectedChannel()
        {
            Renmevik.ViewModel.Publisher.IChannelManagerViewModel channelManager = null;
            int index = -1;
            if (m_channelLister != null)
            {
                Renmevik.ViewModel.Publisher.IUploadableChannelViewModel uploadableChannel = m_channelLister.SelectedChannel;
                // IndexOf gives -1 when nothing is selected or the channel is not in the list. The
                // spinner and arrow then show no selection.
                index = m_channelLister.UploadableChannelList.IndexOf(uploadableChannel);
                // The cast needs Context to be a PublishActivity whose Application is a
                // RenmevikExpressApplication; any other host throws an InvalidCastException here.
                var webSettings = ((RenmevikExpressApplication)((PublishActivity)Context).Application).ApplicationController.ApplicationViewModel.LoginViewModel.LoginSettings;

                if (uploadableChannel != null)
                {
                    webSettings.DefaultChannel = uploadableChannel.Id;
                    webSettings.DefaultCollection = -1L;

                    // Channels that do not implement the provider interface leave channelManager
                    // null, which unbinds the manager below.
                    Renmevik.ViewModel.Publisher.IChannelManagerViewModelProvider provider = uploadableChannel as Renmevik.ViewModel.Publisher.IChannelManagerViewModelProvider;
                    if (provider != null)
                    {
                        channelManager = provider.ChannelManagerViewModel;
                    }
                }
                else
                {
                    webSettings.DefaultChannel = -1;
                    webSettings.DefaultCollection = -1;
                }
            }

            SetChannelManager(channelManager);

            if (m_spinner_channelList != null)
            {
                // Moving the spinner here can raise ItemSelected (see
                // M_spinner_channelList_ItemSelected).
                m_spinner_channelList.SetSelection(index);
            }

            m_channelAdapter.Selection = index;
        }

        /// <summary>
        /// Rebuilds the adapter from the lister's current list, then reapplies the selection, since
        /// clearing drops the old rows and the arrow index.
        /// </summary>
        private void UpdateChannelList(bool informNoChannel)
        {
            if (m_channelAdapter != null)
            {
                m_channelAdapter.Clear();
                m_channelAdapter.Selection = -1;

                if (m_channelLister != null)
                {
                    var channels = new List<ChannelViewModel>();
                    foreach (var viewModel in m_channelLister.UploadableChannelList)
                    {
                        channels.Add(new ChannelViewModel(viewModel));
                    }

                    // Each wrapper is created fresh, so list entries are not reused across
                    // rebuilds; AddAll notifies the spinner once for the whole batch.
                    m_channelAdapter.AddAll(channels);


                    // The dialog is shown only for a list-change notification that leaves zero
                    // channels, not when a lister is first attached.
                    if (informNoChannel && m_channelLister.UploadableChannelList.Count == 0)
                    {
                        using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Context, Resource.Style.Theme_RenmevikDialogAlert))
                        {
                            builder.SetTitle(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_UPLOAD_TO);
                            builder.SetMessage(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_NO_UPLOAD_RIGHTS);
                            builder.SetCancelable(false);
                            builder.SetNegativeButton(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
                            builder.Create().Show();
                        }
                    }
                }
            }

            UpdateSelectedChannel();
        }

        /// <summary>
        /// Refreshes every manager-backed field at once after the manager is swapped; each called
        /// method checks for a null manager or view itself.
        /// </summary>
        private void ChannelManagerViewModelToView()
        {
            SetThumbnailImage();

            UpdateExpirationDate();

            UpdateChannelStatus();

            UpdateQuota();
        }

        /// <summary>
        /// Shows the remaining space in GB, followed in parentheses by FormatSizeQuota's text. For
        /// example, a maximum of 10 GB with 4 GB used shows the 6 GB left, formatted by
        /// FormatByteSize, then the quota text. The field turns red when PercentQuota exceeds 100.
        /// </summary>
        private void UpdateQuota()
        {
            if (m_channelManager != null && m_channelUsedSpaceTextView != null)
            {
                // -1 in either byte count means the value is unknown, and the field keeps its
                // previous text.
                if (m_channelManager.CurrentQuotaInBytes != -1L && m_channelManager.MaximalQuotaInBytes != -1L)
                {
                    var quotaLeft = Renmevik.Common.DataFormatter.FormatSizeQuota(m_channelManager.MaximalQuotaInBytes - m_channelManager.CurrentQuotaInBytes,
                                                                                    m_channelManager.MaximalQuotaInBytes,
                                                                                    Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CHANNEL_QUOTA);
                    var quotaSpace = Renmevik.Common.DataFormatter.FormatByteSize(m_channelManager.MaximalQuotaInBytes - m_channelManager.CurrentQuotaInBytes, Renmevik.Common.DataFormatter.FileSizeUnit.GB);
                    m_channelUsedSpaceTextView.Text = $"{quotaSpace} ({quotaLeft})";

                    // The theme's text color is captured on first use so it can be restored after
                    // a red warning; 0 means it has not been captured yet.
                    if (m_originalUsedSpaceTextColor == 0)
                    {
                        m_originalUsedSpaceTextColor = m_channelUsedSpaceTextView.CurrentTextColor;
                    }

                    if (m_channelManager.PercentQuota > 100)
                    {
                        m_channelUsedSpaceTextView.SetTextColor(Android.Graphics.Color.Red);
                    }
                    else
                    {
                        m_channelUsedSpaceTextView.SetTextColor(new Android.Graphics.Color(m_originalUsedSpaceTextColor));
                    }
                }
            }
        }

        /// <summary>
        /// FormatExpirationDate receives the two-digit-year format, the "validity unlimited" string
        /// and the current culture, and chooses the text from the manager's ExpirationDate.
        /// </summary>
        private void UpdateExpirationDate()
        {
            if (m_channelManager != null && m_channelEndDateTextView != null)
            {
                m_channelEndDateTextView.Text = Renmevik.Common.DataFormatter.FormatExpirationDate(m_channelManager.ExpirationDate,
                                                                                                Renmevik.Common.DataFormatter.YEAR_DATE_ON_2_DIGIT_FORMATTER,
                                                                                                Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_VALIDITY_UNLIMITED,
                                                                                                System.Globalization.CultureInfo.CurrentCulture);
            }

        }

        /// <summary>
        /// Turns the end date red when the channel's validity has expired and restores the captured
        /// original color otherwise, including when no manager is bound.
        /// </summary>
        private void UpdateChannelStatus()
        {
            if (m_originalEndDateTextColor == 0)
            {
                m_originalEndDateTextColor = m_channelEndDateTextView.CurrentTextColor;
            }
            if (m_channelManager != null && m_channelManager.ChannelStatus == Renmevik.DCPSecurity.Base.ChannelStatusStateEnum.ChannelValidityHasExpired)
            {
                m_channelEndDateTextView.SetTextColor(Android.Graphics.Color.Red);
            }
            else
            {
                m_channelEndDateTextView.SetTextColor(new Android.Graphics.Color(m_originalEndDateTextColor));
            }

        }

        private void UpdateAccessType()
        {

        }

        private void UpdateDestinationCollection()
        {

        }

        private void SetThumbnailImage()
        {
            // The logo is only loaded when the view is hosted by the publish activity.
            if (!(this.Context is PublishActivity))
                return;

            if (m_channelManager != null && m_channelLogoImageView != null && !string.IsNullOrEmpty(m_channelManager.ChannelLogoUrl))
            {

                // A new client limited to HTTP/1.1 and a new Picasso instance are built on each
                // call. The placeholder shows while loading, and the error thumbnail replaces it
                // if the download fails.
                var client = new Square.OkHttp.OkHttpClient();
                client.SetProtocols(new List<Square.OkHttp.Protocol> { Square.OkHttp.Protocol.Http11 });
                var builder = new Square.Picasso.Picasso.Builder(this.Context);
                builder.Downloader(new Square.Picasso.OkHttpDownloader(client));
                builder.Build().Load(m_channelManager.ChannelLogoUrl).Placeholder(Resource.Drawable.thumbnail_white).Error(Resource.Drawable.thumbnail_white_error).Into(m_channelLogoImageView);
            }
        }





        ImageView m_channelLogoImageView;

        TextView m_endDateLabelTextView;
        TextView m_channelEndDateTextView;
        TextView m_usedSpaceLabelTextView;
        TextView m_channelUsedSpaceTextView;

        Spinner m_spinner_channelList;
        /// <summary>
        /// Created once in Initialize and refilled in place by UpdateChannelList; the spinner keeps
        /// this same adapter instance.
        /// </summary>
        ChannelAdapter m_channelAdapter;




        /// <summary>
        /// Manager of the currently selected channel; replaced only through SetChannelManager so
        /// its PropertyChanged subscription stays paired.
        /// </summary>
        Renmevik.ViewModel.Publisher.IChannelManagerViewModel m_channelManager;
        /// <summary>
        /// Replaced only through SetChannelLister, for the same reason.
        /// </summary>
        Renmevik.ViewModel.Publisher.IUploadableChannelListerViewModel m_channelLister;

        /// <summary>
        /// Theme text colors saved before any red highlighting; 0 until first read.
        /// </summary>
        int m_originalUsedSpaceTextColor;
        int m_originalEndDateTextColor;

    }
}
