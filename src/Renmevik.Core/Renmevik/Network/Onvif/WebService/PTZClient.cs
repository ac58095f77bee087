#pragma warning disable 1591

namespace Renmevik.Network.Onvif.WebService {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class PTZClient : System.ServiceModel.ClientBase<PTZ>, PTZ {
        
        public PTZClient() {
        }
        
        public PTZClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PTZClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PTZClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PTZClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Capabilities2 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNodesResponse PTZ.GetNodes(GetNodesRequest request) {
            return base.Channel.GetNodes(request);
        }
        
        public PTZNode[] GetNodes() {
            GetNodesRequest inValue = new GetNodesRequest();
            return ((PTZ)(this)).GetNodes(inValue).PTZNode;
        }
        
        public PTZNode GetNode(string NodeToken) {
            return base.Channel.GetNode(NodeToken);
        }
        
        public PTZConfiguration GetConfiguration(string PTZConfigurationToken) {
            return base.Channel.GetConfiguration(PTZConfigurationToken);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetConfigurationsResponse PTZ.GetConfigurations(GetConfigurationsRequest request) {
            return base.Channel.GetConfigurations(request);
        }
        
        public PTZConfiguration[] GetConfigurations() {
            GetConfigurationsRequest inValue = new GetConfigurationsRequest();
            return ((PTZ)(this)).GetConfigurations(inValue).PTZConfiguration;
        }
        
        public void SetConfiguration(PTZConfiguration PTZConfiguration, bool ForcePersistence) {
            base.Channel.SetConfiguration(PTZConfiguration, ForcePersistence);
        }
        
        public PTZConfigurationOptions GetConfigurationOptions(string ConfigurationToken) {
            return base.Channel.GetConfigurationOptions(ConfigurationToken);
        }
        
        public string SendAuxiliaryCommand(string ProfileToken, string AuxiliaryData) {
            return base.Channel.SendAuxiliaryCommand(ProfileToken, AuxiliaryData);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPresetsResponse PTZ.GetPresets(GetPresetsRequest request) {
            return base.Channel.GetPresets(request);
        }
        
        public PTZPreset[] GetPresets(string ProfileToken) {
            GetPresetsRequest inValue = new GetPresetsRequest();
            inValue.ProfileToken = ProfileToken;
            return ((PTZ)(this)).GetPresets(inValue).Preset;
        }
        
        public void SetPreset(string ProfileToken, string PresetName, ref string PresetToken) {
            base.Channel.SetPreset(ProfileToken, PresetName, ref PresetToken);
        }
        
        public void RemovePreset(string ProfileToken, string PresetToken) {
            base.Channel.RemovePreset(ProfileToken, PresetToken);
        }
        
        public void GotoPreset(string ProfileToken, string PresetToken, PTZSpeed Speed) {
            base.Channel.GotoPreset(ProfileToken, PresetToken, Speed);
        }
        
        public void GotoHomePosition(string ProfileToken, PTZSpeed Speed) {
            base.Channel.GotoHomePosition(ProfileToken, Speed);
        }
        
        public void SetHomePosition(string ProfileToken) {
            base.Channel.SetHomePosition(ProfileToken);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ContinuousMoveResponse PTZ.ContinuousMove(ContinuousMoveRequest request) {
            return base.Channel.ContinuousMove(request);
        }
        
        public void ContinuousMove(string ProfileToken, PTZSpeed Velocity, string Timeout) {
            ContinuousMoveRequest inValue = new ContinuousMoveRequest();
            inValue.ProfileToken = ProfileToken;
            inValue.Velocity = Velocity;
            inValue.Timeout = Timeout;
            ((PTZ)(this)).ContinuousMove(inValue);
        }
        
        public void RelativeMove(string ProfileToken, PTZVector Translation, PTZSpeed Speed) {
            base.Channel.RelativeMove(ProfileToken, Translation, Speed);
        }
        
        public PTZStatus GetStatus(string ProfileToken) {
            return base.Channel.GetStatus(ProfileToken);
        }
        
        public void AbsoluteMove(string ProfileToken, PTZVector Position, PTZSpeed Speed) {
            base.Channel.AbsoluteMove(ProfileToken, Position, Speed);
        }
        
        public void Stop(string ProfileToken, bool PanTilt, bool Zoom) {
            base.Channel.Stop(ProfileToken, PanTilt, Zoom);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPresetToursResponse PTZ.GetPresetTours(GetPresetToursRequest request) {
            return base.Channel.GetPresetTours(request);
        }
        
        public PresetTour[] GetPresetTours(string ProfileToken) {
            GetPresetToursRequest inValue = new GetPresetToursRequest();
            inValue.ProfileToken = ProfileToken;
            return ((PTZ)(this)).GetPresetTours(inValue).PresetTour;
        }
        
        public PresetTour GetPresetTour(string ProfileToken, string PresetTourToken) {
            return base.Channel.GetPresetTour(ProfileToken, PresetTourToken);
        }
        
        public PTZPresetTourOptions GetPresetTourOptions(string ProfileToken, string PresetTourToken) {
            return base.Channel.GetPresetTourOptions(ProfileToken, PresetTourToken);
        }
        
        public string CreatePresetTour(string ProfileToken) {
            return base.Channel.CreatePresetTour(ProfileToken);
        }
        
        public void ModifyPresetTour(string ProfileToken, PresetTour PresetTour) {
            base.Channel.ModifyPresetTour(ProfileToken, PresetTour);
        }
        
        public void OperatePresetTour(string ProfileToken, string PresetTourToken, PTZPresetTourOperation Operation) {
            base.Channel.OperatePresetTour(ProfileToken, PresetTourToken, Operation);
        }
        
        public void RemovePresetTour(string ProfileToken, string PresetTourToken) {
            base.Channel.RemovePresetTour(ProfileToken, PresetTourToken);
        }
    }
}
#pragma warning restore 1591
