/*
 * Declares an AvatarInfo class holding one public integer field, Dummy.
 */
namespace Renmevik.DCPSecurity.Base
{
    public class AvatarInfo
    {
        public int Dummy;
    }
}
