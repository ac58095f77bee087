/*
 * Maps keyboard shortcuts to actions on the presenter view model. In player mode, Space toggles
 * play and pause, Left and Right step one frame, and Up and Down move to the previous or next
 * sector. In organizer mode, Delete removes the listed item from the pool while editing. Nothing
 * happens while a TextBox has focus, so typing is not taken over. e.Handled is set only when an
 * action actually runs, so other keys and refused actions pass on to other handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Renmevik.ViewModel.Presenter;
using Renmevik.Windows;

namespace Renmevik.Application.Presenter
{
    public class KeyEventHandler
    {
        public static void DoKeyDown(object sender, KeyEventArgs e, IPresenterViewModel presenterViewModel)
        {
            // A null view model, as before the presenter is built, leaves the key unhandled.
            if (presenterViewModel == null)
            {
                return;
            }

            object focusedElement = UIHelper.GetFocusedElement();
            if (!(focusedElement is TextBox))
            {
                if (presenterViewModel.PresenterMode == Renmevik.ViewModel.Presenter.PresenterModeEnum.Player_Mode)
                {
                    if (e.Key == Key.Space) 
                    {
                        // Each action runs only when its matching Can property allows it.
                        if (presenterViewModel.PlayerViewModel.VideoPlayerViewModel.CanTogglePlayPause == true)
                        {
                            presenterViewModel.PlayerViewModel.VideoPlayerViewModel.TogglePlayPause();
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == Key.Left)
                    {
                        if (presenterViewModel.PlayerViewModel.VideoPlayerViewModel.CanStepPrevFrame == true)
                        {
                            presenterViewModel.PlayerViewModel.VideoPlayerViewModel.StepPrevFrame();
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == Key.Right)
                    {
                        if (presenterViewModel.PlayerViewModel.VideoPlayerViewModel.CanStepNextFrame == true)
                        {
                            presenterViewModel.PlayerViewModel.VideoPlayerViewModel.StepNextFrame();
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == Key.Up)
                    {
                        if (presenterViewModel.PlayerViewModel.VideoPlayerViewModel.CanGotoPrevSector == true)
                        {
                            presenterViewModel.PlayerViewModel.VideoPlayerViewModel.GotoPrevSector();
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == Key.Down)
                    {
                        if (presenterViewModel.PlayerViewModel.VideoPlayerViewModel.CanGotoNextSector == true)
                        {
                            presenterViewModel.PlayerViewModel.VideoPlayerViewModel.GotoNextSector();
                            e.Handled = true;
                        }
                    }
                }
                else if (presenterViewModel.PresenterMode == Renmevik.ViewModel.Presenter.PresenterModeEnum.Organizer_Mode)
                {
                    if (e.Key == Key.Delete)
                    {
                        // Delete needs editing mode, non-null organizer and browsing view models,
                        // and a lister that implements IPresenterItemMatchEditionViewModel and
                        // reports CanDeleteFromPool true.
                        if (presenterViewModel.IsInEditingMode == true && presenterViewModel.OrganizerViewModel != null && presenterViewModel.OrganizerViewModel.BrowsingViewModel != null)
                        {
                            if (presenterViewModel.OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel is IPresenterItemMatchEditionViewModel
                                && ((IPresenterItemMatchEditionViewModel)presenterViewModel.OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel).CanDeleteFromPool() == true)
                            {
                                ((IPresenterItemMatchEditionViewModel)presenterViewModel.OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel).DeleteFromPool();
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
