/*
 * A half-transparent white cover with a busy indicator in the centre.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FirstFloor.ModernUI.Windows.Controls;

namespace LightChat.UI
{
    /// <summary>
    /// 遮罩：登录时盖住页面，显示等待
    /// </summary>
    public class LoadingWait : UserControl
    {
        public LoadingWait()
        {
            // An alpha of 0x80 is about half opaque, so the page underneath stays faintly visible.
            Background = new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF));
            Content = new ModernProgressRing { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        }
    }
}
