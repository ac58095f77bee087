using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Renmevik.Control.Common
{
    using Math = System.Math;
    /// <summary>
    /// Helper class to animate a UI element, e.g. for moving or transitioning
    /// </summary>
    public class AnimationHelper
    {
        /// <summary>
        /// Creates a storyboard animating a specified property of a specified element
        /// from one value to another
        /// </summary>
        public static Storyboard CreatePropertyAnimation(FrameworkElement element, DependencyProperty property, double value0, 
            double value1, double milliseconds)
        {
            // A null element yields a null storyboard, so callers that call Begin on the result
            // must pass a non-null element.
            if (element != null)
            {
                // Set time bounds
                milliseconds = Math.Min(milliseconds * 2, 600);
                // Duration is doubled and clamped to 300..600 ms; e.g. 100 gives 300, 200 gives
                // 400, 500 gives 600.
                milliseconds = Math.Max(milliseconds, 300);

                // Avoid useless animation with same values
                if (value1 == value0) 
                    milliseconds = 0;

                // Create storyboard
                var storyBoard = new Storyboard();
                var animation = new System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames();
                Storyboard.SetTarget(animation, element);
                Storyboard.SetTargetProperty(animation, new PropertyPath(property));
                SplineDoubleKeyFrame key0 = new SplineDoubleKeyFrame();
                key0.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0));
                key0.Value = value0;
                SplineDoubleKeyFrame key1 = new SplineDoubleKeyFrame();
                key1.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(milliseconds));
                key1.Value = value1;

                // Ease-in-out curve: slow start, fast middle, slow finish towards value1.
                key1.KeySpline = new KeySpline() { ControlPoint1 = new Point(.66, 0), ControlPoint2 = new Point(.34, 1.0) };

                // Key0 at time zero pins the start value, so the animation begins at value0
                // whatever the property's current value is.
                animation.KeyFrames.Add(key0);
                animation.KeyFrames.Add(key1);

                storyBoard.Children.Add(animation);
                return storyBoard;
            }
            return null;
        }
    }

}
