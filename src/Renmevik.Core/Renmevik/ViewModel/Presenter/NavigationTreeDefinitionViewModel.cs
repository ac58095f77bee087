/*
 * Wraps one navigation tree definition as a list item. It holds a 1-based Index, a derived display
 * name, an inline-editing flag and a dirty flag. The name shown is the user's own name once it
 * counts as edited, otherwise the first level's text, otherwise a localized placeholder text.
 * Renaming through EditedName marks the item dirty, which the list view model watches.
 */
using System;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Presenter.Resources;


namespace Renmevik.ViewModel.Presenter
{
	public class NavigationTreeDefinitionViewModel : ViewModelBase, INavigationTreeDefinitionViewModel
	{
		#region -- Constructors -------------------------------------------------------------

		public NavigationTreeDefinitionViewModel ()
		{
			m_index = 0;
			m_navigationTreeDefinition = null;

			m_nameHasBeenEdited = false;
			m_isEditing = false;
			m_isDirty = false;
		}

		#endregion


		#region -- Property "Index" ---------------------------------------------------------

		public int Index
		{
			get
			{
				return m_index;
			}
			set
			{
				m_index = value;

				RaisePropertyChanged("Index");
			}
		}		

		#endregion


		#region -- Property "NavigationTreeDefinition" --------------------------------------

		public NavigationTreeDefinition NavigationTreeDefinition
		{
			get
			{
				return m_navigationTreeDefinition;
			}
			set
			{
				m_navigationTreeDefinition = value;
				InitNameHasBeenEdited();

				RaisePropertyChanged("DisplayedName");
				RaisePropertyChanged("EditedName");
			}
		}

		#endregion


		#region -- Property "DisplayedName" -------------------------------------------------

		public string DisplayedName
		{
			get
			{
				string name = PresenterCommonViewModelStrings.IDS_TxtNewNavigationTreeDefinition;

				if (m_navigationTreeDefinition != null)
				{
					if (m_nameHasBeenEdited && ! String.IsNullOrEmpty(m_navigationTreeDefinition.Name))
					{
						name = m_navigationTreeDefinition.Name;
					}
					else if (m_navigationTreeDefinition.Levels.Count > 0)
					{
						// Example: an unrenamed definition whose first level is A is shown as A,
						// and its name follows if that first level changes.
						name = m_navigationTreeDefinition.Levels[0].Level.ToString();
					}
				}

				return name;
			}
		}

		#endregion


		#region -- Property "EditedName" ----------------------------------------------------

		public string EditedName
		{
			get
			{
				return DisplayedName;
			}
			set
			{
				if (m_navigationTreeDefinition != null)
				{
					// Empty or unchanged names are ignored, but editing mode still ends below.
					if (! String.IsNullOrEmpty(value) && ! String.Equals(m_navigationTreeDefinition.Name, value))
					{
						m_navigationTreeDefinition.Name = value;
						m_nameHasBeenEdited = true;
						IsDirty = true;

						RaisePropertyChanged("DisplayedName");
						RaisePropertyChanged("EditedName");
					}

					IsEditing = false;
				}
			}
		}

		#endregion


		#region -- Property "IsEditing" -----------------------------------------------------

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

		#endregion


		#region -- Property "IsDirty" -------------------------------------------------------

		public bool IsDirty
		{
			get
			{
				return m_isDirty;
			}
			set
			{
				m_isDirty = value;

				RaisePropertyChanged("IsDirty");
			}
		}

		#endregion


		#region -- Public Methods -----------------------------------------------------------

		public void Init (int index, NavigationTreeDefinition navigationTreeDefinition)
		{
			// Indexes are 1-based, so values below 1 are rejected here.
			Guard.ArgumentBelowLowerBound("index", index, 1);
			Guard.ArgumentNull<NavigationTreeDefinition>("navigationTreeDefinition", navigationTreeDefinition);			

			m_index = index;
			m_navigationTreeDefinition = navigationTreeDefinition;
			InitNameHasBeenEdited();
		}


		public void RefreshDisplayedName()
		{
			RaisePropertyChanged("DisplayedName");
			RaisePropertyChanged("EditedName");
		}

		#endregion


		#region -- Private Members ----------------------------------------------------------

		/// <summary>
		/// A name counts as user-edited when it is non-empty and differs from the first level's
		/// text. A name saved from DisplayedName that equals that text is therefore treated as
		/// unedited. With no levels, the flag keeps its previous value.
		/// </summary>
		private void InitNameHasBeenEdited()
		{
			if (m_navigationTreeDefinition.Levels.Count > 0)
			{
				m_nameHasBeenEdited = ! String.IsNullOrEmpty(m_navigationTreeDefinition.Name) &&
										! m_navigationTreeDefinition.Name.Equals(m_navigationTreeDefinition.Levels[0].Level.ToString());
			}
		}


		private int m_index;
		private NavigationTreeDefinition m_navigationTreeDefinition;

		private bool m_nameHasBeenEdited;
		private bool m_isEditing;
		private bool m_isDirty;

		#endregion
	}
}
