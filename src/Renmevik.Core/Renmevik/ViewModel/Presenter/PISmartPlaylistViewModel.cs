/*
 * Wraps a smart playlist presenter item in a view model that starts expanded and stays empty until
 * InitAggregate hands it the aggregating object. PresenterItem, SmartPlaylist and
 * PresentContentReference all read that one stored field, so each returns null before
 * InitAggregate runs.
 */
using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    public class PISmartPlaylistViewModel : PresenterItemViewModelBase, IPresenterItemSmartPlaylistViewModel
    {
        #region Members

        private ISmartPlaylist m_smartPlaylist = null;

        #endregion

        #region Constructors

        public PISmartPlaylistViewModel()
        {
            IsExpanded = true;
            InitCommandBindings();
        }

        /// <summary>
        /// The AgregatedObject will have to implement the presenter item specific command
        /// </summary>
        /// <param name="aggregatingObject"></param>
        public virtual void InitAggregate(object aggregatingObject)
        {
            // The as cast stores null when the argument is not an ISmartPlaylist, so a wrong type
            // leaves the view model empty instead of throwing.
            m_smartPlaylist = aggregatingObject as ISmartPlaylist;
            // These properties read the same field, so bindings on any of them must be told it changed.
            RaisePropertyChanged("PresenterItem");
            RaisePropertyChanged("SmartPlaylist");
            RaisePropertyChanged("PresentContentReference");
        }

        public virtual IAggregatedObject Clone()
        {
            // The new instance carries no playlist and needs its own InitAggregate call before its
            // properties return data.
            return new PISmartPlaylistViewModel();
        }

        #endregion

        #region Properties

        public IPresenterItem PresenterItem
        {
            get
            {
                return m_smartPlaylist;
            }
        }

        public DCPReference PresentContentReference
        {
            get
            {
                // Only this getter dereferences the field, so only it needs the guard; the other
                // two getters return the field as it is.
                if (m_smartPlaylist == null)
                {
                    return null;
                }

                return m_smartPlaylist.ContentReference;
            }
        }

        public ISmartPlaylist SmartPlaylist
        {
            get
            {
                return m_smartPlaylist;
            }
        }

        #endregion

        #region Private methods

        private void InitCommandBindings()
        {

        }

        #endregion

    }
}
