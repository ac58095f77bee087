/*
 * Gives callers asynchronous access to the service contract's edit operations, with a completion
 * event for each call. For document annotation editing it offers both the explicit Begin/End pair,
 * which forwards to the channel, and an event-based wrapper. EditDocumentAnnotationAsync packs its
 * arguments into an array and hands them to ClientBase.InvokeAsync. InvokeAsync calls
 * OnBeginEditDocumentAnnotation, which unpacks the array and starts the channel call, and later
 * calls OnEndEditDocumentAnnotation. It then posts OnEditDocumentAnnotationCompleted to the
 * caller's synchronization context, where the event is raised. Segment annotation editing is
 * exposed here only as the Begin/End pair.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace Renmevik.Library.Web {
public partial class WebPlayerDataServiceWCFClient : ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF
{
    /// <summary>
    /// Each event is raised when the matching asynchronous call finishes, carrying its error,
    /// cancellation flag and user state.
    /// </summary>
    public event EventHandler<AsyncCompletedEventArgs> AddMatchToFavoriteCompleted;

    public event EventHandler<AsyncCompletedEventArgs> RemoveMatchFromFavoriteCompleted;

    public event EventHandler<AsyncCompletedEventArgs> ModifyMatchInfoCompleted;

    public event EventHandler<ModifyMatchThumbnailCompletedEventArgs> ModifyMatchThumbnailCompleted;

    public event EventHandler<AsyncCompletedEventArgs> ModifyMatchKeywordsCompleted;

    public event EventHandler<AsyncCompletedEventArgs> ModifySceneInfoCompleted;

    public event EventHandler<AsyncCompletedEventArgs> ModifySceneKeywordsCompleted;

    public event EventHandler<AsyncCompletedEventArgs> ModifySegmentAllInfoCompleted;

    public event EventHandler<AsyncCompletedEventArgs> ModifySegmentInfoCompleted;

    public event EventHandler<AsyncCompletedEventArgs> ModifySegmentCueInCueOutCompleted;

    public event EventHandler<AsyncCompletedEventArgs> ModifySegmentKeywordsCompleted;

    public event EventHandler<AddSegmentCompletedEventArgs> AddSegmentCompleted;

    public event EventHandler<AsyncCompletedEventArgs> DeleteSegmentCompleted;

    public event EventHandler<AddDocumentAnnotationCompletedEventArgs> AddDocumentAnnotationCompleted;

    public event EventHandler<AddSegmentAnnotationCompletedEventArgs> AddSegmentAnnotationCompleted;

    public event EventHandler<AsyncCompletedEventArgs> DeleteDocumentAnnotationCompleted;

    public event EventHandler<AsyncCompletedEventArgs> DeleteSegmentAnnotationCompleted;

    /// <summary>
    /// Raised when an asynchronous open of the client channel completes.
    /// </summary>
    public event EventHandler<AsyncCompletedEventArgs> OpenCompleted;

    public event EventHandler<AsyncCompletedEventArgs> CloseCompleted;

    /// <summary>
    /// Explicit interface implementation, reachable only through a cast to the contract, so the
    /// event-based wrapper can call it without exposing it on the class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    IAsyncResult WebPlayerDataServiceWCF.BeginEditDocumentAnnotation(EditionContext editionContext, TextualAnnotation annotation, AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginEditDocumentAnnotation(editionContext, annotation, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    void WebPlayerDataServiceWCF.EndEditDocumentAnnotation(IAsyncResult result)
    {
        base.Channel.EndEditDocumentAnnotation(result);
    }

    /// <summary>
    /// The array indexes must match the order in which EditDocumentAnnotationAsync builds the
    /// array: the edition context at 0, then the annotation at 1.
    /// </summary>
    private IAsyncResult OnBeginEditDocumentAnnotation(object[] inValues, AsyncCallback callback, object asyncState)
    {
        EditionContext editionContext = (EditionContext) inValues[0];
        TextualAnnotation annotation = (TextualAnnotation) inValues[1];
        return ((WebPlayerDataServiceWCF) this).BeginEditDocumentAnnotation(editionContext, annotation, callback, asyncState);
    }

    /// <summary>
    /// The operation returns nothing, so there are no result values to hand back; ending the call
    /// still rethrows any service fault, and InvokeAsync then reports it as the completion error.
    /// </summary>
    private object[] OnEndEditDocumentAnnotation(IAsyncResult result)
    {
        ((WebPlayerDataServiceWCF) this).EndEditDocumentAnnotation(result);
        return null;
    }

    /// <summary>
    /// With no subscriber the outcome, including any error, is dropped.
    /// </summary>
    private void OnEditDocumentAnnotationCompleted(object state)
    {
        if (this.EditDocumentAnnotationCompleted != null)
        {
            // The state is the completion arguments built by InvokeAsync; they are copied into a
            // plain AsyncCompletedEventArgs because the call has no result to expose.
            InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs) state;
            this.EditDocumentAnnotationCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <summary>
    /// Same as the overload below, with no user state to tell calls apart.
    /// </summary>
    public void EditDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation)
    {
        this.EditDocumentAnnotationAsync(editionContext, annotation, null);
    }

    public void EditDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation, object userState)
    {
        // The three delegates are created on first use and cached in fields, so later calls reuse
        // them.
        if (this.onBeginEditDocumentAnnotationDelegate == null)
        {
            this.onBeginEditDocumentAnnotationDelegate = new BeginOperationDelegate(this.OnBeginEditDocumentAnnotation);
        }
        if (this.onEndEditDocumentAnnotationDelegate == null)
        {
            this.onEndEditDocumentAnnotationDelegate = new EndOperationDelegate(this.OnEndEditDocumentAnnotation);
        }
        if (this.onEditDocumentAnnotationCompletedDelegate == null)
        {
            this.onEditDocumentAnnotationCompletedDelegate = new SendOrPostCallback(this.OnEditDocumentAnnotationCompleted);
        }
        // The user state flows through to the completion event, letting one handler distinguish
        // overlapping calls.
        base.InvokeAsync(this.onBeginEditDocumentAnnotationDelegate, new object[] { editionContext, annotation }, this.onEndEditDocumentAnnotationDelegate, this.onEditDocumentAnnotationCompletedDelegate, userState);
    }

    /// <summary>
    /// Starts the segment-level edit; the scene and segment ids select the annotated segment and go
    /// to the channel unchanged.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    IAsyncResult WebPlayerDataServiceWCF.BeginEditSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation, AsyncCallback callback, object asyncState)
    {
        return base.Channel.BeginEditSegmentAnnotation(editionContext, sceneId, segmentId, annotation, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    void WebPlayerDataServiceWCF.EndEditSegmentAnnotation(IAsyncResult result)
    {
        base.Channel.EndEditSegmentAnnotation(result);
    }
}
}
