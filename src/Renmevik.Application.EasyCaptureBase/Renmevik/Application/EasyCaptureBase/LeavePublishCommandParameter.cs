/*
 * Command parameter for leaving publishing; AfterPublishing defaults to true, and the bool
 * constructor runs the default one first, then overrides it.
 */
namespace Renmevik.Application.EasyCaptureBase
{
    public class LeavePublishCommandParameter
    {
        public LeavePublishCommandParameter()
        {
            AfterPublishing = true;
        }

        public LeavePublishCommandParameter(bool afterPublishing)
            : this()
        {
            AfterPublishing = afterPublishing;
        }

        public bool AfterPublishing { get; set; }
    }
}
