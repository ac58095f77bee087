/*
 * A Grid that also implements ICompositionContainer, with an empty constructor and no members or
 * behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Media.Effects;

using Renmevik.Component.Media;


namespace Renmevik.Control.Presenter
{
    public class VideoCompositionContainer : Grid, ICompositionContainer
    {
        public VideoCompositionContainer()
        {
        }
    }
}
