/*
 * Pairs a regular-expression pattern with a description and raises PropertyChanged only when
 * either one actually changes. That notification is what lets a SyntaxValidator holding the rule
 * check its input again. The constants are ready-made patterns, and two helpers build length
 * limits.
 */
using System.ComponentModel;

namespace Renmevik.Common
{
    public class SyntaxRule : BindableObject, ISyntaxRule, INotifyPropertyChanged
    {
        // Be consistent with ComponentModel:DataAnnotations:RegularExpressionAttribute
        public const string EMAIL_PATTERN_NAMEATSUBDOMAINDOTDOMAIN = @"^([a-zA-Z0-9_'-]+(\.[a-zA-Z0-9_'-]+)*)@(([a-zA-Z0-9_-]+\.)+)([a-zA-Z]{2,63})$";
        /// <summary>
        /// The lookahead rejects input made only of whitespace, and .+ needs at least one
        /// character. So "" and "  " fail, while " a" passes.
        /// </summary>
        public const string NON_EMPTY = @"^(?!\s*$).+";
        public const string MINLENGTH_6 = @"^.{6,}$";
        public const string LENGTH_6_TO_30 = @"^.{6,30}$";
        public const string LENGTH_3_TO_30 = @"^.{3,30}$";
        public const string LENGTH_1_TO_50 = @"^.{1,50}$";
        public const string MAX_LENGTH_30 = @"^.{0,30}$";
        public const string ALPHANUMERIC = @"^[a-zA-Z0-9._]*$";
        public const string ALPHANUMERICWITHSPACE = @"^[a-zA-Z0-9._ ]*$";
        /// <summary>
        /// Matches "0", "12", "0.5" and ".5", and rejects "01" and "1.". An empty string also
        /// matches, since both parts are optional.
        /// </summary>
        public const string FLOATNUMERIC = @"^(?:[1-9]\d*|0)?(?:\.\d+)?$";

        public SyntaxRule(string pattern, string description)
        {
            Pattern = pattern;
            Description = description;
        }

        public static string MaxLengthToPattern(int maxLength)
        {
            // Example: 30 gives "(?s)^.{0,30}$". The doubled braces emit literal braces, and (?s)
            // lets . match newlines so they count toward the length, unlike in the constants
            // above.
            return $"(?s)^.{{0,{maxLength}}}$";
        }

        public static string MinLengthToPattern(int minLength)
        {
            return $"(?s)^.{{{minLength},}}$";
        }

        public string Pattern
        {
            get { return m_pattern; } 
            set 
            {
                if (value == m_pattern) {
                    return;
                }
                m_pattern = value;
                RaisePropertyChanged("Pattern");
            }
        }

        public string Description 
        { 
            get { return m_description; }
            set
            {
                if (value == m_description) {
                    return;
                }
                m_description = value;
                RaisePropertyChanged("Description");
            }
        }

        private string m_pattern;
        private string m_description;
    }
}
