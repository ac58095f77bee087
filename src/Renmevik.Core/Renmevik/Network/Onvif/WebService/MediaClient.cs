//------------------------------------------------------------------------------
// The client of the ONVIF Media service, in the form of DeviceClient and PTZClient.
//------------------------------------------------------------------------------

namespace Renmevik.Network.Onvif.WebService {
    
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        
        /// <summary>
        /// Passes the binding and address straight to ClientBase, which builds the channel that
        /// every call below goes through.
        /// </summary>
        public MediaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Explicit implementation of the message-contract form; the attribute hides it from editor
        /// listings so callers use the parameterless wrapper below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProfilesResponse Media.GetProfiles(GetProfilesRequest request) {
            return base.Channel.GetProfiles(request);
        }
        
        public Profile[] GetProfiles() {
            GetProfilesRequest inValue = new GetProfilesRequest();
            // The cast is needed because the explicit implementation can be reached only through
            // the Media interface.
            GetProfilesResponse retVal = ((Media)(this)).GetProfiles(inValue);
            return retVal.Profiles;
        }
        
        /// <summary>
        /// Unlike GetProfiles, this goes to the channel with the bare arguments, so no request
        /// object is built.
        /// </summary>
        public MediaUri GetStreamUri(StreamSetup StreamSetup, string ProfileToken) {
            return base.Channel.GetStreamUri(StreamSetup, ProfileToken);
        }
    }
}
