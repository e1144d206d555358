/*
 * A black title text whose colour loops through a keyframe animation once Start is called.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LightChat.UI
{
    /// <summary>
    /// A label whose colour keeps turning through the accent colours once started.
    /// </summary>
    public class Kaleidoscope : TextBlock
    {
        public Kaleidoscope()
        {
            Text = "LightChat";
            FontSize = 24;
            // This is a new, unfrozen brush, which BeginAnimation can animate; a shared frozen
            // brush such as Brushes.Black could not be animated.
            Foreground = new SolidColorBrush(Colors.Black);
        }

        public void Start()
        {
            // There are five keyframes one second apart, so one loop lasts four seconds. The last
            // colour equals the first, so the loop restarts without a jump.
            ColorAnimationUsingKeyFrames colours = new ColorAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever };
            Color[] steps = { Colors.SteelBlue, Colors.MediumSeaGreen, Colors.Orange, Colors.Crimson, Colors.SteelBlue };
            for (int i = 0; i < steps.Length; i++)
                colours.KeyFrames.Add(new LinearColorKeyFrame(steps[i], KeyTime.FromTimeSpan(TimeSpan.FromSeconds(i))));
            Foreground.BeginAnimation(SolidColorBrush.ColorProperty, colours);
        }
    }
}
