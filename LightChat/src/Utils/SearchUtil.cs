/*
 * Passes each search request unchanged to the search source held in Config and returns its
 * results.
 */
namespace LightChat.Utils
{
    using System.Windows;
    using System.Windows.Automation;

    public class SearchUtil
    {
        internal static System.Collections.IEnumerable DoSearch(string searchText, int maxResults, object extraInfo)
        {
            // Element types are whatever the configured source yields.
            return Config.SearchSource.DoSearch(searchText, maxResults, extraInfo);
        }
    }
}
