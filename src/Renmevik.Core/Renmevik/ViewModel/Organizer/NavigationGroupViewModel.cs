using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using Renmevik.Library.Base;
using Renmevik.SessionModel;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Value class around the nav group and one part of its parent path 
    /// </summary>
    public struct NavigationPathWithTarget
    {
        NavigationPath m_navigationPath;
        bool m_documentIsTarget;
        /// <summary>
        /// Constructor for the NavigationPathWithTarget
        /// </summary>
        /// <param name="navigationPath">The navigation path to that nav grp</param>
        /// <param name="documentIsTarget">true if this navgrp is a target in the ProjectSummaryCtrl</param>
        public NavigationPathWithTarget(NavigationPath navigationPath, bool documentIsTarget)
        {
            // Both values are fixed at construction, so a changed path or target flag needs a new
            // instance.
            m_navigationPath = navigationPath;
            m_documentIsTarget = documentIsTarget;
        }
        /// <summary>
        /// Returns the navigation path.
        /// </summary>
        public NavigationPath NavigationPath { get { return m_navigationPath;}  }

        /// <summary>
        /// Returns whether the document is the target.
        /// </summary>
        public bool DocumentIsTarget { get { return m_documentIsTarget; } }
    }

    /// <summary>
    /// Compares two navigation groups to see if they are identical
    /// </summary>
    public class NavigationGroupViewModelComparer : IEqualityComparer<INavigationGroupViewModel>
    {
        /// <summary>
        /// Checks to see if two navigation group view models are equal
        /// </summary>
        /// <param name="x">Object 1</param>
        /// <param name="y">Object 2</param>
        /// <returns>Checks to see if two navigation groups have the same name</returns>
        public bool Equals(INavigationGroupViewModel x, INavigationGroupViewModel y)
        {
            // Groups are equal when their names match, which compares the topic text with ordinal
            // string equality; two different groups with the same topic name count as duplicates
            // in sets and in Distinct.
            return x.GroupName == y.GroupName;
        }

        /// <summary>
        /// Gets hash code.
        /// </summary>
        /// <param name="obj">Object to get hash code of</param>
        /// <returns>hash code</returns>
        public int GetHashCode(INavigationGroupViewModel obj)
        {
            // Must agree with Equals, so it hashes only the name. A group whose topic renders as
            // null would throw here.
            return obj.GroupName.GetHashCode();
        }
    }

    /// <summary>
    /// Provides a view model for the Navigation Group.
    /// </summary>
    /// <remarks>
    /// This class wraps a navigation group. It provides all
    /// necessary methods that will help interaction in a WPF GUI.
    /// </remarks>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Scope = "type", Target = "Renmevik.ViewModel.Organizer.NavigationGroupViewModel", MessageId = "Renmevik.ViewModel.Organizer.NavigationGroupViewModel")]
    public class NavigationGroupViewModel : ViewModelBase, INavigationGroupViewModel
    {
        #region Instance fields

        /// <summary>
        /// Defines the layout of the Navigation Group content
        /// within the Project Summary
        /// </summary>
        NavigationGroupLayoutEnum m_navigationGroupLayoutEnum;

        /// <summary>
        /// Defines the Navigation Group object
        /// wrapped by this View Model. The Navigation Group can be
        /// a Nav Group from the Nav Group Picker or from the Project Summary
        /// </summary>
        NavigationGroup m_navigationGroup;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for a NavigationGroupViewModel
        /// </summary>
        /// <exception cref="ArgumentNullException">Cannot set a NavigationGroupViewModel to
        /// null.</exception>
        public NavigationGroupViewModel(NavigationGroup navigationGroup)
        {
            // The wrapped group is dereferenced by every property without further checks, so it is
            // rejected here once instead.
            if (navigationGroup == null)
            {
                throw new ArgumentNullException("Cannot create a NavigationGroupViewModel with a null NavigationGroup");
            }
           
            m_navigationGroup = navigationGroup;
            
            // New groups start with the default layout until the page assigns one through
            // NavigationGroupLayout.
            m_navigationGroupLayoutEnum = NavigationGroupLayoutEnum.Default;
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Forwarding property for the navigation forward action
        /// for the Organizer
        /// </summary>
        public ICommand NavigationForwardCommand
        {
            get
            {    
                // Every group hands out the same shared command instance, so the group to navigate
                // to has to arrive as the command parameter rather than through this view model.
                return OrganizerCommands.NavigateForwardCommand;
            }
        }

        /// <summary>
        /// Controls layout of the navigation group within the 
        /// Project Summary page
        /// </summary>
        public NavigationGroupLayoutEnum NavigationGroupLayout
        {
            get
            {
                return m_navigationGroupLayoutEnum;
            }
            set
            {
                m_navigationGroupLayoutEnum = value;
                RaisePropertyChanged("NavigationGroupLayout");
                // ShowNameRightThumbnail is computed from the layout and has no setter of its own,
                // so bindings only refresh it when this notification is raised alongside the
                // layout change.
                RaisePropertyChanged("ShowNameRightThumbnail");
            }
        }

        /// <summary>
        /// Returns whether we should show the thumbnail
        /// within the right of the Group Name
        /// </summary>
        public bool ShowNameRightThumbnail
        {
            get
            {
                // The layout is tested as a bit set: the thumbnail shows whenever the
                // ShowTopicRightThumbnail bits are all present, even if other flags are combined
                // with them.
                return (m_navigationGroupLayoutEnum & NavigationGroupLayoutEnum.ShowTopicRightThumbnail) == NavigationGroupLayoutEnum.ShowTopicRightThumbnail;
            }
        }

        #endregion

        #region INavigationGroupViewModel Members

        /// <summary>
        /// Returns the name of the Navigation Group,
        /// i.e. the name of its group topic
        /// </summary>
        public virtual string GroupName
        {
            get
            {
                // The name is the topic's text form, so the equality comparer depends on
                // Keyword.ToString producing the same text for the same topic.
                return m_navigationGroup.GroupTopic.ToString();
            }
        }

        /// <summary>
        /// Returns the group topic rendered by this group
        /// </summary>
        public Keyword GroupTopic
        {
            get
            {
                return m_navigationGroup.GroupTopic;
            }
        }

        /// <summary>
        /// Returns the content type of this group
        /// </summary>
        public NavigationGroupContentType ContentType
        {
            get
            {
                // Each known source type maps one to one onto a content type; any source type not
                // listed here falls through to Unknown instead of failing.
                if (m_navigationGroup.SourceType == NavigationGroup.SourceTypeEnum.Unknown)
                {
                    return NavigationGroupContentType.Unknown;
                }
                if (m_navigationGroup.SourceType == NavigationGroup.SourceTypeEnum.Document)
                {
                    return NavigationGroupContentType.Document;
                }

                if (m_navigationGroup.SourceType == NavigationGroup.SourceTypeEnum.Segment)
                {
                    return NavigationGroupContentType.Segment;
                }

                // Reached for source types added later that have no content type mapping yet.
                return NavigationGroupContentType.Unknown;
            }
        }

        /// <summary>
        /// Returns the child video count of this group.
        /// </summary>
        public virtual int VideoCount
        {
            get
            {
                // This reports the group's total item count, so documents and segments are counted
                // too, not only videos.
                return m_navigationGroup.TotalItemCount;
            }
        }

        /// <summary>
        /// Returns the URI of thethumbnail or null
        /// if there is no thumbnail
        /// </summary>
        public string Thumbnail
        {
            get
            {
                // return the Thumbnail URI
                return m_navigationGroup.Thumbnail;
            }
        }

        /// <summary>
        /// Returns whether this navigation group has a 
        /// thumbnail content
        /// </summary>
        public bool HasThumbnail
        {
            get
            {
                // An empty thumbnail string counts as no thumbnail, the same as null, so a view
                // can bind its visibility here instead of checking Thumbnail itself.
                return string.IsNullOrEmpty(m_navigationGroup.Thumbnail) == false;
            }
        }

        /// <summary>
        /// Returns whether this group represents the group root
        /// i.e. No grouping.
        /// </summary>
        public virtual bool IsGroupRoot
        {
            get
            {
                // A plain group is never the root; a derived class that stands for the ungrouped
                // view overrides this.
                return false;
            }
        }
        #endregion

        #region IComparable

        /// <summary>
        /// Groups are ordered by name.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            INavigationGroupViewModel other = obj as INavigationGroupViewModel;
            return string.Compare(GroupName, other != null ? other.GroupName : null, StringComparison.CurrentCulture);
        }

        #endregion
    }
}
