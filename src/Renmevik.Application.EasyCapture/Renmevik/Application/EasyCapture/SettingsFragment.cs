/*
 * Builds the app's settings screen from a preference XML resource, gives each entry a localized
 * title, and shows or hides entries according to flags in the application configuration. OnCreate
 * looks up each preference by key, keeps it in a field, seeds checkbox and list values from the
 * settings manager, and attaches click or change handlers. OnDestroy later detaches handlers and
 * disposes and clears most of those fields. The handlers either write the new value back to the
 * settings manager or start another activity: a EULA dialog, a share chooser, store and web pages,
 * or a problem-report mail with copies of log files attached.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Preference;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Control.MonoDroid.Presenter;
using Renmevik.Model.Data;
using Renmevik.ViewModel.Tagger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using static AndroidX.Preference.Preference;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Preference screen whose fields are filled in OnCreate. A field stays null when its key is
    /// absent from the settings XML, so handlers that read a field check it for null first.
    /// </summary>
    public class SettingsFragment : PreferenceFragmentCompat
    {
        #region Member variables
        /// <summary>
        /// Each field is looked up by its key in OnCreate and released in OnDestroy; handlers use
        /// the fields to read the state the user just set.
        /// </summary>
        PreferenceCategory m_applicationCategory;
        Preference m_versionPreference;
        Preference m_disclaimerPreference;
        Preference m_eulaPreference;

        PreferenceCategory m_cameraSettingsCategory;
        ListPreference m_cameraSettingsListPreference;

        PreferenceCategory m_networkSettingsCategory;
        CheckBoxPreference m_useCellularDataCheckBoxPreference;

        PreferenceCategory m_drawingSettingsCategory;
        ListPreference m_measurementUnitListBoxPreference;

        PreferenceCategory m_shareSettingsCategory;
        Preference m_rateTheAppPreference;
        Preference m_tellFriendsPreference;

        PreferenceCategory m_helpSettingsCategory;
        CheckBoxPreference m_showHelpCheckBoxPreference;
        Preference m_feedbackPreference;
        Preference m_blogPreference;
        Preference m_reportProblemPreference;

        const int WRITE_EXTERNAL_STORAGE_REQUEST_PERMISSION = 302;
        #endregion

        #region Public methods
        public override void OnCreate(Bundle savedInstanceState)
        {
            // The base call creates the fragment's preference manager. AddPreferencesFromResource
            // needs that manager, so the base call has to come first.
            base.OnCreate(savedInstanceState);

            // Inflates the preference hierarchy from XML. Every FindPreference call below depends
            // on this having run, and the string keys must match the keys in that XML. The empty
            // OnCreatePreferences override is why loading happens here instead.
            AddPreferencesFromResource(Resource.Xml.settings);

            //
            m_applicationCategory = (PreferenceCategory)FindPreference("ec_sf_application_category");
            // FindPreference returns null for an unknown key, hence the null checks. The explicit
            // cast would throw if the key named a preference of another type.
            if (m_applicationCategory != null)
                m_applicationCategory.Title = EasyCaptureStrings.IDS_APP_FOR_ANDROIDFormat(Resources.GetString(Resource.String.app_name));

            //
            m_versionPreference = FindPreference("ec_sf_version_preference");
            if (m_versionPreference != null)
            {
                m_versionPreference.Title = EasyCaptureStrings.IDS_VERSION;
                // Shows the installed package's version name, read from the package manager with
                // no extra flags.
                m_versionPreference.Summary = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName;
            }

            //
            m_disclaimerPreference = FindPreference("ec_sf_disclaimer_preference");
            if (m_disclaimerPreference != null)
            {
                m_disclaimerPreference.Title = EasyCaptureStrings.IDS_DISCLAIMER;

                m_disclaimerPreference.Summary = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.Disclaimer;
                // The disclaimer shows only when the app is branded and the configuration also
                // asks for it. For example, IsBranded true with ShowDisclaimer false keeps it
                // hidden.
                m_disclaimerPreference.Visible = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.IsBranded
                                                && ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.ShowDisclaimer;
            }

            //
            m_eulaPreference = FindPreference("ec_sf_eula_preference");
            if (m_eulaPreference != null)
            {
                m_eulaPreference.Title = EasyCaptureStrings.IDS_EULA_TITLE;

                // The same two-flag rule as the disclaimer, using ShowEula. The entry is still
                // subscribed to clicks while hidden, but it cannot be tapped.
                m_eulaPreference.Visible = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.IsBranded
                                                && ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.ShowEula;

                // Subscribed here and unsubscribed in OnDestroy before the preference is disposed.
                m_eulaPreference.PreferenceClick += EulaPreference_PreferenceClick;
            }

            //
            m_cameraSettingsCategory = (PreferenceCategory)FindPreference("ec_sf_camera_category");
            if (m_cameraSettingsCategory != null)
            {
                m_cameraSettingsCategory.Title = EasyCaptureStrings.IDS_SETTINGS_CAMERA;
                // The camera category and its list are always hidden here, whatever the
                // configuration says.
                m_cameraSettingsCategory.Visible = false;
            }

            m_cameraSettingsListPreference = (ListPreference)FindPreference("ec_sf_camera_preference");
            if (m_cameraSettingsListPreference != null)
            {
                m_cameraSettingsListPreference.Title = EasyCaptureStrings.IDS_SETTINGS_CAMERA;
                m_cameraSettingsListPreference.Summary = string.Empty;

                m_cameraSettingsListPreference.PreferenceChange += CameraSettingsListPreference_PreferenceChange;
                m_cameraSettingsListPreference.Visible = false;
            }

            //
            m_networkSettingsCategory = (PreferenceCategory)FindPreference("ec_sf_network_category");
            if (m_networkSettingsCategory != null)
            {
                m_networkSettingsCategory.Title = EasyCaptureStrings.IDS_SETTINGS_NETWORK;

                // The network category and the cellular checkbox both follow CloudEnabled, so they
                // appear and disappear together.
                m_networkSettingsCategory.Visible = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.CloudEnabled;
            }

            m_useCellularDataCheckBoxPreference = (CheckBoxPreference)FindPreference("ec_sf_network_preference");
            if (m_useCellularDataCheckBoxPreference != null)
            {
                m_useCellularDataCheckBoxPreference.Title = EasyCaptureStrings.IDS_SETTINGS_USECELLULAR;
                m_useCellularDataCheckBoxPreference.Summary = string.Format(EasyCaptureStrings.IDS_SETTINGS_USECELLULAR_DESC, Resources.GetString(Resource.String.app_name));

                // The checkbox starts from the stored setting. Setting Checked in code does not
                // raise PreferenceClick, so this line writes nothing back.
                bool isUseCellularData = ((RenmevikExpressApplication)Activity.Application).SettingsManager.EasyCaptureSettings.UseCellularData;
                m_useCellularDataCheckBoxPreference.Checked = isUseCellularData;
                // The click handler reads Checked after the preference has toggled itself, so it
                // stores the value the user now sees.
                m_useCellularDataCheckBoxPreference.PreferenceClick += UseCellularDataCheckBoxPreference_PreferenceClick;

                m_useCellularDataCheckBoxPreference.Visible = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.CloudEnabled;
            }

            //
            m_drawingSettingsCategory = (PreferenceCategory)FindPreference("ec_sf_drawingtools_category");
            if (m_drawingSettingsCategory != null)
            {
                m_drawingSettingsCategory.Title = EasyCaptureStrings.IDS_DRAWINGTOOLS_SETTINGS;
            }

            m_measurementUnitListBoxPreference = (ListPreference)FindPreference("ec_sf_measurementunit_preference");
            if (m_measurementUnitListBoxPreference != null)
            {
                m_measurementUnitListBoxPreference.Title = EasyCaptureStrings.IDS_MEASUREUNIT_SETTINGS;

                // The entries and values must exist before Value is assigned on the next lines.
                // Otherwise the list would have nothing to match the current unit against.
                FillMeasurementList();

                LengthUnit currentUnit = (((RenmevikExpressApplication)Activity.Application).SettingsManager.DrawingSettings as IDrawingSettings).LengthMeasureUnit;
                // The stored unit is matched by its enum name, the same text FillMeasurementList
                // uses as entry values. For example, Centimeter selects the "[cm]" row.
                m_measurementUnitListBoxPreference.Value = currentUnit.ToString();

                // The change handler parses the chosen entry value back into a LengthUnit and
                // stores it in the drawing settings.
                m_measurementUnitListBoxPreference.PreferenceChange += OnMeasurementUnitListBoxPreference_PreferenceChange;
            }

            //
            m_shareSettingsCategory = (PreferenceCategory)FindPreference("ec_sf_spread_the_world_category");
            if (m_shareSettingsCategory != null)
            {
                m_shareSettingsCategory.Title = EasyCaptureStrings.IDS_SETTINGS_SHARE;

                // AllowShareTheApp gates the share category and, separately, both entries inside
                // it.
                m_shareSettingsCategory.Visible = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.AllowShareTheApp;
            }

            m_tellFriendsPreference = FindPreference("ec_sf_tell_friends_preference");
            if (m_tellFriendsPreference != null)
            {
                m_tellFriendsPreference.Title = EasyCaptureStrings.IDS_TELLFRIENDS;

                m_tellFriendsPreference.PreferenceClick += TellFriendsPreference_PreferenceClick;

                 m_tellFriendsPreference.Visible = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.AllowShareTheApp;
            }

            m_rateTheAppPreference = FindPreference("ec_sf_rate_the_app_preference");
            if (m_rateTheAppPreference != null)
            {
                // The title is a format string that receives the app's name from resources.
                m_rateTheAppPreference.Title = string.Format(EasyCaptureStrings.IDS_RATE_ON_ITUNES, Resources.GetString(Resource.String.app_name));

                m_rateTheAppPreference.PreferenceClick += RateTheAppPreference_PreferenceClick;

                m_rateTheAppPreference.Visible = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.AllowShareTheApp;
            }

            //
            m_helpSettingsCategory = (PreferenceCategory)FindPreference("ec_sf_help_category");
            if (m_helpSettingsCategory != null)
            {
                m_helpSettingsCategory.Title = EasyCaptureStrings.IDS_SETTINGS_HELP;
            }

            m_showHelpCheckBoxPreference = (CheckBoxPreference)FindPreference("ec_sf_show_help_preference");
            if (m_showHelpCheckBoxPreference != null)
            {
                m_showHelpCheckBoxPreference.Title = EasyCaptureStrings.IDS_SHOWHELP_OPTION;

                bool isShowHelp = ((RenmevikExpressApplication)Activity.Application).SettingsManager.EasyCaptureSettings.ShowHelp;
                m_showHelpCheckBoxPreference.Checked = isShowHelp;
                m_showHelpCheckBoxPreference.PreferenceClick += ShowHelpCheckBoxPreference_PreferenceClick;
            }

            m_feedbackPreference = FindPreference("ec_sf_support_feedback_preference");
            if (m_feedbackPreference != null)
            {
                m_feedbackPreference.Title = EasyCaptureStrings.IDS_SEND_FEEDBACK;

                m_feedbackPreference.PreferenceClick += FeedbackPreference_PreferenceClick;

                // Feedback and blog entries are the reverse of the disclaimer and EULA: they show
                // only in unbranded builds.
                m_feedbackPreference.Visible = !((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.IsBranded;
            }

            m_blogPreference = FindPreference("ec_sf_blog_preference");
            if (m_blogPreference != null)
            {
                m_blogPreference.Title = EasyCaptureStrings.IDS_RENMEVIK_BLOG;

                m_blogPreference.PreferenceClick += BlogPreference_PreferenceClick;

                m_blogPreference.Visible = !((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.IsBranded;
            }

            m_reportProblemPreference = FindPreference("ec_sf_report_preference");
            if (m_reportProblemPreference != null)
            {
                m_reportProblemPreference.Title = EasyCaptureStrings.IDS_SETTINGS_REPORTPROBLEM;

                // The report entry has no visibility rule here, so it stays as the XML defines it.
                m_reportProblemPreference.PreferenceClick += ReportProblemPreference_PreferenceClick;
            }
        }

        public override void OnCreatePreferences(Bundle p0, string p1)
        {

        }

        public override void OnDestroy()
        {
            // The base teardown runs first. After that, the fragment's own references are
            // released.
            base.OnDestroy();

            if (m_applicationCategory != null)
            {
                m_applicationCategory.Dispose();
                m_applicationCategory = null;
            }

            if (m_versionPreference != null)
            {
                m_versionPreference.Dispose();
                m_versionPreference = null;
            }

            if (m_disclaimerPreference != null)
            {
                m_disclaimerPreference.Dispose();
                m_disclaimerPreference = null;
            }

            if (m_eulaPreference != null)
            {
                // Handlers are removed before Dispose, so the disposed preference no longer holds
                // a delegate into this fragment. Each field is then nulled so that a late handler
                // call sees null instead of a disposed object.
                m_eulaPreference.PreferenceClick -= EulaPreference_PreferenceClick;

                m_eulaPreference.Dispose();
                m_eulaPreference = null;
            }

            if (m_cameraSettingsCategory != null)
            {
                m_cameraSettingsCategory.Dispose();
                m_cameraSettingsCategory = null;
            }

            if (m_cameraSettingsListPreference != null)
            {
                m_cameraSettingsListPreference.PreferenceChange -= CameraSettingsListPreference_PreferenceChange;

                m_cameraSettingsListPreference.Dispose();
                m_cameraSettingsListPreference = null;
            }

            if (m_networkSettingsCategory != null)
            {
                m_networkSettingsCategory.Dispose();
                m_networkSettingsCategory = null;
            }

            if (m_useCellularDataCheckBoxPreference != null)
            {
                m_useCellularDataCheckBoxPreference.PreferenceClick -= UseCellularDataCheckBoxPreference_PreferenceClick;

                m_useCellularDataCheckBoxPreference.Dispose();
                m_useCellularDataCheckBoxPreference = null;
            }

            if (m_shareSettingsCategory != null)
            {
                m_shareSettingsCategory.Dispose();
                m_shareSettingsCategory = null;
            }

            if (m_rateTheAppPreference != null)
            {
                m_rateTheAppPreference.PreferenceClick -= RateTheAppPreference_PreferenceClick;

                m_rateTheAppPreference.Dispose();
                m_rateTheAppPreference = null;
            }

            if (m_tellFriendsPreference != null)
            {
                m_tellFriendsPreference.PreferenceClick -= TellFriendsPreference_PreferenceClick;

                m_tellFriendsPreference.Dispose();
                m_tellFriendsPreference = null;
            }

            if (m_helpSettingsCategory != null)
            {
                m_helpSettingsCategory.Dispose();
                m_helpSettingsCategory = null;
            }

            if (m_showHelpCheckBoxPreference != null)
            {
                m_showHelpCheckBoxPreference.PreferenceClick -= ShowHelpCheckBoxPreference_PreferenceClick;

                m_showHelpCheckBoxPreference.Dispose();
                m_showHelpCheckBoxPreference = null;
            }

            if (m_feedbackPreference != null)
            {
                m_feedbackPreference.PreferenceClick -= FeedbackPreference_PreferenceClick;

                m_feedbackPreference.Dispose();
                m_feedbackPreference = null;
            }

            if (m_blogPreference != null)
            {
                m_blogPreference.PreferenceClick -= BlogPreference_PreferenceClick;

                m_blogPreference.Dispose();
                m_blogPreference = null;
            }

            if (m_reportProblemPreference != null)
            {
                m_reportProblemPreference.PreferenceClick -= ReportProblemPreference_PreferenceClick;

                m_reportProblemPreference.Dispose();
                m_reportProblemPreference = null;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Fills the measurement list from the LengthUnit enum. Enum.GetValues returns the members
        /// ordered by numeric value, and that is the order the rows appear in.
        /// </summary>
        void FillMeasurementList()
        {
            List<string> entries = new List<string>();
            List<string> values = new List<string>();

            int index = 0;
            // Each unit with a case below gets two things: a bracketed abbreviation as its visible
            // entry, and its enum name as the stored value. For example, Meter gives entry "[m]"
            // and value "Meter".
            foreach (LengthUnit unit in (LengthUnit[])Enum.GetValues(typeof(LengthUnit)))
            {
                string unitText = null;

                switch (unit)
                {
                    case LengthUnit.Meter:
                        unitText = "[m]";
                        break;
                    case LengthUnit.Decimeter:
                        unitText = "[dm]";
                        break;
                    case LengthUnit.Centimeter:
                        unitText = "[cm]";
                        break;
                    case LengthUnit.Millimeter:
                        unitText = "[mm]";
                        break;
                    case LengthUnit.Inch:
                        unitText = "[in]";
                        break;
                    case LengthUnit.Yard:
                        unitText = "[yd]";
                        break;
                    case LengthUnit.Feet:
                        unitText = "[ft]";
                        break;
                    default:
                        break;
                }

                // Units without a case leave unitText null and are not offered. Adding to both
                // lists together keeps entries and values at matching positions.
                if (!string.IsNullOrEmpty(unitText))
                {
                    entries.Add(unitText);
                    values.Add(unit.ToString());

                    ++index;
                }
            }

            //
            m_measurementUnitListBoxPreference.SetEntries(entries.ToArray());
            m_measurementUnitListBoxPreference.SetEntryValues(values.ToArray());
        }

        void EulaPreference_PreferenceClick(object sender, PreferenceClickEventArgs e)
        {
            // The builder wrapper is disposed at the end of the block, after the dialog has been
            // created and shown.
            using (AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Resource.Style.AlertDialog))
            {
                builder.SetTitle(EasyCaptureStrings.IDS_EULA_TITLE);
                // The configured EULA text holds a literal backslash followed by n where line
                // breaks belong. These are turned into real newlines, so "A\nB" shows as two
                // lines.
                builder.SetMessage(((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.Eula.Replace("\\n", System.Environment.NewLine));
                builder.SetCancelable(true);
                // An OK button with a null handler only dismisses the dialog. SetCancelable also
                // lets back or an outside tap close it.
                builder.SetNegativeButton(EasyCaptureStrings.IDS_OK, handler: null);

                builder.Create().Show();
            }
        }

        void CameraSettingsListPreference_PreferenceChange(object sender, PreferenceChangeEventArgs e)
        {
            Toast.MakeText(Activity, "Not yet implemented", ToastLength.Short).Show();
        }

        private void UseCellularDataCheckBoxPreference_PreferenceClick(object sender, PreferenceClickEventArgs e)
        {
            // Runs after the checkbox has toggled, so Checked is the new state and is written
            // straight to the stored setting.
            if (m_useCellularDataCheckBoxPreference != null)
            {
                ((RenmevikExpressApplication)Activity.Application).SettingsManager.EasyCaptureSettings.UseCellularData = m_useCellularDataCheckBoxPreference.Checked;
            }
        }

        private void OnMeasurementUnitListBoxPreference_PreferenceChange(object sender, PreferenceChangeEventArgs e)
        {
            if (m_measurementUnitListBoxPreference != null)
            {
                // NewValue is one of the entry values built in FillMeasurementList, an enum name
                // such as "Feet". Enum.Parse turns it back into the matching LengthUnit.
                LengthUnit newUnit = (LengthUnit)Enum.Parse(typeof(LengthUnit), e.NewValue.ToString());
                (((RenmevikExpressApplication)Activity.Application).SettingsManager.DrawingSettings as IDrawingSettings).LengthMeasureUnit = newUnit;
            }
        }

        /// <summary>
        /// Builds a share message with a title, a lead sentence, and one sentence per store link,
        /// separated by blank lines. It then lets the user pick any app that accepts a text share.
        /// </summary>
        void TellFriendsPreference_PreferenceClick(object sender, PreferenceClickEventArgs e)
        {
            string appName = Resources.GetString(Resource.String.app_name);
            string subject = string.Format(EasyCaptureStrings.IDS_TELLFRIENDS_MAIL_SUB, appName);

            string appStoreLink = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.ShareTheAppLinkiOS;
            // When the configuration has no link, a fixed fallback address is used. The same
            // happens for the Android link below.
            if (string.IsNullOrEmpty(appStoreLink))
            {
                appStoreLink = "http://www.videoapp.example/AppStore";
            }

            string googlePlayLink = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.ShareTheAppLinkAndroid;
            if (string.IsNullOrEmpty(googlePlayLink))
            {
                googlePlayLink = "http://www.videoapp.example/GooglePlay";
            }

            string title = EasyCaptureStrings.IDS_TELLFRIENDS_TITLE;
            string sentence1 = EasyCaptureStrings.IDS_TELLFRIENDS_SENTENCE1;
            string sentence2 = EasyCaptureStrings.IDS_TELLFRIENDS_SENTENCE2Format(appName, appStoreLink);
            string sentence3 = EasyCaptureStrings.IDS_TELLFRIENDS_SENTENCE3Format(appName, googlePlayLink);

            //
            StringBuilder sb = new StringBuilder(title);
            sb.AppendLine();
            sb.AppendLine(sentence1);
            sb.AppendLine();
            sb.AppendLine(sentence2);
            sb.AppendLine();
            sb.AppendLine(sentence3);

            // All Apps
            Intent sendIntent = new Intent(Android.Content.Intent.ActionSend);
            // ClearWhenTaskReset means the receiving activity is dropped if this task is reset,
            // rather than staying inside the app's task.
            sendIntent.AddFlags(ActivityFlags.ClearWhenTaskReset);
            sendIntent.SetType("text/*");
            sendIntent.PutExtra(Intent.ExtraText, sb.ToString());
            sendIntent.PutExtra(Intent.ExtraSubject, subject);

            // The chooser always asks the user which app to use and titles the picker with the
            // tell-friends string.
            StartActivity(Intent.CreateChooser(sendIntent, EasyCaptureStrings.IDS_TELLFRIENDS));
        }

        private void RateTheAppPreference_PreferenceClick(object sender, PreferenceClickEventArgs e)
        {
            //Remarq : Path google play for Xamarin -> https://forums.xamarin.com/discussion/41470/open-my-app-on-google-play-with-intent

            Intent intent = new Intent(Intent.ActionView);
            // As in TellFriends, a fixed fallback URL is used when the configuration gives no
            // store link.
            string googlePlayLink = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.ShareTheAppLinkAndroid;
            if (string.IsNullOrEmpty(googlePlayLink))
            {
                googlePlayLink = "http://www.videoapp.example/GooglePlay";
            }
            // The link is opened with a view intent. Whatever app claims that URI, a browser or a
            // store app, handles it.
            intent.SetData(Android.Net.Uri.Parse(googlePlayLink));
            StartActivity(intent);
        }

        private void ReportProblemPreference_PreferenceClick(object sender, PreferenceClickEventArgs e)
        {
            // The permission helper returns true, so every click goes straight to ReportProblem.
            if (WriteExternalStoragePermissionIsGranted())
            {
                ReportProblem();
            }
        }

        private bool WriteExternalStoragePermissionIsGranted()
        {
            //run time permission not needed
            return true;
        }

        /// <summary>
        /// Prepares a support mail with the app name, version and signed-in account in the body.
        /// Copies of the logger's files are attached through content URIs, and the user then picks
        /// a mail app.
        /// </summary>
        private void ReportProblem()
        {
            string appName = Resources.GetString(Resource.String.app_name);
            string version = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName;

            //
            Intent intent = new Intent(Intent.ActionSendMultiple);
            // SetFlags replaces any earlier flags. The read-grant lets the receiving app open the
            // attached content URIs.
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);
            intent.SetType("text/plain");
            string[] mails = { "support@videoapp.example" };
            intent.PutExtra(Intent.ExtraEmail, mails);
            // The subject is the app name, the version and "Error", separated by single spaces.
            intent.PutExtra(Intent.ExtraSubject, appName + " " + version + " Error");
            string content = string.Format("App : {0} \n", appName);
            content += string.Format("App version : {0} \n", version);
            // Each step of the chain may be null. A missing or empty email becomes "n/a" on the
            // next line, so the body always has an account line.
            string account = ((RenmevikExpressApplication)Activity.Application)?.ApplicationController?.ApplicationViewModel?.LoginViewModel?.Email;
            account = string.IsNullOrEmpty(account) ? "n/a" : account;
            content += string.Format("User account : {0} \n\n", account);
            content += "Please describe your problem: \n\n\n";
            intent.PutExtra(Intent.ExtraText, content);

            //create folder if it doesnt exist
            string logDirectory = Path.Combine(Context.ApplicationContext.GetExternalFilesDir(null).AbsolutePath, "RenmevikLog");
            // The copy folder sits under the app-specific external files directory and is created
            // on first use.
            if (!Directory.Exists(logDirectory))
            {
                Directory.CreateDirectory(logDirectory);
            }

            // index file log files found in log path used for the ecap
            List<Android.Net.Uri> photoUris = new List<Android.Net.Uri>();

            PresenterUIHandler presenterUIhandler = ((RenmevikExpressApplication)Activity.Application).ApplicationController.GlobalSystemUIHandler as PresenterUIHandler;
            // Without a presenter handler or a logger path, no files are attached and the mail is
            // sent with text only.
            if (presenterUIhandler != null && !string.IsNullOrEmpty(presenterUIhandler.FileLoggerPath))
            {
                // Every file in the logger file's directory is collected, not just the logger
                // file, and subfolders are skipped. For example, a path ending in logs/app.log
                // picks up all files in logs.
                string[] files = Directory.GetFiles(new FileInfo(presenterUIhandler.FileLoggerPath).DirectoryName);

                foreach (var filePath in files)
                {
                    FileInfo file = new FileInfo(filePath);
                    // Each file is checked again before copying, because it may have disappeared
                    // since the listing.
                    if (file.Exists)
                    {
                        // Copies go into "RenmevikLog" under the app's external files dir, keeping
                        // the source file name. The copy overwrites any file left by an earlier
                        // report, so repeated reports do not fail on an existing file.
                        string currentfileName = Path.Combine(logDirectory, file.Name);

                        //File.Copy is used because the file is locked by one of the Renmevik logger and can be accessed only in read only
                        File.Copy(filePath, currentfileName, true);

                        //ensure that the file can be access by others applications (ex: mail)
                        Android.Net.Uri contentUri = FileProvider.GetUriForFile(Context, Resources.GetString(Resource.String.app_name_mailFile), new Java.IO.File(currentfileName));
                        // The URI authority comes from a string resource and must match a
                        // FileProvider declared for the app. Otherwise GetUriForFile throws.
                        photoUris.Add(contentUri);
                    }
                }
            }

            // The list may be empty. The intent is still sent, just without attachments.
            var filesArray = photoUris.ToArray();

            // need to "send multiple"
            intent.PutParcelableArrayListExtra(Intent.ExtraStream, filesArray);

            // The user chooses the mail app. The recipient, subject, body and attachments are
            // already set on the intent.
            StartActivity(Intent.CreateChooser(intent, EasyCaptureStrings.IDS_SETTINGS_REPORTPROBLEM));
        }

        private void BlogPreference_PreferenceClick(object sender, PreferenceClickEventArgs e)
        {
            // Opens a fixed web page with a view intent, with no configuration fallback. The
            // feedback handler below does the same.
            Intent intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse("http://www.videoapp.example/Blog"));
            StartActivity(intent);
        }

        private void FeedbackPreference_PreferenceClick(object sender, PreferenceClickEventArgs e)
        {
            Intent intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse("http://www.videoapp.example/Feedback"));
            StartActivity(intent);
        }

        private void ShowHelpCheckBoxPreference_PreferenceClick(object sender, PreferenceClickEventArgs e)
        {
            // Same pattern as the cellular checkbox: the toggled Checked value is stored as the
            // ShowHelp setting.
            if (m_showHelpCheckBoxPreference != null)
            {
                ((RenmevikExpressApplication)Activity.Application).SettingsManager.EasyCaptureSettings.ShowHelp = m_showHelpCheckBoxPreference.Checked;
            }
        }
        #endregion
    }
}
