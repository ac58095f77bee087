namespace Renmevik.Model.Session;

/// <summary>
/// FileTooBig is explicitly 0, unlike the presenter data errors, which start at 1.
/// </summary>
public enum UploadExceptionDetail
{
    /// <summary>
    /// File to upload exceed the maximum file lenght allowed on the media server (-1011)
    /// </summary>
    FileTooBig = 0
}

/// <summary>
/// Gives the file name the upload has on the media server; check e.Error first.
/// </summary>
public delegate void UploadFileCompletedHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e, string filenameOnMediaServer);
