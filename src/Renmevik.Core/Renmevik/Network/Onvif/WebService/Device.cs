//------------------------------------------------------------------------------
// The ONVIF Device service contract (http://www.onvif.org/ver10/device/wsdl), with the request and response messages its client sends.
//------------------------------------------------------------------------------

namespace Renmevik.Network.Onvif.WebService {
    using System.Xml.Serialization;
    using System.ServiceModel;
    /// <summary>
    /// The contract namespace is the ONVIF device WSDL namespace, so the wrapper elements WCF
    /// builds for operations with plain parameters are qualified with it. ConfigurationName is the
    /// name an endpoint's contract setting in configuration must match for a client or
    /// ChannelFactory to find this contract. No operation sets IsOneWay, so every call, including
    /// the void ones, is request-reply and blocks until the device answers or returns a fault.
    /// </summary>
    [ServiceContract(Namespace="http://www.onvif.org/ver10/device/wsdl", ConfigurationName="Renmevik.Network.Onvif.WebService.Device")]
    public interface Device {
        
        /// <summary>
        /// Each Action string is the WSDL namespace followed by the operation name, and it is sent
        /// as the request's SOAP action, so a typo changes which operation the request names.
        /// ReplyAction "*" ties no fixed action to the reply. XmlSerializerFormat makes
        /// XmlSerializer, not the data-contract serializer, write requests and read replies, and
        /// SupportFaults=true extends that to fault details. The same three attributes repeat on
        /// every operation below. Here the body is built from GetServicesRequest, so only its
        /// IncludeCapability flag is sent.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetServices", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetServicesResponse GetServices(GetServicesRequest request);
        
        /// <summary>
        /// There are no parameters, so the request is an empty GetServiceCapabilities wrapper.
        /// XmlSerializer reads the reply into one DeviceServiceCapabilities object, and there is no
        /// message-contract class around it.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetServiceCapabilities", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        DeviceServiceCapabilities GetServiceCapabilities();
        
        /// <summary>
        /// The return value is read from an element named Manufacturer, because of the
        /// MessageParameter on the return. The four out parameters are read from sibling elements
        /// named exactly like the C# parameters, so renaming Model, FirmwareVersion, SerialNumber
        /// or HardwareId changes which elements are matched. Callers must pass out variables for
        /// all four even when they need only one.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        [return: MessageParameter(Name="Manufacturer")]
        string GetDeviceInformation(out string Model, out string FirmwareVersion, out string SerialNumber, out string HardwareId);
        
        /// <summary>
        /// With bare parameters, WCF names each body element after its C# parameter, so
        /// DateTimeType, DaylightSavings, TimeZone and UTCDateTime are wire names. System.DateTime
        /// is spelled out because System is not imported, which also means TimeZone cannot resolve
        /// to System.TimeZone. XmlSerializer writes UTCDateTime according to its Kind: a Utc value
        /// ends in Z, a Local value ends in the machine's offset such as +02:00, and an Unspecified
        /// value carries neither.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetSystemDateAndTime", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetSystemDateAndTime(SetDateTimeType DateTimeType, bool DaylightSavings, TimeZone TimeZone, System.DateTime UTCDateTime);
        
        /// <summary>
        /// The single result is read from an element named SystemDateAndTime rather than WCF's
        /// default result name, because of the MessageParameter on the return value.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemDateAndTime", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        [return: MessageParameter(Name="SystemDateAndTime")]
        SystemDateTime GetSystemDateAndTime();
        
        /// <summary>
        /// The method is void but not one-way, so the call still waits for the device's empty
        /// reply, and a SOAP fault surfaces as a FaultException. The FactoryDefault value travels
        /// in an element named after the parameter.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetSystemFactoryDefault", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetSystemFactoryDefault(FactoryDefaultType FactoryDefault);
        
        /// <summary>
        /// The firmware travels as one AttachmentData argument inside the request body, and the
        /// string result is handed back without parsing. StartFirmwareUpgrade further down takes no
        /// image and returns an UploadUri, an UploadDelay and an ExpectedDownTime instead.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/UpgradeSystemFirmware", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        string UpgradeSystemFirmware(AttachmentData Firmware);
        
        /// <summary>
        /// There are no arguments, and the reply string is returned unchanged. The call returns
        /// when the reply arrives; nothing here waits for or detects the reboot itself.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SystemReboot", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        string SystemReboot();
        
        /// <summary>
        /// The request body is the RestoreSystem wrapper holding repeated BackupFiles elements. The
        /// response class has no members, so success shows only as the absence of a fault.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/RestoreSystem", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        RestoreSystemResponse RestoreSystem(RestoreSystemRequest request);
        
        /// <summary>
        /// The empty request class produces an empty GetSystemBackup element. The files come back
        /// under the same BackupFiles element name and BackupFile type that RestoreSystemRequest
        /// sends, so a returned array can be placed straight into a RestoreSystemRequest.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemBackup", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetSystemBackupResponse GetSystemBackup(GetSystemBackupRequest request);
        
