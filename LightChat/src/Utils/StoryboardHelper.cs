/*
 * Builds opacity and horizontal-slide animations for WPF elements. The two fade methods return an
 * unstarted storyboard aimed at the given element, so the caller must call Begin on it. The slide
 * method starts its own storyboard at once. Fade durations and delays are in seconds, while the
 * slide duration is in milliseconds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LightChat.Utils
{
    public class StoryboardHelper
    {
        public static Storyboard FadeInFrameworkElement(FrameworkElement frameworkElement, double duration, double delay)
        {
            var fadeInDoubleAnimation = new DoubleAnimation();
            // Starts from 0.6, not 0, so the element brightens from partly transparent rather than
            // appearing from nothing.
            fadeInDoubleAnimation.From = 0.6;
            fadeInDoubleAnimation.To = 1.0;
            fadeInDoubleAnimation.BeginTime = TimeSpan.FromSeconds(delay);
            fadeInDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(duration));
            Storyboard.SetTarget(fadeInDoubleAnimation, frameworkElement);
            Storyboard.SetTargetProperty(fadeInDoubleAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
            var fadeInStoryboard = new Storyboard()
            {
                Children = { fadeInDoubleAnimation },
            };

            return fadeInStoryboard;
        }

        public static void AnimateMoveLeft(Control control, double from, double to, double milliseconds)
        {
            var moveDoubleAnimation = new DoubleAnimation()
            {
                From = from,
                To = to,
                Duration = new Duration(TimeSpan.FromMilliseconds(milliseconds))
            };
            var translateTransform = new TranslateTransform();
            // Replaces the control's RenderTransform with a new translation, so any transform
            // already set on it is discarded.
            control.RenderTransform = translateTransform;
            Storyboard.SetTarget(moveDoubleAnimation, translateTransform);
            Storyboard.SetTargetProperty(moveDoubleAnimation, new PropertyPath(TranslateTransform.XProperty));
            var moveStoryboard = new Storyboard();
            moveStoryboard.Children.Add(moveDoubleAnimation);
            moveStoryboard.Begin();
            // Once the storyboard finishes, the end value is also written to X directly.
            moveStoryboard.Completed += (s, e) => { translateTransform.X = to; };
        }

        public static Storyboard FadeOutFrameworkElement(FrameworkElement frameworkElement, double duration, double delay)
        {
            var fadeOutDoubleAnimation = new DoubleAnimation();
            fadeOutDoubleAnimation.From = 1.0;
            // Fades only to 0.4, so the element stays partly visible; delay moves the start back
            // by that many seconds.
            fadeOutDoubleAnimation.To = 0.4;
            fadeOutDoubleAnimation.BeginTime = TimeSpan.FromSeconds(delay);
            fadeOutDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(duration));
            Storyboard.SetTarget(fadeOutDoubleAnimation, frameworkElement);
            Storyboard.SetTargetProperty(fadeOutDoubleAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
            var fadeOutStoryboard = new Storyboard()
            {
                Children = { fadeOutDoubleAnimation }
            };

            return fadeOutStoryboard;
        }
    }
}
