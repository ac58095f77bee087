/*
 * Represents one node in a keyword-definition tree. Each node holds a name, an optional pending
 * rename, template and required flags, and child nodes. It builds a Keyword from the chain of
 * names running from the root down to itself. Keyword, EditedKeyword and PromotedKeyword are built
 * on first read and then cached, so each reflects the tree as it stood at that moment.
 * PromoteKeyword re-captures the cached Keyword before it changes Parent, and it clears
 * PromotedKeyword so that property is rebuilt from the new chain.
 * IsMaxLevelCountAfterPromotionExceeded is the depth check to run before such a move.
 */
namespace Renmevik.ViewModel.Presenter
{
    using System;
    using System.Collections.Generic;

    using Renmevik.Library.Base;

    [Serializable]
    public class KeywordDefineViewModel : FilterViewModelBase, IKeywordDefineViewModel
    {
        /// <summary>
        /// Limit on tree depth used by IsMaxLevelCountAfterPromotionExceeded.
        /// </summary>
        private const int MaxLevelCount = 5;

        private Keyword m_keyword;

        private Keyword m_editedKeyword;

        private Keyword m_promotedKeyword;

        /// <summary>
        /// Scratch accumulator for the recursive GetMaxChildrenLevelCount; the public entry resets
        /// it on every call.
        /// </summary>
        private int m_maxChildrenLevelCount;

        /// <summary>
        /// The editing and template state below is not serialized, so after deserialization it
        /// reverts to defaults (false, and null for the edited name).
        /// </summary>
        [NonSerialized]
        private bool m_isCreating;

        [NonSerialized]
        private string m_editedName;

        [NonSerialized]
        private bool m_isEditing;

        [NonSerialized]
        private bool m_isPartOfTemplate;

        [NonSerialized]
        private bool m_isRequired;

        [NonSerialized]
        private bool m_isPartOfTemplateToolVisible;

        public KeywordDefineViewModel(string keywordName, KMKeyword.RequiredEnum required, bool isPartOfTemplateToolVisible, FilterTypeEnum filterType, FilterSourceEnum filterSource) : base(keywordName, filterSource)
        {
            m_keyword = null;
            m_editedKeyword = null;
            m_promotedKeyword = null;
            m_isCreating = false;
            m_editedName = String.Empty;
            m_isEditing = false;
            // Both Required and SuggestedValue count as part of the template, but only Required
            // sets the required flag; the Required property maps these flags back.
            m_isPartOfTemplate = (required != KMKeyword.RequiredEnum.NotRequired);
            m_isRequired = (required == KMKeyword.RequiredEnum.Required);
            m_isPartOfTemplateToolVisible = isPartOfTemplateToolVisible;
            FilterType = filterType;
        }

        public Keyword Keyword
        {
            get
            {
                if (m_keyword == null)
                {
                    m_keyword = GetKeyword (false);
                }
                return m_keyword;
            }
        }

        public Keyword EditedKeyword
        {
            get
            {
                if (m_editedKeyword == null)
                {
                    m_editedKeyword = GetKeyword(true);
                }
                return m_editedKeyword;
            }
        }

        public Keyword PromotedKeyword
        {
            get
            {
                if (m_promotedKeyword == null)
                {
                    m_promotedKeyword = GetKeyword(false);
                }
                return m_promotedKeyword;
            }
        }

        public bool IsRootCreating
        {
            get
            {
                return (FilterType == FilterTypeEnum.RootCreating);
            }
        }

        public bool IsCreating
        {
            get
            {
                return m_isCreating;
            }
            set
            {
                m_isCreating = value;
                // Keeps the node visible regardless of filtering while it is being created.
                IsVisibleAnyway = m_isCreating;
                RaisePropertyChanged("IsCreating");
            }
        }

        public string EditedName
        {
            get
            {
                // An empty pending name means "no rename", so normal nodes fall back to Name;
                // while creating, the empty or null pending name is returned as is.
                if (String.IsNullOrEmpty(m_editedName) && !IsRootCreating && !IsCreating)
                {
                    return Name;
                }
                return m_editedName;
            }
            set
            {
                // A null value throws here. Re-entering the current name clears the pending
                // rename, for example Name "Car" set to " Car " trims to "Car" and becomes empty,
                // so the getter shows "Car" again; root-creating mode keeps it.
                m_editedName = value.Trim();
                if (m_editedName.Equals(Name) && !IsRootCreating)
                {
                    m_editedName = string.Empty;
                }
                // Change is announced only for a real new name or while creating, but committing a
                // name always leaves edit mode.
                if (!String.IsNullOrEmpty(m_editedName) || m_isCreating)
                {
                    RaisePropertyChanged("EditedName");
                }
                IsEditing = false;
            }
        }

        public bool IsEditing
        {
            get
            {
                return m_isEditing;
            }
            set
            {
                m_isEditing = value;
                RaisePropertyChanged("IsEditing");
            }
        }

        public bool IsPartOfTemplate
        {
            get
            {
                return m_isPartOfTemplate;
            }
            set
            {
                m_isPartOfTemplate = value;
                // Any change of template membership also drops the required flag; the required
                // tool's visibility depends on this property, hence the second notification.
                m_isRequired = false;
                RaisePropertyChanged("IsPartOfTemplate");
                RaisePropertyChanged("IsRequiredToolVisible");
            }
        }

        public bool IsRequiredToolVisible
        {
            get
            {
                return m_isPartOfTemplateToolVisible && IsPartOfTemplate;
            }
        }

