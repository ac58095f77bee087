//------------------------------------------------------------------------------
// The operations of the device channel beside the five written in DeviceClient.cs.
//------------------------------------------------------------------------------

namespace Renmevik.Network.Onvif.WebService {
    public partial class DeviceClient {
        
        /// <summary>
        /// The channel calls its operations by name through Invoke, which the desktop framework's
        /// channel base lacks: it calls them through the framework's BeginInvoke and EndInvoke.
        /// </summary>
        protected new class ChannelBase<T> : System.ServiceModel.ClientBase<Device>.ChannelBase<T> where T : class {
            
            /// <summary>
            /// Hands the client to the framework's nested channel base; the class constraint on T
            /// matches the one that base puts on its own type parameter.
            /// </summary>
            protected ChannelBase(System.ServiceModel.ClientBase<T> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// Turns the framework's asynchronous pair into a blocking call. BeginInvoke starts the
            /// named operation with no callback and no state. EndInvoke then waits on the returned
            /// result, hands back the operation's reply as object, and rethrows any fault or
            /// communication error the call ended with.
            /// </summary>
            protected object Invoke(string methodName, object[] args) {
                // The same args array goes to both calls; its slots are matched to the operation's
                // parameters by position, so each method below fills them in the operation's
                // declared order.
                return base.EndInvoke(methodName, args, base.BeginInvoke(methodName, args, null, null));
            }
        }
        
        private partial class DeviceClientChannel {
            
            /// <summary>
            /// Wrapped-message operation: the request object is the single argument, and the reply
            /// comes back whole as GetServicesResponse, so no fields are packed or unpacked here.
            /// </summary>
            public GetServicesResponse GetServices(GetServicesRequest request) {
                // Slot 0 carries the request wrapper; each wrapped operation in this class takes
                // exactly one argument.
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetServicesResponse)(base.Invoke("GetServices", _args)));
            }
            
            public DeviceServiceCapabilities GetServiceCapabilities() {
                // An operation without parameters still gets an empty args array rather than null,
                // and every parameterless call in this class does the same.
                object[] _args = new object[0];
                object _result = base.Invoke("GetServiceCapabilities", _args);
                // The boxed reply is cast to DeviceServiceCapabilities; a null reply stays null,
                // while a reply of another type makes the cast throw InvalidCastException.
                return ((DeviceServiceCapabilities)(_result));
            }
            
            public void SetSystemDateAndTime(SetDateTimeType DateTimeType, bool DaylightSavings, TimeZone TimeZone, System.DateTime UTCDateTime) {
                // Four slots in the order DateTimeType, DaylightSavings, TimeZone, UTCDateTime;
                // the boolean and the DateTime are boxed into the object array.
                object[] _args = new object[4];
                _args[0] = DateTimeType;
                _args[1] = DaylightSavings;
                _args[2] = TimeZone;
                _args[3] = UTCDateTime;
                // The result of Invoke is dropped: this void call reports nothing on success and
                // fails only through the exception EndInvoke rethrows.
                base.Invoke("SetSystemDateAndTime", _args);
            }
            
            public void SetSystemFactoryDefault(FactoryDefaultType FactoryDefault) {
                object[] _args = new object[1];
                _args[0] = FactoryDefault;
                // Returns only after the device has answered, since Invoke blocks until the reply
                // or a failure arrives.
                base.Invoke("SetSystemFactoryDefault", _args);
            }
            
            public string UpgradeSystemFirmware(AttachmentData Firmware) {
                object[] _args = new object[1];
                _args[0] = Firmware;
                // The firmware attachment travels as the single argument, and the reply is cast to
                // string.
                object _result = base.Invoke("UpgradeSystemFirmware", _args);
                return ((string)(_result));
            }
            
            public string SystemReboot() {
                object[] _args = new object[0];
                // Nothing is sent as arguments; the string reply is returned unchanged, null
                // included.
                object _result = base.Invoke("SystemReboot", _args);
                return ((string)(_result));
            }
            
            /// <summary>
            /// RestoreSystem and GetSystemBackup exchange request and response wrappers, so the
            /// caller builds the request object and reads the response's fields itself.
            /// </summary>
            public RestoreSystemResponse RestoreSystem(RestoreSystemRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((RestoreSystemResponse)(base.Invoke("RestoreSystem", _args)));
            }
            
