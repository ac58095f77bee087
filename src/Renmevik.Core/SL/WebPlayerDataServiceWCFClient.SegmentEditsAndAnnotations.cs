using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace SL {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<SL.WebPlayerDataServiceWCF>, SL.WebPlayerDataServiceWCF {
        
        public void ModifySceneKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper) {
            this.ModifySceneKeywordsAsync(editionContext, sceneId, keywordListWrapper, null);
        }
        
        public void ModifySceneKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, object userState) {
            if ((this.onBeginModifySceneKeywordsDelegate == null)) {
                this.onBeginModifySceneKeywordsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginModifySceneKeywords);
            }
            if ((this.onEndModifySceneKeywordsDelegate == null)) {
                this.onEndModifySceneKeywordsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndModifySceneKeywords);
            }
            if ((this.onModifySceneKeywordsCompletedDelegate == null)) {
                this.onModifySceneKeywordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifySceneKeywordsCompleted);
            }
            base.InvokeAsync(this.onBeginModifySceneKeywordsDelegate, new object[] {
                        editionContext,
                        sceneId,
                        keywordListWrapper}, this.onEndModifySceneKeywordsDelegate, this.onModifySceneKeywordsCompletedDelegate, userState);
        }
        
        public void ModifySegmentAllInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut) {
             base.Channel.ModifySegmentAllInfo(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifySegmentAllInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifySegmentAllInfo(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndModifySegmentAllInfo(System.IAsyncResult result) {
             base.Channel.EndModifySegmentAllInfo(result);
        }
        
        private System.IAsyncResult OnBeginModifySegmentAllInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            string newName = ((string)(inValues[3]));
            string newDescription = ((string)(inValues[4]));
            long newCueIn = ((long)(inValues[5]));
            long newCueOut = ((long)(inValues[6]));
            return this.BeginModifySegmentAllInfo(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut, callback, asyncState);
        }
        
        private object[] OnEndModifySegmentAllInfo(System.IAsyncResult result) {
            this.EndModifySegmentAllInfo(result);
            return null;
        }
        
        private void OnModifySegmentAllInfoCompleted(object state) {
            if ((this.ModifySegmentAllInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifySegmentAllInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ModifySegmentAllInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut) {
            this.ModifySegmentAllInfoAsync(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut, null);
        }
        
        public void ModifySegmentAllInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut, object userState) {
            if ((this.onBeginModifySegmentAllInfoDelegate == null)) {
                this.onBeginModifySegmentAllInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginModifySegmentAllInfo);
            }
            if ((this.onEndModifySegmentAllInfoDelegate == null)) {
                this.onEndModifySegmentAllInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndModifySegmentAllInfo);
            }
            if ((this.onModifySegmentAllInfoCompletedDelegate == null)) {
                this.onModifySegmentAllInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifySegmentAllInfoCompleted);
            }
            base.InvokeAsync(this.onBeginModifySegmentAllInfoDelegate, new object[] {
                        editionContext,
                        sceneId,
                        segmentId,
                        newName,
                        newDescription,
                        newCueIn,
                        newCueOut}, this.onEndModifySegmentAllInfoDelegate, this.onModifySegmentAllInfoCompletedDelegate, userState);
        }
        
        public void ModifySegmentInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription) {
             base.Channel.ModifySegmentInfo(editionContext, sceneId, segmentId, newName, newDescription);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifySegmentInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifySegmentInfo(editionContext, sceneId, segmentId, newName, newDescription, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndModifySegmentInfo(System.IAsyncResult result) {
             base.Channel.EndModifySegmentInfo(result);
        }
        
        private System.IAsyncResult OnBeginModifySegmentInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            string newName = ((string)(inValues[3]));
            string newDescription = ((string)(inValues[4]));
            return this.BeginModifySegmentInfo(editionContext, sceneId, segmentId, newName, newDescription, callback, asyncState);
        }
        
        private object[] OnEndModifySegmentInfo(System.IAsyncResult result) {
            this.EndModifySegmentInfo(result);
            return null;
        }
        
        private void OnModifySegmentInfoCompleted(object state) {
            if ((this.ModifySegmentInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifySegmentInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ModifySegmentInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription) {
            this.ModifySegmentInfoAsync(editionContext, sceneId, segmentId, newName, newDescription, null);
        }
        
        public void ModifySegmentInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, object userState) {
            if ((this.onBeginModifySegmentInfoDelegate == null)) {
                this.onBeginModifySegmentInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginModifySegmentInfo);
            }
            if ((this.onEndModifySegmentInfoDelegate == null)) {
                this.onEndModifySegmentInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndModifySegmentInfo);
            }
            if ((this.onModifySegmentInfoCompletedDelegate == null)) {
                this.onModifySegmentInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifySegmentInfoCompleted);
            }
            base.InvokeAsync(this.onBeginModifySegmentInfoDelegate, new object[] {
                        editionContext,
                        sceneId,
                        segmentId,
                        newName,
                        newDescription}, this.onEndModifySegmentInfoDelegate, this.onModifySegmentInfoCompletedDelegate, userState);
        }
        
        public void ModifySegmentCueInCueOut(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut) {
             base.Channel.ModifySegmentCueInCueOut(editionContext, sceneId, segmentId, newCueIn, newCueOut);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifySegmentCueInCueOut(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifySegmentCueInCueOut(editionContext, sceneId, segmentId, newCueIn, newCueOut, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndModifySegmentCueInCueOut(System.IAsyncResult result) {
             base.Channel.EndModifySegmentCueInCueOut(result);
        }
        
        private System.IAsyncResult OnBeginModifySegmentCueInCueOut(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            long newCueIn = ((long)(inValues[3]));
            long newCueOut = ((long)(inValues[4]));
            return this.BeginModifySegmentCueInCueOut(editionContext, sceneId, segmentId, newCueIn, newCueOut, callback, asyncState);
        }
        
        private object[] OnEndModifySegmentCueInCueOut(System.IAsyncResult result) {
            this.EndModifySegmentCueInCueOut(result);
            return null;
        }
        
        private void OnModifySegmentCueInCueOutCompleted(object state) {
            if ((this.ModifySegmentCueInCueOutCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifySegmentCueInCueOutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ModifySegmentCueInCueOutAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut) {
            this.ModifySegmentCueInCueOutAsync(editionContext, sceneId, segmentId, newCueIn, newCueOut, null);
        }
        
        public void ModifySegmentCueInCueOutAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut, object userState) {
            if ((this.onBeginModifySegmentCueInCueOutDelegate == null)) {
                this.onBeginModifySegmentCueInCueOutDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginModifySegmentCueInCueOut);
            }
            if ((this.onEndModifySegmentCueInCueOutDelegate == null)) {
                this.onEndModifySegmentCueInCueOutDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndModifySegmentCueInCueOut);
            }
            if ((this.onModifySegmentCueInCueOutCompletedDelegate == null)) {
                this.onModifySegmentCueInCueOutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifySegmentCueInCueOutCompleted);
            }
            base.InvokeAsync(this.onBeginModifySegmentCueInCueOutDelegate, new object[] {
                        editionContext,
                        sceneId,
                        segmentId,
                        newCueIn,
                        newCueOut}, this.onEndModifySegmentCueInCueOutDelegate, this.onModifySegmentCueInCueOutCompletedDelegate, userState);
        }
        
        public void ModifySegmentKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper) {
             base.Channel.ModifySegmentKeywords(editionContext, sceneId, segmentId, keywordListWrapper);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifySegmentKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifySegmentKeywords(editionContext, sceneId, segmentId, keywordListWrapper, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndModifySegmentKeywords(System.IAsyncResult result) {
             base.Channel.EndModifySegmentKeywords(result);
        }
        
        private System.IAsyncResult OnBeginModifySegmentKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            Renmevik.Library.Base.KeywordListWrapper keywordListWrapper = ((Renmevik.Library.Base.KeywordListWrapper)(inValues[3]));
            return this.BeginModifySegmentKeywords(editionContext, sceneId, segmentId, keywordListWrapper, callback, asyncState);
        }
        
        private object[] OnEndModifySegmentKeywords(System.IAsyncResult result) {
            this.EndModifySegmentKeywords(result);
            return null;
        }
        
        private void OnModifySegmentKeywordsCompleted(object state) {
            if ((this.ModifySegmentKeywordsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.ModifySegmentKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ModifySegmentKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper) {
            this.ModifySegmentKeywordsAsync(editionContext, sceneId, segmentId, keywordListWrapper, null);
        }
        
        public void ModifySegmentKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, object userState) {
            if ((this.onBeginModifySegmentKeywordsDelegate == null)) {
                this.onBeginModifySegmentKeywordsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginModifySegmentKeywords);
            }
            if ((this.onEndModifySegmentKeywordsDelegate == null)) {
                this.onEndModifySegmentKeywordsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndModifySegmentKeywords);
            }
            if ((this.onModifySegmentKeywordsCompletedDelegate == null)) {
                this.onModifySegmentKeywordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifySegmentKeywordsCompleted);
            }
            base.InvokeAsync(this.onBeginModifySegmentKeywordsDelegate, new object[] {
                        editionContext,
                        sceneId,
                        segmentId,
                        keywordListWrapper}, this.onEndModifySegmentKeywordsDelegate, this.onModifySegmentKeywordsCompletedDelegate, userState);
        }
        
        public Renmevik.Library.Base.NewSegmentCreatedInfo AddSegment(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate) {
            return base.Channel.AddSegment(editionContext, newSegmentToCreate);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddSegment(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddSegment(editionContext, newSegmentToCreate, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.NewSegmentCreatedInfo EndAddSegment(System.IAsyncResult result) {
            return base.Channel.EndAddSegment(result);
        }
        
        private System.IAsyncResult OnBeginAddSegment(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate = ((Renmevik.Library.Base.NewSegmentCreationInfo)(inValues[1]));
            return this.BeginAddSegment(editionContext, newSegmentToCreate, callback, asyncState);
        }
        
        private object[] OnEndAddSegment(System.IAsyncResult result) {
            Renmevik.Library.Base.NewSegmentCreatedInfo retVal = this.EndAddSegment(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddSegmentCompleted(object state) {
            if ((this.AddSegmentCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.AddSegmentCompleted(this, new AddSegmentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddSegmentAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate) {
            this.AddSegmentAsync(editionContext, newSegmentToCreate, null);
        }
        
        public void AddSegmentAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate, object userState) {
            if ((this.onBeginAddSegmentDelegate == null)) {
                this.onBeginAddSegmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginAddSegment);
            }
            if ((this.onEndAddSegmentDelegate == null)) {
                this.onEndAddSegmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndAddSegment);
            }
            if ((this.onAddSegmentCompletedDelegate == null)) {
                this.onAddSegmentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddSegmentCompleted);
            }
            base.InvokeAsync(this.onBeginAddSegmentDelegate, new object[] {
                        editionContext,
                        newSegmentToCreate}, this.onEndAddSegmentDelegate, this.onAddSegmentCompletedDelegate, userState);
        }
        
        public void DeleteSegment(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName) {
             base.Channel.DeleteSegment(editionContext, segmentId, segmentName);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSegment(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteSegment(editionContext, segmentId, segmentName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteSegment(System.IAsyncResult result) {
             base.Channel.EndDeleteSegment(result);
        }
        
        private System.IAsyncResult OnBeginDeleteSegment(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long segmentId = ((long)(inValues[1]));
            string segmentName = ((string)(inValues[2]));
            return this.BeginDeleteSegment(editionContext, segmentId, segmentName, callback, asyncState);
        }
        
        private object[] OnEndDeleteSegment(System.IAsyncResult result) {
            this.EndDeleteSegment(result);
            return null;
        }
        
        private void OnDeleteSegmentCompleted(object state) {
            if ((this.DeleteSegmentCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteSegmentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteSegmentAsync(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName) {
            this.DeleteSegmentAsync(editionContext, segmentId, segmentName, null);
        }
        
        public void DeleteSegmentAsync(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName, object userState) {
            if ((this.onBeginDeleteSegmentDelegate == null)) {
                this.onBeginDeleteSegmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDeleteSegment);
            }
            if ((this.onEndDeleteSegmentDelegate == null)) {
                this.onEndDeleteSegmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDeleteSegment);
            }
            if ((this.onDeleteSegmentCompletedDelegate == null)) {
                this.onDeleteSegmentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteSegmentCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteSegmentDelegate, new object[] {
                        editionContext,
                        segmentId,
                        segmentName}, this.onEndDeleteSegmentDelegate, this.onDeleteSegmentCompletedDelegate, userState);
        }
        
        public long AddDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation) {
            return base.Channel.AddDocumentAnnotation(editionContext, annotation);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddDocumentAnnotation(editionContext, annotation, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long EndAddDocumentAnnotation(System.IAsyncResult result) {
            return base.Channel.EndAddDocumentAnnotation(result);
        }
        
        private System.IAsyncResult OnBeginAddDocumentAnnotation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.TextualAnnotation annotation = ((Renmevik.Library.Base.TextualAnnotation)(inValues[1]));
            return this.BeginAddDocumentAnnotation(editionContext, annotation, callback, asyncState);
        }
        
        private object[] OnEndAddDocumentAnnotation(System.IAsyncResult result) {
            long retVal = this.EndAddDocumentAnnotation(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddDocumentAnnotationCompleted(object state) {
            if ((this.AddDocumentAnnotationCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.AddDocumentAnnotationCompleted(this, new AddDocumentAnnotationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation) {
            this.AddDocumentAnnotationAsync(editionContext, annotation, null);
        }
        
        public void AddDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, object userState) {
            if ((this.onBeginAddDocumentAnnotationDelegate == null)) {
                this.onBeginAddDocumentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginAddDocumentAnnotation);
            }
            if ((this.onEndAddDocumentAnnotationDelegate == null)) {
                this.onEndAddDocumentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndAddDocumentAnnotation);
            }
            if ((this.onAddDocumentAnnotationCompletedDelegate == null)) {
                this.onAddDocumentAnnotationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDocumentAnnotationCompleted);
            }
            base.InvokeAsync(this.onBeginAddDocumentAnnotationDelegate, new object[] {
                        editionContext,
                        annotation}, this.onEndAddDocumentAnnotationDelegate, this.onAddDocumentAnnotationCompletedDelegate, userState);
        }
        
        public long AddSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation) {
            return base.Channel.AddSegmentAnnotation(editionContext, sceneId, segmentId, annotation);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddSegmentAnnotation(editionContext, sceneId, segmentId, annotation, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long EndAddSegmentAnnotation(System.IAsyncResult result) {
            return base.Channel.EndAddSegmentAnnotation(result);
        }
        
        private System.IAsyncResult OnBeginAddSegmentAnnotation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            Renmevik.Library.Base.TextualAnnotation annotation = ((Renmevik.Library.Base.TextualAnnotation)(inValues[3]));
            return this.BeginAddSegmentAnnotation(editionContext, sceneId, segmentId, annotation, callback, asyncState);
        }
        
        private object[] OnEndAddSegmentAnnotation(System.IAsyncResult result) {
            long retVal = this.EndAddSegmentAnnotation(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddSegmentAnnotationCompleted(object state) {
            if ((this.AddSegmentAnnotationCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.AddSegmentAnnotationCompleted(this, new AddSegmentAnnotationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation) {
            this.AddSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotation, null);
        }
        
        public void AddSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, object userState) {
            if ((this.onBeginAddSegmentAnnotationDelegate == null)) {
                this.onBeginAddSegmentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginAddSegmentAnnotation);
            }
            if ((this.onEndAddSegmentAnnotationDelegate == null)) {
                this.onEndAddSegmentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndAddSegmentAnnotation);
            }
            if ((this.onAddSegmentAnnotationCompletedDelegate == null)) {
                this.onAddSegmentAnnotationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddSegmentAnnotationCompleted);
            }
            base.InvokeAsync(this.onBeginAddSegmentAnnotationDelegate, new object[] {
                        editionContext,
                        sceneId,
                        segmentId,
                        annotation}, this.onEndAddSegmentAnnotationDelegate, this.onAddSegmentAnnotationCompletedDelegate, userState);
        }
        
        public void DeleteDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long annotationId) {
             base.Channel.DeleteDocumentAnnotation(editionContext, annotationId);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long annotationId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteDocumentAnnotation(editionContext, annotationId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteDocumentAnnotation(System.IAsyncResult result) {
             base.Channel.EndDeleteDocumentAnnotation(result);
        }
        
        private System.IAsyncResult OnBeginDeleteDocumentAnnotation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long annotationId = ((long)(inValues[1]));
            return this.BeginDeleteDocumentAnnotation(editionContext, annotationId, callback, asyncState);
        }
        
        private object[] OnEndDeleteDocumentAnnotation(System.IAsyncResult result) {
            this.EndDeleteDocumentAnnotation(result);
            return null;
        }
    }
}
