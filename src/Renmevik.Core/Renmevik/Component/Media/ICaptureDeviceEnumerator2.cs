using System;
using Renmevik.Component.ReporterLib;
using System.Xml;

namespace Renmevik.Component.Media
{
    /**
     * This is an experimental enumerator that supports device discovery in an async way.
     * 
     * The current implementation only resolves the list of IP cameras asynchronously.
     * 
     * The user first issues the DiscoverAndGetCameraInfoAsync request.
     * The 'IsRefreshing()' call will return 'true' during the entire discovery process.
     * The 'StateChanged' callback in 'ICaptureDeviceEnumerator2' will also be fired
     * before and after the process, giving the user the opportunity to check 'IsRefreshing()'.
     * 
     * During processing, 'AddNewEmpty' can be used to insert new devices to the list manually.
     * 'AddNewEmpty' will return the device created and inserted, and return 'null' if already
     * added.
     * 
     * 'ItemChanged' 'ItemInserted' 'ItemRemoved' events will be fired during processing to update
     * the list.
     */
    public interface ICaptureDeviceEnumerator2
    {
        /// <summary>
        /// Stays true for the whole discovery run; StateChanged fires before and after it, so
        /// handlers should read this value then rather than track state themselves.
        /// </summary>
        bool IsRefreshing();
        /// <summary>
        /// Returns null when the device is already in the list, so callers must check the result
        /// before using it.
        /// </summary>
        ICaptureDevice AddNewEmpty(IPCaptureDeviceType type = IPCaptureDeviceType.OnVifCamera);
        bool DiscoverAndGetCameraInfoAsync();
        ICaptureDevice LookupByPath(string cameraPath);

        ICaptureDevice LookupByIndex(int index);
        int Count { get; }

        ICaptureDevice CaptureDefaultCamera { get; set; }
        bool Forget(int index);
        ICaptureDevice[] CopyToArray();

        void PersistTo(XmlWriter writer);
        void InitFromPersistency(XmlReader reader);
        IComponentLogger ComponentLogger { get; set; }

        event Action ListChanged;          // This event fires whenever the full list changes
        event Action<int> ItemChanged;
        event Action<int> ItemInserted;
        event Action<int> ItemRemoved;
        /// <summary>
        /// Not raised together with ListChanged, so a handler that needs the current count must
        /// listen to both events.
        /// </summary>
        event Action CountChanged;         // This event only fires when count has changed and ListChanged is not raised

        event Action<bool> StateChanged;
        event Action CaptureDefaultCameraChanged;
    }

    public interface ICaptureDeviceEnumerator2Internals
    {
        /// <summary>
        /// Lock object exposed for callers that coordinate with the enumerator's internal state.
        /// </summary>
        Object InternalLock { get; }
        event Action InternalPrenotifyCountChanged;
    }
}
