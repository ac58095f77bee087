using System.Windows;
using System.Windows.Controls;
using Renmevik.Component.Media;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Summary description for AudioPlayerContainer.
    /// </summary>
    public class AudioPlayerContainer : Grid, IAudioPlayerContainer
    {
    }
}
