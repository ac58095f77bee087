using System;
using System.Collections.Generic;

using Renmevik.Component.Media;
using Renmevik.Common;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// Helper class for enumerating capture devices
    /// </summary>
    public class CaptureDeviceEnumeratorHelper
    {
        #region Fields

        /// <summary>
        /// Instance of ICaptureComponentFactory created by the caller
        /// </summary>
        ICaptureComponentFactory m_captureComponentFactory;

        /// <summary>
        /// The instance of ICaptureDeviceEnumerator used to enumerate and find capture devices
        /// created using ICaptureComponentFactory.CreateCaptureDeviceEnumerator
        /// </summary>
        ICaptureDeviceEnumerator m_captureDeviceEnumerator;

        /// <summary>
        /// The list of IVideoAudioCaptureDevice the system has.
        /// This list is used for UI only
        /// </summary>
        List<IVideoAudioCaptureDevice> m_videoCaptureDevicesList;

        /// <summary>
        /// The list of IAudioCaptureDevice the system has.
        /// This list is used for UI only
        /// </summary>
        List<IAudioCaptureDevice> m_audioCaptureDevicesList;

        /// <summary>
        /// The list of IDataCaptureDevice the system has.
        /// This list is used for UI only
        /// </summary>
        List<IDataCaptureDevice> m_dataCaptureDevicesList;

        bool m_useIPCamera;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="captureComponentFactory">
        /// Instance of the object implementing ICaptureComponentFactory interface
        /// used for listing, discovering capture devices. This parameter must
        /// not be null.
        /// </param>
        public CaptureDeviceEnumeratorHelper(ICaptureComponentFactory captureComponentFactory, bool useIPCamera = false)
        {
            // The factory is required; every enumerator this helper uses is created from it
            // lazily.
            m_captureComponentFactory = Guard.ArgumentNull<ICaptureComponentFactory>("captureComponentFactory", captureComponentFactory);
            m_videoCaptureDevicesList = null;
            m_audioCaptureDevicesList = null;
            // Chooses the IP enumerator kind and the looser video-only filter for cameras.
            m_useIPCamera = useIPCamera;
        }

        #endregion Constructors

        #region Object Model - Properties

        /// <summary>
        /// List of the available video/audio capture devices. 
        /// We need to use the IVideoAudioCaptureDevice since both the 
        /// recording and grabbing clases use such capture device interface
        /// </summary>
        public List<IVideoAudioCaptureDevice> AvailableVideoAudioCaptureDeviceList
        {
            get
            {
                // The list is built once, on first read, and cached; later reads return the same
                // instance, so devices attached or removed afterwards are not seen through this
                // property.
                if (m_videoCaptureDevicesList == null)
                {
                    // Allocate the list
                    m_videoCaptureDevicesList = new List<IVideoAudioCaptureDevice>();

                    // Create the capture device enumerator.
                    // At the same time, enumerate all the capture devices so that m_captureDeviceEnumerator.CaptureDevices
                    // will give the list of the currently attached capture devices.
                    if (m_captureDeviceEnumerator == null)
                    {
                        // Generic devices by default; the IP kind is used only when the helper was
                        // built for IP cameras.
                        CaptureDeviceEnumeratorKindEnum deviceKindEnum = CaptureDeviceEnumeratorKindEnum.GenericCaptureDevices;
                        if (m_useIPCamera)
                            deviceKindEnum = CaptureDeviceEnumeratorKindEnum.IPCaptureDevice;

                        // The enumerator is shared by all three device lists and the default
                        // camera, so whichever is read first decides when it is created; the kind
                        // is fixed by the constructor flag and cannot change later.
                        m_captureDeviceEnumerator = m_captureComponentFactory.CreateCaptureDeviceEnumerator(deviceKindEnum);
                    }

                    // The factory may return null, in which case the cached list stays empty for
                    // the lifetime of this helper rather than being retried.
                    if (m_captureDeviceEnumerator != null)
                    {
                        foreach (ICaptureDevice captureDevice in m_captureDeviceEnumerator.CaptureDevices)
                        {
                            IVideoAudioCaptureDevice videoAudioCaptureDevice = captureDevice as IVideoAudioCaptureDevice;
                            if (videoAudioCaptureDevice != null)
                            {
                                // A generic device must carry both video and audio to be offered
                                // as a camera; in IP mode video alone is enough, so an IP camera
                                // without audio still appears in the list.
                                bool enumeratedDeviceValid = videoAudioCaptureDevice.HasVideo && videoAudioCaptureDevice.HasAudio;
                                if (m_useIPCamera)
                                    enumeratedDeviceValid = videoAudioCaptureDevice.HasVideo;
                                
                                if (enumeratedDeviceValid)
                                {
                                    m_videoCaptureDevicesList.Add(videoAudioCaptureDevice);
                                }
                            }
                        }
                    }
                }

                return m_videoCaptureDevicesList;
            }
        }

        /// <summary>
        /// List of the available audio-only capture devices. 
        /// </summary>
        public List<IAudioCaptureDevice> AvailableAudioCaptureDeviceList
        {
            get
            {
                if (m_audioCaptureDevicesList == null)
                {
                    // Allocate the list
                    m_audioCaptureDevicesList = new List<IAudioCaptureDevice>();

                    // Create the capture device enumerator.
                    // At the same time, enumerate all the capture devices so that m_captureDeviceEnumerator.CaptureDevices
                    // will give the list of the currently attached capture devices.
                    if (m_captureDeviceEnumerator == null)
                    {
                        CaptureDeviceEnumeratorKindEnum deviceKindEnum = CaptureDeviceEnumeratorKindEnum.GenericCaptureDevices;
                        if (m_useIPCamera)
                            deviceKindEnum = CaptureDeviceEnumeratorKindEnum.IPCaptureDevice;

                        m_captureDeviceEnumerator = m_captureComponentFactory.CreateCaptureDeviceEnumerator(deviceKindEnum);
                    }

                    if (m_captureDeviceEnumerator != null)
                    {
                        foreach (ICaptureDevice captureDevice in m_captureDeviceEnumerator.CaptureDevices)
                        {
                            IVideoAudioCaptureDevice videoAudioCaptureDevice = captureDevice as IVideoAudioCaptureDevice;
                            IAudioCaptureDevice audioCaptureDevice = captureDevice as IAudioCaptureDevice;
                            if (videoAudioCaptureDevice != null)
                            {
                                // A combined device goes to the audio list only when it has audio
                                // and no video; a device with both belongs to the camera list, so
                                // the two lists never share a combined device.
                                if (videoAudioCaptureDevice.HasAudio && !videoAudioCaptureDevice.HasVideo)
                                {
                                    m_audioCaptureDevicesList.Add(videoAudioCaptureDevice);
                                }
                            }
                            else if (audioCaptureDevice != null)
                            {
                                m_audioCaptureDevicesList.Add(audioCaptureDevice);
                            }
                        }
                    }
                }

                return m_audioCaptureDevicesList;
            }
        }

        /// <summary>
        /// List of the available data capture devices. 
        /// </summary>
        public List<IDataCaptureDevice> AvailableDataCaptureDeviceList
        {
            get
            {
                if (m_dataCaptureDevicesList == null)
                {
                    // Allocate the list
                    m_dataCaptureDevicesList = new List<IDataCaptureDevice>();

                    // Create the capture device enumerator.
                    // At the same time, enumerate all the capture devices so that m_captureDeviceEnumerator.CaptureDevices
                    // will give the list of the currently attached capture devices.
                    if (m_captureDeviceEnumerator == null)
                    {
                        CaptureDeviceEnumeratorKindEnum deviceKindEnum = CaptureDeviceEnumeratorKindEnum.GenericCaptureDevices;
                        if (m_useIPCamera)
                            deviceKindEnum = CaptureDeviceEnumeratorKindEnum.IPCaptureDevice;

                        m_captureDeviceEnumerator = m_captureComponentFactory.CreateCaptureDeviceEnumerator(deviceKindEnum);
                    }

                    if (m_captureDeviceEnumerator != null)
                    {
                        foreach (ICaptureDevice captureDevice in m_captureDeviceEnumerator.CaptureDevices)
                        {
                            // Data devices are picked purely by interface, with no capability
                            // check, so a device may appear here and in one of the other lists
                            // too.
                            IDataCaptureDevice devCapture = captureDevice as IDataCaptureDevice;
                            if (devCapture != null)
                            {
                                m_dataCaptureDevicesList.Add(devCapture);
                            }
                        }
                    }
                }

                return m_dataCaptureDevicesList;
            }
        }

        /// <summary>
        /// Is the specified capture device available
        /// </summary>
        /// <returns></returns>
        public bool IsVideoAudioCaptureDeviceAvailable(IVideoAudioCaptureDevice captureDevice)
        {
            foreach (IVideoAudioCaptureDevice cd in AvailableVideoAudioCaptureDeviceList)
            {
                // A null argument never matches, so the method returns false instead of throwing.
                // Matching uses RefersToSameCaptureDevice, not reference equality, so a different
                // object for the same device still counts as available.
                if (cd != null && captureDevice != null && cd.RefersToSameCaptureDevice(captureDevice))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Is the specified capture device available
        /// </summary>
        /// <returns></returns>
        public bool IsAudioCaptureDeviceAvailable(IAudioCaptureDevice captureDevice)
        {
            foreach (IAudioCaptureDevice cd in AvailableAudioCaptureDeviceList)
            {
                // Same rule as for cameras: a null argument gives false, and identity is decided
                // by RefersToSameCaptureDevice.
                if (cd != null && captureDevice != null && cd.RefersToSameCaptureDevice(captureDevice))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Is the specified capture device available or not
        /// </summary>
        /// <returns></returns>
        public bool IsDataCaptureDeviceAvailable(IDataCaptureDevice captureDevice)
        {
            foreach (IDataCaptureDevice cd in AvailableDataCaptureDeviceList)
            {
                // A null argument gives false; an empty data list also gives false.
                if (cd != null && captureDevice != null && cd.RefersToSameCaptureDevice(captureDevice))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The default video/audio capture device, might be null.
        /// </summary>
        public IVideoAudioCaptureDevice DefaultVideoAudioCaptureDevice
        {
            get
            {
                IVideoAudioCaptureDevice defaultDevice = null;

                if (m_captureDeviceEnumerator == null)
                {
                    CaptureDeviceEnumeratorKindEnum deviceKindEnum = CaptureDeviceEnumeratorKindEnum.GenericCaptureDevices;
                    if (m_useIPCamera)
                        deviceKindEnum = CaptureDeviceEnumeratorKindEnum.IPCaptureDevice;

                    m_captureDeviceEnumerator = m_captureComponentFactory.CreateCaptureDeviceEnumerator(deviceKindEnum);
                }

                // When the enumerator is an IP enumerator that reports its own default camera,
                // that camera wins and the available list is not built or consulted here; this
                // cast assumes that camera also implements IVideoAudioCaptureDevice, otherwise it
                // throws InvalidCastException.
                if (m_captureDeviceEnumerator is IIPCaptureDeviceEnumerator && ((IIPCaptureDeviceEnumerator)m_captureDeviceEnumerator).CaptureDefaultCamera != null)
                {
                    defaultDevice = (IVideoAudioCaptureDevice)((IIPCaptureDeviceEnumerator)m_captureDeviceEnumerator).CaptureDefaultCamera;
                }
                else
                {
                    // No front or rear check happens with one device: a lone front camera is
                    // returned as is.
                    List<IVideoAudioCaptureDevice> availableDevices = AvailableVideoAudioCaptureDeviceList;
                    if (availableDevices.Count == 0)
                    {
                        defaultDevice = null;
                    }
                    else if (availableDevices.Count == 1)
                    {
                        defaultDevice = availableDevices[0];
                    }
                    else
                    {
                        // prefer the first camera that is not front-facing
                        foreach (IVideoAudioCaptureDevice camera in availableDevices)
                        {
                            if (!camera.IsFront)
                            {
                                defaultDevice = camera;
                                break;
                            }
                        }
                        // Every camera is front-facing, so fall back to the first one instead of
                        // returning null.
                        if (defaultDevice == null)
                        {
                            defaultDevice = availableDevices[0];
                        }
                    }
                }

                // Logs an empty name when no device is found; this getter runs the selection again
                // on every read.
                Logger.LogInfo(">>> LiveRecorder Default VideoAudioCaptureDevice : " + (defaultDevice != null ? defaultDevice.Name : string.Empty));

                return defaultDevice;
            }
        }

        /// <summary>
        /// The default Audio capture device.
        /// </summary>
        public IAudioCaptureDevice DefaultAudioCaptureDevice
        {
            get
            {
                IAudioCaptureDevice defaultDevice = null;

                List<IAudioCaptureDevice> availableDeviceList = AvailableAudioCaptureDeviceList;
                // The first audio-only device in enumeration order is the default; with none, null
                // is returned.
                if (availableDeviceList.Count > 0)
                {
                    defaultDevice = availableDeviceList[0];
                }

                Logger.LogInfo(">>> LiveRecorder Default AudioCaptureDevice : " + (defaultDevice != null ? defaultDevice.Name : string.Empty));

                return defaultDevice;
            }
        }

        /// <summary>
        /// The default data capture device.
        /// </summary>
        public IDataCaptureDevice DefaultDataCaptureDevice
        {
            get
            {
                IDataCaptureDevice defaultDevice = null;

                List<IDataCaptureDevice> availableDevices = AvailableDataCaptureDeviceList;
                // The first data device in enumeration order is the default; with none, null is
                // returned.
                if (availableDevices.Count > 0)
                {
                    defaultDevice = availableDevices[0];
                }

                return defaultDevice;
            }
        }

        #endregion Object Model - Properties

        #region Object Model - Methods

        /// <summary>
        /// Get next an available video/audio capture device from 
        /// the currently available ones.
        /// </summary>
        /// <param name="device">If not null, algorithm will try and the return device following the specified capture device</param>
        /// <returns>The available capture device. Null will be returned if no available device exists</returns>
        public IVideoAudioCaptureDevice GetNextAvailableVideoAudioCaptureDevice(ICaptureDevice device)
        {
            List<IVideoAudioCaptureDevice> availableDeviceList = AvailableVideoAudioCaptureDeviceList;

            // By default this is the device we'll return.
            IVideoAudioCaptureDevice returnDevice = null;

            // With no cameras there is nothing to cycle to, so null is returned whatever was
            // passed in.
            if (availableDeviceList.Count == 0)
            {
                return null;
            }
            else if (availableDeviceList.Count == 1 || device == null)
            {
                // With one camera, or no current device, cycling always lands on the first entry.
                returnDevice = availableDeviceList[0];
            }
            else
            {
                int index = -1;
                for (int i = 0; i < availableDeviceList.Count; i++)
                {
                    // Finds the current device by RefersToSameCaptureDevice; index stays -1 when
                    // it is no longer in the list.
                    if (device.RefersToSameCaptureDevice(availableDeviceList[i]))
                    {
                        index = i;
                        break;
                    }
                }

                // Moves to the next camera and wraps around: with 3 cameras, index 0 gives 1, 1
                // gives 2, and 2 wraps to 0. A device that is no longer listed (index -1) also
                // restarts at 0.
                if (index >= 0 && index < availableDeviceList.Count - 1)
                {
                    returnDevice = availableDeviceList[index+1];
                }
                else
                {
                    returnDevice = availableDeviceList[0];
                }
            }

            return returnDevice;
        }

        #endregion Object Model - Methods
    }
}
