/*
 * Wraps the remote mobile device service's collection synchronization, navigation and match search
 * operations in a WCF ClientBase proxy, giving each operation up to three ways to be called. The
 * blocking form forwards straight to base.Channel, and the Begin/End pair forwards the
 * IAsyncResult pattern to the channel. The XxxAsync form hands an object[] of arguments to
 * InvokeAsync, which calls the private OnBeginXxx to unpack it, then OnEndXxx to pack results into
 * an object[], then the OnXxxCompleted callback to raise the XxxCompleted event. The only state
 * these share is the per-operation delegate fields, built on the first XxxAsync call and reused
 * afterwards.
 */
using System;
using System.ServiceModel;
using Renmevik.LibraryCore.WebServices;
using Renmevik.DCP.DCPSpecific;
using Renmevik.Library.Base;
namespace Renmevik.SessionModel.WebSessionModel
{
	public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<IMobileDeviceService>, IMobileDeviceService
	{
		/// <summary>
		/// Starts a delete without blocking. collId, securityToken and optionalDeletionTS are boxed
		/// into an object[] in that order and reach the begin handler by position. A null
		/// optionalDeletionTS boxes to a null element, not to a default DateTime.
		/// </summary>
		public void DeleteSynchronizedCollectionAsync(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, Nullable<System.DateTime> optionalDeletionTS, System.Object userState)
		{
			// Each of the three delegates is created only while its field is still null, so a
			// client instance builds them once and reuses them for every later
			// DeleteSynchronizedCollectionAsync call.
			if ((this.onBeginDeleteSynchronizedCollectionDelegate == null))
			{
				this.onBeginDeleteSynchronizedCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginDeleteSynchronizedCollection);
			}
			if ((this.onEndDeleteSynchronizedCollectionDelegate == null))
			{
				this.onEndDeleteSynchronizedCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndDeleteSynchronizedCollection);
			}
			if ((this.onDeleteSynchronizedCollectionCompletedDelegate == null))
			{
				// InvokeAsync takes the completion step as a SendOrPostCallback and posts it
				// through the synchronization context captured when the call started, so the
				// Completed event normally runs on the caller's context, for example a UI thread.
				this.onDeleteSynchronizedCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteSynchronizedCollectionCompleted);
			}
			// InvokeAsync returns at once. A service fault or channel failure does not throw here;
			// it reaches the completed event's arguments as their Error property.
			this.InvokeAsync(this.onBeginDeleteSynchronizedCollectionDelegate, new object[] {
					collId,
					securityToken,
					optionalDeletionTS}, this.onEndDeleteSynchronizedCollectionDelegate, this.onDeleteSynchronizedCollectionCompletedDelegate, userState);
		}
		/// <summary>
		/// Blocks until the service replies. A fault or communication failure is thrown from
		/// base.Channel directly to the caller, unlike the XxxAsync form, which reports it through
		/// the event.
		/// </summary>
		public void SynchronizeCollection(long collId, CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			base.Channel.SynchronizeCollection(collId, data, securityToken);
		}
		/// <summary>
		/// EditorBrowsableState.Advanced lets editors hide this from default member lists. It stays
		/// public and is the call OnBeginSynchronizeCollection makes.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginSynchronizeCollection(long collId, CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
		{
			return this.Channel.BeginSynchronizeCollection(collId, data, securityToken, callback, asyncState);
		}
		/// <summary>
		/// Must receive the IAsyncResult that BeginSynchronizeCollection returned. A failure of the
		/// remote call is rethrown here, not at Begin.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void EndSynchronizeCollection(System.IAsyncResult result)
		{
			base.Channel.EndSynchronizeCollection(result);
		}
		/// <summary>
		/// Adapter for InvokeAsync. inValues is the array built in SynchronizeCollectionAsync, so
		/// index 0 is collId, 1 is data and 2 is securityToken.
		/// </summary>
		private System.IAsyncResult OnBeginSynchronizeCollection(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			// Unboxing needs the exact boxed type. A boxed long such as 42L unboxes, but a boxed
			// int 42 would throw InvalidCastException, so collId must keep being passed as long.
			long collId = ((long)(inValues[0]));
			CollUploadSynchData data = ((CollUploadSynchData)(inValues[1]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
			return this.BeginSynchronizeCollection(collId, data, securityToken, callback, asyncState);
		}
		/// <summary>
		/// SynchronizeCollection returns nothing, so there is nothing to pack. The null result is
		/// harmless because OnSynchronizeCollectionCompleted never reads e.Results.
		/// </summary>
		private object[] OnEndSynchronizeCollection(System.IAsyncResult result)
		{
			this.EndSynchronizeCollection(result);
			return null;
		}
		/// <summary>
		/// state is the InvokeAsyncCompletedEventArgs that InvokeAsync hands to the
		/// SendOrPostCallback once the call has ended.
		/// </summary>
		private void OnSynchronizeCollectionCompleted(object state)
		{
			// With no subscriber the outcome is dropped silently, including any error.
			if ((this.SynchronizeCollectionCompleted != null))
			{
				System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
				// Plain AsyncCompletedEventArgs is enough here because the operation has no
				// result; only error, cancellation and user state are carried over.
				this.SynchronizeCollectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Overload that passes a null userState, so handlers can't tell overlapping calls apart by
		/// their state.
		/// </summary>
		public void SynchronizeCollectionAsync(long collId, CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			this.SynchronizeCollectionAsync(collId, data, securityToken, null);
		}
		/// <summary>
		/// userState comes back as the completed event's UserState. When several calls overlap, a
		/// handler can use it to match each event to the call that started it.
		/// </summary>
		public void SynchronizeCollectionAsync(long collId, CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
		{
			if ((this.onBeginSynchronizeCollectionDelegate == null))
			{
				this.onBeginSynchronizeCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginSynchronizeCollection);
			}
			if ((this.onEndSynchronizeCollectionDelegate == null))
			{
				this.onEndSynchronizeCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndSynchronizeCollection);
			}
			if ((this.onSynchronizeCollectionCompletedDelegate == null))
			{
				this.onSynchronizeCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSynchronizeCollectionCompleted);
			}
			// The order of this array fixes the indices OnBeginSynchronizeCollection reads: collId
			// at 0, data at 1 and securityToken at 2.
			this.InvokeAsync(this.onBeginSynchronizeCollectionDelegate, new object[] {
					collId,
					data,
					securityToken}, this.onEndSynchronizeCollectionDelegate, this.onSynchronizeCollectionCompletedDelegate, userState);
		}
		/// <summary>
		/// Same blocking pattern as SynchronizeCollection but with no collection id; everything to
		/// update travels inside data.
		/// </summary>
		public void SynchronizeDocumentCollectionLinks(CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			base.Channel.SynchronizeDocumentCollectionLinks(data, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginSynchronizeDocumentCollectionLinks(CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
		{
			return this.Channel.BeginSynchronizeDocumentCollectionLinks(data, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void EndSynchronizeDocumentCollectionLinks(System.IAsyncResult result)
		{
			base.Channel.EndSynchronizeDocumentCollectionLinks(result);
		}
		/// <summary>
		/// Reads data from index 0 and securityToken from index 1, matching the two-element array
		/// built in SynchronizeDocumentCollectionLinksAsync.
		/// </summary>
		private System.IAsyncResult OnBeginSynchronizeDocumentCollectionLinks(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			CollDocLinksUpdateSynchInfo data = ((CollDocLinksUpdateSynchInfo)(inValues[0]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
			return this.BeginSynchronizeDocumentCollectionLinks(data, securityToken, callback, asyncState);
		}
		/// <summary>
		/// Void operation, so no results are packed. The completed callback below builds its
		/// arguments without e.Results.
		/// </summary>
		private object[] OnEndSynchronizeDocumentCollectionLinks(System.IAsyncResult result)
		{
			this.EndSynchronizeDocumentCollectionLinks(result);
			return null;
		}
		/// <summary>
		/// Raises SynchronizeDocumentCollectionLinksCompleted only when someone has subscribed,
		/// carrying the error, cancellation flag and user state but no result.
		/// </summary>
		private void OnSynchronizeDocumentCollectionLinksCompleted(object state)
		{
			if ((this.SynchronizeDocumentCollectionLinksCompleted != null))
			{
				System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
				this.SynchronizeDocumentCollectionLinksCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Passes a null userState through to the full overload.
		/// </summary>
		public void SynchronizeDocumentCollectionLinksAsync(CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			this.SynchronizeDocumentCollectionLinksAsync(data, securityToken, null);
		}
		public void SynchronizeDocumentCollectionLinksAsync(CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
		{
			if ((this.onBeginSynchronizeDocumentCollectionLinksDelegate == null))
			{
				this.onBeginSynchronizeDocumentCollectionLinksDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginSynchronizeDocumentCollectionLinks);
			}
			if ((this.onEndSynchronizeDocumentCollectionLinksDelegate == null))
			{
				this.onEndSynchronizeDocumentCollectionLinksDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndSynchronizeDocumentCollectionLinks);
			}
			if ((this.onSynchronizeDocumentCollectionLinksCompletedDelegate == null))
			{
				this.onSynchronizeDocumentCollectionLinksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSynchronizeDocumentCollectionLinksCompleted);
			}
			// Two-element array: data at index 0, securityToken at index 1.
			this.InvokeAsync(this.onBeginSynchronizeDocumentCollectionLinksDelegate, new object[] {
					data,
					securityToken}, this.onEndSynchronizeDocumentCollectionLinksDelegate, this.onSynchronizeDocumentCollectionLinksCompletedDelegate, userState);
		}
		/// <summary>
		/// Returns the service's bool for pooldId. lastSynchUTCTimestamp is passed through
		/// unchanged; this proxy does no DateTimeKind conversion.
		/// </summary>
		public bool IsSynchroRequired(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			return base.Channel.IsSynchroRequired(pooldId, lastSynchUTCTimestamp, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginIsSynchroRequired(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
		{
			return this.Channel.BeginIsSynchroRequired(pooldId, lastSynchUTCTimestamp, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool EndIsSynchroRequired(System.IAsyncResult result)
		{
			return base.Channel.EndIsSynchroRequired(result);
		}
		private System.IAsyncResult OnBeginIsSynchroRequired(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			long pooldId = ((long)(inValues[0]));
			// DateTime is a struct, so it travels boxed at index 1 and is unboxed back here.
			System.DateTime lastSynchUTCTimestamp = ((System.DateTime)(inValues[1]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
			return this.BeginIsSynchroRequired(pooldId, lastSynchUTCTimestamp, securityToken, callback, asyncState);
		}
		/// <summary>
		/// Unlike the void operations, the bool result is boxed into a one-element array, so
		/// e.Results[0] holds it when the completed callback runs.
		/// </summary>
		private object[] OnEndIsSynchroRequired(System.IAsyncResult result)
		{
			bool retVal = this.EndIsSynchroRequired(result);
			return new object[] {
					retVal};
		}
		private void OnIsSynchroRequiredCompleted(object state)
		{
			if ((this.IsSynchroRequiredCompleted != null))
			{
				System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
				// Passes e.Results on with the error, cancellation flag and user state, so the
				// event arguments carry the array packed by OnEndIsSynchroRequired.
				this.IsSynchroRequiredCompleted(this, new IsSynchroRequiredCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		public void IsSynchroRequiredAsync(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			this.IsSynchroRequiredAsync(pooldId, lastSynchUTCTimestamp, securityToken, null);
		}
		/// <summary>
		/// Builds the three delegates lazily, as the other XxxAsync methods do, then queues the
		/// call.
		/// </summary>
		public void IsSynchroRequiredAsync(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
		{
			if ((this.onBeginIsSynchroRequiredDelegate == null))
			{
				this.onBeginIsSynchroRequiredDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginIsSynchroRequired);
			}
			if ((this.onEndIsSynchroRequiredDelegate == null))
			{
				this.onEndIsSynchroRequiredDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndIsSynchroRequired);
			}
			if ((this.onIsSynchroRequiredCompletedDelegate == null))
			{
				this.onIsSynchroRequiredCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsSynchroRequiredCompleted);
			}
			// Array order: pooldId at 0, lastSynchUTCTimestamp at 1, securityToken at 2, matching
			// the reads in OnBeginIsSynchroRequired.
			this.InvokeAsync(this.onBeginIsSynchroRequiredDelegate, new object[] {
					pooldId,
					lastSynchUTCTimestamp,
					securityToken}, this.onEndIsSynchroRequiredDelegate, this.onIsSynchroRequiredCompletedDelegate, userState);
		}
		/// <summary>
		/// Returns the array the service sends for channelId. The proxy does no filtering, copying
		/// or null replacement.
		/// </summary>
		public Renmevik.Library.Base.NavigationTreeDefinition[] GetNavigationTreeDefinitionList(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			return base.Channel.GetNavigationTreeDefinitionList(channelId, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetNavigationTreeDefinitionList(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
		{
			return this.Channel.BeginGetNavigationTreeDefinitionList(channelId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.NavigationTreeDefinition[] EndGetNavigationTreeDefinitionList(System.IAsyncResult result)
		{
			return base.Channel.EndGetNavigationTreeDefinitionList(result);
		}
		/// <summary>
		/// inValues holds channelId at index 0 and securityToken at index 1, as built in
		/// GetNavigationTreeDefinitionListAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetNavigationTreeDefinitionList(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			long channelId = ((long)(inValues[0]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
			return this.BeginGetNavigationTreeDefinitionList(channelId, securityToken, callback, asyncState);
		}
		/// <summary>
		/// The whole NavigationTreeDefinition[] is stored as the single element, so Results[0] is
		/// the array itself, not its first item.
		/// </summary>
		private object[] OnEndGetNavigationTreeDefinitionList(System.IAsyncResult result)
		{
			Renmevik.Library.Base.NavigationTreeDefinition[] retVal = this.EndGetNavigationTreeDefinitionList(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Raises GetNavigationTreeDefinitionListCompleted only when it has subscribers, wrapping
		/// e.Results so the array from OnEndGetNavigationTreeDefinitionList reaches the handler.
		/// </summary>
		private void OnGetNavigationTreeDefinitionListCompleted(object state)
		{
			if ((this.GetNavigationTreeDefinitionListCompleted != null))
			{
				System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetNavigationTreeDefinitionListCompleted(this, new GetNavigationTreeDefinitionListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		public void GetNavigationTreeDefinitionListAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			this.GetNavigationTreeDefinitionListAsync(channelId, securityToken, null);
		}
		/// <summary>
		/// Lazily creates the begin, end and completed delegates, then passes channelId and
		/// securityToken to InvokeAsync.
		/// </summary>
		public void GetNavigationTreeDefinitionListAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
		{
			if ((this.onBeginGetNavigationTreeDefinitionListDelegate == null))
			{
				this.onBeginGetNavigationTreeDefinitionListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetNavigationTreeDefinitionList);
			}
			if ((this.onEndGetNavigationTreeDefinitionListDelegate == null))
			{
				this.onEndGetNavigationTreeDefinitionListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetNavigationTreeDefinitionList);
			}
			if ((this.onGetNavigationTreeDefinitionListCompletedDelegate == null))
			{
				this.onGetNavigationTreeDefinitionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNavigationTreeDefinitionListCompleted);
			}
			this.InvokeAsync(this.onBeginGetNavigationTreeDefinitionListDelegate, new object[] {
					channelId,
					securityToken}, this.onEndGetNavigationTreeDefinitionListDelegate, this.onGetNavigationTreeDefinitionListCompletedDelegate, userState);
		}
		/// <summary>
		/// channelId, navigationContext and resultIsDocument are forwarded unchanged; the proxy
		/// adds no defaults.
		/// </summary>
		public Renmevik.Library.Base.NavigationGroup[] GetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, bool resultIsDocument, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			return base.Channel.GetNavigationGroupList(channelId, navigationContext, resultIsDocument, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, bool resultIsDocument, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
		{
			return this.Channel.BeginGetNavigationGroupList(channelId, navigationContext, resultIsDocument, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.NavigationGroup[] EndGetNavigationGroupList(System.IAsyncResult result)
		{
			return base.Channel.EndGetNavigationGroupList(result);
		}
		/// <summary>
		/// Four elements in a fixed order: channelId at 0, navigationContext at 1, resultIsDocument
		/// at 2, securityToken at 3.
		/// </summary>
		private System.IAsyncResult OnBeginGetNavigationGroupList(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			long channelId = ((long)(inValues[0]));
			Renmevik.Library.Base.NavigationContext navigationContext = ((Renmevik.Library.Base.NavigationContext)(inValues[1]));
			// Unboxing a null element to bool would throw NullReferenceException. That cannot
			// happen for arrays built by GetNavigationGroupListAsync, because a bool argument
			// always boxes to a value.
			bool resultIsDocument = ((bool)(inValues[2]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
			return this.BeginGetNavigationGroupList(channelId, navigationContext, resultIsDocument, securityToken, callback, asyncState);
		}
		/// <summary>
		/// Wraps the returned NavigationGroup[] as the single element of Results.
		/// </summary>
		private object[] OnEndGetNavigationGroupList(System.IAsyncResult result)
		{
			Renmevik.Library.Base.NavigationGroup[] retVal = this.EndGetNavigationGroupList(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Skips the event when nobody listens. Otherwise it forwards e.Results, error,
		/// cancellation and user state in GetNavigationGroupListCompletedEventArgs.
		/// </summary>
		private void OnGetNavigationGroupListCompleted(object state)
		{
			if ((this.GetNavigationGroupListCompleted != null))
			{
				System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetNavigationGroupListCompleted(this, new GetNavigationGroupListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		public void GetNavigationGroupListAsync(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, bool resultIsDocument, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			this.GetNavigationGroupListAsync(channelId, navigationContext, resultIsDocument, securityToken, null);
		}
		/// <summary>
		/// Same lazy delegate set-up as the other XxxAsync methods; the four arguments are then
		/// queued with userState.
		/// </summary>
		public void GetNavigationGroupListAsync(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, bool resultIsDocument, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
		{
			if ((this.onBeginGetNavigationGroupListDelegate == null))
			{
				this.onBeginGetNavigationGroupListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetNavigationGroupList);
			}
			if ((this.onEndGetNavigationGroupListDelegate == null))
			{
				this.onEndGetNavigationGroupListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetNavigationGroupList);
			}
			if ((this.onGetNavigationGroupListCompletedDelegate == null))
			{
				this.onGetNavigationGroupListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNavigationGroupListCompleted);
			}
			// Element order must match OnBeginGetNavigationGroupList: channelId,
			// navigationContext, resultIsDocument, securityToken.
			this.InvokeAsync(this.onBeginGetNavigationGroupListDelegate, new object[] {
					channelId,
					navigationContext,
					resultIsDocument,
					securityToken}, this.onEndGetNavigationGroupListDelegate, this.onGetNavigationGroupListCompletedDelegate, userState);
		}
		/// <summary>
		/// Returns NavigationGroup[] like GetNavigationGroupList, but is keyed by a NavigationPath
		/// instead of a NavigationContext and has no resultIsDocument flag.
		/// </summary>
		public Renmevik.Library.Base.NavigationGroup[] GetFilterList(long channelId, Renmevik.Library.Base.NavigationPath navigationPath, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			return base.Channel.GetFilterList(channelId, navigationPath, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetFilterList(long channelId, Renmevik.Library.Base.NavigationPath navigationPath, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
		{
			return this.Channel.BeginGetFilterList(channelId, navigationPath, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.NavigationGroup[] EndGetFilterList(System.IAsyncResult result)
		{
			return base.Channel.EndGetFilterList(result);
		}
		/// <summary>
		/// Unpacks channelId at 0, navigationPath at 1 and securityToken at 2 from the array built
		/// in GetFilterListAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetFilterList(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			long channelId = ((long)(inValues[0]));
			Renmevik.Library.Base.NavigationPath navigationPath = ((Renmevik.Library.Base.NavigationPath)(inValues[1]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
			return this.BeginGetFilterList(channelId, navigationPath, securityToken, callback, asyncState);
		}
		/// <summary>
		/// Results[0] holds the whole NavigationGroup[] returned by EndGetFilterList.
		/// </summary>
		private object[] OnEndGetFilterList(System.IAsyncResult result)
		{
			Renmevik.Library.Base.NavigationGroup[] retVal = this.EndGetFilterList(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Raises GetFilterListCompleted only if it has subscribers, passing e.Results so handlers
		/// can reach the groups.
		/// </summary>
		private void OnGetFilterListCompleted(object state)
		{
			if ((this.GetFilterListCompleted != null))
			{
				System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetFilterListCompleted(this, new GetFilterListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		public void GetFilterListAsync(long channelId, Renmevik.Library.Base.NavigationPath navigationPath, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			this.GetFilterListAsync(channelId, navigationPath, securityToken, null);
		}
		/// <summary>
		/// Lazily creates the three GetFilterList delegates, then queues channelId, navigationPath
		/// and securityToken with userState.
		/// </summary>
		public void GetFilterListAsync(long channelId, Renmevik.Library.Base.NavigationPath navigationPath, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
		{
			if ((this.onBeginGetFilterListDelegate == null))
			{
				this.onBeginGetFilterListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetFilterList);
			}
			if ((this.onEndGetFilterListDelegate == null))
			{
				this.onEndGetFilterListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetFilterList);
			}
			if ((this.onGetFilterListCompletedDelegate == null))
			{
				this.onGetFilterListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFilterListCompleted);
			}
			this.InvokeAsync(this.onBeginGetFilterListDelegate, new object[] {
					channelId,
					navigationPath,
					securityToken}, this.onEndGetFilterListDelegate, this.onGetFilterListCompletedDelegate, userState);
		}
		/// <summary>
		/// totalCount is an out value filled from the service reply along with the returned page of
		/// matches. startIndex and endIndex are not checked by the proxy, so startIndex 20 with
		/// endIndex 10 is sent as given.
		/// </summary>
		public Renmevik.Library.Base.MatchBasic[] SearchMatchInChannelWithPaging(out int totalCount, long channelId, byte? docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			return base.Channel.SearchMatchInChannelWithPaging(out totalCount, channelId, docKind, searchcontext, startIndex, endIndex, securityToken);
		}
		/// <summary>
		/// The Begin form has no out parameter because the count only exists once the call ends;
		/// EndSearchMatchInChannelWithPaging delivers it.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginSearchMatchInChannelWithPaging(long channelId, byte? docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
		{
			return this.Channel.BeginSearchMatchInChannelWithPaging(channelId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
		}
		/// <summary>
		/// Must receive the IAsyncResult from BeginSearchMatchInChannelWithPaging. It returns the
		/// matches and sets totalCount, or rethrows any failure of the call.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.MatchBasic[] EndSearchMatchInChannelWithPaging(out int totalCount, System.IAsyncResult result)
		{
			return base.Channel.EndSearchMatchInChannelWithPaging(out totalCount, result);
		}
		/// <summary>
		/// Six elements, read by position: channelId 0, docKind 1, searchcontext 2, startIndex 3,
		/// endIndex 4, securityToken 5.
		/// </summary>
		private System.IAsyncResult OnBeginSearchMatchInChannelWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			long channelId = ((long)(inValues[0]));
			// The byte? cast accepts both forms docKind can take. A null docKind arrives as a null
			// element and unboxes to an empty byte?, while a byte 3 boxed as byte unboxes to 3.
			byte? docKind = ((byte?)(inValues[1]));
			Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
			// startIndex and endIndex sit at indices 3 and 4. Swapping them in the Async method's
			// array would not fail the casts, since both are int, but would reverse the requested
			// range.
			int startIndex = ((int)(inValues[3]));
			int endIndex = ((int)(inValues[4]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[5]));
			return this.BeginSearchMatchInChannelWithPaging(channelId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
		}
		/// <summary>
		/// Packs both outputs of the paging search so the completed callback can deliver them
		/// together.
		/// </summary>
		private object[] OnEndSearchMatchInChannelWithPaging(System.IAsyncResult result)
		{
			// Starts totalCount at 0, the default for int. The End call's out argument overwrites
			// it before it is packed.
			int totalCount = this.GetDefaultValueForInitialization<int>();
			Renmevik.Library.Base.MatchBasic[] retVal = this.EndSearchMatchInChannelWithPaging(out totalCount, result);
			// Results layout: totalCount at index 0, matches at index 1. For example, a page of 10
			// matches out of 57 gives { 57, MatchBasic[10] }, and anything reading e.Results must
			// use this order.
			return new object[] {
					totalCount,
					retVal};
		}
		/// <summary>
		/// Passes the two-element Results array, error, cancellation flag and user state into
		/// SearchMatchInChannelWithPagingCompletedEventArgs when the event has subscribers.
		/// </summary>
		private void OnSearchMatchInChannelWithPagingCompleted(object state)
		{
			if ((this.SearchMatchInChannelWithPagingCompleted != null))
			{
				System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
				this.SearchMatchInChannelWithPagingCompleted(this, new SearchMatchInChannelWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		public void SearchMatchInChannelWithPagingAsync(long channelId, byte? docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			this.SearchMatchInChannelWithPagingAsync(channelId, docKind, searchcontext, startIndex, endIndex, securityToken, null);
		}
		/// <summary>
		/// userState is handed back in the completed event. It is useful for telling pages apart
		/// when several page requests run at once.
		/// </summary>
		public void SearchMatchInChannelWithPagingAsync(long channelId, byte? docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
		{
			if ((this.onBeginSearchMatchInChannelWithPagingDelegate == null))
			{
				this.onBeginSearchMatchInChannelWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginSearchMatchInChannelWithPaging);
			}
			if ((this.onEndSearchMatchInChannelWithPagingDelegate == null))
			{
				this.onEndSearchMatchInChannelWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndSearchMatchInChannelWithPaging);
			}
			if ((this.onSearchMatchInChannelWithPagingCompletedDelegate == null))
			{
				this.onSearchMatchInChannelWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchMatchInChannelWithPagingCompleted);
			}
			// This array order is the one OnBeginSearchMatchInChannelWithPaging reads; adding or
			// reordering arguments means changing both places together.
			this.InvokeAsync(this.onBeginSearchMatchInChannelWithPagingDelegate, new object[] {
					channelId,
					docKind,
					searchcontext,
					startIndex,
					endIndex,
					securityToken}, this.onEndSearchMatchInChannelWithPagingDelegate, this.onSearchMatchInChannelWithPagingCompletedDelegate, userState);
		}
		/// <summary>
		/// Collection counterpart of SearchMatchInChannelWithPaging: same paging arguments and out
		/// totalCount, but scoped by collectionId instead of channelId.
		/// </summary>
		public Renmevik.Library.Base.MatchBasic[] SearchMatchInCollectionWithPaging(out int totalCount, long collectionId, byte? docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
		{
			return base.Channel.SearchMatchInCollectionWithPaging(out totalCount, collectionId, docKind, searchcontext, startIndex, endIndex, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginSearchMatchInCollectionWithPaging(long collectionId, byte? docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
		{
			return this.Channel.BeginSearchMatchInCollectionWithPaging(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.MatchBasic[] EndSearchMatchInCollectionWithPaging(out int totalCount, System.IAsyncResult result)
		{
			return base.Channel.EndSearchMatchInCollectionWithPaging(out totalCount, result);
		}
		/// <summary>
		/// Same six-element layout as the channel search, with collectionId at index 0 instead of
		/// channelId.
		/// </summary>
		private System.IAsyncResult OnBeginSearchMatchInCollectionWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			long collectionId = ((long)(inValues[0]));
			byte? docKind = ((byte?)(inValues[1]));
			Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
			int startIndex = ((int)(inValues[3]));
			int endIndex = ((int)(inValues[4]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[5]));
			return this.BeginSearchMatchInCollectionWithPaging(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
		}
		/// <summary>
		/// Packs totalCount at index 0 and the matches at index 1, the same layout as the channel
		/// search.
		/// </summary>
		private object[] OnEndSearchMatchInCollectionWithPaging(System.IAsyncResult result)
		{
			// Starts totalCount at 0; EndSearchMatchInCollectionWithPaging overwrites it through
			// its out parameter.
			int totalCount = this.GetDefaultValueForInitialization<int>();
			Renmevik.Library.Base.MatchBasic[] retVal = this.EndSearchMatchInCollectionWithPaging(out totalCount, result);
			return new object[] {
					totalCount,
					retVal};
		}
	}
}
