//------------------------------------------------------------------------------
// The ONVIF PTZ service contract (http://www.onvif.org/ver20/ptz/wsdl), with the request and response messages its client sends.
//------------------------------------------------------------------------------

namespace Renmevik.Network.Onvif.WebService {
    using System.Xml.Serialization;
    using System.ServiceModel;
    /// <summary>
    /// ConfigurationName is the key WCF uses to match this contract to an endpoint in
    /// configuration, and Namespace puts each operation's wrapper and parameter elements in the PTZ
    /// WSDL namespace.
    /// </summary>
    [ServiceContract(Namespace="http://www.onvif.org/ver20/ptz/wsdl", ConfigurationName="Renmevik.Network.Onvif.WebService.PTZ")]
    public interface PTZ {
        
        /// <summary>
        /// Action fills the SOAP action of the request; ReplyAction "*" lets WCF accept the reply
        /// whatever action it carries, and the XmlSerializer format with SupportFaults reads SOAP
        /// error details through XmlSerializer too. Every operation below carries the same pair of
        /// attributes.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetServiceCapabilities", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        Capabilities2 GetServiceCapabilities();
        
        /// <summary>
        /// Takes and returns message contract classes rather than bare parameters, so the reply's
        /// repeated PTZNode elements land in one array field.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetNodes", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetNodesResponse GetNodes(GetNodesRequest request);
        
        /// <summary>
        /// Bare-parameter form: WCF wraps NodeToken in a GetNode element and unwraps the PTZNode
        /// reply itself.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetNode", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        PTZNode GetNode(string NodeToken);
        
        /// <summary>
        /// Returns a single PTZConfiguration for one token, while GetConfigurations below returns a
        /// whole array through its message contract.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetConfiguration", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        PTZConfiguration GetConfiguration(string PTZConfigurationToken);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetConfigurations", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetConfigurationsResponse GetConfigurations(GetConfigurationsRequest request);
        
        /// <summary>
        /// ForcePersistence is sent as an XML boolean element next to the configuration.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/SetConfiguration", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetConfiguration(PTZConfiguration PTZConfiguration, bool ForcePersistence);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetConfigurationOptions", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        PTZConfigurationOptions GetConfigurationOptions(string ConfigurationToken);
        
        /// <summary>
        /// Both strings go as text, and the device's reply comes back as a single string.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/SendAuxiliaryCommand", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        string SendAuxiliaryCommand(string ProfileToken, string AuxiliaryData);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetPresets", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetPresetsResponse GetPresets(GetPresetsRequest request);
        
        /// <summary>
        /// PresetToken is ref: its value is sent in the request and replaced by the token in the
        /// reply, so the caller reads the result from the same variable.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/SetPreset", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetPreset(string ProfileToken, string PresetName, ref string PresetToken);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/RemovePreset", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void RemovePreset(string ProfileToken, string PresetToken);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GotoPreset", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void GotoPreset(string ProfileToken, string PresetToken, PTZSpeed Speed);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GotoHomePosition", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void GotoHomePosition(string ProfileToken, PTZSpeed Speed);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/SetHomePosition", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void SetHomePosition(string ProfileToken);
        
        /// <summary>
        /// Uses message contracts even though the reply is empty, so the three request fields keep
        /// the Order set on ContinuousMoveRequest.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/ContinuousMove", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        ContinuousMoveResponse ContinuousMove(ContinuousMoveRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/RelativeMove", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void RelativeMove(string ProfileToken, PTZVector Translation, PTZSpeed Speed);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetStatus", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        PTZStatus GetStatus(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/AbsoluteMove", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void AbsoluteMove(string ProfileToken, PTZVector Position, PTZSpeed Speed);
        
        /// <summary>
        /// PanTilt and Zoom are sent as two separate boolean elements; being value types they are
        /// always written, so false goes out as false rather than being left out.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/Stop", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void Stop(string ProfileToken, bool PanTilt, bool Zoom);
        