        /// <summary>
        /// LogType is a bare parameter, so its element name comes from the C# name. The SystemLog
        /// result is one object, not an array.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemLog", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SystemLog GetSystemLog(SystemLogType LogType);
        
        /// <summary>
        /// There are no parameters, and XmlSerializer reads one SupportInformation object from the
        /// reply.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemSupportInformation", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SupportInformation GetSystemSupportInformation();
        
        /// <summary>
        /// GetScopes yields Scope objects, while SetScopes, AddScopes and RemoveScopes all take
        /// string arrays. Results from this call therefore cannot be passed back to those
        /// operations unchanged.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetScopes", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetScopesResponse GetScopes(GetScopesRequest request);
        
        /// <summary>
        /// The whole array is sent as repeated Scopes elements. The response class is empty, so
        /// only a fault signals failure.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetScopes", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetScopesResponse SetScopes(SetScopesRequest request);
        
        /// <summary>
        /// The request repeats ScopeItem elements rather than Scopes. Each request class fixes its
        /// own element name, so SetScopesRequest and AddScopesRequest are not interchangeable even
        /// though both hold string arrays.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/AddScopes", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        AddScopesResponse AddScopes(AddScopesRequest request);
        
        /// <summary>
        /// Unlike AddScopes, this operation's response class carries a ScopeItem string array back,
        /// read from repeated ScopeItem elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/RemoveScopes", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        RemoveScopesResponse RemoveScopes(RemoveScopesRequest request);
        
        /// <summary>
        /// There are no parameters, and the reply is read as a single DiscoveryMode value.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDiscoveryMode", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        DiscoveryMode GetDiscoveryMode();
        
        /// <summary>
        /// The new mode is sent in an element named DiscoveryMode, taken from the parameter name.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDiscoveryMode", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetDiscoveryMode(DiscoveryMode DiscoveryMode);
        
        /// <summary>
        /// The shape matches GetDiscoveryMode, but the Action differs, so the device treats the two
        /// as separate operations.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetRemoteDiscoveryMode", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        DiscoveryMode GetRemoteDiscoveryMode();
        
        /// <summary>
        /// The element sent is named RemoteDiscoveryMode after this parameter. It differs from the
        /// DiscoveryMode element that SetDiscoveryMode sends, although both carry the same type.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetRemoteDiscoveryMode", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetRemoteDiscoveryMode(DiscoveryMode RemoteDiscoveryMode);
        
        /// <summary>
        /// Addresses come back as NetworkHost objects in repeated DPAddress elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDPAddresses", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetDPAddressesResponse GetDPAddresses(GetDPAddressesRequest request);
        
        /// <summary>
        /// The request uses the same NetworkHost type and DPAddress element name that
        /// GetDPAddresses returns, so a read result can be edited and sent back. The response is
        /// empty.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDPAddresses", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetDPAddressesResponse SetDPAddresses(SetDPAddressesRequest request);
        
        /// <summary>
        /// The request is empty. The response pairs a GUID string with any further elements, which
        /// are kept raw in its Any array.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetEndpointReference", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetEndpointReferenceResponse GetEndpointReference(GetEndpointReferenceRequest request);
        
        /// <summary>
        /// There are no parameters, and the reply is read as one RemoteUser object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetRemoteUser", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        RemoteUser GetRemoteUser();
        
        /// <summary>
        /// The RemoteUser object is sent as one element named after the parameter, and nothing
        /// comes back but an empty reply or a fault.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetRemoteUser", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetRemoteUser(RemoteUser RemoteUser);
        
        /// <summary>
        /// The request is empty. Accounts come back as repeated User elements collected into one
        /// array.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetUsers", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetUsersResponse GetUsers(GetUsersRequest request);
        
        /// <summary>
        /// CreateUsers, SetUser and GetUsers all use User arrays under the element name User, so
        /// objects read by GetUsers fit either request.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/CreateUsers", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        CreateUsersResponse CreateUsers(CreateUsersRequest request);
        
        /// <summary>
        /// Deletion goes by name, sent as repeated Username strings rather than User objects.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/DeleteUsers", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        DeleteUsersResponse DeleteUsers(DeleteUsersRequest request);
        
        /// <summary>
        /// The operation name is singular, but the request carries a User array, so several
        /// accounts can be updated in one call.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetUser", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetUserResponse SetUser(SetUserRequest request);
        
        /// <summary>
        /// The result is a plain WsdlUrl string, returned without parsing.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetWsdlUrl", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetWsdlUrlResponse GetWsdlUrl(GetWsdlUrlRequest request);
        
        /// <summary>
        /// Category is an array, so one call can ask for several capability categories. The reply
        /// holds a single Capabilities object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCapabilities", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetCapabilitiesResponse GetCapabilities(GetCapabilitiesRequest request);
        
        /// <summary>
        /// There are no parameters, and the reply is read as one HostnameInformation object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetHostname", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        HostnameInformation GetHostname();
        
