/*
 * Returns the system-message DataTable by passing the call straight to LoadTable.LoadSysMessage,
 * with no processing of its own.
 */
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FirstFloor.ModernUI.Presentation;
using System.Data;
using LightChat.Dal;

namespace LightChat.DataBound
{
    public class SysMessages
    {
        public static DataTable GetSysMessages()
        {
            return LightChat.Dal.LoadTable.LoadSysMessage();
        }
    }
}
