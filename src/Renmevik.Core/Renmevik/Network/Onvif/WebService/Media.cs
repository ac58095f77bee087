//------------------------------------------------------------------------------
// The ONVIF Media service contract (http://www.onvif.org/ver10/media/wsdl): the operations the
// camera code calls, profiles and stream address.
//------------------------------------------------------------------------------

namespace Renmevik.Network.Onvif.WebService {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    /// <summary>
    /// ConfigurationName is the contract name that a client endpoint in configuration must give to
    /// use this interface, and Namespace puts every message in the ONVIF media namespace.
    /// </summary>
    [ServiceContract(Namespace="http://www.onvif.org/ver10/media/wsdl", ConfigurationName="Renmevik.Network.Onvif.WebService.Media")]
    public interface Media {
        
        /// <summary>
        /// ReplyAction "*" accepts a reply whatever its action header. GetProfilesRequest has no
        /// members, so the request body is an empty GetProfiles element.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetProfiles", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        GetProfilesResponse GetProfiles(GetProfilesRequest request);
        
        /// <summary>
        /// With no message contract, the parameter names StreamSetup and ProfileToken become the
        /// request's element names, so renaming them changes what is sent.
        /// </summary>
        [OperationContract(Action="http://www.onvif.org/ver10/media/wsdl/GetStreamUri", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        [return: MessageParameter(Name="MediaUri")]
        MediaUri GetStreamUri(StreamSetup StreamSetup, string ProfileToken);
    }
    
    [MessageContract(WrapperName="GetProfiles", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public partial class GetProfilesRequest {
    }
    
    [MessageContract(WrapperName="GetProfilesResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public partial class GetProfilesResponse {
        
        /// <summary>
        /// XmlElement without an array wrapper reads each profile from its own repeated Profiles
        /// element.
        /// </summary>
        [MessageBodyMember(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [XmlElement("Profiles")]
        public Profile[] Profiles;
    }
}
