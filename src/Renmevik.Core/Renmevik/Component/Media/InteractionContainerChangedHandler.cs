/*
 * Handler type for interaction-container change notifications, with the composition view as
 * sender.
 */
using System.ComponentModel;
using System.Windows;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Math;
using System.Windows.Threading;

namespace Renmevik.Component.Media
{
    public delegate void InteractionContainerChangedHandler(ICompositionView sender);
}
