/*
 * Merges property changes from many presenter items into one event, tagged with the source's
 * position in the list given to SetEventSources. Each item gets a private PIViewModelHandler that
 * subscribes to the item's view model and to the match or segment behind it, plus a match's job
 * status and parent collection. The handler forwards each change with a name prefix showing which
 * kind of object raised it. DoPropertyChanged then finds the slot holding that view model and
 * raises the merged event with its index. Changing the set means calling SetEventSources again or
 * ClearSources, which drop every subscription from the previous set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Renmevik.Common;

using Renmevik.Model.Presenter;

using Renmevik.ViewModel.Presenter;


namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    ///Provide a single "PropertyChanged" event and gather events from registered sources
    /// based on the source's list index and property name.
    /// It is easier to analyze if an event comes from dispatcher with one of the source property, then
    /// to being called n times where n is number of sources.
    /// </summary>
    public class PropertyChangedEventGatherDispatcher
    {
        #region Sources management
        /// <summary>
        /// Any previous sources are released first. No more than providedCount items are tracked.
        /// If providedCount is 0 or below, nothing is registered and the array stays null. The
        /// items are copied to a list first, so the enumerable is read once. If there are fewer
        /// items than providedCount, the remaining slots stay null.
        /// </summary>
        public void SetEventSources(IEnumerable<IPresenterItem> sources, int providedCount = -1)
        {
            if (m_registeredSources != null)
                ClearSources();
            if (providedCount > 0)
            {
                m_registeredSources = new PIViewModelHandler[providedCount];
                uint c = 0;
                // For example, with sources A, B and C and providedCount 2, A and B fill slots 0
                // and 1 and C is never looked at.
                foreach (var item in new List<IPresenterItem>(sources))
                {
                    if (c == providedCount)
                        break;
                    m_registeredSources[c] = new PIViewModelHandler();
                    m_registeredSources[c].PropertyChanged += DoPropertyChanged;
                    // Items whose Extension is not a presenter item view model still take a slot,
                    // but its handler has no view model, so that slot never raises anything.
                    var viewModel = item.Extension as ViewModel.Presenter.IPresenterItemViewModel;
                    if (viewModel != null)
                        this.m_registeredSources[c].SetPIViewModel(viewModel);
                    // The index advances for every item, so a slot index always equals the item's
                    // position in the enumerable.
                    ++c;
                }
            }
        }
        /// <summary>
        /// Each slot's handler releases its view model and is unsubscribed. Empty slots are skipped.
        /// </summary>
        public void ClearSources()
        {
            if (m_registeredSources != null)
            {
                for (int i = 0; i < m_registeredSources.Length; ++i)
                {
                    if (m_registeredSources[i] == null)
                        continue;
                    // Setting a null view model makes the handler drop every subscription to
                    // models and view models before its own callback is removed.
                    m_registeredSources[i].SetPIViewModel(null);
                    m_registeredSources[i].PropertyChanged -= DoPropertyChanged;
                }
                m_registeredSources = null;
            }
        }

        #endregion

        #region Public Event
        ///<param name="sender"> will be the source object where the property changed occurs </param>
        /// <param name="sourceIndex"> index of source from provided items in SetEventSources </param>
        public event Action<Object, int, string> PropertyChanged;
        #endregion
        #region private methods

        /// <summary>
        /// Receives every handler's forwarded change and looks for the slot whose view model is the
        /// sender, comparing references. The first match wins, so a view model placed in slots 1
        /// and 3 is always reported as index 1. A change from the view model in slot 2 becomes
        /// PropertyChanged(sender, 2, name). A sender found in no slot is dropped, and nothing is
        /// done while the event has no subscriber.
        /// </summary>
        void DoPropertyChanged(Object sender, string propertyName)
        {
            if (this.PropertyChanged != null && m_registeredSources != null)
            {
                int sourceIndex = -1;

                for (int i = 0, length = m_registeredSources.Length; i < length; ++i)
                {
                    if (m_registeredSources[i]?.PIViewModel == sender)
                    {
                        sourceIndex = i;
                        break;
                    }
                }
                if (sourceIndex != -1)
                    this.PropertyChanged(sender, sourceIndex, propertyName);
            }

        }
        #endregion
        #region Private Attributes
        /// <summary>
        /// Tracks a single presenter item view model and the objects reached through it, forwarding
        /// their changes through the PropertyChanged callback with the view model as sender.
        /// </summary>
        private class PIViewModelHandler
        {
            IPresenterItemViewModel pv;
            Action<object, string> pw;
            /// <summary>
            /// Prefixes mark the origin of a change: a property P on the parent collection is
            /// forwarded as "Collection.P", on the job status as "JobStatus.P", and on the match or
            /// segment view model as "DVM.P" or "SVM.P". Changes on the match or segment itself go
            /// through unprefixed.
            /// </summary>
            const string COLLECTION_PROPERTY_MERGE_PREFIX = "Collection.";
            const string JOBSTATUS_PROPERTY_MERGE_PREFIX = "JobStatus.";
            const string DOCVM_PROPERTY_MERGE_PREFIX = "DVM.";
            const string SEGVM_PROPERTY_MERGE_PREFIX = "SVM.";


            /// <summary>
            /// Both are cached so they can still be unsubscribed after the match replaces them with
            /// other objects.
            /// </summary>
            IPresenterItemJobStatus m_jobStatus;
            IPresenterItemCollection m_collection;
            #region U	Interfaces
            /// <summary>
            /// Does nothing for the same instance, so repeated calls never subscribe twice.
            /// Otherwise every handler on the old view model is removed before the switch and added
            /// again for the new one, in that order.
            /// </summary>
            public void SetPIViewModel(Renmevik.ViewModel.Presenter.IPresenterItemViewModel piVM)
            {
                if (this.PIViewModel != piVM)
                {

                    RegisterDocumentModelHandlers(false);
                    RegisterSegmentModelHandlers(false);
                    PIViewModel = piVM;
                    // Job status and parent collection exist only for match view models; for
                    // segment view models and null they are null.
                    this.m_jobStatus = piVM != null && piVM is IPresenterItemMatchViewModel ? ((IPresenterItemMatchViewModel)piVM).Match.JobStatus : null;
                    this.m_collection = piVM != null && piVM is IPresenterItemMatchViewModel ? ((IPresenterItemMatchViewModel)piVM).Match.ParentCollection : null;

                    RegisterDocumentModelHandlers(true);
                    RegisterSegmentModelHandlers(true);
                }

            }

            public IPresenterItemViewModel PIViewModel { get { return this.pv; } private set { pv = value; } }

            public Action<object, string> PropertyChanged { get { return this.pw; } set { pw = value; } }

            #endregion

            #region Private/Internals Methods Handlers
            /// <summary>
            /// A match view model, its Match, the parent collection and the job status all report
            /// to OnHandleModelDocMatchChanged, which tells them apart by the sender's type.
            /// </summary>
            private void RegisterDocumentModelHandlers(bool register)
            {
                var documentVM = PIViewModel as IPresenterItemMatchViewModel;
                if (documentVM != null)
                {
                    if (register)
                    {
                        documentVM.PropertyChanged += this.OnHandleModelDocMatchChanged;
                        if (documentVM.Match != null)
                            documentVM.Match.PropertyChanged += this.OnHandleModelDocMatchChanged;
                    }
                    else
                    {
                        PIViewModel.PropertyChanged -= this.OnHandleModelDocMatchChanged;
                        if (documentVM.Match != null)
                            documentVM.Match.PropertyChanged -= this.OnHandleModelDocMatchChanged;
                    }
                    RegisterCollectionHandler(register);
                    RegisterJobStatusHandler(register);

                }
            }
            /// <summary>
            /// Both the segment view model and its Segment report to
            /// OnHandleModelDocSegmentChanged.
            /// </summary>
            private void RegisterSegmentModelHandlers(bool register)
            {
                var segmentVM = PIViewModel as IPresenterItemSegmentViewModel;
                if (segmentVM != null)
                {
                    if (register)
                    {
                        segmentVM.PropertyChanged += this.OnHandleModelDocSegmentChanged;
                        if (segmentVM.Segment != null)
                            segmentVM.Segment.PropertyChanged += this.OnHandleModelDocSegmentChanged;
                    }
                    else
                    {
                        segmentVM.PropertyChanged -= this.OnHandleModelDocSegmentChanged;
                        if (segmentVM.Segment != null)
                            segmentVM.Segment.PropertyChanged -= this.OnHandleModelDocSegmentChanged;
                    }
                }

            }
            private void RegisterJobStatusHandler(bool register)
            {
                if (m_jobStatus != null)
                {
                    if (register)
                        m_jobStatus.PropertyChanged += this.OnHandleModelDocMatchChanged;
                    else
                        m_jobStatus.PropertyChanged -= this.OnHandleModelDocMatchChanged;
                }
            }
            private void RegisterCollectionHandler(bool register)
            {
                if (m_collection != null)
                {
                    if (register)
                        m_collection.PropertyChanged += this.OnHandleModelDocMatchChanged;
                    else
                        m_collection.PropertyChanged -= this.OnHandleModelDocMatchChanged;
                }

            }
            #endregion
            #region Private/Internals Methods  : Callbacls
            /// <summary>
            /// The sender type sets the prefix. Changes from the match are forwarded unprefixed,
            /// while changes from the collection, the job status and the match view model get their
            /// prefixes.
            /// </summary>
            private void OnHandleModelDocMatchChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (sender is IPresenterItemMatch) // Handle Link
                {

                    var doc = (IPresenterItemMatch)sender;
                    // When the match points to a different job status or parent collection, the
                    // subscription moves from the old object to the new one before the change is
                    // forwarded, so later changes of the new object are also merged.
                    if (e.PropertyName == "JobStatus")
                    {
                        if (doc.JobStatus != m_jobStatus)
                        {
                            RegisterJobStatusHandler(false);
                            m_jobStatus = doc.JobStatus;
                            RegisterJobStatusHandler(true);
                        }
                    }
                    if (e.PropertyName == "ParentCollection")
                    {
                        if (doc.ParentCollection != m_collection)
                        {
                            RegisterCollectionHandler(false);
                            m_collection = doc.ParentCollection;
                            RegisterCollectionHandler(true);
                        }
                    }

                    if (PropertyChanged != null)
                        PropertyChanged(this.PIViewModel, e.PropertyName);

                }
                else if (sender is IPresenterItemCollection)
                {
                    if (PropertyChanged != null)
                        PropertyChanged(this.PIViewModel, COLLECTION_PROPERTY_MERGE_PREFIX + e.PropertyName);
                }
                else if (sender is IPresenterItemJobStatus)
                {
                    if (PropertyChanged != null)
                        PropertyChanged(this.PIViewModel, JOBSTATUS_PROPERTY_MERGE_PREFIX + e.PropertyName);
                }
                else if (sender is IPresenterItemMatchViewModel)
                {
                    if (PropertyChanged != null)
                        PropertyChanged(this.PIViewModel, DOCVM_PROPERTY_MERGE_PREFIX + e.PropertyName);
                }
            }
            /// <summary>
            /// Changes from the segment are forwarded unprefixed, while changes from the segment
            /// view model get the "SVM." prefix.
            /// </summary>
            private void OnHandleModelDocSegmentChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (sender is IPresenterItemSegment)
                {
                    var segment = (IPresenterItemSegment)sender;

                    if (PropertyChanged != null)
                        PropertyChanged(this.PIViewModel, e.PropertyName);

                }
                else if (sender is IPresenterItemSegmentViewModel)
                {
                    if (PropertyChanged != null)
                        PropertyChanged(this.PIViewModel, SEGVM_PROPERTY_MERGE_PREFIX + e.PropertyName);
                }
            }
            #endregion
        };
        /// <summary>
        /// Stays null until SetEventSources is called with a positive count, and ClearSources sets
        /// it back to null; a non-null array can hold empty slots.
        /// </summary>
        private PIViewModelHandler[] m_registeredSources = null;
        #endregion
    }
}
