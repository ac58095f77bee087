/*
 * Models one ONVIF network camera: it keeps the camera's identity, endpoints, credentials and
 * health, raises PropertyChanged for bound views, and calls the camera's SOAP device and media
 * services through WCF clients. An instance starts empty, with a fixed IP set later, or from a
 * discovery datagram holding candidate transport addresses. MergeTransportAddressTo folds later
 * discovery results into an existing instance. CheckReachableAndInitDeltaTime then probes the
 * candidates with GetSystemDateAndTime, settles DeviceServiceEndpoint, and records the clock
 * offset and status. GetCapabilities, GetDeviceInformation and TryGetNameFromGetScope act only
 * once status is Alive or OutOfSynch, and GetCapabilities supplies the MediaServiceEndpoint that
 * the async media calls need.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using Renmevik.Network.Onvif.WebService;
using IPAddress = System.Net.IPAddress;

using Renmevik.Component.ReporterLib;
using Renmevik.Network.Onvif;

namespace Renmevik.Network.Onvif
{

    public class Camera : INotifyPropertyChanged
    {
        /// <summary>
        /// Each value is a separate power of two, so capabilities combine bitwise; for example
        /// TLS12 | UsernameToken is 4 + 8 = 12.
        /// </summary>
        [FlagsAttribute]
        public enum SecurityCapabilitiesEnum {TLS10 = 1, TLS11 = 2, TLS12 = 4, UsernameToken = 8, HttpDigest = 16 }

        /// <summary>
        /// None follows construction or a fixed-IP change. Discovered comes from a datagram or from
        /// ResetValidatedEndPoints. Unreachable means probing failed.
        /// CheckReachableAndInitDeltaTime picks Alive or OutOfSynch by the size of the clock
        /// offset.
        /// </summary>
        public enum StatusEnum { None, WasDiscovered, Discovered, Unreachable, OutOfSynch, Alive }
        
        // we need an endppoint even if discovery has yet to happen
        private const string ONVIF_DEVICE_ENDPOINT_TEMPLATE = "http://1.1.1.1/onvif/device_service";

        #region Construction

        // Constructor
        public Camera()
        {
            // Resets every field to its empty state; a new instance has no PropertyChanged
            // subscribers yet, so no events can fire.
            InitializeNoNotify();
        }
        /// <summary>
        /// Builds a camera from a parsed WS-Discovery answer. The object initializer runs the
        /// notifying setters, but nothing is subscribed yet, so no events are raised. A null Name
        /// becomes an empty string. The user label comes from the datagram's scope strings and is
        /// null when Scopes is null.
        /// </summary>
        public static Camera CreateFromDiscoveryDatagram(ONVIFDiscoveryDatagramParser data)
        {
            if (data == null) throw new ArgumentNullException("data");
            // An answer with no endpoint reference address cannot be matched to later discoveries,
            // so it is rejected here.
            if (string.IsNullOrEmpty(data.EndPointReferenceAddr)) throw new ArgumentOutOfRangeException("data.EndPointReferenceAddr");
            // The transport addresses are the only way to reach the device in this class, so an
            // answer without any XAddrs is refused instead of being resolved.
            if ((data.XAddrs == null) || (data.XAddrs.Length == 0))
            {
                throw new NotSupportedException("Resolving a discovery endPointReferenceAddr is not yet supported");
            }

            // XAddrs is copied into a new list, so later Add and Clear calls on the camera never
            // touch the datagram's array.
            return new Camera()
            {
                m_uncheckedIPEndpoints = new List<Uri>(data.XAddrs),
                EndPointAddrRef = data.EndPointReferenceAddr,
                Status = StatusEnum.Discovered,
                Name = data.Name ?? string.Empty,
                UserLabel = Camera.GetUserLabelFromScopeItems (data.Scopes)
            };
        }

        /// <summary>
        /// Returns the instance to its constructed state. Most backing fields are written directly
        /// so that their property setters and events are skipped.
        /// </summary>
        public void InitializeNoNotify()
        {
            // TimeSpan.MaxValue stands for an unknown clock offset; the failure paths in
            // CheckReachableAndInitDeltaTime write the same value back.
            DeltaTimeWithDevice = TimeSpan.MaxValue;
            m_deviceServiceEndpoint = null;
            m_endPointAddrRef = null;

            m_status = StatusEnum.None;
            SecurityCapabilities = 0;

            MediaServiceEndpoint = null;
            PTZServiceEndpoint = null;

            m_name = null;
            Manufacturer = string.Empty;
            m_model = string.Empty;
            FirmwareVersion = string.Empty;
            SerialNumber = string.Empty;
            HardwareId = string.Empty;

            m_accessAccount = null;
            m_userLabel = string.Empty;
            m_fixedIPAddress = null;
            m_uncheckedIPEndpoints = null;
            m_encodingProfiles = null;
            m_isFavoriteForCapture = false;
            m_lastDiscoveredMediaServiceEndpoint = null;
            m_error = null;
        }

        // Copy ctor
        public void CopyToWithNoNotification(Camera other)
        {
            // Copies this camera's state into other without raising events on it. PropertyChanged
            // subscribers and ComponentLogger are not carried over.
            if (other == null) throw new ArgumentNullException("other");

            other.DeltaTimeWithDevice = this.DeltaTimeWithDevice;
            other.m_deviceServiceEndpoint = this.m_deviceServiceEndpoint;
            other.m_endPointAddrRef = this.m_endPointAddrRef;

            other.m_status = this.m_status;
            other.SecurityCapabilities = this.SecurityCapabilities;

            other.MediaServiceEndpoint = this.MediaServiceEndpoint;
            other.PTZServiceEndpoint = this.PTZServiceEndpoint;

            other.m_name = this.m_name; 
            other.Manufacturer = this.Manufacturer; 
            other.m_model = this.m_model; 
            other.FirmwareVersion = this.FirmwareVersion;
            other.SerialNumber = this.SerialNumber; 
            other.HardwareId = this.HardwareId; 

            other.m_accessAccount = this.m_accessAccount;
            // The password has no backing field, so it is copied through its auto-property; this
            // raises no event.
            other.AccessPassword = this.AccessPassword;
            other.m_userLabel = this.m_userLabel;
            other.m_isFavoriteForCapture = this.m_isFavoriteForCapture;

            other.m_fixedIPAddress = this.m_fixedIPAddress;

            // A fresh list lets each camera add or clear its candidates on its own. The Uri items
            // are shared, but Uri instances are immutable.
            other.m_uncheckedIPEndpoints = (this.m_uncheckedIPEndpoints != null) ? new List<Uri>(this.m_uncheckedIPEndpoints) : null;

            // making a shallow copy
            // we do not trigger property change on this one
            other.m_encodingProfiles = this.m_encodingProfiles; 

            other.m_error = this.m_error;

            other.m_lastDiscoveredMediaServiceEndpoint = this.m_lastDiscoveredMediaServiceEndpoint;
        }

        #endregion

        #region Persistent state
        /// <summary>
        /// User-editable label that is persisted with the camera. TryGetNameFromGetScope fills it
        /// only while it is still empty.
        /// </summary>
        public string UserLabel
        {
            get
            {
                return this.m_userLabel;
            }
            set
            {
                // The comparison ignores case under the current culture, so changing "Lobby" to
                // "LOBBY" stores the new text but raises no event.
                bool notify = (string.Compare (this.m_userLabel, value, StringComparison.CurrentCultureIgnoreCase) != 0);
                this.m_userLabel = value;

                if (notify && (PropertyChanged != null))
                {
                    PropertyChanged (this, new PropertyChangedEventArgs("UserLabel"));
                }
            }
        }

        public bool IsFavoriteForCapture
        {
            get
            {
                return this.m_isFavoriteForCapture;
            }
            set
            {
                // An event is raised only when the flag actually flips, so setting true twice
                // notifies once.
                bool notify = (this.m_isFavoriteForCapture != value);
                this.m_isFavoriteForCapture = value;

                if (notify && (PropertyChanged != null))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsFavoriteForCapture"));
                }
            }
        }

        #endregion

        #region IOvif endpoint

        /// <summary>
        /// WS-Discovery endpoint reference, the key used to match repeated discoveries of one
        /// device. The merge and probing code write m_endPointAddrRef directly, and those writes
        /// raise no event.
        /// </summary>
        public string EndPointAddrRef
        {
            get
            {
                return this.m_endPointAddrRef;
            }
            protected set
            {
                // String inequality is case-sensitive here, unlike the UserLabel setter.
                var notify = (this.m_endPointAddrRef != value);
                this.m_endPointAddrRef = value;

                if (notify)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("EndPointAddrRef"));
                    }
                }
            }
        }

        /// <summary>
        /// The device-service address that last answered GetSystemDateAndTime. Only
        /// CheckReachableAndInitDeltaTime sets it through this setter; FixedIPAddress and
        /// ResetValidatedEndPoints clear the field silently.
        /// </summary>
        public Uri DeviceServiceEndpoint
        {
            get
            {
                return this.m_deviceServiceEndpoint;
            }
            private set
            {
                // Uri's equality operator is used, so a null-to-null assignment or an equal
                // address raises no event.
                var notify = (this.m_deviceServiceEndpoint != value);
                this.m_deviceServiceEndpoint = value;

                if (notify)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("DeviceServiceEndpoint"));
                    }
                }
            }
        }

        // if null no one has access to it
        public Uri MediaServiceEndpoint
        {
            // GetCapabilities sets this only when the camera reports a parsable absolute media
            // XAddr.
            get;
            private set;
        }

        // if null no one has access to it
        public Uri PTZServiceEndpoint
        {
            // Filled from the PTZ XAddr by GetCapabilities, in the same way as the media endpoint.
            get;
            private set;
        }

        /// <summary>
        /// Device UTC minus PC UTC, so a positive value means the device clock is ahead. It is also
        /// handed to the username-token behavior when credentials are applied.
        /// </summary>
        public TimeSpan DeltaTimeWithDevice
        {
            get;
            private set;
        }

        #endregion

        #region Persistent State - Settable

        public string Name
        {
            get
            {
                return this.m_name;
            }
            private set
            {
                // Discovery merges write m_name directly, so only assignments made through this
                // setter are announced.
                var notify = (this.m_name != value);
                this.m_name = value;

                if (notify)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                    }
                }
            }
        }

        public StatusEnum Status
        {
            get
            {
                return this.m_status;
            }
            private set
            {
                // Several paths write m_status directly (FixedIPAddress, ResetValidatedEndPoints,
                // the first probe failure), and those writes raise no event.
                var notify = (this.m_status != value);
                this.m_status = value;

                if (notify)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Status"));
                    }
                }
            }
        }

        /// <summary>
        /// The last exception from a device call. Each call clears m_error directly (no event)
        /// before it starts and sets this property on failure, which does raise an event, possibly
        /// on a thread-pool thread.
        /// </summary>
        public Exception Error
        {
            get
            {
                return this.m_error;
            }
            set
            {
                // Exception references are compared, so assigning a different exception instance
                // always notifies.
                var notify = (this.m_error != value) ;
                this.m_error = value;

                if (notify)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Error"));
                    }
                }
            }
        }

        public SecurityCapabilitiesEnum SecurityCapabilities
        {
            get;
            private set;
        }

        public string Manufacturer
        {
            get
            {
                return this.m_manufacturer;
            }
            private set
            {
                // GetDeviceInformation assigns this on each successful query; an event is raised
                // only when the text differs.
                var notify = (this.m_manufacturer != value);
                this.m_manufacturer = value;

                if (notify) 
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Manufacturer"));
                    }
                }
            }
        }
         
        public string Model
        {
            get
            {
                return this.m_model;
            }
            private set
            {
                // Same rule as Manufacturer: the value comes from GetDeviceInformation and
                // notifies only on change.
                var notify = (this.m_model != value);
                this.m_model = value;

                if (notify) 
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Model"));
                    }
                }
            }
        }
        
        /// <summary>
        /// FirmwareVersion, SerialNumber and HardwareId are plain auto-properties, so updates to
        /// them raise no events.
        /// </summary>
        public string FirmwareVersion
        {
            get;
            private set;
        }

        public string SerialNumber
        {
            get;
            private set;
        }

        public string HardwareId
        {
            get;
            private set;
        }

        public string AccessAccount 
        {
            get
            {
                return m_accessAccount;
            }
            set
            {
                // we do not notify change here
                // because this info is exposed to WPF only when 
                // discovery is re-run, so we will be pulling from
                // a session device when it is the time to update
                // this property
                m_accessAccount = value;
            }
        }

        /// <summary>
        /// Not notified either. It is used together with AccessAccount whenever credentials are
        /// applied to a client.
        /// </summary>
        public string AccessPassword
        {
            get;
            set;
        }

        public bool HasAccountAndPassword
        {
            get
            {
                // Both parts must be non-empty; an account with an empty password gives false. In
                // that case clients are built without the username-token behavior and no
                // credentials are sent.
                return (!string.IsNullOrEmpty(AccessAccount) && !string.IsNullOrEmpty(this.AccessPassword));
            }
        }

        /// <summary>
        /// Address typed in for a non-discovered camera. CheckReachableAndInitDeltaTime uses it to
        /// build device_service candidates, and the merge uses it to claim discovered endpoints by
        /// host.
        /// </summary>
        public IPAddress FixedIPAddress
        {
            get
            {
                return m_fixedIPAddress;
            }
            set
            {
                // Null on both sides gives no event; null to an address, or an address to null,
                // notifies, because Equals(null) on an address is false.
                bool notify = (this.m_fixedIPAddress != null) ? !this.m_fixedIPAddress.Equals(value) : (value != null);

                // when the ip is changed we clear them all and we force the validation 
                // but we don't want to change the access info
                // when we connect, we cannot edit anymore
                m_fixedIPAddress = value;
                // The clearing runs even when the same address is assigned again. These are field
                // writes, so only the FixedIPAddress event can fire. Media and PTZ endpoints and
                // cached profiles are left as they are.
                m_deviceServiceEndpoint = null;
                m_lastDiscoveredMediaServiceEndpoint = null;
                m_status = StatusEnum.None;


                if (notify)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("FixedIPAddress"));
                    }
                }
            }
        }
        #endregion

        #region Web Service Async Call 


        /// <summary>
        /// Returns the media profiles, or null when there is no media endpoint or the call fails.
        /// The blocking WCF call runs on the thread pool through Task.Run, and failures are stored
        /// in Error and logged instead of being thrown.
        /// </summary>
        public async Task<Profile[]> GetEncodingProfilesAsync(bool forceRefresh)
        {
            if (this.MediaServiceEndpoint == null) return null; // should we force MediaServiceEndpoint = null; just to be sure?
            this.m_error = null;
            // With forceRefresh false, any cached array is returned as is, an empty one included;
            // callers share that array instance.
            if ((!forceRefresh) && (m_encodingProfiles != null))
            {
                
                return m_encodingProfiles;
            }

            var task = Task.Run (() => {
                Profile[] returnvalue = null;
                try
                {
                    var mediaClient = this.CreateMediaClient();
                    returnvalue = mediaClient.GetProfiles();
                    // The cache is written from the worker thread, and only after a successful
                    // call, so a failure leaves the previous profiles in place.
                    m_encodingProfiles = returnvalue;
                }
                catch (Exception e)
                {
                    this.Error = e;
                    LogHelper.LogException(ComponentLogger, string.Format("IPCAMERA - Exception caught for Camera.GetEncodingProfileAsyncs for {0}", this.BuildCameraRefForLog()), e, 0);
                    return null;
                }
                return returnvalue;
            });

            return await task;
        }

        /// <summary>
        /// Asks the media service for the stream URI of one profile token with the given setup.
        /// Like the profiles call, it runs on the thread pool and turns failures into a null result
        /// plus Error.
        /// </summary>
        public async Task<Uri> GetStreamingUriAsync(StreamSetup streamSetup, string encodingProfileToken)
        {
            if (this.MediaServiceEndpoint == null) return null; // should we force MediaServiceEndpoint = null; just to be sure?
            this.m_error = null;

            var task = Task.Run(() => {

                Uri returnvalue = null;
                var streamingSetup = streamSetup;
                var encodingProfileForDevice = encodingProfileToken;

                try
                {
                    var mediaClient = this.CreateMediaClient();
                    // A reply whose Uri string is not absolute, or cannot be parsed, leaves
                    // returnvalue null without setting Error.
                    Uri.TryCreate (mediaClient.GetStreamUri (streamingSetup, encodingProfileForDevice).Uri, UriKind.Absolute, out returnvalue);
                }
                catch (Exception e)
                {
                    this.Error = e;
                    LogHelper.LogException(ComponentLogger, string.Format("IPCAMERA - Exception caught for Camera.GetStreamingUriAsync for {0}", this.BuildCameraRefForLog()), e, 0);
                    return null;
                }
                return returnvalue;
            });

            return await task;
        }

        #endregion

        #region Merging Utilities

        /// <summary>
        /// Raised by the setters above. CheckReachableAndInitDeltaTime raises it with an empty
        /// name, which tells WPF-style listeners that all properties changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Merges this freshly discovered record's transport addresses into an existing target
        /// camera. While the target has no candidates, an address is taken in one of three cases:
        /// an equal endpoint reference, a host equal to the target's fixed IP, or a host different
        /// from its validated endpoint. Once the target has any candidate, each address is added
        /// unless it is already present.
        /// </summary>
        public void MergeTransportAddressTo(Camera target)
        {
            // due to the current discovery process it is not possible to
            // determine if some endpointreferenceadd transport address are related to 
            // their discovered cameras
            if (target == null) return;
            // A record without transport addresses has nothing to merge, so target keeps its name
            // and reference too.
            if (this.m_uncheckedIPEndpoints == null) return;
            if (this.m_uncheckedIPEndpoints.Count == 0) return;

            foreach (var uncheckedEndPoint in this.m_uncheckedIPEndpoints)
            {
                bool flagFound = false;
                // make sure we update the target
                if ((target.m_uncheckedIPEndpoints == null) || (target.m_uncheckedIPEndpoints.Count == 0))
                {
                    if (target.DeviceServiceEndpoint == null)
                    {
                        if (target.FixedIPAddress == null)
                        {
                            // check endpointref
                            if (target.EndPointAddrRef != null && this.EndPointAddrRef != null && target.EndPointAddrRef == this.EndPointAddrRef)
                            {
                                if (target.m_uncheckedIPEndpoints == null)
                                {
                                    target.m_uncheckedIPEndpoints = new List<Uri>();
                                }
                                target.m_uncheckedIPEndpoints.Add (uncheckedEndPoint);
                            }
                        }
                        else if (target.FixedIPAddress.ToString() == uncheckedEndPoint.Host)
                        {
                            if (target.m_uncheckedIPEndpoints == null)
                            {
                                target.m_uncheckedIPEndpoints = new List<Uri>();
                            }

                            target.m_uncheckedIPEndpoints.Add(uncheckedEndPoint);
                            if (this.EndPointAddrRef != null)  target.m_endPointAddrRef = this.m_endPointAddrRef;
                        }
                    }
                    else if (target.DeviceServiceEndpoint.Host != uncheckedEndPoint.Host)
                    {
                        // We have a new IP address
                        // because there are existing endpoints but different host (neglect uncheckedendpoints here because we need to validate endpointrefadd first)
                        if (target.m_uncheckedIPEndpoints == null)
                        {
                            target.m_uncheckedIPEndpoints = new List<Uri>();
                        }
                        target.m_uncheckedIPEndpoints.Add(uncheckedEndPoint);

                        // Reset until alive
                        target.ResetValidatedEndPoints();
                    }
                }
                else
                {
                    foreach (var existingCameraTransportUri in target.m_uncheckedIPEndpoints)
                    {
                        // The comparison is on the escaped absolute URI, ignoring case, so
                        // addresses that differ only in letter case count as duplicates.
                        if (Uri.Compare(uncheckedEndPoint, existingCameraTransportUri, UriComponents.AbsoluteUri, UriFormat.UriEscaped,  StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            flagFound = true;
                            break;
                        }
                    }
                    if (!flagFound)
                    {
                        target.m_uncheckedIPEndpoints.Add(uncheckedEndPoint);
                    }
                }
           }

            // if an endpoint address is discovered because we had
            // a fixed IP and endpoint validation was performed before discovery,
            // make sure the endpointref will be overwritten since it is the only way to differentiate
            // discovered if more than 1 camera are behind a NAT router.
            // in that case, the device endpoint who are the same will be merged in target based on the fixed IP belonging to them
            // we must set the external (fixed) address to the unkwnon endpoint source.
            if (!string.IsNullOrEmpty(this.Name)) target.m_name = this.Name;
            if (!string.IsNullOrEmpty(this.EndPointAddrRef)) target.m_endPointAddrRef = this.EndPointAddrRef;
        }

        /// <summary>
        /// True when any candidate host of other equals this camera's fixed IP text, ignoring case.
        /// A null fixed IP, a null other or an empty candidate list gives false.
        /// </summary>
        public bool HasIPFixedAddressHostSameAsEndpointOf(Camera other)
        {
            if (this.FixedIPAddress == null) return false;
            if (other == null) return false;
            if (other.m_uncheckedIPEndpoints == null) return false;
            if (other.m_uncheckedIPEndpoints.Count == 0) return false;
            foreach (Uri uri in other.m_uncheckedIPEndpoints)
            {
                if (string.Compare(this.FixedIPAddress.ToString(), uri.Host, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        
        #endregion

        # region Web service method calls

        /// <summary>
        /// Settles which device address answers and measures the clock offset. First the current
        /// DeviceServiceEndpoint is retried. If that gives no time, candidates are tried in list
        /// order until one answers GetSystemDateAndTime; the candidates are the unchecked
        /// addresses, http and https device_service URLs for a fixed IP, and the last endpoint that
        /// answered. On success the candidate list is emptied, DeltaTimeWithDevice and Status are
        /// set, and one blanket PropertyChanged is raised. Unreachable is returned when no
        /// candidate answers.
        /// </summary>
        public void CheckReachableAndInitDeltaTime()
        {
            DeviceClient deviceClient = null;
            SystemDateTime systemDateTime = null;
            // Cleared directly, so a stale error raises no event; this method never sets Error
            // itself.
            this.m_error = null;

            if (DeviceServiceEndpoint != null)
            {
                try
                {
                    deviceClient = (DeviceClient)CreateWebServiceClient(
                        (b, e) => new DeviceClient(b, e),
                        DeviceServiceEndpoint);
                    // Open and send each time out after 10 seconds, which bounds how long one dead
                    // address can stall the probing.
                    SetTimeoutOnBinding(deviceClient.Endpoint.Binding, 10);
                    systemDateTime = deviceClient.GetSystemDateAndTime();
                }
                catch (Exception e)
                {
                    LogHelper.LogException(ComponentLogger, string.Format("IPCAMERA - Camera.CheckReachableAndInitDeltaTime, DeviceServiceEndpoint no longer valid for {0}", this.BuildCameraRefForLog()), e, 0);

                    // was ok, but in transient...
                    this.DeviceServiceEndpoint = null; // causes problems with edit!
                    this.DeltaTimeWithDevice = TimeSpan.MaxValue; // is this to be reset?
                    // This field write raises no Status event. The code below sets Status through
                    // the property on every path that returns or completes.
                    m_status = StatusEnum.Unreachable;

                }
                finally
                {
                    if (deviceClient != null)
                    {
                        // A faulted WCF channel must be aborted, since Close on it throws; healthy
                        // channels are closed normally.
                        if (deviceClient.State == CommunicationState.Faulted) deviceClient.Abort(); else deviceClient.Close();
                    }
                }
            }

            if (systemDateTime == null) // it could be that the original endpoint is not okay anymore
            {
                #region Validation

                // There are 2 cases here - either we are a fixed address camera (with 1 address) or one discovered (with many)
                if (m_fixedIPAddress != null)
                {
                    // Candidates are synthesized only when the list is empty, so addresses already
                    // merged from discovery are tried instead.
                    if ((m_uncheckedIPEndpoints == null) || (m_uncheckedIPEndpoints.Count == 0))
                    {
                        // For non-discovered cameras we just use the fixed, standard device IP address
                        // Create two transports - http first, then https
                        UriBuilder hntpBuilder = new UriBuilder(ONVIF_DEVICE_ENDPOINT_TEMPLATE);
                        // if no endpoints we must explicitly stuff the endpoint we are validating here
                        // this is not included in the re-tries below!
                        hntpBuilder.Host = m_fixedIPAddress.ToString();
                        if (m_uncheckedIPEndpoints == null) m_uncheckedIPEndpoints = new List<Uri>();
                        m_uncheckedIPEndpoints.Add(hntpBuilder.Uri);

                        // second try in the device_service
                        hntpBuilder.Scheme = "https";
                        // Switching to https and port 443 gives a second candidate; because the
                        // http one is added first, plain http is tried before https.
                        hntpBuilder.Port = 443;

                        // build this coz we need it later
                        m_uncheckedIPEndpoints.Add(hntpBuilder.Uri);
                    }
                }
                
                // This field holds the last device endpoint that answered for a camera without a
                // fixed IP (set below), so it is retried as a fallback.
                if (m_lastDiscoveredMediaServiceEndpoint != null)
                {
                    // was discovered ever
                    if ((m_uncheckedIPEndpoints == null) || (m_uncheckedIPEndpoints.Count == 0))
                    {
                        if (m_uncheckedIPEndpoints == null) m_uncheckedIPEndpoints = new List<Uri>();
                        m_uncheckedIPEndpoints.Add(m_lastDiscoveredMediaServiceEndpoint);
                    }
                    else
                    {
                        // only add if not there, repeated but uncommon
                        bool add = true;
                        foreach (var e in m_uncheckedIPEndpoints)
                        {
                            // OriginalString is compared exactly and case-sensitively, unlike the
                            // case-insensitive Uri.Compare used when merging.
                            if (e.OriginalString == m_lastDiscoveredMediaServiceEndpoint.OriginalString)
                            {
                                add = false;
                                break;
                            }
                        }
                        if (add)
                        {
                            m_uncheckedIPEndpoints.Add(m_lastDiscoveredMediaServiceEndpoint);
                        }
                    }
                }
               

                // No address at all: the camera is marked Unreachable without any network call.
                if ((m_uncheckedIPEndpoints == null) || (m_uncheckedIPEndpoints.Count == 0))
                {
                    Status = StatusEnum.Unreachable;
                    DeltaTimeWithDevice = TimeSpan.MaxValue;
                    return;
                }

                // iterarate each transport address in m_uncheckedIPEndpoints to grab correct DeviceServiceEndpoint
                // even if no ws-discovery process
                for (int i = 0; i < m_uncheckedIPEndpoints.Count; i++)
                {
                    // The client is created outside the try, so a candidate whose scheme is
                    // neither http nor https makes CreateWebServiceClient throw ArgumentException
                    // out of this method.
                    deviceClient = (DeviceClient)CreateWebServiceClient(
                        (b, e) => new DeviceClient(b, e),
                         m_uncheckedIPEndpoints[i]);
                    SetTimeoutOnBinding(deviceClient.Endpoint.Binding, 10);

                    try
                    {
                        // if this is a ws-discovery endpoint we wont get exception from these set of SOAP message
                        // for fixed endpoints it may not be the case (NAT or invalid for technical reason)
                        systemDateTime = deviceClient.GetSystemDateAndTime();

                        // got a anchor endpoint with no error since the camera has responded to the query
                        DeviceServiceEndpoint = m_uncheckedIPEndpoints[i];  // this is made public

                        // if the camera was discovered endpoint, we update lastdiscovered and resolve endpointref
                        if (m_fixedIPAddress == null)
                        {
                            // endpoints where accepted
                            m_lastDiscoveredMediaServiceEndpoint = DeviceServiceEndpoint;
                        }


                        try
                        {
                            // only do that for fixed ip, because we _assume_ the endpoint reference from http:// is deterministic
                            // due to device_service which is not too bad, at least for the sony's
                            if (m_fixedIPAddress != null)
                            {
                                XmlElement[] refParameters;
                                // For fixed-IP cameras the device's own reference is adopted. A
                                // null field takes it, a case-insensitive difference replaces it,
                                // and a case-only difference keeps the old text.
                                string endpointRef = deviceClient.GetEndpointReference(out refParameters);
                                if (m_endPointAddrRef == null)
                                {
                                    m_endPointAddrRef = endpointRef;
                                }
                                else
                                {
                                    if (string.Compare(m_endPointAddrRef, endpointRef, StringComparison.CurrentCultureIgnoreCase) != 0)
                                    {
                                        // if different, we won't keep the non guaranted unique reference.
                                        m_endPointAddrRef = endpointRef;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed reference lookup is only logged, because the device has
                            // already answered the time query and counts as reachable.
                            LogHelper.LogException(this.ComponentLogger, string.Format("IPCAMERA - Camera.CheckReachableAndInitDeltaTime, GetEndpointReference failed for {0}", this.BuildCameraRefForLog()), e, 0);
                        }
                    }
                    catch (Exception e)
                    {
                        // keep trying... we need to find one serviceclient accepting the SOAP with GetSystemDateAndTime
                        if (m_uncheckedIPEndpoints[i].Scheme == "http")
                        {
                            LogHelper.LogException(ComponentLogger, string.Format("IPCAMERA - Camera.CheckReachableAndInitDeltaTime, GetSystemDateAndTime for camera {0} with endpoint {1}", this.BuildCameraRefForLog(), m_uncheckedIPEndpoints[i].ToString()), e, 0);
                        }
                        // all were shot we are dead
                        if (i == (m_uncheckedIPEndpoints.Count - 1))
                        {
                            Status = StatusEnum.Unreachable;
                            DeltaTimeWithDevice = TimeSpan.MaxValue;
                            return;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // The first candidate that answers wins, and later candidates are never tried.
                    break;
                }
                #endregion
            }
            

            // if execution is here we have a system time, or we came from DeviceServiceEndpoint branch
            // as result of this is we got 2 branches that leave this method prematurely
            m_uncheckedIPEndpoints.Clear();

            // The device reports its UTC time as separate fields with whole seconds only, so the
            // offset can be off by up to a second.
            DateTime deviceTime =
                new DateTime(
                    systemDateTime.UTCDateTime.Date.Year,
                    systemDateTime.UTCDateTime.Date.Month,
                    systemDateTime.UTCDateTime.Date.Day,
                    systemDateTime.UTCDateTime.Time.Hour,
                    systemDateTime.UTCDateTime.Time.Minute,
                    systemDateTime.UTCDateTime.Time.Second,
                    DateTimeKind.Utc);
            DateTime pcTime = DateTime.UtcNow;

            // Example: device 12:00:07 and PC 12:00:00.5 give +6.5 s, which is over 5000 ms, so
            // the status is OutOfSynch. Device 12:00:03 and PC 12:00:00 give +3 s, so the status
            // is Alive.
            DeltaTimeWithDevice = deviceTime - pcTime;
            if (System.Math.Abs(DeltaTimeWithDevice.TotalMilliseconds) > 5.0 * 1000.0)
            {
                Status = StatusEnum.OutOfSynch;
            }
            else
            {
                Status = StatusEnum.Alive;
            }

           if (this.PropertyChanged != null)
           {
               // The empty property name signals that every property may have changed, which
               // covers the silent field writes made during probing.
               this.PropertyChanged (this, new PropertyChangedEventArgs(string.Empty));
           }
        }



        public void GetCapabilities()
        {
            // Capabilities need a confirmed device endpoint, which only
            // CheckReachableAndInitDeltaTime sets, so the method does nothing before it has
            // succeeded.
            if (this.Status != StatusEnum.Alive && this.Status != StatusEnum.OutOfSynch) return;
            DeviceClient deviceClient = (DeviceClient)CreateWebServiceClient(
                (b, e) => new DeviceClient(b, e),
                DeviceServiceEndpoint,
                HasAccountAndPassword);
            if (HasAccountAndPassword)
            {
                // The token behavior exists only when the client was built with authentication,
                // and that happens under the same HasAccountAndPassword condition.
                SetCredentialsOnClient(deviceClient);
            }
            if (this.Status == StatusEnum.Alive || this.Status == StatusEnum.OutOfSynch)
            {
                this.m_error = null;
                try
                {
                    CapabilityCategory[] categories = new CapabilityCategory[] { CapabilityCategory.All };
                    // All categories are requested in one call; only the Media and PTZ addresses
                    // are kept from the answer.
                    Capabilities capabilities = deviceClient.GetCapabilities(categories);
                    if (capabilities != null)
                    {
                        if (capabilities.Media != null)
                        {
                            if (capabilities.Media.XAddr != null)
                            {
                                Uri endPoint;
                                // A missing or non-absolute XAddr leaves any earlier endpoint
                                // value unchanged instead of clearing it.
                                if (Uri.TryCreate(capabilities.Media.XAddr, UriKind.Absolute, out endPoint))
                                {
                                    MediaServiceEndpoint = endPoint;
                                }
                            }
                        }
                        if (capabilities.PTZ != null)
                        {
                            if (capabilities.PTZ.XAddr != null)
                            {
                                Uri endPoint;
                                if (Uri.TryCreate(capabilities.PTZ.XAddr, UriKind.Absolute, out endPoint))
                                {
                                    PTZServiceEndpoint = endPoint;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    this.Error = e;
                    LogHelper.LogException(ComponentLogger, string.Format("IPCAMERA - Camera.GetCapabilities for {0} failed with exception", this.BuildCameraRefForLog()), e, 0);
                    // The exception is recorded and logged, then rethrown, so callers must handle
                    // it as well.
                    throw;
                }

            }
        }

        public void GetDeviceInformation()
        {
            // The client is built before the status check, so a null DeviceServiceEndpoint throws
            // ArgumentNullException here whatever the status.
            DeviceClient deviceClient = (DeviceClient)CreateWebServiceClient(
                (b, e) => new DeviceClient(b, e),
                DeviceServiceEndpoint,
                HasAccountAndPassword);
            if (Status == StatusEnum.Alive || Status == StatusEnum.OutOfSynch)
            {
                try
                {
                    if (HasAccountAndPassword)
                    {
                        SetCredentialsOnClient(deviceClient);
                    }
                    this.m_error = null;
                    string model, firmwareVersion, serialNumber, hardwareId;
                    // GetDeviceInformation returns the manufacturer and passes the other four
                    // values through out parameters. Only Manufacturer and Model raise events when
                    // they change.
                    string manufacturer = deviceClient.GetDeviceInformation(out model, out firmwareVersion, out serialNumber, out hardwareId);
                    Manufacturer = manufacturer;
                    Model = model;
                    FirmwareVersion = firmwareVersion;
                    SerialNumber = serialNumber;
                    HardwareId = hardwareId;
                }
                catch (Exception e)
                {
                    this.Error = e;
                    LogHelper.LogException(ComponentLogger, string.Format("IPCAMERA - Camera.GetDeviceInformation for {0} failed with exception", this.BuildCameraRefForLog()), e, 0);
                    throw;
                }

            }
        }

        /// <summary>
        /// Derives a label from the device's scopes and applies it only when UserLabel is still
        /// empty, so a label the user set is never replaced.
        /// </summary>
        public void TryGetNameFromGetScope()
        {
            if (Status == StatusEnum.Alive || Status == StatusEnum.OutOfSynch)
            {
                DeviceClient deviceClient = (DeviceClient)CreateWebServiceClient(
                                        (b, e) => new DeviceClient(b, e),
                                        DeviceServiceEndpoint,
                                        HasAccountAndPassword);
                try
                {
                    if (HasAccountAndPassword)
                    {
                        SetCredentialsOnClient(deviceClient);
                    }
                    this.m_error = null;
                    // GetScopes results are reduced to their ScopeItem strings and parsed the same
                    // way as discovery scopes.
                    string userLabel = GetUserLabelFromScopes(deviceClient.GetScopes());
                    if ((!string.IsNullOrEmpty(userLabel)) && (string.IsNullOrEmpty(this.UserLabel)))
                    {
                        this.UserLabel = userLabel;
                    }
                }
                catch (Exception e)
                {
                    this.Error = e;
                    LogHelper.LogException(ComponentLogger, string.Format("IPCAMERA - Camera.GetScopes for {0} failed with exception", this.BuildCameraRefForLog()), e, 0);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds a media-service client with credentials when an account and password exist. The
        /// async media methods call it inside their try, so this exception reaches them as a caught
        /// error.
        /// </summary>
        public MediaClient CreateMediaClient()
        {
            if (this.MediaServiceEndpoint == null)
            {
                throw new InvalidOperationException("mediaservice endpoint does not exist");
            }
            MediaClient mediaClient = (MediaClient)CreateWebServiceClient(
                                    (b, e) => new MediaClient(b, e),
                                    this.MediaServiceEndpoint,
                                    HasAccountAndPassword);
            if (this.HasAccountAndPassword)
            {
                this.SetCredentialsOnClient(mediaClient);
            }
            return mediaClient;
        }

        static string ExtractNameFromScopeList(IEnumerable<Scope> scopes)
        {
            if (scopes == null) return null;

            foreach (var scope in scopes)
            {
                Uri scopeUri = null;
                if (Uri.TryCreate(scope.ScopeItem, UriKind.Absolute, out scopeUri))
                {
                    if ((string.Compare (scopeUri.Scheme, "onvif", StringComparison.InvariantCultureIgnoreCase) == 0) &&
                        (string.Compare (scopeUri.Host, "www.onvif.org", StringComparison.InvariantCultureIgnoreCase) == 0)
                       )
                    {
                        // Empty entries are removed, so a doubled slash in the path does not shift
                        // the segments.
                        string[] pathparts = scopeUri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                        if ((pathparts != null) && (pathparts.Length > 0))
                        {
                            if (string.Compare(pathparts[0], "name", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                return (pathparts.Length > 1) ? Uri.UnescapeDataString (pathparts[1]) : null;
                            }
                        }
                    } 
                }
            }
            return null;
        }

        /// <summary>
        /// Turns the Scope objects into their ScopeItem strings so the same parser serves GetScopes
        /// and discovery datagrams.
        /// </summary>
        static string GetUserLabelFromScopes(IEnumerable<Scope> scopes)
        {
            if (scopes == null) return null;

            List<string> scopesItems = new List<string>();
            foreach (var scope in scopes)
            {
                scopesItems.Add(scope.ScopeItem);
            }
            return GetUserLabelFromScopeItems(scopesItems.ToArray());
        }

        static string GetUserLabelFromScopeItems(string[] scopeItems)
        {
            if (scopeItems == null) return null;

            var namestring = string.Empty;
            var locationstring = string.Empty;
            foreach (var scopeItem in scopeItems)
            {
                Uri scopeUri = null;
                if (Uri.TryCreate(scopeItem, UriKind.Absolute, out scopeUri))
                {
                    // two standards to deal with
                    // scope items with the onvif scheme
                    // and scope items with the odm scheme
                    if ((scopeUri.Scheme == "onvif") &&
                        (scopeUri.Host == "www.onvif.org")
                       )
                    {
                        string[] pathparts = scopeUri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                        if ((pathparts != null) && (pathparts.Length > 0))
                        {
                            // The first non-empty onvif name wins and later onvif name scopes are
                            // ignored, while a later location overwrites an earlier one.
                            if ((string.Compare(pathparts[0], "name", StringComparison.InvariantCultureIgnoreCase) == 0) && (string.IsNullOrEmpty(namestring)))
                            {
                                namestring = (pathparts.Length > 1) ? Uri.UnescapeDataString(pathparts[1]) : string.Empty;
                            }
                            else if (string.Compare(pathparts[0], "location", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                locationstring = (pathparts.Length > 1) ? Uri.UnescapeDataString(pathparts[1]) : string.Empty;
                            }
                        }
                    }
                    else if (scopeUri.Scheme == "odm")
                    {                       
                        // odm scopes separate parts with colons instead of slashes, so a path of
                        // name:X yields X. An odm name overwrites any name found before it,
                        // including an onvif one.
                        string[] pathparts = scopeUri.AbsolutePath.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        if ((pathparts != null) && (pathparts.Length > 0))
                        {
                            if (string.Compare (pathparts[0], "name", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                namestring = (pathparts.Length > 1) ? Uri.UnescapeDataString (pathparts[1]) : string.Empty;
                            }
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(locationstring)) return namestring;

            return string.Format ("{0} ({1})", namestring, locationstring);
        }

        /// <summary>
        /// Logger passed to LogHelper on each failure; it is not copied by
        /// CopyToWithNoNotification.
        /// </summary>
        public IComponentLogger ComponentLogger { get; set; }

        #endregion

        #region Private methods
        /// <summary>
        /// Builds a WCF client for one endpoint using SOAP 1.2 with WS-Addressing 1.0 as UTF-8 text
        /// over http or https. The factory chooses the concrete client type. With
        /// withAuthentication, an empty username-token behavior is attached, and
        /// SetCredentialsOnClient fills it later.
        /// </summary>
        private static ClientBase<TChannel> CreateWebServiceClient<TChannel>(
            Func<Binding, EndpointAddress, ClientBase<TChannel>> clientFactory,
            Uri endPointAddress,
            bool withAuthentication = false) where TChannel : class
        {
            if (endPointAddress == null) throw new ArgumentNullException("endPointAddress");

            Binding theBinding = null;
            EndpointAddress theEndpointAddress;
            ClientBase<TChannel> client;
            

            TextMessageEncodingBindingElement textBindingElement =
                new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, new System.Text.UTF8Encoding(false));

            TransportBindingElement transportBindingElement = null;
            if (endPointAddress.Scheme == "http")
            {
                transportBindingElement = new HttpTransportBindingElement();
            }
            else if (endPointAddress.Scheme == "https")
            {
                transportBindingElement = new HttpsTransportBindingElement()
                {
                    RequireClientCertificate = false
                };
            }
            else
            {
                // Any other scheme, including an https spelling in other letter case, is rejected
                // before a client exists.
                throw new ArgumentException("endPointAddres scheme is not supported");
            }

            theBinding = new CustomBinding(textBindingElement, transportBindingElement);
            theEndpointAddress = new EndpointAddress(endPointAddress.ToString());
            client = clientFactory(theBinding, theEndpointAddress);

            if (withAuthentication)
            {
                // Create and add the wsse:UsernameToken
                client.ChannelFactory.Endpoint.Behaviors.Add(new WSUsernameTokenBehavior());
            }
            // disable the Expect: 100-continue handshake for the device endpoint
            ServicePointManager.FindServicePoint(client.Endpoint.Address.Uri).Expect100Continue = false;
            return client;
        }

        private void SetCredentialsOnClient(DeviceClient client)
        {
            // There should really be a simple method, e.g.
            // client.SetCredentials() - currently there is no reference to the behaviour other than via client.Endpoint which is read only
            WSUsernameTokenBehavior behaviorUsernameToken = client.ChannelFactory.Endpoint.Behaviors.Find<WSUsernameTokenBehavior>();
            if (behaviorUsernameToken != null)
            {
                behaviorUsernameToken.Username = this.AccessAccount;
                behaviorUsernameToken.Password = this.AccessPassword;
                // The clock offset is passed along with the credentials, so it must be measured by
                // CheckReachableAndInitDeltaTime before authenticated calls.
                behaviorUsernameToken.DeltaTimeBetweenClocks = this.DeltaTimeWithDevice;
            }
        }

        private void SetCredentialsOnClient<TChannel>(ClientBase<TChannel> client) where TChannel : class
        {
            // There should really be a simple method, e.g.
            // client.SetCredentials() - currently there is no reference to the behaviour other than via client.Endpoint which is read only
            WSUsernameTokenBehavior behaviorUsernameToken = client.ChannelFactory.Endpoint.Behaviors.Find<WSUsernameTokenBehavior>();
            if (behaviorUsernameToken != null)
            {
                behaviorUsernameToken.Username = this.AccessAccount;
                behaviorUsernameToken.Password = this.AccessPassword;
                behaviorUsernameToken.DeltaTimeBetweenClocks = this.DeltaTimeWithDevice;
            }
        }

        /// <summary>
        /// Clears the device endpoint through its field, so no DeviceServiceEndpoint notification
        /// is raised. Credentials and fixed address are kept; status falls back to Discovered.
        /// </summary>
        private void ResetValidatedEndPoints()
        {            
            m_deviceServiceEndpoint = null;
            m_status = StatusEnum.Discovered;
            // Media and PTZ endpoints and the profile cache are dropped too, so media calls return
            // null until GetCapabilities runs again.
            MediaServiceEndpoint = null;
            m_encodingProfiles = null;
            PTZServiceEndpoint = null;
        }

        private static Uri ForceHTTPs (Uri endpoint)
        {
            // An https URI is returned unchanged. Otherwise every "http:" in the absolute URI text
            // is replaced; an explicit port such as 8080 is kept, and a default port, omitted from
            // the text, becomes the https default.
            return (endpoint.Scheme == "https") ? endpoint : new Uri (endpoint.AbsoluteUri.Replace ("http:", "https:"));
        }

        private static void SetTimeoutOnBinding(Binding bng, int timeoutInSec)
        {
            // Only open and send timeouts are set; receive and close keep the binding defaults.
            bng.OpenTimeout = new TimeSpan(0, 0, timeoutInSec);
            bng.SendTimeout = new TimeSpan(0, 0, timeoutInSec);
        }
        #endregion

        # region Private backing variables

        /// <summary>
        /// Candidate transport addresses that have not yet answered a probe. Null and empty both
        /// mean no candidates. The list is filled by discovery, merging and fixed-IP probing, and
        /// emptied after a successful probe.
        /// </summary>
        private List<Uri> m_uncheckedIPEndpoints = null;

        private StatusEnum m_status = StatusEnum.None;

        private string m_accessAccount;
        private string m_model;
        private string m_name;

        private string m_endPointAddrRef;

        private Uri m_deviceServiceEndpoint = null; // one endpoint is ok, we negotiate and we keep it - it can change if something happens..

        private IPAddress m_fixedIPAddress = null;

        private string m_manufacturer;

        private string m_userLabel;
        private bool m_isFavoriteForCapture = false;
        /// <summary>
        /// Despite the media name, this is set from the device endpoint that answered for a
        /// non-fixed-IP camera; it is also cleared by FixedIPAddress and
        /// ResetLastDiscoveredEndPoint.
        /// </summary>
        private Uri m_lastDiscoveredMediaServiceEndpoint;

        /// <summary>
        /// Cached result of GetProfiles, shared by reference with copies and cleared when validated
        /// endpoints are reset.
        /// </summary>
        private Profile[] m_encodingProfiles = null;

        private Exception m_error = null;

        # endregion

        /// <summary>
        /// Raises PropertyChanged for an arbitrary name, for use by derived types whose setters are
        /// not shown here.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // should we send stg that WPF can interpret?
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs (propertyName));
            }
        }

        /// <summary>
        /// Its setter writes the field only and raises no event.
        /// </summary>
        public Uri LastDiscoveredMediaServiceEndpoint 
        {
            get
            {
                return this.m_lastDiscoveredMediaServiceEndpoint;
            }
            protected set
            {
                this.m_lastDiscoveredMediaServiceEndpoint = value;
            }
        }

        /// <summary>
        /// After this call, CheckReachableAndInitDeltaTime stops adding the old address as a
        /// fallback candidate until a probe succeeds again.
        /// </summary>
        public void ResetLastDiscoveredEndPoint ()
        {
            if (LastDiscoveredMediaServiceEndpoint != null)
            {
                this.m_lastDiscoveredMediaServiceEndpoint = null; // invalidate, but update when we get it.
            }
        }

        public string BuildCameraRefForLog ()
        {
            return string.Format ("camera(EndPointAddrRef={0}, status={1}, fixed IP={2}, DeviceServiceEndpoint={3})",
                (string.IsNullOrEmpty (EndPointAddrRef)) ? "<none>" : EndPointAddrRef,
                    this.Status.ToString(),
                    (this.FixedIPAddress != null) ? FixedIPAddress.ToString () : "null",
                    (this.DeviceServiceEndpoint != null) ? this.DeviceServiceEndpoint.ToString () : "null");
        }

    }
}