        /// <summary>
        /// One Name string is sent inside a SetHostname wrapper, and the response class is empty.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetHostname", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetHostnameResponse SetHostname(SetHostnameRequest request);
        
        /// <summary>
        /// FromDHCP is a bool, a value type, so it is always written, and false is sent explicitly
        /// rather than left out. The bool result is returned directly.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetHostnameFromDHCP", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        bool SetHostnameFromDHCP(bool FromDHCP);
        
        /// <summary>
        /// There are no parameters, and the reply is read as one DNSInformation object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDNS", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        DNSInformation GetDNS();
        
        /// <summary>
        /// The request class sends FromDHCP, then the SearchDomain strings, then the DNSManual
        /// addresses, in the order fixed by their Order values.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDNS", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetDNSResponse SetDNS(SetDNSRequest request);
        
        /// <summary>
        /// There are no parameters, and the reply is read as one NTPInformation object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetNTP", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        NTPInformation GetNTP();
        
        /// <summary>
        /// The request sends the FromDHCP flag and then repeated NTPManual hosts, and the response
        /// is empty.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetNTP", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetNTPResponse SetNTP(SetNTPRequest request);
        
        /// <summary>
        /// There are no parameters, and the reply is read as one DynamicDNSInformation object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDynamicDNS", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        DynamicDNSInformation GetDynamicDNS();
        
        /// <summary>
        /// The request sends Type, Name and TTL in that order. TTL is a plain string, so any
        /// duration formatting is left to the caller.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDynamicDNS", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetDynamicDNSResponse SetDynamicDNS(SetDynamicDNSRequest request);
        
        /// <summary>
        /// The request is empty. Interfaces come back as repeated NetworkInterfaces elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetNetworkInterfaces", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetNetworkInterfacesResponse GetNetworkInterfaces(GetNetworkInterfacesRequest request);
        
        /// <summary>
        /// InterfaceToken and NetworkInterface are bare parameters, so those C# names are the
        /// element names. The token selects which interface the configuration applies to, and the
        /// bool result is returned directly.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetNetworkInterfaces", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        bool SetNetworkInterfaces(string InterfaceToken, NetworkInterfaceSetConfiguration NetworkInterface);
        
        /// <summary>
        /// The request is empty. Protocols come back as repeated NetworkProtocols elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetNetworkProtocols", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetNetworkProtocolsResponse GetNetworkProtocols(GetNetworkProtocolsRequest request);
        
        /// <summary>
        /// The request sends the same NetworkProtocol type and element name that
        /// GetNetworkProtocols returns, and the response is empty.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetNetworkProtocols", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetNetworkProtocolsResponse SetNetworkProtocols(SetNetworkProtocolsRequest request);
        
        /// <summary>
        /// There are no parameters, and the reply is read as one NetworkGateway object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetNetworkDefaultGateway", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        NetworkGateway GetNetworkDefaultGateway();
        
        /// <summary>
        /// IPv4 and IPv6 gateways are sent as two separate string arrays rather than one typed
        /// list.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetNetworkDefaultGateway", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetNetworkDefaultGatewayResponse SetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request);
        
        /// <summary>
        /// There are no parameters, and the reply is read as one NetworkZeroConfiguration object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetZeroConfiguration", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        NetworkZeroConfiguration GetZeroConfiguration();
        
        /// <summary>
        /// The InterfaceToken string and the Enabled flag are sent as elements named after the
        /// parameters. The bool is always written, even when false.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetZeroConfiguration", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetZeroConfiguration(string InterfaceToken, bool Enabled);
        
        /// <summary>
        /// There are no parameters, and the reply is read as one IPAddressFilter object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetIPAddressFilter", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        IPAddressFilter GetIPAddressFilter();
        
        /// <summary>
        /// Set, Add and Remove all send one IPAddressFilter in an element named IPAddressFilter.
        /// The three requests are told apart only by their Action.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetIPAddressFilter", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetIPAddressFilter(IPAddressFilter IPAddressFilter);
        
        /// <summary>
        /// The body shape is identical to SetIPAddressFilter's. Only the Action differs.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/AddIPAddressFilter", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void AddIPAddressFilter(IPAddressFilter IPAddressFilter);
        
        /// <summary>
        /// The body shape is identical to Add and Set. Only the Action differs.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/RemoveIPAddressFilter", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void RemoveIPAddressFilter(IPAddressFilter IPAddressFilter);
        
        /// <summary>
        /// There are no parameters, and the policy comes back as one BinaryData object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetAccessPolicy", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        BinaryData GetAccessPolicy();
        
        /// <summary>
        /// The policy is sent in an element named PolicyFile, after the parameter.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetAccessPolicy", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetAccessPolicy(BinaryData PolicyFile);
        
        /// <summary>
        /// The request sends CertificateID, Subject, ValidNotBefore and ValidNotAfter in that
        /// order. The reply holds one Certificate.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/CreateCertificate", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        CreateCertificateResponse CreateCertificate(CreateCertificateRequest request);
        
