/*
 * Contract for sending mail and uploading a file, each with its own completion event. SendMail
 * returns nothing and carries a caller-supplied userState, while UploadFile returns a bool.
 */
using System.IO;
using Renmevik.Library.Web;

namespace Renmevik.Model.Session
{
    public interface IServiceHost
    {
        void SendMail(
            string from,
            string to,
            string subject,
            string body,
            bool bcc,
            bool sendCopyToAuthor,
            object userState
            );

        event SendMailCompletedHandler SendMailCompleted;

        bool UploadFile(FileInfo localFile, UploadParams uploadParams);

        event UploadFileCompletedHandler UploadFileCompleted;
    }
}
