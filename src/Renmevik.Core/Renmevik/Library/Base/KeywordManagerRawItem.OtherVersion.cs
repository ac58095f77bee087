/*
 * Holds one keyword path of up to five levels as flat, serializable fields, with a document count
 * and an optional required level, and can turn it into a Keyword. The data contract uses the short
 * names kmi, l1 to l5, n and r, so changing those attribute names changes the serialized form.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Xml.Schema;
    using System.Resources;
    using System.Runtime.Serialization;

    [DataContract( Name = "kmi" )]
    public class KeywordManagerRawItem
    {
        public KeywordManagerRawItem()
        { }

        public KeywordManagerRawItem(string one, string two, string three, string four, string five, 
                                        KMKeyword.RequiredEnum? isRequired, int count)
        {
            DocumentCount = count;
            RequiredOption = isRequired;

            // Leading empty arguments are skipped: the first non-empty one becomes Level1 and the
            // rest keep their relative places, with empty strings stored as null. For (empty, A,
            // empty, B, null), Level1 is A, Level2 null, Level3 B, and Level4 and Level5 null;
            // gaps after the first value are kept.
            if (!string.IsNullOrEmpty(one))
            {
                Level1 = one;
                Level2 = string.IsNullOrEmpty(two) ? null : two;
                Level3 = string.IsNullOrEmpty(three) ? null : three;
                Level4 = string.IsNullOrEmpty(four) ? null : four;
                Level5 = string.IsNullOrEmpty(five) ? null : five;
                return;
            }
            if (!string.IsNullOrEmpty(two))
            {
                Level1 = two;
                Level2 = string.IsNullOrEmpty(three) ? null : three;
                Level3 = string.IsNullOrEmpty(four) ? null : four;
                Level4 = string.IsNullOrEmpty(five) ? null : five;
                Level5 = null;
                return;
            }
            if (!string.IsNullOrEmpty(three))
            {
                Level1 = three;
                Level2 = string.IsNullOrEmpty( four ) ? null : four;
                Level3 = string.IsNullOrEmpty(five) ? null : five;
                Level4 = null;
                Level5 = null;
                return;
            }
            if (!string.IsNullOrEmpty(four))
            {
                Level1 = four;
                Level2 = string.IsNullOrEmpty(five) ? null : five;
                Level3 = null;
                Level4 = null;
                Level5 = null;
                return;
            }
            // One to four are all empty here, so only five can give a level; with all five empty
            // every level is null.
            Level1 = string.IsNullOrEmpty(five) ? null : five;
            Level2 = null;
            Level3 = null;
            Level4 = null;
            Level5 = null;
        }

        [DataMember(Name = "l1") ]
        public string Level1 { get; set; }
        [DataMember( Name = "l2")]
        public string Level2 { get; set; }
        [DataMember( Name = "l3")]
        public string Level3 { get; set; }
        [DataMember(Name = "l4")]
        public string Level4 { get; set; }
        [DataMember(Name = "l5")]
        public string Level5 { get; set; }

        // count
        [DataMember( Name = "n")]
        public int DocumentCount { get; set; }

        /// <summary>
        /// Null means no required level was given, which is distinct from RequiredEnum.None.
        /// </summary>
        [DataMember( Name = "r") ]
        public KMKeyword.RequiredEnum? RequiredOption { get; set; }

        /// <summary>
        /// Returns the position of the deepest non-empty level, not how many are filled: with
        /// Level1 and Level3 set it returns 3.
        /// </summary>
        public int GetLevelCount()
        {
            if (!string.IsNullOrEmpty(Level5))
            {
                return 5;
            }
            if (!string.IsNullOrEmpty(Level4))
            {
                return 4;
            }
            if (!string.IsNullOrEmpty(Level3))
            {
                return 3;
            }
            if (!string.IsNullOrEmpty(Level2))
            {
                return 2;
            }
            if (!string.IsNullOrEmpty(Level1))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Stops at the first empty level, so anything after a gap is dropped: with Level1 and
        /// Level3 set the result holds only Level1, while GetLevelCount gives 3.
        /// </summary>
        public Keyword ToBaseKeyword()
        {
            Keyword result = new Keyword();
            if (string.IsNullOrEmpty(Level1))
            {
                return result;
            }
            result.Add(this.Level1);
            if (string.IsNullOrEmpty(Level2))
            {
                return result;
            }
            result.Add(this.Level2);

            if (string.IsNullOrEmpty(Level3))
            {
                return result;
            }
            result.Add(this.Level3);

            if (string.IsNullOrEmpty(Level4))
            {
                return result;
            }
            result.Add(this.Level4);

            if (string.IsNullOrEmpty(Level5))
            {
                return result;
            }
            result.Add(this.Level5);
            return result;
        }

        /// <summary>
        /// Index 0 to 4 maps to Level1 to Level5; any other index throws.
        /// </summary>
        public string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return Level1;
                    case 1:
                        return Level2;
                    case 2:
                        return Level3;
                    case 3:
                        return Level4;
                    case 4:
                        return Level5;
                    default:
                        throw new ArgumentOutOfRangeException("index must be >= 0 and  <= 4");
                }
            }
            set
            {
                // An empty string is stored as null, and the other levels are not shifted, so
                // setting can leave a gap.
                switch (index)
                {
                    case 0:
                        this.Level1 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    case 1:
                        this.Level2 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    case 2:
                        this.Level3 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    case 3:
                        this.Level4 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    case 4:
                        this.Level5 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("index must be >= 0 and  <= 4");
                }
            }
        }
    }


}