        /// <summary>
        /// The request is empty. Certificates come back as repeated NvtCertificate elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCertificates", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetCertificatesResponse GetCertificates(GetCertificatesRequest request);
        
        /// <summary>
        /// The request is empty. Statuses come back as repeated CertificateStatus elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCertificatesStatus", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetCertificatesStatusResponse GetCertificatesStatus(GetCertificatesStatusRequest request);
        
        /// <summary>
        /// The request uses the same CertificateStatus type and element name that
        /// GetCertificatesStatus returns, so read statuses can be changed and sent back.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetCertificatesStatus", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        SetCertificatesStatusResponse SetCertificatesStatus(SetCertificatesStatusRequest request);
        
        /// <summary>
        /// Certificates are removed by ID, sent as repeated CertificateID strings.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/DeleteCertificates", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        DeleteCertificatesResponse DeleteCertificates(DeleteCertificatesRequest request);
        
        /// <summary>
        /// The request class name is the operation name plus Request. It sends an ID, a subject and
        /// BinaryData attributes, and the reply returns the request data as BinaryData.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetPkcs10Request", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetPkcs10RequestResponse GetPkcs10Request(GetPkcs10RequestRequest request);
        
        /// <summary>
        /// Certificates are sent under the element name NVTCertificate, whose case differs from
        /// NvtCertificate in GetCertificatesResponse.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/LoadCertificates", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        LoadCertificatesResponse LoadCertificates(LoadCertificatesRequest request);
        
        /// <summary>
        /// There are no parameters, and the bool result is returned directly.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetClientCertificateMode", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        bool GetClientCertificateMode();
        
        /// <summary>
        /// Enabled is a bool, so it is always written, and false is sent explicitly.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetClientCertificateMode", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetClientCertificateMode(bool Enabled);
        
        /// <summary>
        /// The request is empty. Relays come back as repeated RelayOutputs elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetRelayOutputs", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetRelayOutputsResponse GetRelayOutputs(GetRelayOutputsRequest request);
        
        /// <summary>
        /// RelayOutputToken picks the relay, and Properties carries its new settings. Both element
        /// names come from the parameters.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetRelayOutputSettings", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetRelayOutputSettings(string RelayOutputToken, RelayOutputSettings Properties);
        
        /// <summary>
        /// The relay token and a RelayLogicalState value are sent as bare parameters, and the reply
        /// is empty.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetRelayOutputState", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetRelayOutputState(string RelayOutputToken, RelayLogicalState LogicalState);
        
        /// <summary>
        /// The command goes out as one string and the device's reply comes back as one string,
        /// neither of them parsed here.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SendAuxiliaryCommand", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        string SendAuxiliaryCommand(string AuxiliaryCommand);
        
        /// <summary>
        /// The request is empty. CA certificates come back as repeated CACertificate elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCACertificates", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetCACertificatesResponse GetCACertificates(GetCACertificatesRequest request);
        
        /// <summary>
        /// The request sends repeated CertificateWithPrivateKey elements, and the response is
        /// empty.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/LoadCertificateWithPrivateKey", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        LoadCertificateWithPrivateKeyResponse LoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request);
        
        /// <summary>
        /// One CertificateID is sent, and the reply wraps a single CertificateInformation object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetCertificateInformation", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetCertificateInformationResponse GetCertificateInformation(GetCertificateInformationRequest request);
        
        /// <summary>
        /// The request uses the same CACertificate element name and Certificate type that
        /// GetCACertificates returns.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/LoadCACertificates", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        LoadCACertificatesResponse LoadCACertificates(LoadCACertificatesRequest request);
        
        /// <summary>
        /// Create and Set take the same single Dot1XConfiguration element and differ only by
        /// Action.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/CreateDot1XConfiguration", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void CreateDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration);
        
        /// <summary>
        /// The body shape is identical to CreateDot1XConfiguration's. Only the Action differs.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/SetDot1XConfiguration", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration);
        
        /// <summary>
        /// One configuration is looked up by its token string, and one Dot1XConfiguration object is
        /// returned.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDot1XConfiguration", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        Dot1XConfiguration GetDot1XConfiguration(string Dot1XConfigurationToken);
        
        /// <summary>
        /// The request is empty. Configurations come back as repeated Dot1XConfiguration elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDot1XConfigurations", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetDot1XConfigurationsResponse GetDot1XConfigurations(GetDot1XConfigurationsRequest request);
        
        /// <summary>
        /// The operation name is singular, but the request carries a token array, so several
        /// configurations can be removed in one call.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/DeleteDot1XConfiguration", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        DeleteDot1XConfigurationResponse DeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request);
        
        /// <summary>
        /// The request carries only raw Any elements. The reply holds one Dot11Capabilities object.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDot11Capabilities", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetDot11CapabilitiesResponse GetDot11Capabilities(GetDot11CapabilitiesRequest request);
        
        /// <summary>
        /// The interface token is sent as a bare parameter, and one Dot11Status object is returned.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetDot11Status", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        Dot11Status GetDot11Status(string InterfaceToken);
        
