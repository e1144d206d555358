/*
 * Holds a parameterless delegate type for checks that return true or false.
 */
namespace LightChat.Utils
{
    public class ValidateDelegate
    {
        public delegate bool VaDelegate();
    }
}