            public GetSystemBackupResponse GetSystemBackup(GetSystemBackupRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetSystemBackupResponse)(base.Invoke("GetSystemBackup", _args)));
            }
            
            public SystemLog GetSystemLog(SystemLogType LogType) {
                object[] _args = new object[1];
                _args[0] = LogType;
                // The log type is the only argument; the reply is cast to SystemLog.
                object _result = base.Invoke("GetSystemLog", _args);
                return ((SystemLog)(_result));
            }
            
            public SupportInformation GetSystemSupportInformation() {
                object[] _args = new object[0];
                // Same parameterless pattern as GetServiceCapabilities, with the reply cast to
                // SupportInformation.
                object _result = base.Invoke("GetSystemSupportInformation", _args);
                return ((SupportInformation)(_result));
            }
            
            /// <summary>
            /// SetScopes, AddScopes and RemoveScopes each send their own request wrapper; every
            /// call is its own blocking round trip, and none keeps state in this channel.
            /// </summary>
            public SetScopesResponse SetScopes(SetScopesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetScopesResponse)(base.Invoke("SetScopes", _args)));
            }
            
            public AddScopesResponse AddScopes(AddScopesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((AddScopesResponse)(base.Invoke("AddScopes", _args)));
            }
            
            public RemoveScopesResponse RemoveScopes(RemoveScopesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((RemoveScopesResponse)(base.Invoke("RemoveScopes", _args)));
            }
            
            /// <summary>
            /// GetDiscoveryMode and GetRemoteDiscoveryMode share the DiscoveryMode return type;
            /// only the operation name string tells them apart, so it must match the contract's
            /// operation name exactly.
            /// </summary>
            public DiscoveryMode GetDiscoveryMode() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetDiscoveryMode", _args);
                return ((DiscoveryMode)(_result));
            }
            
            public void SetDiscoveryMode(DiscoveryMode DiscoveryMode) {
                object[] _args = new object[1];
                _args[0] = DiscoveryMode;
                // The mode is boxed into the single slot, and the reply is discarded.
                base.Invoke("SetDiscoveryMode", _args);
            }
            
            public DiscoveryMode GetRemoteDiscoveryMode() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetRemoteDiscoveryMode", _args);
                return ((DiscoveryMode)(_result));
            }
            
            public void SetRemoteDiscoveryMode(DiscoveryMode RemoteDiscoveryMode) {
                object[] _args = new object[1];
                _args[0] = RemoteDiscoveryMode;
                // Same shape as SetDiscoveryMode, aimed at the RemoteDiscoveryMode operation by
                // name.
                base.Invoke("SetRemoteDiscoveryMode", _args);
            }
            
            /// <summary>
            /// DP address reads and writes both go through wrapped request and response types.
            /// </summary>
            public GetDPAddressesResponse GetDPAddresses(GetDPAddressesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetDPAddressesResponse)(base.Invoke("GetDPAddresses", _args)));
            }
            
            public SetDPAddressesResponse SetDPAddresses(SetDPAddressesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetDPAddressesResponse)(base.Invoke("SetDPAddresses", _args)));
            }
            
            public RemoteUser GetRemoteUser() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetRemoteUser", _args);
                // The reply is cast to RemoteUser; a null reply is returned as null.
                return ((RemoteUser)(_result));
            }
            
            public void SetRemoteUser(RemoteUser RemoteUser) {
                object[] _args = new object[1];
                _args[0] = RemoteUser;
                // The RemoteUser object is sent as the only argument, and nothing comes back.
                base.Invoke("SetRemoteUser", _args);
            }
            
            /// <summary>
            /// The four user operations GetUsers, CreateUsers, DeleteUsers and SetUser all use
            /// wrapped request and response types, one blocking call each.
            /// </summary>
            public GetUsersResponse GetUsers(GetUsersRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetUsersResponse)(base.Invoke("GetUsers", _args)));
            }
            
            public CreateUsersResponse CreateUsers(CreateUsersRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((CreateUsersResponse)(base.Invoke("CreateUsers", _args)));
            }
            
            public DeleteUsersResponse DeleteUsers(DeleteUsersRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((DeleteUsersResponse)(base.Invoke("DeleteUsers", _args)));
            }
            
            public SetUserResponse SetUser(SetUserRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetUserResponse)(base.Invoke("SetUser", _args)));
            }
            
            /// <summary>
            /// Wrapped call; the caller reads the answer from GetWsdlUrlResponse.
            /// </summary>
            public GetWsdlUrlResponse GetWsdlUrl(GetWsdlUrlRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetWsdlUrlResponse)(base.Invoke("GetWsdlUrl", _args)));
            }
            
            /// <summary>
            /// Parameterless read with the reply cast to HostnameInformation; the matching write,
            /// SetHostname, uses wrappers instead.
            /// </summary>
            public HostnameInformation GetHostname() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetHostname", _args);
                return ((HostnameInformation)(_result));
            }
            
            public SetHostnameResponse SetHostname(SetHostnameRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetHostnameResponse)(base.Invoke("SetHostname", _args)));
            }
            
            public bool SetHostnameFromDHCP(bool FromDHCP) {
                object[] _args = new object[1];
                _args[0] = FromDHCP;
                // The reply is unboxed to bool: a null reply makes this cast throw
                // NullReferenceException instead of yielding false, and a reply of another type
                // throws InvalidCastException.
                object _result = base.Invoke("SetHostnameFromDHCP", _args);
                return ((bool)(_result));
            }
            
            /// <summary>
            /// DNS, NTP and dynamic DNS follow one pattern: a parameterless read cast to its
            /// information type, and a write through request and response wrappers.
            /// </summary>
            public DNSInformation GetDNS() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetDNS", _args);
                return ((DNSInformation)(_result));
            }
            
            public SetDNSResponse SetDNS(SetDNSRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetDNSResponse)(base.Invoke("SetDNS", _args)));
            }
            
            public NTPInformation GetNTP() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetNTP", _args);
                // The reply is cast to NTPInformation; a null reply is returned as null rather
                // than as an empty object.
                return ((NTPInformation)(_result));
            }
            
            public SetNTPResponse SetNTP(SetNTPRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetNTPResponse)(base.Invoke("SetNTP", _args)));
            }
            
            public DynamicDNSInformation GetDynamicDNS() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetDynamicDNS", _args);
                // Read without arguments and cast to DynamicDNSInformation.
                return ((DynamicDNSInformation)(_result));
            }
            
            public SetDynamicDNSResponse SetDynamicDNS(SetDynamicDNSRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetDynamicDNSResponse)(base.Invoke("SetDynamicDNS", _args)));
            }
            
            /// <summary>
            /// Reading network interfaces goes through wrappers, while writing them, below, uses
            /// bare parameters.
            /// </summary>
            public GetNetworkInterfacesResponse GetNetworkInterfaces(GetNetworkInterfacesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetNetworkInterfacesResponse)(base.Invoke("GetNetworkInterfaces", _args)));
            }
            
            public bool SetNetworkInterfaces(string InterfaceToken, NetworkInterfaceSetConfiguration NetworkInterface) {
                // Two slots: the interface token first and the configuration second, in the
                // operation's parameter order.
                object[] _args = new object[2];
                _args[0] = InterfaceToken;
                _args[1] = NetworkInterface;
                object _result = base.Invoke("SetNetworkInterfaces", _args);
                // Unboxed to bool like SetHostnameFromDHCP, with the same exception on a null
                // reply.
                return ((bool)(_result));
            }
            
            /// <summary>
            /// Protocol reads and writes both use wrapped request and response types.
            /// </summary>
            public GetNetworkProtocolsResponse GetNetworkProtocols(GetNetworkProtocolsRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetNetworkProtocolsResponse)(base.Invoke("GetNetworkProtocols", _args)));
            }
            
            public SetNetworkProtocolsResponse SetNetworkProtocols(SetNetworkProtocolsRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetNetworkProtocolsResponse)(base.Invoke("SetNetworkProtocols", _args)));
            }
            
            /// <summary>
            /// The reply is cast to NetworkGateway; setting the gateway goes through
            /// SetNetworkDefaultGatewayRequest instead.
            /// </summary>
            public NetworkGateway GetNetworkDefaultGateway() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetNetworkDefaultGateway", _args);
                return ((NetworkGateway)(_result));
            }
            
            public SetNetworkDefaultGatewayResponse SetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetNetworkDefaultGatewayResponse)(base.Invoke("SetNetworkDefaultGateway", _args)));
            }
            
            /// <summary>
            /// Zero configuration is read without arguments but written with a token and a flag, so
            /// the read and the write share no type.
            /// </summary>
            public NetworkZeroConfiguration GetZeroConfiguration() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetZeroConfiguration", _args);
                return ((NetworkZeroConfiguration)(_result));
            }
            
            public void SetZeroConfiguration(string InterfaceToken, bool Enabled) {
                // The token comes first and the boxed flag second; the reply is discarded.
                object[] _args = new object[2];
                _args[0] = InterfaceToken;
                _args[1] = Enabled;
                base.Invoke("SetZeroConfiguration", _args);
            }
            
            /// <summary>
            /// Get returns the whole filter, while Set, Add and Remove each send one
            /// IPAddressFilter and return nothing; only the operation name tells the three writes
            /// apart.
            /// </summary>
            public IPAddressFilter GetIPAddressFilter() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetIPAddressFilter", _args);
                return ((IPAddressFilter)(_result));
            }
            
            public void SetIPAddressFilter(IPAddressFilter IPAddressFilter) {
                object[] _args = new object[1];
                _args[0] = IPAddressFilter;
                base.Invoke("SetIPAddressFilter", _args);
            }
            
            public void AddIPAddressFilter(IPAddressFilter IPAddressFilter) {
                object[] _args = new object[1];
                _args[0] = IPAddressFilter;
                base.Invoke("AddIPAddressFilter", _args);
            }
            
            public void RemoveIPAddressFilter(IPAddressFilter IPAddressFilter) {
                object[] _args = new object[1];
                _args[0] = IPAddressFilter;
                base.Invoke("RemoveIPAddressFilter", _args);
            }
            
            /// <summary>
            /// The policy file comes back as BinaryData and goes out as the same type in
            /// SetAccessPolicy.
            /// </summary>
            public BinaryData GetAccessPolicy() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetAccessPolicy", _args);
                return ((BinaryData)(_result));
            }
            
            public void SetAccessPolicy(BinaryData PolicyFile) {
                object[] _args = new object[1];
                _args[0] = PolicyFile;
                // The policy data is sent as the single argument, and no reply is returned.
                base.Invoke("SetAccessPolicy", _args);
            }
            
            /// <summary>
            /// The certificate operations from CreateCertificate to LoadCertificates all exchange
            /// wrapped request and response objects, so each is one argument in and one cast out.
            /// </summary>
            public CreateCertificateResponse CreateCertificate(CreateCertificateRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((CreateCertificateResponse)(base.Invoke("CreateCertificate", _args)));
            }
            
            public GetCertificatesResponse GetCertificates(GetCertificatesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetCertificatesResponse)(base.Invoke("GetCertificates", _args)));
            }
            
            public GetCertificatesStatusResponse GetCertificatesStatus(GetCertificatesStatusRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetCertificatesStatusResponse)(base.Invoke("GetCertificatesStatus", _args)));
            }
            
            public SetCertificatesStatusResponse SetCertificatesStatus(SetCertificatesStatusRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((SetCertificatesStatusResponse)(base.Invoke("SetCertificatesStatus", _args)));
            }
            
            public DeleteCertificatesResponse DeleteCertificates(DeleteCertificatesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((DeleteCertificatesResponse)(base.Invoke("DeleteCertificates", _args)));
            }
            
            public GetPkcs10RequestResponse GetPkcs10Request(GetPkcs10RequestRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetPkcs10RequestResponse)(base.Invoke("GetPkcs10Request", _args)));
            }
            
            public LoadCertificatesResponse LoadCertificates(LoadCertificatesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((LoadCertificatesResponse)(base.Invoke("LoadCertificates", _args)));
            }
            
            public bool GetClientCertificateMode() {
                object[] _args = new object[0];
                object _result = base.Invoke("GetClientCertificateMode", _args);
                // Unboxed to bool; a null reply throws rather than reading as disabled.
                return ((bool)(_result));
            }
            
            public void SetClientCertificateMode(bool Enabled) {
                object[] _args = new object[1];
                _args[0] = Enabled;
                // The flag is boxed into the single slot, and nothing comes back.
                base.Invoke("SetClientCertificateMode", _args);
            }
            
            /// <summary>
            /// Relay outputs are listed through wrappers, while the two relay writes take the relay
            /// token first and the settings or logical state second.
            /// </summary>
            public GetRelayOutputsResponse GetRelayOutputs(GetRelayOutputsRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetRelayOutputsResponse)(base.Invoke("GetRelayOutputs", _args)));
            }
            
            public void SetRelayOutputSettings(string RelayOutputToken, RelayOutputSettings Properties) {
                object[] _args = new object[2];
                _args[0] = RelayOutputToken;
                _args[1] = Properties;
                // Token first and settings second, in the operation's parameter order; the reply
                // is discarded.
                base.Invoke("SetRelayOutputSettings", _args);
            }
            
            public void SetRelayOutputState(string RelayOutputToken, RelayLogicalState LogicalState) {
                object[] _args = new object[2];
                _args[0] = RelayOutputToken;
                _args[1] = LogicalState;
                // The logical state is boxed into the second slot after the relay token, and the
                // reply is discarded.
                base.Invoke("SetRelayOutputState", _args);
            }
            
            public string SendAuxiliaryCommand(string AuxiliaryCommand) {
                object[] _args = new object[1];
                _args[0] = AuxiliaryCommand;
                // The command string is the one argument, and the device's answer is cast back to
                // string.
                object _result = base.Invoke("SendAuxiliaryCommand", _args);
                return ((string)(_result));
            }
            
            /// <summary>
            /// CA certificate listing and the three calls after it use wrapped request and response
            /// types, one blocking call each.
            /// </summary>
            public GetCACertificatesResponse GetCACertificates(GetCACertificatesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetCACertificatesResponse)(base.Invoke("GetCACertificates", _args)));
            }
            
            public LoadCertificateWithPrivateKeyResponse LoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((LoadCertificateWithPrivateKeyResponse)(base.Invoke("LoadCertificateWithPrivateKey", _args)));
            }
            
            public GetCertificateInformationResponse GetCertificateInformation(GetCertificateInformationRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetCertificateInformationResponse)(base.Invoke("GetCertificateInformation", _args)));
            }
            
            public LoadCACertificatesResponse LoadCACertificates(LoadCACertificatesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                // As with the calls above, a fault from the device surfaces here as the exception
                // EndInvoke rethrows.
                return ((LoadCACertificatesResponse)(base.Invoke("LoadCACertificates", _args)));
            }
            
            /// <summary>
            /// Creating and setting a Dot1X configuration both send one Dot1XConfiguration and
            /// discard the reply; only the operation name differs.
            /// </summary>
            public void CreateDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration) {
                object[] _args = new object[1];
                _args[0] = Dot1XConfiguration;
                base.Invoke("CreateDot1XConfiguration", _args);
            }
            
            public void SetDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration) {
                object[] _args = new object[1];
                _args[0] = Dot1XConfiguration;
                base.Invoke("SetDot1XConfiguration", _args);
            }
            
            /// <summary>
            /// Fetches one configuration by its token and casts the reply to Dot1XConfiguration;
            /// the plural GetDot1XConfigurations returns a wrapped response instead.
            /// </summary>
            public Dot1XConfiguration GetDot1XConfiguration(string Dot1XConfigurationToken) {
                object[] _args = new object[1];
                _args[0] = Dot1XConfigurationToken;
                object _result = base.Invoke("GetDot1XConfiguration", _args);
                return ((Dot1XConfiguration)(_result));
            }
            
            public GetDot1XConfigurationsResponse GetDot1XConfigurations(GetDot1XConfigurationsRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetDot1XConfigurationsResponse)(base.Invoke("GetDot1XConfigurations", _args)));
            }
            
            /// <summary>
            /// Deletion goes through a request wrapper, unlike creation and update, which send the
            /// configuration object bare.
            /// </summary>
            public DeleteDot1XConfigurationResponse DeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((DeleteDot1XConfigurationResponse)(base.Invoke("DeleteDot1XConfiguration", _args)));
            }
            
            /// <summary>
            /// Capabilities and network scanning use wrappers; the status read between them takes
            /// only an interface token.
            /// </summary>
            public GetDot11CapabilitiesResponse GetDot11Capabilities(GetDot11CapabilitiesRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetDot11CapabilitiesResponse)(base.Invoke("GetDot11Capabilities", _args)));
            }
            
            public Dot11Status GetDot11Status(string InterfaceToken) {
                object[] _args = new object[1];
                _args[0] = InterfaceToken;
                // The interface token is the single argument, and the reply is cast to
                // Dot11Status.
                object _result = base.Invoke("GetDot11Status", _args);
                return ((Dot11Status)(_result));
            }
            
            public ScanAvailableDot11NetworksResponse ScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                // Scanning is wrapped: the caller reads the result from
                // ScanAvailableDot11NetworksResponse.
                return ((ScanAvailableDot11NetworksResponse)(base.Invoke("ScanAvailableDot11Networks", _args)));
            }
            
            /// <summary>
            /// System URIs, firmware upgrade and system restore all start through wrapped calls;
            /// each returns the whole response object for the caller to read.
            /// </summary>
            public GetSystemUrisResponse GetSystemUris(GetSystemUrisRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                return ((GetSystemUrisResponse)(base.Invoke("GetSystemUris", _args)));
            }
            
            public StartFirmwareUpgradeResponse StartFirmwareUpgrade(StartFirmwareUpgradeRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                // Like every method here, this blocks until the device answers, so a slow device
                // holds the calling thread for the whole call.
                return ((StartFirmwareUpgradeResponse)(base.Invoke("StartFirmwareUpgrade", _args)));
            }
            
            public StartSystemRestoreResponse StartSystemRestore(StartSystemRestoreRequest request) {
                object[] _args = new object[1];
                _args[0] = request;
                // The response is cast from object; a reply of another type makes the cast throw
                // InvalidCastException.
                return ((StartSystemRestoreResponse)(base.Invoke("StartSystemRestore", _args)));
            }
        }
    }
}