        /// <summary>
        /// One InterfaceToken is sent, and the networks found come back as repeated Networks
        /// elements.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/ScanAvailableDot11Networks", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        ScanAvailableDot11NetworksResponse ScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request);
        
        /// <summary>
        /// The request is empty. The reply carries log URIs, support and backup URIs, and an
        /// extension.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/GetSystemUris", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetSystemUrisResponse GetSystemUris(GetSystemUrisRequest request);
        
        /// <summary>
        /// No image is sent. The reply gives an upload URI, a delay and an expected down time, all
        /// as strings.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/StartFirmwareUpgrade", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        StartFirmwareUpgradeResponse StartFirmwareUpgrade(StartFirmwareUpgradeRequest request);
        
        /// <summary>
        /// No backup is sent. The reply gives an upload URI and an expected down time, both as
        /// strings.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/device/wsdl/StartSystemRestore", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        StartSystemRestoreResponse StartSystemRestore(StartSystemRestoreRequest request);
    }
    
    [MessageContract(WrapperName="GetServices", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetServicesRequest {
        
        /// <summary>
        /// A bool is always serialized, so an unset request sends false, and capabilities are asked
        /// for only when this is set to true.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public bool IncludeCapability;
    }
    
    [MessageContract(WrapperName="GetServicesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetServicesResponse {
        
        /// <summary>
        /// XmlElement on an array writes each item as its own Service element directly inside the
        /// wrapper, with no enclosing array element. A null or empty array writes none.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("Service")]
        public Service[] Service;
    }
    
    [MessageContract(WrapperName="RestoreSystem", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class RestoreSystemRequest {
        
        /// <summary>
        /// The backup files are written as repeated BackupFiles elements, one per array item,
        /// directly inside the RestoreSystem wrapper.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("BackupFiles")]
        public BackupFile[] BackupFiles;
    }
    
    [MessageContract(WrapperName="RestoreSystemResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class RestoreSystemResponse {
    }
    
    [MessageContract(WrapperName="GetSystemBackup", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetSystemBackupRequest {
    }
    
    [MessageContract(WrapperName="GetSystemBackupResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetSystemBackupResponse {
        
        /// <summary>
        /// The same element name and type as in RestoreSystemRequest let a backup be fed back for a
        /// restore.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("BackupFiles")]
        public BackupFile[] BackupFiles;
    }
    
    [MessageContract(WrapperName="GetScopes", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetScopesRequest {
    }
    
    [MessageContract(WrapperName="GetScopesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetScopesResponse {
        
        /// <summary>
        /// Each Scope object is read from its own Scopes element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("Scopes")]
        public Scope[] Scopes;
    }
    
    [MessageContract(WrapperName="SetScopes", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetScopesRequest {
        
        /// <summary>
        /// The array is flattened into repeated Scopes elements, and a null array sends an empty
        /// SetScopes wrapper.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("Scopes")]
        public string[] Scopes;
    }
    
    [MessageContract(WrapperName="SetScopesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetScopesResponse {
    }
    
    [MessageContract(WrapperName="AddScopes", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class AddScopesRequest {
        
        /// <summary>
        /// Each string becomes one ScopeItem element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("ScopeItem")]
        public string[] ScopeItem;
    }
    
    [MessageContract(WrapperName="AddScopesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class AddScopesResponse {
    }
    
    [MessageContract(WrapperName="RemoveScopes", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class RemoveScopesRequest {
        
        /// <summary>
        /// Each string becomes one ScopeItem element, the same shape as in AddScopesRequest.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("ScopeItem")]
        public string[] ScopeItem;
    }
    
    [MessageContract(WrapperName="RemoveScopesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class RemoveScopesResponse {
        
        /// <summary>
        /// The returned ScopeItem elements are gathered into this string array.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("ScopeItem")]
        public string[] ScopeItem;
    }
    
    [MessageContract(WrapperName="GetDPAddresses", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetDPAddressesRequest {
    }
    
    [MessageContract(WrapperName="GetDPAddressesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetDPAddressesResponse {
        
        /// <summary>
        /// Each returned host is read from its own DPAddress element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("DPAddress")]
        public NetworkHost[] DPAddress;
    }
    
    [MessageContract(WrapperName="SetDPAddresses", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetDPAddressesRequest {
        
        /// <summary>
        /// Each host is written as one DPAddress element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("DPAddress")]
        public NetworkHost[] DPAddress;
    }
    
    [MessageContract(WrapperName="SetDPAddressesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetDPAddressesResponse {
    }
    
    [MessageContract(WrapperName="GetEndpointReference", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetEndpointReferenceRequest {
    }
    
    [MessageContract(WrapperName="GetEndpointReferenceResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetEndpointReferenceResponse {
        
        /// <summary>
        /// GUID is a plain string at Order 0, so it comes before the Any elements.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string GUID;
        
        /// <summary>
        /// XmlAnyElement gathers the child elements that no other member binds and keeps them as
        /// raw XmlElement nodes rather than dropping them.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [XmlAnyElement()]
        public System.Xml.XmlElement[] Any;
    }
    
    [MessageContract(WrapperName="GetUsers", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetUsersRequest {
    }
    
    [MessageContract(WrapperName="GetUsersResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetUsersResponse {
        
        /// <summary>
        /// Each returned account is read from its own User element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("User")]
        public User[] User;
    }
    
    [MessageContract(WrapperName="CreateUsers", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class CreateUsersRequest {
        
        /// <summary>
        /// Each new account is written as one User element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("User")]
        public User[] User;
    }
    
    [MessageContract(WrapperName="CreateUsersResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class CreateUsersResponse {
    }
    
    [MessageContract(WrapperName="DeleteUsers", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class DeleteUsersRequest {
        
        /// <summary>
        /// Each name to delete becomes one Username element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("Username")]
        public string[] Username;
    }
    
    [MessageContract(WrapperName="DeleteUsersResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class DeleteUsersResponse {
    }
    
    [MessageContract(WrapperName="SetUser", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetUserRequest {
        
        /// <summary>
        /// Each account to update is written as one User element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("User")]
        public User[] User;
    }
    
    [MessageContract(WrapperName="SetUserResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetUserResponse {
    }
    
    [MessageContract(WrapperName="GetWsdlUrl", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetWsdlUrlRequest {
    }
    
    [MessageContract(WrapperName="GetWsdlUrlResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetWsdlUrlResponse {
        
        /// <summary>
        /// The URL is kept as a raw string and is not checked to be a valid URI.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string WsdlUrl;
    }
    
    [MessageContract(WrapperName="GetCapabilities", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCapabilitiesRequest {
        
        /// <summary>
        /// Each requested category becomes one Category element, and a null array sends none.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("Category")]
        public CapabilityCategory[] Category;
    }
    
    [MessageContract(WrapperName="GetCapabilitiesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCapabilitiesResponse {
        
        /// <summary>
        /// The response holds a single Capabilities object, not an array.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public Capabilities Capabilities;
    }
    
    [MessageContract(WrapperName="SetHostname", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetHostnameRequest {
        
        /// <summary>
        /// The hostname is sent as-is, with no validation in this class.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string Name;
    }
    
    [MessageContract(WrapperName="SetHostnameResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetHostnameResponse {
    }
    
    [MessageContract(WrapperName="SetDNS", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetDNSRequest {
        
        /// <summary>
        /// This bool is always written, and the Order values place it first, before SearchDomain
        /// and DNSManual.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public bool FromDHCP;
        
        /// <summary>
        /// Each search domain becomes one SearchDomain element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [XmlElement("SearchDomain")]
        public string[] SearchDomain;
        
        /// <summary>
        /// Each manual server becomes one DNSManual element, written after all SearchDomain
        /// elements.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        [XmlElement("DNSManual")]
        public IPAddress[] DNSManual;
    }
    
    [MessageContract(WrapperName="SetDNSResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetDNSResponse {
    }
    
    [MessageContract(WrapperName="SetNTP", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetNTPRequest {
        
        /// <summary>
        /// This bool is always written, ahead of the manual server list.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public bool FromDHCP;
        
        /// <summary>
        /// Each manual time server becomes one NTPManual element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [XmlElement("NTPManual")]
        public NetworkHost[] NTPManual;
    }
    
    [MessageContract(WrapperName="SetNTPResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetNTPResponse {
    }
    
    [MessageContract(WrapperName="SetDynamicDNS", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetDynamicDNSRequest {
        
        /// <summary>
        /// Order 0 writes the DynamicDNSType value first.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public DynamicDNSType Type;
        
        /// <summary>
        /// The name string comes second in the body.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string Name;
        
        /// <summary>
        /// TTL is a string, not a TimeSpan, so whatever text is set is sent unchanged.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        public string TTL;
    }
    
    [MessageContract(WrapperName="SetDynamicDNSResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetDynamicDNSResponse {
    }
    
    [MessageContract(WrapperName="GetNetworkInterfaces", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetNetworkInterfacesRequest {
    }
    
    [MessageContract(WrapperName="GetNetworkInterfacesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetNetworkInterfacesResponse {
        
        /// <summary>
        /// Each returned interface is read from its own NetworkInterfaces element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("NetworkInterfaces")]
        public NetworkInterface[] NetworkInterfaces;
    }
    
    [MessageContract(WrapperName="GetNetworkProtocols", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetNetworkProtocolsRequest {
    }
    
    [MessageContract(WrapperName="GetNetworkProtocolsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetNetworkProtocolsResponse {
        
        /// <summary>
        /// Each returned protocol is read from its own NetworkProtocols element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("NetworkProtocols")]
        public NetworkProtocol[] NetworkProtocols;
    }
    
    [MessageContract(WrapperName="SetNetworkProtocols", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetNetworkProtocolsRequest {
        
        /// <summary>
        /// Each protocol setting is written as one NetworkProtocols element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("NetworkProtocols")]
        public NetworkProtocol[] NetworkProtocols;
    }
    
    [MessageContract(WrapperName="SetNetworkProtocolsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetNetworkProtocolsResponse {
    }
    
    [MessageContract(WrapperName="SetNetworkDefaultGateway", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetNetworkDefaultGatewayRequest {
        
        /// <summary>
        /// Each IPv4 gateway becomes one IPv4Address element, and all of them are written before
        /// any IPv6Address element because of Order.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("IPv4Address")]
        public string[] IPv4Address;
        
        /// <summary>
        /// A null array here sends no IPv6Address elements while still sending the IPv4 list.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        [XmlElement("IPv6Address")]
        public string[] IPv6Address;
    }
    
    [MessageContract(WrapperName="SetNetworkDefaultGatewayResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetNetworkDefaultGatewayResponse {
    }
    
    [MessageContract(WrapperName="CreateCertificate", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class CreateCertificateRequest {
        
        /// <summary>
        /// Order 0 writes the certificate ID first.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string CertificateID;
        
        /// <summary>
        /// The subject string follows the ID, with no parsing of its contents here.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string Subject;
        
        /// <summary>
        /// DateTime is a value type, so an unset field sends DateTime.MinValue rather than being
        /// left out, and its Kind decides whether a Z or an offset is written.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        public System.DateTime ValidNotBefore;
        
        /// <summary>
        /// The same serialization rules apply as for ValidNotBefore, and this field is written
        /// last.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=3)]
        public System.DateTime ValidNotAfter;
    }
    
    [MessageContract(WrapperName="CreateCertificateResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class CreateCertificateResponse {
        
        /// <summary>
        /// A single Certificate is read from an element named NvtCertificate.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public Certificate NvtCertificate;
    }
    
    [MessageContract(WrapperName="GetCertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCertificatesRequest {
    }
    
    [MessageContract(WrapperName="GetCertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCertificatesResponse {
        
        /// <summary>
        /// Each returned certificate is read from its own NvtCertificate element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("NvtCertificate")]
        public Certificate[] NvtCertificate;
    }
    
    [MessageContract(WrapperName="GetCertificatesStatus", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCertificatesStatusRequest {
    }
    
    [MessageContract(WrapperName="GetCertificatesStatusResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCertificatesStatusResponse {
        
        /// <summary>
        /// Each returned status is read from its own CertificateStatus element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("CertificateStatus")]
        public CertificateStatus[] CertificateStatus;
    }
    
    [MessageContract(WrapperName="SetCertificatesStatus", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetCertificatesStatusRequest {
        
        /// <summary>
        /// Each status to apply is written as one CertificateStatus element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("CertificateStatus")]
        public CertificateStatus[] CertificateStatus;
    }
    
    [MessageContract(WrapperName="SetCertificatesStatusResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class SetCertificatesStatusResponse {
    }
    
    [MessageContract(WrapperName="DeleteCertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class DeleteCertificatesRequest {
        
        /// <summary>
        /// Each certificate to delete becomes one CertificateID element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("CertificateID")]
        public string[] CertificateID;
    }
    
    [MessageContract(WrapperName="DeleteCertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class DeleteCertificatesResponse {
    }
    
    [MessageContract(WrapperName="GetPkcs10Request", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetPkcs10RequestRequest {
        
        /// <summary>
        /// Order 0 writes the certificate ID first.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string CertificateID;
        
        /// <summary>
        /// The subject string is sent unchanged.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string Subject;
        
        /// <summary>
        /// The attributes travel as one BinaryData object after the ID and subject.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        public BinaryData Attributes;
    }
    
    [MessageContract(WrapperName="GetPkcs10RequestResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetPkcs10RequestResponse {
        
        /// <summary>
        /// The request data comes back as one BinaryData object.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public BinaryData Pkcs10Request;
    }
    
    [MessageContract(WrapperName="LoadCertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class LoadCertificatesRequest {
        
        /// <summary>
        /// XML names are case-sensitive, so NVTCertificate here and NvtCertificate in the get
        /// responses are different element names.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("NVTCertificate")]
        public Certificate[] NVTCertificate;
    }
    
    [MessageContract(WrapperName="LoadCertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class LoadCertificatesResponse {
    }
    
    [MessageContract(WrapperName="GetRelayOutputs", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetRelayOutputsRequest {
    }
    
    [MessageContract(WrapperName="GetRelayOutputsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetRelayOutputsResponse {
        
        /// <summary>
        /// Each returned relay is read from its own RelayOutputs element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("RelayOutputs")]
        public RelayOutput[] RelayOutputs;
    }
    
    [MessageContract(WrapperName="GetCACertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCACertificatesRequest {
    }
    
    [MessageContract(WrapperName="GetCACertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCACertificatesResponse {
        
        /// <summary>
        /// Each returned CA certificate is read from its own CACertificate element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("CACertificate")]
        public Certificate[] CACertificate;
    }
    
    [MessageContract(WrapperName="LoadCertificateWithPrivateKey", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class LoadCertificateWithPrivateKeyRequest {
        
        /// <summary>
        /// Each certificate and key pair is written as one CertificateWithPrivateKey element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("CertificateWithPrivateKey")]
        public CertificateWithPrivateKey[] CertificateWithPrivateKey;
    }
    
    [MessageContract(WrapperName="LoadCertificateWithPrivateKeyResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class LoadCertificateWithPrivateKeyResponse {
    }
    
    [MessageContract(WrapperName="GetCertificateInformation", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCertificateInformationRequest {
        
        /// <summary>
        /// A single ID selects the certificate to describe.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string CertificateID;
    }
    
    [MessageContract(WrapperName="GetCertificateInformationResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetCertificateInformationResponse {
        
        /// <summary>
        /// The response holds one CertificateInformation object, not an array.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public CertificateInformation CertificateInformation;
    }
    
    [MessageContract(WrapperName="LoadCACertificates", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class LoadCACertificatesRequest {
        
        /// <summary>
        /// Each CA certificate to load is written as one CACertificate element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("CACertificate")]
        public Certificate[] CACertificate;
    }
    
    [MessageContract(WrapperName="LoadCACertificatesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class LoadCACertificatesResponse {
    }
    
    [MessageContract(WrapperName="GetDot1XConfigurations", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetDot1XConfigurationsRequest {
    }
    
    [MessageContract(WrapperName="GetDot1XConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetDot1XConfigurationsResponse {
        
        /// <summary>
        /// Each configuration is read from its own Dot1XConfiguration element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("Dot1XConfiguration")]
        public Dot1XConfiguration[] Dot1XConfiguration;
    }
    
    [MessageContract(WrapperName="DeleteDot1XConfiguration", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class DeleteDot1XConfigurationRequest {
        
        /// <summary>
        /// Each token to delete becomes one Dot1XConfigurationToken element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("Dot1XConfigurationToken")]
        public string[] Dot1XConfigurationToken;
    }
    
    [MessageContract(WrapperName="DeleteDot1XConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class DeleteDot1XConfigurationResponse {
    }
    
    [MessageContract(WrapperName="GetDot11Capabilities", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetDot11CapabilitiesRequest {
        
        /// <summary>
        /// The request has no typed members, so any extension elements placed in this array are
        /// written as they are.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlAnyElement()]
        public System.Xml.XmlElement[] Any;
    }
    
    [MessageContract(WrapperName="GetDot11CapabilitiesResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetDot11CapabilitiesResponse {
        
        /// <summary>
        /// The reply is read into one Dot11Capabilities object.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public Dot11Capabilities Capabilities;
    }
    
    [MessageContract(WrapperName="ScanAvailableDot11Networks", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class ScanAvailableDot11NetworksRequest {
        
        /// <summary>
        /// The token names the interface to scan, and it is sent as a plain string.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string InterfaceToken;
    }
    
    [MessageContract(WrapperName="ScanAvailableDot11NetworksResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class ScanAvailableDot11NetworksResponse {
        
        /// <summary>
        /// Each network found is read from its own Networks element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("Networks")]
        public Dot11AvailableNetworks[] Networks;
    }
    
    [MessageContract(WrapperName="GetSystemUris", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetSystemUrisRequest {
    }
    
    [MessageContract(WrapperName="GetSystemUrisResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class GetSystemUrisResponse {
        
        /// <summary>
        /// Each log URI is read from its own SystemLogUris element and is written first by Order.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [XmlElement("SystemLogUris")]
        public SystemLogUri[] SystemLogUris;
        
        /// <summary>
        /// The URI is kept as a raw string and is not parsed here.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string SupportInfoUri;
        
        /// <summary>
        /// The URI is kept as a raw string, read after SupportInfoUri.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        public string SystemBackupUri;
        
        /// <summary>
        /// The extension is read last, as the Order 3 member.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=3)]
        public GetSystemUrisResponseExtension Extension;
    }
    
    [MessageContract(WrapperName="StartFirmwareUpgrade", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class StartFirmwareUpgradeRequest {
    }
    
    [MessageContract(WrapperName="StartFirmwareUpgradeResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class StartFirmwareUpgradeResponse {
        
        /// <summary>
        /// The upload address is kept as a raw string.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string UploadUri;
        
        /// <summary>
        /// The delay is a string, so any duration parsing is left to the caller.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string UploadDelay;
        
        /// <summary>
        /// The expected down time is kept as a string and is not converted here.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=2)]
        public string ExpectedDownTime;
    }
    
    [MessageContract(WrapperName="StartSystemRestore", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class StartSystemRestoreRequest {
    }
    
    [MessageContract(WrapperName="StartSystemRestoreResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public partial class StartSystemRestoreResponse {
        
        /// <summary>
        /// The upload address for the restore data is kept as a raw string.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string UploadUri;
        
        /// <summary>
        /// The expected down time is kept as a string, as in StartFirmwareUpgradeResponse.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public string ExpectedDownTime;
    }
}
