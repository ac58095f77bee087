/*
 * Carries a FreezeContext value and whether that context is now frozen. Both can be changed after
 * construction, and IsRelatedTo tests the context against a combined flag mask.
 */
namespace Renmevik.Model.Session
{
    public class FreezeContextChangedArgs
    {
        private Renmevik.Model.Session.FreezeContext m_freezeContext;
        private bool m_isFrozen;


        public FreezeContextChangedArgs(Model.Session.FreezeContext freezeContext, bool isFrozen)
        {
            m_freezeContext = freezeContext;
            m_isFrozen = isFrozen;
        }


        public Renmevik.Model.Session.FreezeContext FreezeContext
        {
            get
            {
                return m_freezeContext;
            }
            set
            {
                m_freezeContext = value;
            }
        }


        public bool IsFrozen
        {
            get
            {
                return m_isFrozen;
            }
            set
            {
                m_isFrozen = value;
            }
        }


        /// <summary>
        /// Treats the context as bit flags and returns true when any of its bits is also set in
        /// combinedFreezeContext. For example, a context of 2 with mask 6 (2|4) gives 2 &amp; 6 =
        /// 2, so true; a mask of 0 gives false.
        /// </summary>
        public bool IsRelatedTo(int combinedFreezeContext)
        {
            return (((int)m_freezeContext & combinedFreezeContext) != 0);
        }
    }

}
