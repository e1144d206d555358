namespace LightChat.UI
{
    /// <summary>
    /// 单人聊天
    /// </summary>
    public class ChatRoom : RoomPanel
    {
        public ChatRoom(string jid, string name) : base(jid, name)
        {
            UIStatic.chatRoomWindow = this;
        }
    }
}
