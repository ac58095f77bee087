/*
 * Presents several converters as one. Start validates the conversion document, picks a converter
 * from the input kind, encoding profile and output path, and runs it. Until Reset, State, Progress
 * and Error are read from the picked converter, and its events are re-raised with this object as
 * the sender. Each distinct converter passed in is subscribed once and disposed with this object.
 */
using System;
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    
    public abstract class UniversalMediaConverter : DisposableObject, IMediaConverter
    {
        public UniversalMediaConverter(IMediaConverter mediaConverter, IMediaConverter mediaImporterOrCopier, IMediaConverter mediaExporter, IVideoConverter mediaCompositionFileRenderer)
        {
            // One instance may fill several roles, so AddConverter skips nulls and duplicates;
            // this gives each converter one subscription and one Dispose.
            AddConverter(mediaConverter);
            AddConverter(mediaImporterOrCopier);
            AddConverter(mediaExporter);
            AddConverter(mediaCompositionFileRenderer);

            m_mediaConverter = mediaConverter;
            m_mediaImporterOrCopier = mediaImporterOrCopier;
            m_mediaExporter = mediaExporter;
            m_mediaCompositionFileRenderer = mediaCompositionFileRenderer;

            foreach (IMediaConverter converter in m_uniqueMediaConverters)
            {
                converter.StateChanged += MediaConverter_StateChanged;
                converter.ProgressChanged += MediaConverter_ProgressChanged;
            }
        }

        protected override void DisposeDerived()
        {
            Logger.LogInfo(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> UniversalMediaConverter.DisposeDerived");

            m_currentMediaConverter = null;

            // Handlers are detached before each Dispose, so this object stops forwarding a
            // converter's events once its disposal begins.
            foreach (IMediaConverter converter in m_uniqueMediaConverters)
            {
                converter.StateChanged -= MediaConverter_StateChanged;
                converter.ProgressChanged -= MediaConverter_ProgressChanged;

                converter.Dispose();
            }

            m_mediaConverter = null;
            m_mediaImporterOrCopier = null;
            m_mediaExporter = null;
            m_mediaCompositionFileRenderer = null;
        }

        public event MediaConverterStateChangedHandler StateChanged;
        public event MediaConverterProgressChangedHandler ProgressChanged;

        public void Start(IConversionDocument conversionDocument)
        {
            // State reads Ready when nothing is selected. After a run, another Start therefore
            // needs Reset first, unless the selected converter has itself returned to Ready.
            if (State != MediaConverterState.Ready)
                throw new MediaComponentException("UniversalMediaConverter.Start: must be in Ready state");

            if (conversionDocument == null)
                throw new MediaComponentException("UniversalMediaConverter.Start: conversionDocument == null");

            // Exactly one input is required: either a file path or a drawing document, never both
            // and never neither.
            if (conversionDocument.InputPath == null && conversionDocument.InputDrawingDocument == null)
                throw new MediaComponentException("UniversalMediaConverter.Start: conversionDocument.InputPath == null && conversionDocument.InputDrawingDocument == null");

            if (conversionDocument.InputPath != null && conversionDocument.InputDrawingDocument != null)
                throw new MediaComponentException("UniversalMediaConverter.Start: conversionDocument.InputPath != null && conversionDocument.InputDrawingDocument != null");

            if (conversionDocument.OutputPath == null)
                throw new MediaComponentException("UniversalMediaConverter.Start: conversionDocument.OutputPath == null");

            // A drawing document always goes to the composition renderer. A file with an encoding
            // profile is encoded. A file without one is exported when the output is the camera
            // roll URI, and imported or copied otherwise.
            if (conversionDocument.EncodingProfile != null)
            {
                if (conversionDocument.InputDrawingDocument != null)
                {
                    Logger.LogInfo("UniversalMediaConverter.Start: doing composition rendering (with encoding profile)");
                    m_currentMediaConverter = m_mediaCompositionFileRenderer;
                }
                else
                {
                    Logger.LogInfo("UniversalMediaConverter.Start: doing encoding conversion");
                    m_currentMediaConverter = m_mediaConverter;
                }
            }
            else
            {
                if (conversionDocument.InputDrawingDocument != null)
                {
                    Logger.LogInfo("UniversalMediaConverter.Start: doing composition rendering (without encoding profile)");
                    m_currentMediaConverter = m_mediaCompositionFileRenderer;
                }
                else if (conversionDocument.OutputPath == ConversionDocument.CameraRollUri)
                {
                    Logger.LogInfo("UniversalMediaConverter.Start: doing export");
                    m_currentMediaConverter = m_mediaExporter;
                }
                else
                {
                    Logger.LogInfo("UniversalMediaConverter.Start: doing import/copy");
                    m_currentMediaConverter = m_mediaImporterOrCopier;
                }
            }

            // A role supplied as null ends the call here, for example composition rendering on the
            // audio converter. The selection stays null, so State still reads Ready.
            if (m_currentMediaConverter == null)
                throw new MediaComponentException("UniversalMediaConverter.Start: m_currentMediaConverter == null");

            m_currentMediaConverter.Start(conversionDocument);
        }

        public void Cancel()
        {
            // Does nothing when no conversion has been started.
            if (m_currentMediaConverter != null)
                m_currentMediaConverter.Cancel();
        }

        public void Reset()
        {
            // Clearing the selection returns State to Ready and Progress to the fixed idle value,
            // which allows the next Start.
            if (m_currentMediaConverter != null)
            {
                m_currentMediaConverter.Reset();
                m_currentMediaConverter = null;
            }
        }

        public MediaConverterState State
        {
            get
            {
                return (m_currentMediaConverter != null) ? m_currentMediaConverter.State : MediaConverterState.Ready;
            }
        }

        public Progress Progress
        {
            get
            {
                return (m_currentMediaConverter != null) ? m_currentMediaConverter.Progress : m_nullProgress;
            }
        }

        public Exception Error
        {
            get
            {
                return (m_currentMediaConverter != null) ? m_currentMediaConverter.Error : null;
            }
        }

        /// <summary>
        /// Membership is checked with List.Contains, which compares with Equals.
        /// </summary>
        private void AddConverter(IMediaConverter converter)
        {
            if (converter != null && !m_uniqueMediaConverters.Contains(converter))
            {
                m_uniqueMediaConverters.Add(converter);
            }
        }

        private void MediaConverter_StateChanged(IMediaConverter converter, IConversionDocument conversionDocument, MediaConverterState oldState, MediaConverterState newState)
        {
            // Forward the state change event
            if (StateChanged != null)
            {
                // The inner converter is dropped as sender and replaced with this object, so
                // listeners only ever see the dispatcher.
                StateChanged(this, conversionDocument, oldState, newState);
            }
        }

        private void MediaConverter_ProgressChanged(IMediaConverter converter)
        {
            // Forward the progress change event
            if (ProgressChanged != null)
            {
                ProgressChanged(this);
            }
        }

        private IMediaConverter m_mediaConverter;
        private IMediaConverter m_mediaImporterOrCopier;
        private IMediaConverter m_mediaExporter;
        private IVideoConverter m_mediaCompositionFileRenderer;
        private IMediaConverter m_currentMediaConverter;
        private List<IMediaConverter> m_uniqueMediaConverters = new List<IMediaConverter>();
        /// <summary>
        /// The fixed Progress instance returned while no converter is selected.
        /// </summary>
        private Progress m_nullProgress = new Progress(0.0, 1.0);
    }
};
