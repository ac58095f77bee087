using Renmevik.Library.Base;
using System;
using System.IO;
using System.Runtime.Serialization;


namespace Renmevik.Library.Common
{
    /// <summary>
    /// Holds the current view mode and optional edit mode; compared by value in ReferToSameContext.
    /// </summary>
    [DataContract]
    public class ApplicationMode : IContextBase
    {
        #region enums
        /// <summary>
        /// Indicate the different views avaialble
        /// </summary>
        public enum ViewModeEnum : int
        {
            Organizer = 1,
            Player = 2
        }

        /// <summary>
        /// Indicate the different mode available in the edit view
        /// </summary>
        public enum EditModeEnum : int
        {
            Edit_Define = 1,
            Edit_Manage = 2
        }
        #endregion

        #region constructors
        public ApplicationMode()
        {
            InitDefaultValues();
        }

        public ApplicationMode(ViewModeEnum viewMode)
        {
            // Unlike the default constructor, the view mode comes from the caller.
            EditMode = null;
            ViewMode = viewMode;
        }
        #endregion

        #region default values
        private void InitDefaultValues()
        {
            EditMode = null;
            ViewMode = ViewModeEnum.Organizer;
        }
        #endregion

        #region properties

        /// <summary>
        /// Edit mode
        /// </summary>
        public EditModeEnum? EditMode { get; set; }

        /// <summary>
        /// Maps a null edit mode to 0 for the data contract; 0 is free because the enum starts at
        /// 1.
        /// </summary>
        [DataMember]
        internal int EditModeAsInt
        {
            get
            {
                if (EditMode != null)
                    return (int)EditMode;
                return 0;
            }
            set
            {
                if (value == 0)
                    EditMode = null;
                else
                    EditMode = (EditModeEnum)value;
            }
        }

        /// <summary>
        /// View Mode
        /// </summary>
        public ViewModeEnum ViewMode { get; set; }

        [DataMember]
        internal int ViewModeAsInt
        {
            get { return (int)ViewMode; }
            // The cast is not checked, so an unknown number is kept as an undefined ViewModeEnum
            // value.
            set { ViewMode = (ViewModeEnum)value; }
        }

        /// <summary>
        /// Ievaluate the default application mode depending on wether a match is supplied or not
        /// </summary>
        /// <param name="contentReference"></param>
        /// <returns></returns>
        public static ApplicationMode.ViewModeEnum GetDefaultApplicationViewMode(DCPReference contentReference)
        {
            // A MatchId of 0 counts as no match, so for example a reference with MatchId 0 opens
            // in Organizer.
            if (contentReference != null && contentReference.MatchId != 0)
                return ApplicationMode.ViewModeEnum.Player;
            else
                return ApplicationMode.ViewModeEnum.Organizer;
        }
        #endregion

        #region serialization methods

        #region serialization

        /// <summary>
        /// Serializes the ApplicationMode into string
        /// </summary>
        public string Serialize()
        {
            MemoryStream memStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memStream);
            SerializeBinaryTo(writer);
            memStream.Flush();

            return Convert.ToBase64String(memStream.ToArray(), 0, (int)memStream.Length);
        }

        /// <summary>
        /// Deserializes from string serialized ApplicationMode
        /// </summary>
        public bool Deserialize(string serializedApplicationMode)
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(serializedApplicationMode);
                BinaryReader reader = new BinaryReader(new MemoryStream(bytes, 0, bytes.Length));
                DeserializeBinaryFrom(reader);

                return true;
            }
            catch (Exception)
            {
                // A failed read may have set the view mode already; resetting restores Organizer
                // and no edit mode.
                InitDefaultValues();
                return false;
            }
        }

        /// <summary>
        /// Serialize the entire object to the BinaryWriter supplied
        /// </summary>
        /// <param name="writer"></param>
        public void SerializeBinaryTo(BinaryWriter writer)
        {
            // Layout is three bytes: version 1, view mode, edit mode or 0 for null. Both enums
            // must stay within a byte.
            byte ver = 1; //version
            writer.Write(ver);

            // View mode
            writer.Write((byte)ViewMode);

            // Edit mode
            if (EditMode != null)
                writer.Write((byte)EditMode);
            else
            {
                byte nullValue = 0; //null
                writer.Write(nullValue);
            }
        }

        public void DeserializeBinaryFrom(BinaryReader reader)
        {
            // The version is ignored; the layout has only one form.
            reader.ReadByte();// version

            // View mode
            ViewMode = (ViewModeEnum)reader.ReadByte();

            // Edit mode
            byte editMode = reader.ReadByte();
            // 0 stands for a null edit mode, matching the value written by SerializeBinaryTo.
            if (editMode == 0)  // null
            {
                EditMode = null;
            }
            else
            {
                EditMode = (EditModeEnum)editMode;
            }
        }
        #endregion

        #endregion

#region IContextBase Members

        /// <summary>
        /// Returns true if the supplied application mode is seemed equal.
        /// </summary>
        /// <param name="context">The other application mode the compare against</param>
        /// <returns>True if the two application context are seemed equal</returns>
        public bool ReferToSameContext(IContextBase context)
        {
            ApplicationMode applicationMode = context as ApplicationMode;
            if (applicationMode == null)
                return false;

            // View mode
            if( this.ViewMode != applicationMode.ViewMode )
                return false;

            // Edit mode
            if( this.EditMode != applicationMode.EditMode )
                return false;

            return true;
        }
        #endregion
    }
}
