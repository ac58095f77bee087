/*
 * These contracts check an Input string against pattern rules that callers add. Both raise
 * property change notices, so bound views can follow IsValid and Violations.
 */
using System.ComponentModel;

namespace Renmevik.Common
{
    public interface ISyntaxRule : INotifyPropertyChanged
    {
        string Pattern { get; set; }
        string Description { get; set; }
    }

    public interface ISyntaxValidator : INotifyPropertyChanged
    {
        void AddRule(ISyntaxRule rule);
        string Input { get; set; }
        bool IsValid { get; }
        string[] Violations { get; }
    }
}
