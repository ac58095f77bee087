/*
 * Validates one Input string against a set of ISyntaxRule patterns. Changing Input, adding a rule,
 * or a PropertyChanged from any added rule runs Evaluate again, which rebuilds the violation list.
 * IsValid is true when that list is empty, and Violations returns the failed rules' descriptions
 * in rule order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using System.Text.RegularExpressions;

namespace Renmevik.Common
{
    public class SyntaxValidator : BindableObject, ISyntaxValidator, INotifyPropertyChanged
    {
        public SyntaxValidator()
        {
            m_rules = new List<ISyntaxRule>();
            m_violations = new List<ISyntaxRule>();
        }

        public void AddRule(ISyntaxRule rule)
        {
            // List.Contains uses Equals, so adding the same rule twice neither duplicates it nor
            // subscribes twice.
            if (m_rules.Contains(rule))
                return;

            m_rules.Add(rule);
            rule.PropertyChanged += OnSyntaxRulePropertyChanged;
            Evaluate();
        }

        #region Implementation of ISyntaxValidator

        public virtual string Input
        {
            get { return m_input; }
            set
            {
                if(m_input == value)
                    return;
                m_input = value;
                Evaluate();
            }
        }

        public virtual bool IsValid { get { return m_violations.Count == 0; } }

        public virtual string[] Violations
        {
            get { 
                List<string> v = new List<string>();
                foreach(var vr in m_violations) {
                    v.Add(vr.Description);
                }

                return v.ToArray();
            }
        }

        #endregion

        protected virtual void Evaluate()
        {
            // The old validity is captured before clearing, so IsValid is announced only when it
            // flips, while Violations is announced on every run. Example: a valid input changed to
            // one that fails NON_EMPTY raises both; a second failing input raises only Violations.
            var isValid = IsValid;
            m_violations.Clear();
            // A null Input checks no rules and counts as valid. An empty string is still matched,
            // so NON_EMPTY fails on it.
            if (this.Input == null)
            {
                RaisePropertyChanged("Violations");
                if(isValid != IsValid)
                    RaisePropertyChanged("IsValid");
                return;
            }

            foreach (ISyntaxRule rule in m_rules) {
                // A rule with a null Pattern never produces a violation. An invalid pattern makes
                // Regex.Match throw out of whichever call triggered the run.
                if (rule.Pattern != null) {
                    if (!Regex.Match (Input, rule.Pattern).Success) {
                        m_violations.Add (rule);
                    }
                }
            }
            RaisePropertyChanged("Violations");
            if(isValid != IsValid)
                RaisePropertyChanged("IsValid");
        }

        private void OnSyntaxRulePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Evaluate();
        }

        private string                  m_input;
        private List<ISyntaxRule>       m_rules;
        private List<ISyntaxRule>       m_violations;
    }
}
