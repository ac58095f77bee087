/*
 * Holds one keyword path of up to five levels, plus a document count and an optional required
 * option, so it can be carried between client and server through a data contract that uses short
 * member names. The constructor shifts the given levels left so the first non-empty one lands in
 * Level1, and it stores empty strings as null. GetLevelCount, ToBaseKeyword and the indexer then
 * read or edit those five slots, each by its own rule about where the path ends.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// This class is used to temporarily store result of database queries in the Client/Server architecture (gui access thumbnail)
    /// </summary>
    [DataContract(Name = "kmi")]
    public class KeywordManagerRawItem
    {
        /// <summary>
        /// Leaves every level null, the count zero and the required option null.
        /// </summary>
        public KeywordManagerRawItem()
        {
        }

        /// <summary>
        /// Only leading empty levels are dropped. For example, (null, "", "x", "y", null) gives
        /// Level1 "x", Level2 "y" and the rest null. A gap after the first non-empty level stays as
        /// a null slot, so ("a", "", "c") gives Level1 "a", Level2 null and Level3 "c".
        /// </summary>
        public KeywordManagerRawItem(string one, string two, string three, string four, string five, KMKeyword.RequiredEnum? isRequired, int count)
        {
            this.DocumentCount = count;
            this.RequiredOption = isRequired;
            if (!string.IsNullOrEmpty(one))
            {
                Level1 = one;
                Level2 = string.IsNullOrEmpty(two) ? null : two;
                Level3 = string.IsNullOrEmpty(three) ? null : three;
                Level4 = string.IsNullOrEmpty(four) ? null : four;
                Level5 = string.IsNullOrEmpty(five) ? null : five;
            }
            else if (!string.IsNullOrEmpty(two))
            {
                Level1 = two;
                Level2 = string.IsNullOrEmpty(three) ? null : three;
                Level3 = string.IsNullOrEmpty(four) ? null : four;
                Level4 = string.IsNullOrEmpty(five) ? null : five;
                Level5 = null;
            }
            else if (!string.IsNullOrEmpty(three))
            {
                Level1 = three;
                Level2 = string.IsNullOrEmpty(four) ? null : four;
                Level3 = string.IsNullOrEmpty(five) ? null : five;
                Level4 = null;
                Level5 = null;
            }
            else if (!string.IsNullOrEmpty(four))
            {
                Level1 = four;
                Level2 = string.IsNullOrEmpty(five) ? null : five;
                Level3 = null;
                Level4 = null;
                Level5 = null;
            }
            else
            {
                // When all five inputs are null or empty, Level1 ends up null and the item has no
                // levels.
                Level1 = string.IsNullOrEmpty(five) ? null : five;
                Level2 = null;
                Level3 = null;
                Level4 = null;
                Level5 = null;
            }
        }

        #region DataMember Level1, Level2, Level3, Level4, Level5, IsRequired
        [DataMember(Name = "l1")]
        public string Level1 { get; set; }

        [DataMember(Name = "l2")]
        public string Level2 { get; set; }

        [DataMember(Name = "l3")]
        public string Level3 { get; set; }

        [DataMember(Name = "l4")]
        public string Level4 { get; set; }

        [DataMember(Name = "l5")]
        public string Level5 { get; set; }

        /// <summary>
        /// Taken unchanged from the constructor's count argument.
        /// </summary>
        [DataMember(Name = "n")]
        public int DocumentCount { get; set; }

        /// <summary>
        /// Nullable so that an item can carry no required option; the constructor stores it as
        /// passed in.
        /// </summary>
        [DataMember(Name = "r")]
        public KMKeyword.RequiredEnum? RequiredOption { get; set; }
        #endregion

        /// <summary>
        /// Checks from Level5 down and returns the position of the highest non-empty level, so null
        /// levels below it are still counted. With Level1 "a", Level2 null and Level3 "c", the
        /// result is 3.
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
        /// Appends levels in order and stops at the first empty one. An empty Level1 gives an empty
        /// Keyword, and the "a", null, "c" case yields only "a".
        /// </summary>
        public Keyword ToBaseKeyword()
        {
            Keyword res = new Keyword();
            if (string.IsNullOrEmpty(Level1))
            {
                return res;
            }
            res.Add(Level1);
            if (string.IsNullOrEmpty(Level2))
            {
                return res;
            }
            res.Add(Level2);
            if (string.IsNullOrEmpty(Level3))
            {
                return res;
            }
            res.Add(Level3);
            if (string.IsNullOrEmpty(Level4))
            {
                return res;
            }
            res.Add(Level4);
            if (string.IsNullOrEmpty(Level5))
            {
                return res;
            }
            res.Add(Level5);
            return res;
        }



        /// <summary>
        /// Zero-based: index 0 maps to Level1 and 4 to Level5, and any other index throws
        /// ArgumentOutOfRangeException on get or set.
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
            // Stores an empty value as null, the same rule the constructor applies. It does not
            // shift the other levels, so clearing a middle level leaves a null gap.
            set
            {
                switch (index)
                {
                    case 0:
                        Level1 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    case 1:
                        Level2 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    case 2:
                        Level3 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    case 3:
                        Level4 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    case 4:
                        Level5 = string.IsNullOrEmpty(value) ? null : value;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("index must be >= 0 and  <= 4");
                }
            }
        }
    }
    
}
