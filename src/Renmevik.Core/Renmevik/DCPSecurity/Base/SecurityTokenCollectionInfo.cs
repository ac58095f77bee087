/*
 * Pairs a security token with one collection and the admin and access rights that go with it, plus
 * an anonymous flag.
 */
namespace Renmevik.DCPSecurity.Base
{
    public class SecurityTokenCollectionInfo
    {
        public string SecurityToken { get; set; }
        public long CollectionId { get; set; }
        public AdminRightsEnum AdminRightsValue { get; set; }
        public AccessRightsEnum AccessRightsValue { get; set; }
        public bool IsAnonymous { get; set; }
    }
}
