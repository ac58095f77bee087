/*
 * Keeps filters keyed by name after Unicode FormD decomposition and lowercasing, so names
 * differing only in case share a key; AddUnique lets them coexist.
 */
using System.Collections.ObjectModel;
using System.Text;

using Renmevik.Common;
using System;

namespace Renmevik.ViewModel.Presenter
{
  public class FilterListViewModel : KeyedCollection<string, IFilterViewModel>, IFilterListViewModel
  {
    public FilterListViewModel()
    {
    }

    #region IFilterListViewModel Members

    public IFilterViewModel GetFilter(string filterName)
    {
      string filterNameKey = GetFilterName_CI_AI(filterName);

      // KeyedCollection leaves Dictionary null while it holds no items.
      if (Dictionary != null && Dictionary.ContainsKey(filterNameKey))
      {
        return this[filterNameKey];
      }

      return null;
    }

    /// <summary>
    /// When Add throws, as on a duplicate key, the existing filter's key gets trailing spaces until
    /// it is free, and the add is retried. Example: with "Red" keyed "red", adding "RED" rekeys the
    /// old item to "red " and stores the new one as "red". If no existing filter matches, nothing
    /// is added.
    /// </summary>
    public void AddUnique(IFilterViewModel filterToAdd)
    {
      try
      {
        Add(filterToAdd);
      }
      catch (Exception)
      {
        IFilterViewModel existingFilter = GetFilter(filterToAdd.Name);

        if (existingFilter != null)
        {
          string newKey = GetKeyForItem(existingFilter) + " ";
          while (Dictionary.ContainsKey(newKey))
          {
            newKey += " ";
          }
          ChangeItemKey(existingFilter, newKey);

          AddUnique(filterToAdd);
        }
      }
    }

    public void AddInFirstPosition(IFilterViewModel filterToAdd)
    {
      Insert(0, filterToAdd);
    }

    #endregion

    #region protected Methods

    /// <summary>
    /// A null item is keyed as "dummy".
    /// </summary>
    protected override string GetKeyForItem(IFilterViewModel filter)
    {
      if (filter != null)
      {
        return GetFilterName_CI_AI(filter.Name);
      }

      return "dummy";
    }

    private string GetFilterName_CI_AI(string filterName)
    {
      return (filterName.Normalize(NormalizationForm.FormD)).ToLower();
    }

    #endregion
  }
}
