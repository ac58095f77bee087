/*
 * Holds a collection's access rights and works out from them whether downloading in that
 * collection is granted.
 */
namespace Renmevik.DCPSecurity.Base
{
    public class LimitedCollectionAccessInfo
    {
        public long CollectionId { get; set; }
        public AccessRightsEnum AccessRightsValue { get; set; }

        public System.Guid AccessId { get; set; }

        // To Validate Limited Download exists or not
        public bool HasLimitedDownload
        {
            get
            {
                // The object is rebuilt from AccessRightsValue on every read, so the flag follows
                // later changes to that value.
                AccessRights objAccessRights = new AccessRights(AccessRightsValue, false);
                return objAccessRights.HasAllRights(AccessRightsEnum.CanDownloadInColl);
            }
        }
    }
}
