/*
 * Empty view model with only a parameterless constructor and no state.
 */
using Renmevik.Common;


namespace Renmevik.Application.EasyCaptureBase
{
    public class PromotionViewModel
    {
        #region Constructors

        public PromotionViewModel()
        {
        }
        #endregion
    }
}