        public bool IsRequired
        {
            get
            {
                return m_isRequired;
            }
            set
            {
                m_isRequired = value;
                RaisePropertyChanged ("IsRequired");
            }
        }

        public KMKeyword.RequiredEnum Required
        {
            get
            {
                // Required takes precedence over template membership.
                if (m_isRequired)
                {
                    return KMKeyword.RequiredEnum.Required;
                }

                if (m_isPartOfTemplate)
                {
                    return KMKeyword.RequiredEnum.SuggestedValue;
                }

                return KMKeyword.RequiredEnum.NotRequired;
            }
        }

        public bool IsDroppable
        {
            get
            {
                return !IsRootCreating && !IsCreating;
            }
        }

        public IKeywordDefineViewModel AddChild(string keywordName, KMKeyword.RequiredEnum required)
        {
            if (Children == null)
            {
                Children = new FilterListViewModel ();
            }
            // The child inherits the tool visibility and filter source of this node and starts as
            // a Normal filter.
            IKeywordDefineViewModel keywordDefineViewModel = new KeywordDefineViewModel(keywordName, required, m_isPartOfTemplateToolVisible, FilterTypeEnum.Normal, FilterSource);
            keywordDefineViewModel.Parent = this;
            Children.AddUnique(keywordDefineViewModel);
            return keywordDefineViewModel;
        }

        public IKeywordDefineViewModel CreateNewChild(string keywordName)
        {
            if (Children == null)
            {
                Children = new FilterListViewModel ();
            }
            IKeywordDefineViewModel keywordDefineViewModel = new KeywordDefineViewModel(keywordName, KMKeyword.RequiredEnum.NotRequired, m_isPartOfTemplateToolVisible, FilterTypeEnum.Normal, FilterSource);
            keywordDefineViewModel.Parent = this;
            try
            {
                // The new child goes to the top of the list; any exception from insertion is
                // swallowed and reported as a null result.
                Children.AddInFirstPosition (keywordDefineViewModel);
            }
            catch (Exception)
            {
                return null;
            }
            return keywordDefineViewModel;
        }

        public void PromoteKeyword(IKeywordDefineViewModel newParent)
        {
            // Captured before Parent changes, so Keyword keeps the path under the old parent; a
            // null newParent moves the node to the root.
            m_keyword = GetKeyword(false);
            Parent = newParent;
            if (newParent != null)
            {
                newParent.IsExpanded = true;
            }
            // Cleared so the next read of PromotedKeyword rebuilds the path through the new parent
            // chain.
            m_promotedKeyword = null;
            RaisePropertyChanged("PromotedKeyword");
        }

        public bool IsMaxLevelCountAfterPromotionExceeded(IKeywordDefineViewModel newParent)
        {
            int currentMaxLevelCount = GetMaxChildrenLevelCount();
            // Example: newParent at Level 2 gives parentLevel 3; a subtree one level deep gives 3
            // + 1 + 1 = 5, allowed, while two levels deep gives 6, which exceeds the limit.
            int parentLevel = (newParent == null || newParent.IsRootDropping)? 0 : newParent.Level + 1;
            return parentLevel + currentMaxLevelCount + 1 > MaxLevelCount;
        }

        public override bool IsIndented
        {
            get
            {
                return !IsRootDropping && !HasChildren;
            }
        }

        public override bool IsNameEditable
        {
            get
            {
                return !IsRootDropping;
            }
        }

        public override bool IsCheckable
        {
            get
            {
                return false;
            }
        }

        public override bool IsDraggable
        {
            get
            {
                return !IsRootDropping && !IsRootCreating && !IsCreating;
            }
        }

        private Keyword GetKeyword(bool getEditedName)
        {
            List<string> keywordNameList = new List<string>();
            // Names are gathered from this node upward and inserted at the front, so the list is
            // root-first: ancestors "A", "B" and this node "C" give ["A", "B", "C"]. With
            // getEditedName, pending renames anywhere in the chain are used.
            string currentName = getEditedName ? EditedName : Name;
            keywordNameList.Add(currentName);
            IKeywordDefineViewModel parent = this;
            while (parent.HasParent)
            {
                // Every ancestor must be an IKeywordDefineViewModel or this cast throws.
                parent = (IKeywordDefineViewModel)parent.Parent;
                currentName = getEditedName ? parent.EditedName : parent.Name;
                keywordNameList.Insert(0, currentName);
            }
            Keyword newKeyword = new Keyword();
            newKeyword.CreateFromStringList(keywordNameList);
            return newKeyword;
        }

        private int GetMaxChildrenLevelCount()
        {
            // Reset first because the recursive overload only ever raises the shared field.
            m_maxChildrenLevelCount = 0;
            GetMaxChildrenLevelCount(this, Level);
            return m_maxChildrenLevelCount;
        }

        private void GetMaxChildrenLevelCount(IFilterViewModel filter, int currentLevel)
        {
            // if no child, take current level as diff
            if (filter.Children == null)
            {
                // Only a node whose Children is null counts as a leaf; its depth below the
                // starting level is compared with the running maximum, and a childless node
                // measured on its own gives 0. An empty, non-null child list contributes nothing.
                int curDiff = filter.Level - currentLevel;
                m_maxChildrenLevelCount = (curDiff > m_maxChildrenLevelCount) ? curDiff : m_maxChildrenLevelCount;
                return;
            }
            foreach (IFilterViewModel child in filter.Children)
            {
                GetMaxChildrenLevelCount(child, currentLevel);
            }
        }
    }
}
