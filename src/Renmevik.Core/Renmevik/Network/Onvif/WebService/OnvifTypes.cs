//------------------------------------------------------------------------------
// The ONVIF schema types (http://www.onvif.org/ver10/schema) that the Device, Media and PTZ
// contracts name. Members stand only where the camera code reads or sends them; the other
// types are named by operations nobody calls.
//------------------------------------------------------------------------------

namespace Renmevik.Network.Onvif.WebService {
    using System.Xml.Serialization;
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SystemDateTime {
        /// <summary>
        /// XmlSerializer leaves this null when the reply has no UTCDateTime element, so read it
        /// only after a null check.
        /// </summary>
        public DateTime1 UTCDateTime;
    }
    
    /// <summary>
    /// The schema's DateTime (DateTime1, beside System.DateTime).
    /// </summary>
    [XmlType("DateTime", Namespace="http://www.onvif.org/ver10/schema")]
    public partial class DateTime1 {
        /// <summary>
        /// Time and Date are separate references; either can be null when its element is absent,
        /// and each int inside falls back to 0 if its own element is absent.
        /// </summary>
        public Time Time;
        public Date Date;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Time {
        /// <summary>
        /// Plain ints with no range check: whatever the camera sends is kept as is, so a caller
        /// building a System.DateTime from these can get an out-of-range exception.
        /// </summary>
        public int Hour;
        public int Minute;
        public int Second;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Date {
        /// <summary>
        /// Year, Month and Day also arrive unchecked; an absent element leaves 0, and 0 is not a
        /// valid month or day for System.DateTime.
        /// </summary>
        public int Year;
        public int Month;
        public int Day;
    }
    
    /// <summary>
    /// With All as the only member, it is also the default value 0, so an unset field of this type
    /// still serializes as All.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum CapabilityCategory {
        All,
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Capabilities {
        /// <summary>
        /// Null when the capabilities reply carries no Media element; PTZ below behaves the same
        /// way.
        /// </summary>
        public MediaCapabilities Media;
        public PTZCapabilities PTZ;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class MediaCapabilities {
        /// <summary>
        /// The anyURI data type only sets the XML schema type; the address stays a string and is
        /// not parsed or checked here.
        /// </summary>
        [XmlElement(DataType="anyURI")]
        public string XAddr;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZCapabilities {
        /// <summary>
        /// Holds the PTZ service address as text; it stays null when the element is absent.
        /// </summary>
        [XmlElement(DataType="anyURI")]
        public string XAddr;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Scope {
        /// <summary>
        /// Serialized as an anyURI element named ScopeItem; the string is kept as received.
        /// </summary>
        [XmlElement(DataType="anyURI")]
        public string ScopeItem;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Profile {
        public string Name;
        /// <summary>
        /// Null when the profile has no video encoder element; AudioEncoderConfiguration below is
        /// read the same way.
        /// </summary>
        public VideoEncoderConfiguration VideoEncoderConfiguration;
        public AudioEncoderConfiguration AudioEncoderConfiguration;
        /// <summary>
        /// The token comes from an attribute on the Profile element rather than from a child
        /// element, and is the string GetStreamUri takes as its profile token.
        /// </summary>
        [XmlAttribute()]
        public string token;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class VideoEncoderConfiguration {
        /// <summary>
        /// An unset field holds 0, which is JPEG, the first VideoEncoding member.
        /// </summary>
        public VideoEncoding Encoding;
        public VideoResolution Resolution;
        public VideoRateControl RateControl;
        /// <summary>
        /// MPEG4 and H264 are independent references; a reply can fill either, both or neither, and
        /// the absent ones stay null.
        /// </summary>
        public Mpeg4Configuration MPEG4;
        public H264Configuration H264;
    }
    
    /// <summary>
    /// Values go on the wire by member name, so renaming a member changes the XML text; text
    /// matching no member makes XmlSerializer throw while reading.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum VideoEncoding {
        JPEG,
        MPEG4,
        H264,
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class VideoResolution {
        /// <summary>
        /// Width and Height default to 0 when the element is absent, so a 0 may mean absent rather
        /// than a real size.
        /// </summary>
        public int Width;
        public int Height;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class VideoRateControl {
        /// <summary>
        /// All three rate fields are ints kept exactly as sent, each 0 when its element is absent.
        /// </summary>
        public int FrameRateLimit;
        public int EncodingInterval;
        public int BitrateLimit;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Mpeg4Configuration {
        /// <summary>
        /// GovLength, like the H264 one below, is 0 when the element is absent.
        /// </summary>
        public int GovLength;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class H264Configuration {
        public int GovLength;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AudioEncoderConfiguration {
        /// <summary>
        /// An unset Encoding holds 0, which is G711.
        /// </summary>
        public AudioEncoding Encoding;
        public int Bitrate;
        public int SampleRate;
    }
    
    /// <summary>
    /// Same name-based mapping as VideoEncoding: the text must be G711, G726 or AAC exactly.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AudioEncoding {
        G711,
        G726,
        AAC,
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class StreamSetup {
        /// <summary>
        /// A new StreamSetup already asks for RTP-Unicast, since that member is 0, the enum's
        /// default.
        /// </summary>
        public StreamType Stream;
        /// <summary>
        /// Left null, the Transport element is left out of the request.
        /// </summary>
        public Transport Transport;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum StreamType {
        /// <summary>
        /// XmlEnum supplies the hyphenated wire name, which a C# identifier cannot contain.
        /// </summary>
        [XmlEnum("RTP-Unicast")]
        RTPUnicast,
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Transport {
        /// <summary>
        /// Protocol defaults to RTSP, the only member, so a new Transport requests RTSP without
        /// setting it.
        /// </summary>
        public TransportProtocol Protocol;
        /// <summary>
        /// Nests another Transport of the same type; leaving it null ends the chain and omits the
        /// Tunnel element.
        /// </summary>
        public Transport Tunnel;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum TransportProtocol {
        RTSP,
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class MediaUri {
        /// <summary>
        /// Holds the stream address returned by GetStreamUri, as unparsed text.
        /// </summary>
        [XmlElement(DataType="anyURI")]
        public string Uri;
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AttachmentData {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class BackupFile {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class BinaryData {
    }
    
    [XmlType("Capabilities", Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
    public partial class Capabilities2 {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Certificate {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class CertificateInformation {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class CertificateStatus {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class CertificateWithPrivateKey {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class DNSInformation {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class DeviceServiceCapabilities {
    }
    
    /// <summary>
    /// An enum with no members has no XML name for any value, including the default 0.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum DiscoveryMode {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Dot11AvailableNetworks {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Dot11Capabilities {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Dot11Status {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Dot1XConfiguration {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class DynamicDNSInformation {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum DynamicDNSType {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum FactoryDefaultType {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class GetSystemUrisResponseExtension {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class HostnameInformation {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class IPAddress {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class IPAddressFilter {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NTPInformation {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NetworkGateway {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NetworkHost {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NetworkInterface {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NetworkInterfaceSetConfiguration {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NetworkProtocol {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NetworkZeroConfiguration {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZConfiguration {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZConfigurationOptions {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZNode {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZPreset {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum PTZPresetTourOperation {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZPresetTourOptions {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZSpeed {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZStatus {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZVector {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PresetTour {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum RelayLogicalState {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class RelayOutput {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class RelayOutputSettings {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class RemoteUser {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Service {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum SetDateTimeType {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SupportInformation {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SystemLog {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum SystemLogType {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SystemLogUri {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class TimeZone {
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class User {
    }
}
