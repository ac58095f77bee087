using System;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// How a presenter item shows its name and thumbnail.
    /// </summary>
    [Flags]
    public enum PresenterItemLayoutEnum
    {
        Default = 0,
        NameRightThumbnailFlag = 1
    }
}
