/*
 * Static string checks for signed decimals, 32-bit integers and a maximum length.
 */
using System.Text.RegularExpressions;

namespace LightChat.Utils
{
    public class StaticValidate
    {
        public static bool isDecimal(string input)
        {
            // Optional sign, digits, then an optional decimal point followed by digits; null input
            // throws.
            string pattern = "^(-|\\+)?\\d+(\\.\\d+)?$";
            Regex reg = new Regex(pattern);
            return reg.IsMatch(input);
        }

        public static bool isInt(string input)
        {
            int result = 1;
            // TryParse rejects null, empty text, values outside the int range, and decimals such
            // as "1.5".
            if (int.TryParse(input, out result))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool regLength(string input, int len)
        {
            // The limit is inclusive, so "abc" with len 3 passes; null input throws.
            if (len >= input.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
