using System;
using System.IO;

using Android.Database;
using Android.Net;
using Android.OS;
using Android.Content;
using Android.Provider;
using Android.App;
using Renmevik.Component.ReporterLib;
using Renmevik.Common;
using Uri = Android.Net.Uri;

namespace Renmevik.Model.Session
{
	/// <summary>
	/// Encapsulates the info of a whose physical path has been determine by Android Storage Access Framework API.
	/// </summary>
	/// <remarks>
	/// This mechanism actually stores a physical path, which does not garantee that it can later be used to consume the content afterwards.
	/// If you just need to consume a content immediatly after the picker has returned in your Activity, use <see cref="DirectContentMediaInfo"/>  
	/// </remarks>
	public class ContentMediaInfo : IMediaInfo
	{
		#region Member variables
		Uri m_uri;
		string m_mediaPath;
		#endregion

		public ContentMediaInfo(Uri uri)
		{
			m_uri = Guard.ArgumentNull ("uri", uri);
		}

		public void Init (object context = null)
		{
			Context ctx = (Context)context;
			if (ctx == null)
				ctx = Application.Context;
			
			// MediaPath is resolved before the Drive check, so for a Drive uri it ends up holding
			// the uri string itself rather than a file path.
			m_mediaPath = GetVideoPath (ctx, m_uri);

			// Drive content has no local file, so name and size come from the provider's own
			// columns instead of FileInfo.
			if (IsMediaOnGoogleDrive(m_uri))
			{				
				using (var parcelFileDescriptor = ctx.ContentResolver.OpenFileDescriptor (m_uri, "r"))
				using (Java.IO.FileDescriptor fileDescriptor = parcelFileDescriptor.FileDescriptor)
				{	
					FileExists = fileDescriptor.Valid ();

					using (var returnCursor = ctx.ContentResolver.Query (m_uri, null, null, null, null))
					{
						int nameIndex = returnCursor.GetColumnIndex (MediaStore.Files.FileColumns.DisplayName);
						int sizeIndex = returnCursor.GetColumnIndex (MediaStore.Files.FileColumns.Size);
						// Only the first row is read; the display name and size columns are
						// assumed to be present in it.
						returnCursor.MoveToFirst ();
						Filename = returnCursor.GetString (nameIndex);
						SizeInBytes = returnCursor.GetLong (sizeIndex);
					}
				}

			}
			else
			{
				FileExists = !string.IsNullOrEmpty(m_mediaPath);
				// -1 marks an unknown size; it stays -1 when no path was resolved.
				SizeInBytes = -1;

				if (FileExists)
				{
					try
					{
						FileInfo fi = new FileInfo(m_mediaPath);
						Filename = fi.Name;
						SizeInBytes = fi.Length;
					}
					catch (FileNotFoundException)
					{
						FileExists = false;
					}
				}
			}

			// Set even when nothing resolved, so callers must check FileExists rather than rely on
			// this flag.
			IsInfoRetrieved = true;
		}

		public bool IsInfoRetrieved { get; private set; }

		public bool FileExists { get; private set; }

		public bool IsPathRooted
		{
			get { return true; }
		}

		public long SizeInBytes { get; private set; }

		public string MediaPath
		{
			get { return m_mediaPath; }
		}

		public string Filename { get; private set; }

		#region Private helpers

		/// <summary>
		/// Returns an empty string when no branch matches or a lookup throws, and null when the
		/// queried row has no data; callers test with IsNullOrEmpty.
		/// </summary>
		string GetVideoPath (Context context, Uri uri)
		{
			string actualFilePath = string.Empty;

			//it could be another video provider
			var documentId = string.Empty;

			try
			{
				if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Kitkat && DocumentsContract.IsDocumentUri (context, uri))
				{
					if (IsExternalStorageDocument (uri))
					{
						documentId = DocumentsContract.GetDocumentId (uri);
						var docIdParts = documentId.Split (':');
						var type = docIdParts [0];

						// Only the primary volume is mapped; other volume ids leave the path
						// empty.
						if ("primary" == type.ToLower ())
						{
							//because the path at this point will be something like this : storage/emulated/0/SportsCode/matches/myVideo.mp4
							actualFilePath = Android.OS.Environment.ExternalStorageDirectory + "/" + docIdParts [1];
						}
					}
					//if it is from downloads...
					else if (IsDownloadsDocument (uri))
					{
						documentId = DocumentsContract.GetDocumentId (uri);

						var contentUriPath = Uri.Parse ("content://downloads/public_downloads");
						// The downloads document id is parsed as a numeric row id; a non-numeric
						// id throws and is caught below.
						var fileUri = ContentUris.WithAppendedId (contentUriPath, long.Parse (documentId));
						actualFilePath = GetDataColumn (context, fileUri, null, null);
					}
						//if the data is from media ...
					else if (IsMediaDocument (uri))
					{
						documentId = DocumentsContract.GetDocumentId (uri);
						var docIdParts = documentId.Split (':');
						var type = docIdParts [0];

						var contentUri = MediaStore.Video.Media.ExternalContentUri;

						var selection = "_id=?";
						// The part after the colon is the MediaStore row id, so the lookup always
						// goes to the video table whatever the type prefix says.
						var selectionArgs = new [] { docIdParts [1] };
						actualFilePath = GetDataColumn (context, contentUri, selection, selectionArgs);
					}
					else if (IsMediaOnGoogleDrive(uri))
					{
						actualFilePath = uri.ToString ();
					}
				}
				else if (IsMediaOnGoogleDrive(uri))
				{
					actualFilePath = uri.ToString ();
				}
					//for content
				else if ("content" == uri.Scheme.ToLower ())
				{
					actualFilePath = GetDataColumn (context, uri, null, null);
				}
				else if ("file" == uri.Scheme.ToLower ())
				{
					// A file uri already carries the path, so no provider query is needed.
					return uri.Path;
				}
			}
			catch (Exception ex)
			{
				ex.AddHelpData ("Android.Net.Uri", uri.ToString ());
				ex.AddHelpData ("documentId", documentId);
			}

			return actualFilePath;
		}

		bool IsExternalStorageDocument (Uri uri)
		{
			return "com.android.externalstorage.documents" == uri.Authority;
		}

		bool IsDownloadsDocument (Uri uri)
		{
			return "com.android.providers.downloads.documents" == uri.Authority;
		}

		bool IsMediaDocument (Uri uri)
		{
			return "com.android.providers.media.documents" == uri.Authority;
		}

		/// <summary>
		//  Check if Uri is from Google Drive.
		//  The functon is based on notion that the google API will return a Uri with the string "com.google.android.apps.docs.storage" in its authority
		//  This is a different case from Google Photos, which is yet another content provider we might need to handle in the future ...
		/// </summary>
		bool IsMediaOnGoogleDrive(Uri uri)
		{
			return uri.Authority != null && uri.Authority.Contains("com.google.android.apps.docs.storage");
		}

		string GetDataColumn (Context context, Uri uri, string selection, string[] selectionArgs)
		{
			var columnData = MediaStore.MediaColumns.Data;
			var projection = new [] { columnData };

			using (var cursor = context.ContentResolver.Query (uri, projection, selection, selectionArgs, null))
			{ 
				// A null cursor or an empty result yields null instead of throwing.
				if (cursor != null && cursor.MoveToFirst ())
				{
					var columnIndex = cursor.GetColumnIndexOrThrow (columnData);
					return cursor.GetString (columnIndex);
				}
			}

			return null;
		}
		#endregion
	}
}
