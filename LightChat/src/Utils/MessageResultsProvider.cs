using System.Collections;
using LightChat.Dal;
using LightChat.Interface;

namespace LightChat.Utils
{
    /// <summary>
    /// Searches the stored messages; extraInfo is the JID to search within, or null for every
    /// conversation. Each result row has fromJID, toJID, body (the word marked), sendTime.
    /// </summary>
    public class MessageResultsProvider : IResultsProvider
    {
        public IEnumerable DoSearch(string searchTerm, int maxResults, object extraInfo)
        {
            return LoadTable.SearchMessage(extraInfo as string, searchTerm, maxResults).DefaultView;
        }
    }
}
