/*
 * Describes one keyword category template: default, optionality, predefined values, a value-adding
 * action gated by CanAddValue, and a resettable filter.
 */
using System.ComponentModel;

namespace Renmevik.ViewModel.Session
{
	public interface IKeywordTemplateViewModel : INotifyPropertyChanged
	{
        string Category { get; }
        string DefaultValue { get; }
        bool IsOptional { get; }
        string[] PredefinedValues { get; }
        bool CanAddValue { get; }

		void AddValue(string value);

        string Filter { get; set; }
		void ClearFilter();
	}
}
