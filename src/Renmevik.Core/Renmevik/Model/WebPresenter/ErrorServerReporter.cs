using System;
using Renmevik.Model.Presenter;
using Renmevik.Library.Web;
using Renmevik.Library.Base;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.Model.WebSession;
using System.ComponentModel;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Concrete class for reporting underlying exceptions to the server for logging
    /// </summary>
    public class ErrorServerReporter : IErrorServerReporter
    {
        #region Constructors

        public ErrorServerReporter()
        {
        }

        #endregion

        #region IErrorServerReporter Members

        public event ErrorOnServerReportedHandler OnErrorOnServerReported;

        /// <summary>
        /// Reports an error on the server for logging only.
        /// Result : OnErrorOnServerReported event.
        /// </summary>
        /// <param name="exception">exception to report</param>
        /// <param name="context"></param>
        public void ReportErrorOnServer(Exception exception, object context)
        {
                // Send to the server the exception
                try
                {
                    // A null exception sends nothing and raises no event.
                    if (exception != null)
                    {
                        // Create the exception object to be sent to the server
                        WPException wpex = WPException.CreateFromException(exception, true);

                        // Create the service proxy
                        WebServiceClient webService = WebServiceClient.Create();
                        // A new proxy is made for each report, so each one gets its own single
                        // handler subscription.
                        webService.ReportErrorOnServerCompleted += new EventHandler<AsyncCompletedEventArgs<bool>>(OnReportErrorOnServerCompleted);
                        // invoke the service with the context information
                        webService.ReportErrorOnServerAsync(wpex, BuildLogInfoContext(context));
                    }
                }
                catch (Exception)
                {
                    // not to worry if async call to report error on server fails
                    // show no indication or error
                }
        }

        void OnReportErrorOnServerCompleted(object sender, AsyncCompletedEventArgs<Boolean> e)
        {
            // The result is read but not acted on; the event fires whether the report succeeded or
            // not.
            Exception wcfClientResultEx = ErrorHelper.GetWCFClientResultException(e);
            
            if (OnErrorOnServerReported != null)
            {
                OnErrorOnServerReported();
            }
        }

        /// <summary>
        /// builds the relevant information in the context and returns
        /// </summary>
        /// <param name="context">The context could be the Presenter or Preview context or null</param>
        /// <returns></returns>
        private string BuildLogInfoContext(object context)
        {
            // A context that is not an IPresenterContext, or one missing managers, gives the empty
            // string.
            string headerStructure = string.Empty;
            // based on the context provided extract the information to send
            // Preview context: DCPReference.
            // Presenter context: Session user id, login name and the DCPReference
            // Null context: string.empty.
            try
            {
                if (context is IPresenterContext)
                {
                    IPresenterContext presenterContext = context as IPresenterContext;
                    // check if the location manager is in a good state
                    if (presenterContext.LocationManager != null && presenterContext.SessionManager != null)
                    {
                        // append the context-reference now
                        if (presenterContext.LocationManager.LocationContext != null)
                        {
                            // With channel 5 and collection 12 this appends "CR:p5c12"; the "c"
                            // part is left out when CollectionId is 0.
                            headerStructure += " \n" + "CR:p" + presenterContext.LocationManager.LocationContext.ChannelId.ToString();
                            if (presenterContext.LocationManager.LocationContext.CollectionId != 0)
                            {
                                headerStructure += "c" + presenterContext.LocationManager.LocationContext.CollectionId.ToString();
                            }
                        }
                        // check if the user is logged in and the user is not null
                        if (presenterContext.SessionManager.IsUserLoggedIn && presenterContext.SessionManager.UserInfo != null)
                        {
                            // append the user info
                            headerStructure += " \n" + "userId:" + presenterContext.SessionManager.UserInfo.AccountId.ToString();
                            headerStructure += " \n" + "userName:" + presenterContext.SessionManager.UserInfo.UserName;
                        }
                        // check the embedded status and server name
                        headerStructure += " \n" + "embedded:" + presenterContext.IsEmbedded.ToString();
                        // The server name is added only for embedded sessions.
                        if (presenterContext.IsEmbedded && presenterContext.SessionManager.Server != null)
                        {
                            // append the server name
                            headerStructure += " \n" + "server:" + presenterContext.SessionManager.Server;
                        }
                        if (presenterContext.LocationManager.CurrentMatchContentReference != null)
                        {
                            headerStructure += " \n" + "ref:" + presenterContext.LocationManager.CurrentMatchContentReference.ToPathStringForm();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any failure while reading the context is swallowed, and whatever was built so far is
            // returned.
            return headerStructure;
        }
        #endregion
    }
}
