/*
 * Lists download attachments as underlined blue text rows, one per entry in AttachmentList, and
 * opens an attachment when its row is tapped. A tap copies the local file behind the entry's
 * DirectUrl into a RenmevikLog folder under the app's external files directory. It then wraps the
 * copy in a FileProvider content URI and hands it to ViewAttachedFile, which picks a MIME type
 * from the URI text and starts a viewer. Positions serve as both the item and its id.
 */
using System.IO;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Library.Base;
using System.Linq;
using AndroidX.Core.Content;

namespace Renmevik.Application.EasyCapture
{
    class OrganizerDocHubAttachmentListAdapter : BaseAdapter
    {
        public System.Collections.Generic.IEnumerable<DownloadFileInfo> AttachmentList { get; set; }

        /// <summary>
        /// Returns the boxed position rather than the attachment; GetView reads AttachmentList
        /// directly.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new TextView is built on every call and convertView is not used, so each row gets
            // its own click closure over its position.
            TextView view = new TextView (parent.Context);

            view.SetWidth (-1);
            view.Text = AttachmentList.ElementAt (position).OriginalFilename;
            view.PaintFlags = view.PaintFlags | Android.Graphics.PaintFlags.UnderlineText;
            view.SetTextColor(UIHelper.GetColor(parent.Context, Resource.Color.blue));

            view.Click += (object sender, System.EventArgs e) => {
                // The folder is created on the first tap and reused by later taps.
                var path = Path.Combine (parent.Context.ApplicationContext.GetExternalFilesDir (null).AbsolutePath, "RenmevikLog");
                if (!Directory.Exists (path)) {
                    Directory.CreateDirectory (path);
                }

                var currentAttachment = AttachmentList.ElementAt (position);

                // DirectUrl must parse as an absolute URI; its LocalPath is the file that gets
                // copied, and if no file exists there the tap does nothing.
                var tempAttachedFileInfo = new FileInfo (new System.Uri (currentAttachment.DirectUrl).LocalPath);
                if (tempAttachedFileInfo.Exists) {
                     var tempPath = Path.GetFullPath (Path.Combine (path, currentAttachment.OriginalFilename));
                    // Rejects names that resolve outside the folder: with path /x/RenmevikLog and
                    // the name ../a.pdf, tempPath becomes /x/a.pdf, fails the prefix test, and
                    // nothing is copied or opened.
                    if (!IsInsideFolder (path, tempPath)) {
                        return;
                    }
                    // Overwrites any earlier copy with the same name, so a repeated tap shows the
                    // current file.
                    File.Copy (tempAttachedFileInfo.FullName, tempPath, true);
                    // The authority is read from a string resource and must match a FileProvider
                    // authority configured for the app, or GetUriForFile throws.
                    Android.Net.Uri contentUri = FileProvider.GetUriForFile(parent.Context.ApplicationContext, parent.Context.Resources.GetString(Resource.String.EasyCaptureFileProviderKey), new Java.IO.File(tempPath));
                    ViewAttachedFile (parent, contentUri);
                }
            };

            return view;
        }

        /// <summary>
        /// Returns true only for a path strictly below the folder; the folder itself fails the
        /// length test. The trailing separator stops "RenmevikLogX" from matching "RenmevikLog".
        /// </summary>
        private static bool IsInsideFolder (string folder, string fullPath)
        {
            // Trimming and then appending one separator gives the same prefix whether or not the
            // folder ends in one: both /x/RenmevikLog and /x/RenmevikLog/ become /x/RenmevikLog/.
            var baseFolder = Path.GetFullPath (folder).TrimEnd (Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith (baseFolder, System.StringComparison.Ordinal) && fullPath.Length > baseFolder.Length;
        }

        static void ViewAttachedFile (Android.Views.ViewGroup parent, Android.Net.Uri tempAttachedFileUri)
        {
            Android.Content.Intent intent = new Android.Content.Intent (Android.Content.Intent.ActionView);
            intent.AddFlags (ActivityFlags.NoHistory);
            // Lets the chosen viewer read the content URI.
            intent.SetFlags (ActivityFlags.GrantReadUriPermission);
            // The tests run in order and match the extension text anywhere in the URI, so the
            // first hit wins; .docx is already caught by the .doc test, and report.pdf.txt opens
            // as PDF.
            if (tempAttachedFileUri.ToString ().Contains (".doc") || tempAttachedFileUri.ToString ().Contains (".docx")) {
                // Word document
                intent.SetDataAndType (tempAttachedFileUri, "application/msword");
            } else if (tempAttachedFileUri.ToString ().Contains (".pdf")) {
                // PDF file
                intent.SetDataAndType (tempAttachedFileUri, "application/pdf");
            } else if (tempAttachedFileUri.ToString ().Contains (".ppt") || tempAttachedFileUri.ToString ().Contains (".pptx")) {
                // Powerpoint file
                intent.SetDataAndType (tempAttachedFileUri, "application/vnd.ms-powerpoint");
            } else if (tempAttachedFileUri.ToString ().Contains (".xls") || tempAttachedFileUri.ToString ().Contains (".xlsx")) {
                // Excel file
                intent.SetDataAndType (tempAttachedFileUri, "application/vnd.ms-excel");
            } else if (tempAttachedFileUri.ToString ().Contains (".zip")) {
                // ZIP file
                intent.SetDataAndType (tempAttachedFileUri, "application/zip");
            } else if (tempAttachedFileUri.ToString ().Contains (".rtf")) {
                // RTF file
                intent.SetDataAndType (tempAttachedFileUri, "application/rtf");
            } else if (tempAttachedFileUri.ToString ().Contains (".wav") || tempAttachedFileUri.ToString ().Contains (".mp3")) {
                // Audio file
                intent.SetDataAndType (tempAttachedFileUri, "audio/x-wav");
            } else if (tempAttachedFileUri.ToString ().Contains (".gif")) {
                // GIF file
                intent.SetDataAndType (tempAttachedFileUri, "image/gif");
            } else if (tempAttachedFileUri.ToString ().Contains (".jpg") || tempAttachedFileUri.ToString ().Contains (".jpeg") || tempAttachedFileUri.ToString ().Contains (".png")) {
                // Image file
                intent.SetDataAndType (tempAttachedFileUri, "image/jpeg");
            } else if (tempAttachedFileUri.ToString ().Contains (".txt")) {
                // Text file
                intent.SetDataAndType (tempAttachedFileUri, "text/plain");
            } else if (tempAttachedFileUri.ToString ().Contains (".3gp") ||
                       tempAttachedFileUri.ToString ().Contains (".mpg") ||
                       tempAttachedFileUri.ToString ().Contains (".mpeg") ||
                       tempAttachedFileUri.ToString ().Contains (".mpe") ||
                       tempAttachedFileUri.ToString ().Contains (".mp4") ||
                       tempAttachedFileUri.ToString ().Contains (".avi")) {
                // Video files
                intent.SetDataAndType (tempAttachedFileUri, "video/*");
            } else {
                // No listed extension matched, so the system may offer any app that accepts a view
                // request.
                intent.SetDataAndType (tempAttachedFileUri, "*/*");
            }
            // StartActivity throws when no installed app handles the intent; the exception is
            // swallowed and the tap simply has no effect.
            try {
                parent.Context.StartActivity (intent);
            } catch (System.Exception) {
            }
        }

        public override int Count
        {
            get
            {
                // Count() walks the sequence each time it is asked, and a null list shows no rows.
                if (AttachmentList != null) {
                    return AttachmentList.Count ();
                }
                return 0;
            }
        }
    }
}
