/*
 * Declares an empty public class with only a parameterless constructor.
 */
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FirstFloor.ModernUI.Presentation;

namespace LightChat.Dal
{
    public class UpdateTable
    {
        public UpdateTable()
        {
        }
    }
}
