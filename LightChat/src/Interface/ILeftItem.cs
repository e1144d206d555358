namespace LightChat.Interface
{
    /// <summary>
    /// An entry of Home's left list: a conversation, keyed by its JID.
    /// </summary>
    public interface ILeftItem
    {
        string JID { get; }
    }
}
