/*
 * Wraps an IP capture device enumerator from the factory and forwards its members and events to
 * it, adding one selected device. If the enumerator also implements the internals interface, a
 * handler on its internal count notification keeps the selection valid. The selection is cleared
 * when the list empties and set to the first device when items appear and nothing is selected.
 * Selection writes and that handler change the selection under the enumerator's internal lock,
 * then raise SelectedItemChanged after releasing it, always on the dispatcher thread.
 */
using Renmevik.Component.Media;
using Renmevik.Component.ReporterLib;
using Renmevik.Common;

using System;
using System.Xml;

namespace Renmevik.ViewModel.Media
{
	public class IPCameraInspectorViewModelImp : IIPCaptureDeviceEnumerator, IIPCameraInspectorViewModel
	{
		/// <summary>
		/// Target of every forwarded call; the constructor casts the factory result directly, so an
		/// object of another type throws InvalidCastException there.
		/// </summary>
		private IIPCaptureDeviceEnumerator m_baseEnumerator = null; 
		/// <summary>
		/// Same object seen through the internals interface, or null when it doesn't implement it;
		/// when null, no lock is taken and count changes never adjust the selection.
		/// </summary>
		private IIPCaptureDeviceEnumeratorInternals m_baseEnumeratorInternals = null;
		/// <summary>
		/// Current selection; read and written under InternalLock when the internals interface is
		/// available.
		/// </summary>
		private ICaptureDevice m_selectedItem;

        public IPCameraInspectorViewModelImp(ICaptureComponentFactory captureComponentFactory)
        {
            Guard.ArgumentNull("captureComponentFactory", captureComponentFactory);
            m_baseEnumerator = (IIPCaptureDeviceEnumerator)captureComponentFactory.CreateCaptureDeviceEnumerator(CaptureDeviceEnumeratorKindEnum.IP);
            m_baseEnumeratorInternals = m_baseEnumerator as IIPCaptureDeviceEnumeratorInternals;
            if (m_baseEnumeratorInternals != null)
            {
                // This subscription is the only path that keeps the selection in step with
                // additions and removals made by the enumerator.
                m_baseEnumeratorInternals.InternalPrenotifyCountChanged += HandleInternalPrenotifyCountChanged;
            }
            m_selectedItem = null;
        }

		#region IIPCaptureDeviceEnumerator Members

		public bool IsRefreshing()
		{
			return m_baseEnumerator.IsRefreshing();
		}

		public ICaptureDevice AddNewEmpty(IPCaptureDeviceType type = IPCaptureDeviceType.NetworkCamera)
		{
			return m_baseEnumerator.AddNewEmpty(type);
		}

		public void DiscoverStreamingDevicesAsync(IPCaptureDeviceType types)
		{
			m_baseEnumerator.DiscoverStreamingDevicesAsync(types);
		}

		public bool DiscoverOnVifCamerasAsync()
		{
			return m_baseEnumerator.DiscoverOnVifCamerasAsync();
		}
		public ICaptureDevice LookupByPath(string cameraPath)
		{
			return m_baseEnumerator.LookupByPath(cameraPath);
		}
		public ICaptureDevice LookupByIndex(int index)
		{
			return m_baseEnumerator.LookupByIndex(index);
		}
		public bool Forget(int index)
		{
			return m_baseEnumerator.Forget(index); 
		}
		public ICaptureDevice[] CopyToArray()
		{
			return m_baseEnumerator.CopyToArray();
		}
		public void PersistTo(XmlWriter writer)
		{
			m_baseEnumerator.PersistTo(writer);
		}
		public int Count
		{
			get { return m_baseEnumerator.Count; }
		}
		public ICaptureDevice CaptureDefaultCamera
		{
			get { return m_baseEnumerator.CaptureDefaultCamera; }
			set { m_baseEnumerator.CaptureDefaultCamera = value; }
		}
		public event Action ListChanged
        {
            add { m_baseEnumerator.ListChanged += value; }
            remove { m_baseEnumerator.ListChanged -= value; }
        }
		public event Action<int> ItemChanged
        {
            add { m_baseEnumerator.ItemChanged += value; }
            remove { m_baseEnumerator.ItemChanged -= value; }
        }
		public event Action<int> ItemInserted
        {
            add { m_baseEnumerator.ItemInserted += value; }
            remove { m_baseEnumerator.ItemInserted -= value; }
        }
		public event Action<int> ItemRemoved
        {
            add { m_baseEnumerator.ItemRemoved += value; }
            remove { m_baseEnumerator.ItemRemoved -= value; }
        }
		public event Action CountChanged
        {
            add { m_baseEnumerator.CountChanged += value; }
            remove { m_baseEnumerator.CountChanged -= value; }
        }
		public event Action<bool> StateChanged
        {
            add { m_baseEnumerator.StateChanged += value; }
            remove { m_baseEnumerator.StateChanged -= value; }
        }
        public event Action CaptureDefaultCameraChanged
        {
            add { m_baseEnumerator.CaptureDefaultCameraChanged += value; }
            remove { m_baseEnumerator.CaptureDefaultCameraChanged -= value; }
        }
        public IComponentLogger ComponentLogger
		{
			get { return m_baseEnumerator.ComponentLogger; }
			set { m_baseEnumerator.ComponentLogger = value; }
		}
		/// <summary>
		/// Loading replaces the selection with the first device only when the list is non-empty; an
		/// empty result leaves any earlier selection as it was. This assignment takes no lock and
		/// raises no SelectedItemChanged.
		/// </summary>
		public void InitFromPersistency(XmlReader reader)
		{
			m_baseEnumerator.InitFromPersistency(reader);
			if (Count != 0)
            {
                m_selectedItem = m_baseEnumerator.LookupByIndex(0);
            }
		}