        /// <summary>
        /// Same message-contract shape as GetPresets: the request carries the profile token and the
        /// reply an unwrapped array.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetPresetTours", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetPresetToursResponse GetPresetTours(GetPresetToursRequest request);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetPresetTour", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        PresetTour GetPresetTour(string ProfileToken, string PresetTourToken);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/GetPresetTourOptions", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        PTZPresetTourOptions GetPresetTourOptions(string ProfileToken, string PresetTourToken);
        
        /// <summary>
        /// Returns the token string from the reply, which the tour operations below take as
        /// PresetTourToken.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/CreatePresetTour", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        string CreatePresetTour(string ProfileToken);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/ModifyPresetTour", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void ModifyPresetTour(string ProfileToken, PresetTour PresetTour);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/OperatePresetTour", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void OperatePresetTour(string ProfileToken, string PresetTourToken, PTZPresetTourOperation Operation);
        
        [OperationContract(Action="http://www.onvif.org/ver20/ptz/wsdl/RemovePresetTour", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        void RemovePresetTour(string ProfileToken, string PresetTourToken);
    }
    
    [MessageContract(WrapperName="GetNodes", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class GetNodesRequest {
    }
    
    [MessageContract(WrapperName="GetNodesResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class GetNodesResponse {
        
        /// <summary>
        /// XmlElement with the PTZNode name unwraps the array: each PTZNode element sits directly
        /// in the GetNodesResponse wrapper with no container, so a reply with two PTZNode children
        /// yields a two-element array.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [XmlElement("PTZNode")]
        public PTZNode[] PTZNode;
    }
    
    [MessageContract(WrapperName="GetConfigurations", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class GetConfigurationsRequest {
    }
    
    [MessageContract(WrapperName="GetConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class GetConfigurationsResponse {
        
        /// <summary>
        /// Read the same way as PTZNode above, one array entry per PTZConfiguration child of the
        /// response wrapper.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [XmlElement("PTZConfiguration")]
        public PTZConfiguration[] PTZConfiguration;
    }
    
    [MessageContract(WrapperName="GetPresets", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class GetPresetsRequest {
        
        /// <summary>
        /// The profile token whose presets are requested, written as the only child of the
        /// GetPresets wrapper.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string ProfileToken;
    }
    
    [MessageContract(WrapperName="GetPresetsResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class GetPresetsResponse {
        
        /// <summary>
        /// The element is named Preset, so each Preset child becomes one entry.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [XmlElement("Preset")]
        public PTZPreset[] Preset;
    }
    
    [MessageContract(WrapperName="ContinuousMove", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class ContinuousMoveRequest {
        
        /// <summary>
        /// Order fixes the element sequence in the body: ProfileToken first, then Velocity, then
        /// Timeout; changing the numbers reorders the XML the camera receives.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string ProfileToken;
        
        /// <summary>
        /// Velocity uses the PTZSpeed type, the same one the goto and move operations take as
        /// Speed.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=1)]
        public PTZSpeed Velocity;
        
        /// <summary>
        /// Timeout is a string, so it goes out as the exact text given; the caller writes it in the
        /// schema's duration form, for example PT2S for two seconds.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=2)]
        public string Timeout;
    }
    
    [MessageContract(WrapperName="ContinuousMoveResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class ContinuousMoveResponse {
    }
    
    [MessageContract(WrapperName="GetPresetTours", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class GetPresetToursRequest {
        
        /// <summary>
        /// Same single-token request shape as GetPresetsRequest.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string ProfileToken;
    }
    
    [MessageContract(WrapperName="GetPresetToursResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public partial class GetPresetToursResponse {
        
        /// <summary>
        /// One entry per PresetTour element in the reply wrapper, like the other arrays here.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [XmlElement("PresetTour")]
        public PresetTour[] PresetTour;
    }
}
