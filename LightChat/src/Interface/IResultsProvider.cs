/*
 * Contract for search sources that return up to a given number of untyped results.
 */
using System.Collections;

namespace LightChat.Interface
{
    public interface IResultsProvider
    {
        IEnumerable DoSearch(string searchTerm, int maxResults, object extraInfo);
    }
}