        #endregion

        #region IIPCameraInspectorViewModel Members
        public ICaptureDevice SelectedItem
        {
            get 
            {
                return m_selectedItem;
            }
            set
            {
                var handleSelection = false;
                if (m_baseEnumeratorInternals != null)
                {
                    // The lock covers only the compare-and-store, so concurrent count handling
                    // can't interleave with it; assigning the current value again changes nothing
                    // and sends no notification.
                    System.Threading.Monitor.Enter(m_baseEnumeratorInternals.InternalLock);
                }
                try
                {
                    handleSelection = m_selectedItem != value;
                    if (handleSelection == true)
                    {
                        m_selectedItem = value;
                    }
                }
                finally
	            {
		            if(m_baseEnumeratorInternals != null)
                    {
                        System.Threading.Monitor.Exit(m_baseEnumeratorInternals.InternalLock);
                    }
	            }

                // Raised after the lock is released, so handlers that call back into the
                // enumerator don't run while InternalLock is held.
                if (handleSelection == true)
                {
                    InternalNotifySelectionChanged();
                }
            }
        }
        public event Action SelectedItemChanged;
        #endregion

        #region Implementation Methods
        private void HandleInternalPrenotifyCountChanged()
        {
            var handleSelection = false;
            if (m_baseEnumeratorInternals != null)
            {
                System.Threading.Monitor.Enter(m_baseEnumeratorInternals.InternalLock);
            }
            try
            {
                // Example: the list grows from 0 to 3 devices with nothing selected, so device 0
                // is selected and a notification follows. If it then drops to 0, the selection is
                // cleared. A non-empty list with a selection keeps it even if that device was
                // removed.
                if (Count == 0 && m_selectedItem != null)
                {
                    m_selectedItem = null;
                    handleSelection = true;
                }
                else if (Count != 0 && m_selectedItem == null)
                {
                    m_selectedItem = LookupByIndex(0);
                    handleSelection = true;
                }
            }
            finally
            {
                if (m_baseEnumeratorInternals != null)
                {
                    System.Threading.Monitor.Exit(m_baseEnumeratorInternals.InternalLock);
                }
            }

            if (handleSelection == true)
            {
                InternalNotifySelectionChanged();
            }
        }
        private void InternalNotifySelectionChanged()
        {
            // On the dispatcher thread the handler runs synchronously. Otherwise it is queued with
            // BeginInvoke and the handler list is read when the queued action runs, not when it
            // was queued.
            if (Renmevik.Common.ExtendedDispatcher.Dispatcher.CheckAccess() == true)
            {
                var handler = SelectedItemChanged;
                if (handler != null)
                {
                    handler();
                }
            }
            else
            {
                Renmevik.Common.ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var handler = SelectedItemChanged;
                    if (handler != null)
                    {
                        handler();
                    }
                }));
            }
        }  
        #endregion
    }
}
