using System;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using Renmevik.Library.Web;
using Renmevik.Model.Session;
using Renmevik.Model.WebPresenter.MediaServerEditingServiceWCF;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The services the session offers besides the data calls: sending a mail through the platform,
    /// and uploading a file to the media server named by the upload parameters (its uploading
    /// service, ISLUploadingService). Failures to start are raised on the error manager.
    /// </summary>
    public class ServiceHost : IServiceHost
    {
        private readonly IErrorManager m_errorManager;

        public ServiceHost(IErrorManager errorManager)
        {
            m_errorManager = errorManager;
        }

        public void SendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, object userState)
        {
            try
            {
                WebServiceClient client = WebServiceClient.Create();
                client.SendMailCompleted += (sender, e) =>
                {
                    if (SendMailCompleted != null)
                    {
                        SendMailCompleted(this, e);
                    }
                };
                client.SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, userState);
            }
            catch (Exception exception)
            {
                RaiseError(exception);
            }
        }

        public event SendMailCompletedHandler SendMailCompleted;

        /// <summary>
        /// Sends the file's bytes to the media server at uploadParams.ServiceUrl, under its root
        /// folder (into its bucket when the parameters name one). False when the upload could not
        /// start; else UploadFileCompleted comes with the original file name as user state and the
        /// file's name on the media server.
        /// </summary>
        public bool UploadFile(FileInfo localFile, UploadParams uploadParams)
        {
            try
            {
                byte[] data = File.ReadAllBytes(localFile.FullName);
                string originalFilename = localFile.Name;
                BasicHttpBinding binding = new BasicHttpBinding(uploadParams.ServiceUrl.StartsWith("https:") ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
                binding.MaxReceivedMessageSize = int.MaxValue;
                ChannelFactory<ISLUploadingService> factory = new ChannelFactory<ISLUploadingService>(binding, new EndpointAddress(uploadParams.ServiceUrl));
                ISLUploadingService service = factory.CreateChannel();
                bool toBucket = !string.IsNullOrEmpty(uploadParams.BucketName);
                AsyncCallback completed = result =>
                {
                    string filenameOnMediaServer = null;
                    Exception error = null;
                    try
                    {
                        filenameOnMediaServer = toBucket ? service.EndSLUploadFile2(result) : service.EndSLUploadFile(result);
                    }
                    catch (Exception exception)
                    {
                        error = exception;
                    }
                    factory.Abort();
                    if (UploadFileCompleted != null)
                    {
                        UploadFileCompleted(this, new AsyncCompletedEventArgs(error, false, originalFilename), filenameOnMediaServer);
                    }
                };
                if (toBucket)
                {
                    service.BeginSLUploadFile2(uploadParams.BucketName, uploadParams.RootFolder, originalFilename, data, data.Length, completed, null);
                }
                else
                {
                    service.BeginSLUploadFile(uploadParams.RootFolder, originalFilename, data, data.Length, completed, null);
                }
                return true;
            }
            catch (Exception exception)
            {
                RaiseError(exception);
                return false;
            }
        }

        public event UploadFileCompletedHandler UploadFileCompleted;

        private void RaiseError(Exception exception)
        {
            if (m_errorManager != null)
            {
                m_errorManager.RaiseError(this, exception);
            }
        }
    }
}
