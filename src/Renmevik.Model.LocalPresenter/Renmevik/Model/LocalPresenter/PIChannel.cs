using System;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// The local pool (DCPReference.LocalPoolId): the root under which the global cache hangs the
    /// local library's collections and matches. It holds no channel data of its own (the web
    /// channels are 030's PIChannel), so nothing is ever retrieved for it.
    /// </summary>
    public class PIChannel : PresenterCommon.PIChannel
    {
        internal PIChannel()
        {
        }

        public override PresenterItemStateEnum State
        {
            get { return PresenterItemStateEnum.Complete; }
        }

        public override Boolean IsUpdatingData
        {
            get { return false; }
        }

        protected override Boolean GetChannelBasic() { return false; }
        protected override Boolean GetChannelExtended() { return false; }
        protected override Boolean GetHasPublicReadAccess() { return false; }
        protected override Boolean GetUserChannelBond() { return false; }
        protected override Boolean GetChannelStatus() { return false; }

        // Headlines are shared on the web channels only.
        protected override void AddHeadlineDerived(string shareCode)
        {
            throw new NotSupportedException();
        }
    }
}
