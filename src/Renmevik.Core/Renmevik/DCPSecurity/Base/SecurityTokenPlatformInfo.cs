/*
 * Holds a security token with admin rights, access rights and an anonymous flag, tied to no
 * collection.
 */
namespace Renmevik.DCPSecurity.Base
{
    public class SecurityTokenPlatformInfo
    {
        public string SecurityToken { get; set; }
        public AdminRightsEnum AdminRightsValue { get; set; }
        public AccessRightsEnum AccessRightsValue { get; set; }
        public bool IsAnonymous { get; set; }
    }
}
