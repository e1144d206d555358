namespace LightChat.UI
{
    /// <summary>
    /// 群聊
    /// </summary>
    public class MUChatRoom : RoomPanel
    {
        public MUChatRoom(string roomJid, string text) : base(roomJid, text)
        {
            UIStatic.mucChatRoomWindow = this;
        }
    }
}
