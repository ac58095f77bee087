/*
 * Wraps an audio annotation recorder component for the UI, which creates it only while an audio
 * capture device is selected. Activate picks the default device; SelectDevice then builds a
 * recorder around a capture document whose encoding profile is chosen for that device. StartRecord
 * builds a recording document that names the output file after the annotated item. The recorder's
 * state-change and stop events are re-raised as this view model's own events. A null recorder
 * field means no device is selected, and every state query then reports Undefined.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Media
{
  public class AudioAnnotationRecorderViewModel : DisposableViewModelBase,
                                                  IAudioAnnotationRecorderViewModel
  {
    /// <summary>
    /// The recorder is not created here; it is created when Activate selects a device.
    /// </summary>
    public AudioAnnotationRecorderViewModel (ICaptureComponentFactory captureComponentFactory)
    {
      m_captureComponentFactory = Guard.ArgumentNull ("captureComponentFactory", captureComponentFactory);

      m_captureDeviceEnumeratorHelper = new CaptureDeviceEnumeratorHelper (captureComponentFactory, false);
      m_encodingProfileEnumeratorHelper = new EncodingProfileEnumeratorHelper (captureComponentFactory);

      m_audioAnnotationRecorder = null;
      m_selectedCaptureDevice = null;
      m_selectedEncodingProfile = null;
    }


    /// <summary>
    /// Unsubscribes from and disposes the recorder before clearing the selections, so no recorder
    /// events reach this object after disposal.
    /// </summary>
    protected override void DisposeDerived ()
    {
      DisposeAudioAnnotationRecorder ();

      m_selectedCaptureDevice = null;
      m_selectedEncodingProfile = null;
    }


    #region IActivatableViewModel Members

    public bool IsActivated
    {
      get { return m_isActive; }
    }


    /// <summary>
    /// Activating twice does nothing. Deactivation clears the device, so each reactivation builds a
    /// fresh recorder. If no default device exists, the view model is marked active while its state
    /// stays Undefined.
    /// </summary>
    public void Activate (bool activate)
    {
      if (activate)
      {
        if (!m_isActive)
        {
          if (m_selectedCaptureDevice == null)
          {
            SelectDevice (m_captureDeviceEnumeratorHelper.DefaultAudioCaptureDevice);
          }

          m_isActive = true;          
          Logger.LogInfo (">>> AudioAnnotationRecorder activated");
        }
      }
      else
      {
        // Stopping comes before SelectDevice(null), which disposes the recorder, so the recorder
        // can finish the recording through its own stop path.
        if (GetRecorderState () == RecorderState.Recording)
        {
          StopRecord ();
        }

        if (m_selectedCaptureDevice != null)
        {
          SelectDevice (null);
        }

        m_isActive = false;
        Logger.LogInfo (">>> AudioAnnotationRecorder deactivated");
      }
    }

    #endregion


    #region IAudioAnnotationRecorderViewModel

    public void StartRecord (IAnnotatableItem annotatableItem)
    {
      try
      {
        // Calls made in any state other than Ready are ignored without error.
        if (GetRecorderState () == RecorderState.Ready)
        {
          IRecordingDocument recordingDocument = CreateRecordingDocument (annotatableItem);
          m_audioAnnotationRecorder.StartRecord (annotatableItem, recordingDocument);
        }
      }
      catch (Exception)
      {
        throw;
      }
    }

    public void StopRecord ()
    {
      try
      {
        if (GetRecorderState () == RecorderState.Recording)
        {
          m_audioAnnotationRecorder.StopRecord ();
        }
      }
      catch (Exception)
      {
        throw;
      }
    }


    public RecorderState RecorderState
    {
      get { return GetRecorderState (); }
    }


    public long RecordedDuration
    {
      get
      {
        // Returns -1 as a sentinel whenever no recording is in progress, including when there is
        // no recorder.
        return (GetRecorderState () == RecorderState.Recording ?
                m_audioAnnotationRecorder.RecordedDuration :
                -1);
      }
    }


    public event AudioAnnotationRecorderStateChangedHandler RecorderStateChanged;
    public event AudioAnnotationRecorderRecordingStoppedHandler RecordingStopped;

    #endregion


    #region Private methods

    private void DisposeAudioAnnotationRecorder ()
    {
      // Handlers are detached before Dispose so a late event cannot call back into this view
      // model. Nulling the field makes GetRecorderState report Undefined.
      if (m_audioAnnotationRecorder != null)
      {
        m_audioAnnotationRecorder.StateChanged -= new Renmevik.Component.Media.AudioAnnotationRecorderStateChangedHandler (AudioAnnotationRecorder_StateChanged);
        m_audioAnnotationRecorder.RecordingStopped -= new Renmevik.Component.Media.AudioAnnotationRecorderRecordingStoppedHandler (AudioAnnotationRecorder_RecordingStopped);
        m_audioAnnotationRecorder.Dispose ();

        m_audioAnnotationRecorder = null;
      }
    }

    private RecorderState GetRecorderState ()
    {
      return (m_audioAnnotationRecorder != null ? m_audioAnnotationRecorder.State : RecorderState.Undefined);
    }

    private void SelectDevice (IAudioCaptureDevice device)
    {
      // The current recorder is always discarded first, even when the same device is selected
      // again.
      DisposeAudioAnnotationRecorder ();

      if (device != null)
      {
        // This must be assigned before CreateCaptureDocument, which reads it to pick the encoding
        // profile.
        m_selectedCaptureDevice = device;

        m_audioAnnotationRecorder = m_captureComponentFactory.CreateAudioAnnotationRecorder (CreateCaptureDocument ());

        m_audioAnnotationRecorder.StateChanged += AudioAnnotationRecorder_StateChanged;
        m_audioAnnotationRecorder.RecordingStopped += AudioAnnotationRecorder_RecordingStopped;

        // A new recorder may already be in a live state, so listeners get a synthetic
        // Undefined-to-current transition with a null item.
        if (RecorderStateChanged != null && m_audioAnnotationRecorder.State != RecorderState.Undefined)
        {
          RecorderStateChanged (null, RecorderState.Undefined, m_audioAnnotationRecorder.State);
        }
      }
      else
      {
        m_selectedCaptureDevice = null;
      }
    }


    private ICaptureDocument CreateCaptureDocument ()
    {
      // The chosen profile is also stored because CreateRecordingDocument takes the file extension
      // from it. The profile is therefore fixed when the recorder is created.
      m_selectedEncodingProfile = m_encodingProfileEnumeratorHelper.GetBestSuitableAudioEncodingProfile (m_selectedCaptureDevice, DEFAULT_AUDIO_KBPS);
      // Output node key 0 matches the DestFileDescriptorMap key used in CreateRecordingDocument.
      ICaptureDocumentOutputNode outputNode = new CaptureDocumentOutputNode (0, m_selectedEncodingProfile);
      return new SimpleCaptureDocument (m_selectedCaptureDevice, null, outputNode);
    }

    private IRecordingDocument CreateRecordingDocument (IAnnotatableItem annotatableItem)
    {
      RecordingDocument doc = new RecordingDocument ();
      // The item must also be an IPresenterItem. Otherwise this cast yields null and the
      // CreatedDate access below throws a NullReferenceException.
      IPresenterItem presenterItem = (annotatableItem as IPresenterItem);

      // The file name comes from the item's creation date, not from the time recording starts.
      string timeCreated = DataFormatter.CreateUniversalSortableNameFromDateTime (presenterItem.CreatedDate);
      RecordingDestFileDescriptor fileDesc = new RecordingDestFileDescriptor (MediaHelper.BuildMediaFileName (presenterItem, timeCreated, m_selectedEncodingProfile.Extension, false));

      doc.DestFileDescriptorMap [0] = fileDesc;
      doc.ThumbnailDescriptor = null;

      return doc;
    }

    private void AudioAnnotationRecorder_RecordingStopped (ICaptureDocument captureDocument, IRecordingDocument recordingDocument, IAnnotatableItem annotatableItem, Exception error)
    {
      // Copying the delegate to a local means an unsubscribe between the null check and the call
      // cannot cause a null invocation.
      var handler = RecordingStopped;
      if (handler != null)
        handler (annotatableItem, error);
    }


    private void AudioAnnotationRecorder_StateChanged (ICaptureDocument captureDocument, IRecordingDocument recordingDocument, IAnnotatableItem annotatableItem, RecorderState oldState, RecorderState newState)
    {
      var handler = RecorderStateChanged;
      if (handler != null)
        handler (annotatableItem, oldState, newState);
    }

    #endregion


    #region Private properties

    private CaptureDeviceEnumeratorHelper m_captureDeviceEnumeratorHelper;
    private EncodingProfileEnumeratorHelper m_encodingProfileEnumeratorHelper;
    private ICaptureComponentFactory m_captureComponentFactory;
    private IAudioAnnotationRecorder m_audioAnnotationRecorder;
    private IAudioCaptureDevice m_selectedCaptureDevice;
    private IAudioEncodingProfile m_selectedEncodingProfile;
    private bool m_isActive;

    /// <summary>
    /// Target bitrate in kilobits per second, passed when choosing the best-suited encoding
    /// profile.
    /// </summary>
    private const int DEFAULT_AUDIO_KBPS = 64;

    #endregion
  }
}
