/*
 * Starts an asynchronous receipt validation on a new adapter, wrapped in a QueryRetry object that
 * issues the call, receives the adapter's completion and is given the ValidateReceiptCompleted
 * handlers.
 */
using System;
using System.ComponentModel;

namespace Renmevik.Model.WebSession
{
  public partial class WebServiceClient : IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
  {
    public virtual void ValidateReceiptAsync(Renmevik.DCPSecurity.Base.ValidateReceiptRequest validateReceiptRequest, string securityToken)
    {
      WebServiceClientRenmevikSoftwareAdapter adapter = CreateAdapter();

      // Declared as null first so the lambda below can capture the variable; the lambda reads the
      // security token from queryRetry on each call.
      QueryRetry<Renmevik.DCPSecurity.Base.ValidateReceiptResult> queryRetry = null;
      // The event's delegate is passed by value here, so handlers added after this line are not
      // included.
      queryRetry = new QueryRetry<Renmevik.DCPSecurity.Base.ValidateReceiptResult>(securityToken, () => adapter.ValidateReceiptAsync(validateReceiptRequest, queryRetry.GetSecurityToken()), ValidateReceiptCompleted);
      // Attached before Try so that the completion reaches queryRetry.
      adapter.ValidateReceiptCompleted += (sender, e) => { queryRetry.CompletedAsyncAction(sender, e); };
      queryRetry.Name = "ValidateReceiptAsync";
      queryRetry.Try();
    }

    public virtual event EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.ValidateReceiptResult>> ValidateReceiptCompleted;
  }
}
