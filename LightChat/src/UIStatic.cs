using LightChat.Pages;
using LightChat.UI;

namespace LightChat
{
    /// <summary>
    /// The windows and panels that other classes reach; each is set in its own constructor.
    /// </summary>
    public class UIStatic
    {
        public static MainWindow mainWindow;
        public static Home mainHome;
        public static ChatRoom chatRoomWindow;
        public static MUChatRoom mucChatRoomWindow;
    }
}
