/*
 * Holds the number, name, description and thumbnail shared by serializable content types. It
 * offers a field-by-field copy into another instance and a reset to defaults, which the
 * constructor runs.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    [DataContract]
    public class ContentBase
    {
        #region Serializable data members

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Thumbnail { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Deep copy to target.
        /// </summary>
        /// <param name="target">The target.</param>
        public void DeepCopyTo(ContentBase target)
        {
            // Checked before any assignment, so a null target throws and nothing is copied.
            if (target == null)
            {
                throw new System.ArgumentNullException("DeepCopyTo(ContentBase)");
            }

            // Strings are immutable, so sharing the same string references between source and
            // target is harmless.
            target.Id = Id;
            target.Name = Name;
            target.Description = Description;
            target.Thumbnail = Thumbnail;
        }

        /// <summary>
        /// Sets the number to 0 and the three strings to empty rather than null. Being public, it
        /// can also reset an existing instance later.
        /// </summary>
        public void InitializeMembers()
        {
            Id = 0;
            Name = String.Empty;
            Description = String.Empty;
            Thumbnail = String.Empty;
        }

        #endregion

        /// <summary>
        /// DataContractSerializer does not run constructors, so a deserialized instance skips this
        /// reset and keeps only what the data supplies.
        /// </summary>
        public ContentBase()
        {
            InitializeMembers();
        }
    }
}
