using System.Collections.ObjectModel;
using System.Windows.Input;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// Shared display state for presenter list items. Every setter raises PropertyChanged on each
    /// assignment, even when the value is unchanged.
    /// </summary>
    public abstract class PresenterItemViewModelBase : ViewModelBase
    {
        #region members

        protected PresenterItemLayoutEnum m_presenterItemLayoutEnum;
        private bool m_isSelected;
        private bool m_isEditable;
        private bool m_isCurrent;
        private bool m_isCurrent1;
        private bool m_isCurrent2;
        private bool m_isHighlighted;
        private bool m_isAutoHighlighted;
        private bool m_isExpanded;
        private bool m_showExtendedInfo;
        private int m_expandedChildrenCount;
        #endregion

        #region ctor
        protected PresenterItemViewModelBase()
        {
            // Default layout, so ShowNameRightThumbnail starts false unless Default includes the
            // name-right-thumbnail flag.
            m_presenterItemLayoutEnum = PresenterItemLayoutEnum.Default;

            // States
            m_isSelected = false;
            m_isEditable = false;
            m_isCurrent = false;
            m_isCurrent1 = false;
            m_isCurrent2 = false;
            m_isHighlighted = false;
            m_isAutoHighlighted = false;
            // IsExpanded and ExpandedChildrenCount are not set here and start at false and zero;
            // derived classes such as the smart playlist view model may override this.
            m_showExtendedInfo = false;
        }
        #endregion

        #region IAggregatedObject
        /// <summary>
        /// Lets the aggregating presenter item raise a property change on its view model.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }
        #endregion

        #region Interface IPresenterItemViewModel
        public ICommand PresentCommandForward
        {
            get
            {
                // Forwards shared command instances so item templates can bind to them without
                // reaching the command class.
                return PresenterCommands.PresentCommand;
            }
        }

        public ICommand PresentAndPlayCommandForward
        {
            get
            {
                return PresenterCommands.PresentAndPlayCommand;
            }
        }

        public ObservableCollection<ICommand> CommandForwardList 
        {
            get
            {
                // Always null; bindings on this list get no items.
                return null;
            }
        }


        /// <summary>
        /// Returns or sets the presenter item layout 
        /// </summary>
        public PresenterItemLayoutEnum PresenterItemLayout
        {
            get { return m_presenterItemLayoutEnum; }
            set 
            { 
                m_presenterItemLayoutEnum = value;
                // ShowNameRightThumbnail is derived from the layout, so its change must be raised
                // too or bound views keep the old value.
                RaisePropertyChanged("PresenterItemLayout");
                RaisePropertyChanged("ShowNameRightThumbnail");
            }
        }

        /// <summary>
        /// Return true if the presenter item layout is NameRightThumbnail
        /// </summary>
        public bool ShowNameRightThumbnail
        {
            // Bit test: true whenever the layout has the flag set, even if other flags are
            // combined with it.
            get { return (m_presenterItemLayoutEnum & PresenterItemLayoutEnum.NameRightThumbnailFlag) == PresenterItemLayoutEnum.NameRightThumbnailFlag; }
        }

        /// <summary>
        /// Returns or sets whether the presenter item is Selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                m_isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Returns or sets whether the presenter item is Editable.
        /// An editable item has its name viewable in a TextBox to be edited.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return m_isEditable;
            }
            set
            {
                m_isEditable = value;
                RaisePropertyChanged("IsEditable");
            }
        }

        /// <summary>
        /// Returns or sets whether the presenter item is Current.
        /// </summary>
        public bool IsCurrent
        {
            get
            {
                return m_isCurrent;
            }
            set
            {
                m_isCurrent = value;
                RaisePropertyChanged("IsCurrent");
            }
        }

        /// <summary>
        /// Returns or sets whether the presenter item is Current.
        /// </summary>
        public bool IsCurrent1
        {
            get
            {
                return m_isCurrent1;
            }
            set
            {
                m_isCurrent1 = value;
                RaisePropertyChanged("IsCurrent1");
            }
        }

        /// <summary>
        /// Returns or sets whether the presenter item is Current.
        /// </summary>
        public virtual bool IsCurrent2
        {
            get
            {
                return m_isCurrent2;
            }
            set
            {
                m_isCurrent2 = value;
                RaisePropertyChanged("IsCurrent2");
                // Whether the match navigator command can run depends on this state, so the UI is
                // asked to re-query it after each change.
                RaiseCanExecuteChanged(PresenterCommands.ActivateMatchNavigatorCommand);
            }
        }

        /// <summary>
        /// Returns or sets whether the presenter item is Highlighted.
        /// </summary>
        public bool IsHighlighted
        {
            get
            {
                return m_isHighlighted;
            }
            set
            {
                m_isHighlighted = value;
                RaisePropertyChanged("IsHighlighted");
            }
        }

        /// <summary>
        /// Returns or sets whether the presenter item is AutoHighlighted.
        /// This state is automatically managed during live highlight.
        /// </summary>
        public bool IsAutoHighlighted
        {
            get
            {
                return m_isAutoHighlighted;
            }
            set
            {
                m_isAutoHighlighted = value;
                RaisePropertyChanged("IsAutoHighlighted");
            }
        }

        /// <summary>
        /// Returns or sets whether the presenter item is Expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return m_isExpanded;
            }
            set
            {
                m_isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Returns or sets whether the presenter item shows its extended info (additional columns)
        /// </summary>
        public bool ShowExtendedInfo
        {
            get
            {
                return m_showExtendedInfo;
            }
            set
            {
                m_showExtendedInfo = value;
                RaisePropertyChanged("ShowExtendedInfo");
            }
        }

        /// <summary>
        /// Returns true if the presenter item has an associated audio comment.
        /// </summary>
        public virtual bool HasAudioComment { get { return false; } }

        /// <summary>
        /// Returns true if the presenter item has a description.
        /// </summary>
        public virtual bool HasDescription { get { return false; } }

        /// <summary>
        /// Number of currently displayed children in the playlist view model
        /// </summary>
        public virtual int ExpandedChildrenCount 
        {
            get 
            {
                return m_expandedChildrenCount;
            }
            set
            {
                // Any int is accepted; nothing here keeps it non-negative or in step with the
                // actual children.
                m_expandedChildrenCount = value;
                RaisePropertyChanged("ExpandedChildrenCount");
            }
        }
        #endregion
    }
}
