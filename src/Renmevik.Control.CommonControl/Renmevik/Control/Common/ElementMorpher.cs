using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Renmevik.Common;
using Renmevik.Windows;

namespace Renmevik.Control.Common
{
    /// <summary>
    /// A class to manage animated transitions between UI elements, 
    /// by drawing an animated temporary element in place of the first element that fills in the second element
    /// </summary>
    public class ElementMorpher : Canvas
    {
        // For invoking within the xaml
        private static ElementMorpher g_elementMorpher;
        /// <summary>
        /// Lets XAML and other code reach a single shared instance; it must be assigned before use.
        /// </summary>
        public static ElementMorpher StaticElementMorpher
        {
            get { return g_elementMorpher; }
            set { g_elementMorpher = value; }
        }

        // Default morph color
        private Brush m_defaultFillBrush = new SolidColorBrush(Color.FromArgb(64, 255, 255, 255));

        // We need two elements that will play ping pong.
        // Every time StartMorphing is called, we can't be sure that the animation will altr the previous animation,
        // as it seems they're also called in the onCompleted method
        // So we need to declare 2 elements and to switch for each call to the StartMorphing method.
        private const int ELEMENT_COUNT = 2;
        /// <summary>
        /// Alternates between 0 and 1, picking which of the two rectangles the next call animates.
        /// </summary>
        private int m_currentIndex;
        /// <summary>
        /// Gives each storyboard a unique Name, which leftAnimation_Completed uses to find its
        /// slot.
        /// </summary>
        private int m_nextId = 0;

        // Keep track of the running animations
        private Storyboard[] m_animations;

        public ElementMorpher()
        {
            // Initialize the elements
            m_animations = new Storyboard[ELEMENT_COUNT];
            // Two rectangles, so a new morph can start while the previous one is still fading out.
            for (int i = 0; i < ELEMENT_COUNT; i++)
            {
                Shape element = new Rectangle();
                element.Fill = m_defaultFillBrush;
                element.StrokeThickness = 0;
                element.Visibility = Visibility.Collapsed;
                Children.Add(element);
            }
        }

        /// <summary>
        /// Start morphing W.R.T. the UI parent component, ie: the window in which this component is instantiated.
        /// (Performs the translation of coordinates before invoking the component's StartMorphing method)
        /// </summary>
        public void StartMorphing(FrameworkElement fromElement, FrameworkElement toElement, long delayMS, long durationMS, Brush fillBrush)
        {
            Point fromPosition = MouseHelper.GetAbsolutePosition(fromElement);
            Point toPosition = MouseHelper.GetAbsolutePosition(toElement);

            StartMorphing(new Rect(fromPosition.X, fromPosition.Y, fromElement.ActualWidth, fromElement.ActualHeight),
                          new Rect(toPosition.X, toPosition.Y, toElement.ActualWidth, toElement.ActualHeight),
                          delayMS, durationMS, fillBrush);
        }

        /// <summary>
        /// Start morphing W.R.T. the UI parent component, ie: the window in which this component is instantiated.
        /// Performs the morphing between two UI rectangles.
        /// </summary>
        public void StartMorphing(Rect rect0, Rect rect1, long delayMS, long durationMS, Brush fillBrush)
        {
            // Runs after delayMS on the dispatcher; m_currentIndex is read at that time, not when
            // the call is made.
            Action doStartMorphing = () =>
            {
                // Display the parent window
                var parentWindow = Parent as Window;
                if (parentWindow != null)
                {
                    // Show the window
                    parentWindow.Show();
                }

                // Get the element to be animated
                Shape element = Children[m_currentIndex] as Shape;

                // Set up animations
                Storyboard leftAnimation = AnimationHelper.CreatePropertyAnimation(element, Canvas.LeftProperty, rect0.Left, rect1.Left, durationMS);
                // Each property gets its own storyboard, but only the left one is tracked and
                // stopped; the others run to completion on their own.
                Storyboard topAnimation = AnimationHelper.CreatePropertyAnimation(element, Canvas.TopProperty, rect0.Top, rect1.Top, durationMS);
                Storyboard widthAnimation = AnimationHelper.CreatePropertyAnimation(element, FrameworkElement.WidthProperty, rect0.Width, rect1.Width, durationMS);
                Storyboard heightAnimation = AnimationHelper.CreatePropertyAnimation(element, FrameworkElement.HeightProperty, rect0.Height, rect1.Height, durationMS);

                // Set initial position
                UIHelper.SetX(element, rect0.Left);
                UIHelper.SetY(element, rect0.Top);
                element.Width = rect0.Width;
                element.Height = rect0.Height;
                element.Fill = (fillBrush != null) ? fillBrush : m_defaultFillBrush;
                element.Visibility = Visibility.Visible;

                // Set up notification system
                leftAnimation.Name = "Animation_" + m_nextId.ToString();
                m_nextId++;
                // Completion of the left animation stands for the whole morph, since all four
                // share the same duration.
                leftAnimation.Completed += leftAnimation_Completed;

                // Remember persistent effects
                if (m_animations[m_currentIndex] != null)
                    m_animations[m_currentIndex].Stop();

                m_animations[m_currentIndex] = leftAnimation;

                // Start animations
                leftAnimation.Begin();
                topAnimation.Begin();
                widthAnimation.Begin();
                heightAnimation.Begin();

                // Increment index for next use
                m_currentIndex = (m_currentIndex + 1) % ELEMENT_COUNT;
            };
            // The delay is passed through unchanged as milliseconds.
            BindableObject.Dispatcher.TimedInvoke(delayMS, doStartMorphing);
        }

        // An animation just ended
        void leftAnimation_Completed(object sender, EventArgs e)
        {
            // Completed sends the clock, not the storyboard; the Timeline gives back the
            // storyboard to match by name.
            var clock = sender as ClockGroup;
            var anim = (clock != null) ? clock.Timeline as Storyboard : null;
            int index = -1;

            for (int i = 0; i < m_animations.Length; i++)
            {
                // Stopped storyboards were replaced in the array, so their completions match
                // nothing and leave the reused rectangle visible.
                if (anim != null && m_animations[i] != null && anim.Name == m_animations[i].Name)
                {
                    index = i;
                    break;
                }
            }

            // It was found among the agregated animations
            if (index >= 0)
            {
                // Hide the element that performed this animtion once it is completed
                System.Windows.Shapes.Shape element = Children[index] as System.Windows.Shapes.Shape;
                element.Visibility = Visibility.Collapsed;
                m_animations[index] = null;
            }

            // Hide the parent window
            var parentWindow = Parent as Window;
            // The window is hidden after every completion, including ones not matched to a slot.
            if (parentWindow != null)
            {
                // The immediate call creates issues when closing the window
                BindableObject.Dispatcher.TimedInvoke(100, () =>
                {
                    parentWindow.Hide();
                });
            }
        }
    }
}
