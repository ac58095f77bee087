using System.ComponentModel;

using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// One presenter item to share: setting it asks for its share link.
    /// </summary>
    public interface ILocalShareItem : INotifyPropertyChanged
    {
        IPresenterItem PresenterItem { get; set; }

        LinkToShare LinkToShare { get; set; }

        State Status { get; }

        /// <summary>The share link; null until Status is Ready.</summary>
        string ShareCode { get; }

        bool CanShare { get; }
    }
}
