/*
 * Holds one membership change for a PIMatch: whether it is added to or removed from the given
 * PICollection. PIMatchUpdateOwnerVisitor creates these, and the properties do no checking.
 */
namespace Renmevik.Model.LocalPresenter
{
    public class PIMatchUpdateOwnerAction
    {
        private PIMatch pIMatch;

        public PIMatch PIMatch 
        { 
            get { return pIMatch; } 
            set { pIMatch = value; }
        }

        private OwnerAction owner;

        public OwnerAction OwnerAction 
        { 
            get { return owner; } 
            set { owner = value; }
        }

        private PICollection pICol;

        public PICollection PICollection 
        { 
            get { return pICol; } 
            set { pICol = value; }
        }
    }
}
