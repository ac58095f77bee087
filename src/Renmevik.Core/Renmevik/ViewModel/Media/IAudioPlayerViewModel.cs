/*
 * Declares the contract for one audio player view model: a source URL and name, play/stop state,
 * position, duration, volume, last error, and preload, play, stop and toggle operations.
 */
using System;
using System.ComponentModel;
using Renmevik.Component.Media;

namespace Renmevik.ViewModel.Media
{
    public interface IAudioPlayerViewModel : IDisposable, INotifyPropertyChanged
    {
        Uri AudioUrl { get; set; }

        string Name { get; set; }

        int PlayStopState { get; }
        
        bool CanToggleAudioPlayStop { get; }

        long Position { get; }

        long Duration { get; }

        double Volume { get; set; }

        Exception Error { get; }

        void Preload(Uri audioUrl);
        
        void Play();
        
        void Stop();

        void ToggleAudioPlayStop();
    }
}
