namespace Renmevik.Application.EasyCapture
{
    using System;
    using System.Xml.Serialization;

    using Renmevik.Common;
    using Renmevik.Model.Data;
    using Renmevik.ViewModel;
    using Renmevik.ViewModel.Tagger;

    /// <summary>
    /// The drawing tools' settings, saved with the app's other settings: the anchor size (a
    /// percentage of the longer screen side) and the unit measures are shown in. The anchor's touch
    /// size is worked out for the screen at start-up and not saved.
    /// </summary>
    [Serializable]
    public class DrawingSettings : BindableObject, IDrawingSettings, IVersionableSettings
    {
        const string LATEST_VERSION = "1.0";

        string m_version = LATEST_VERSION;
        double m_anchorSize = 5.0;
        LengthUnit m_lengthMeasureUnit = LengthUnit.Meter;

        public double AnchorSize
        {
            get { return m_anchorSize; }
            set
            {
                if (m_anchorSize == value)
                    return;
                m_anchorSize = value;
                RaisePropertyChanged("AnchorSize");
            }
        }

        [XmlIgnore]
        public double AnchorTouchSizeInPixels { get; set; }

        public LengthUnit LengthMeasureUnit
        {
            get { return m_lengthMeasureUnit; }
            set
            {
                if (m_lengthMeasureUnit == value)
                    return;
                m_lengthMeasureUnit = value;
                RaisePropertyChanged("LengthMeasureUnit");
            }
        }

        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public void Validate()
        {
            // Both versions must be well-formed version strings
            System.Version currentVersion = new System.Version(Version);
            System.Version latestVersion = new System.Version(LATEST_VERSION);

            Version = LATEST_VERSION;
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new NotSupportedException();
        }
    }
}
