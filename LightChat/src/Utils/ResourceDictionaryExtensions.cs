using System.Windows;

namespace LightChat.Utils
{
    // Extension methods for WPF ResourceDictionary
    public static class ResourceDictionaryExtensions
    {
        // Get a value from ResourceDictionary and cast it
        public static ResultType Get<ResultType>(this ResourceDictionary target, string name)
        {
            // A missing key yields null, which fails the cast for value types; a stored value of
            // another type throws InvalidCastException.
            return (ResultType)target[name];
        }
    }
}
