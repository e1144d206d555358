using System;
using System.Windows.Media;

namespace LightChat.Utils
{
    public class RGButils
    {
        /// <summary>
        /// 
        /// 由十六进制颜色值转换为颜色
        /// 
        /// </summary>
        /// 
        /// <param name="ColorString"></param>
        /// 
        ///  + 颜色字符串,这种类型的值为#FF3298CC,RGB值{0xFF,0x32,0x98,0xCC}
        /// 
        ///  + 如果为空，返回黑色
        /// 
        public static Color FromString(string ColorString)
        {
            // Null or empty input gives opaque black; other strings without a leading '#' give the
            // default all-zero Color.
            if (ColorString != null && ColorString != string.Empty)
            {
                Color tempColor;

                tempColor = new Color();

                if (ColorString.StartsWith("#"))
                {
                    // Characters 1 to 8 are read as AARRGGBB, so "#FF3298CC" gives A=0xFF, R=0x32,
                    // G=0x98, B=0xCC, and a string shorter than nine characters throws.
                    tempColor.A = Convert.ToByte("0x" + ColorString.Substring(1, 2), 16);
                    tempColor.R = Convert.ToByte("0x" + ColorString.Substring(3, 2), 16);
                    tempColor.G = Convert.ToByte("0x" + ColorString.Substring(5, 2), 16);
                    tempColor.B = Convert.ToByte("0x" + ColorString.Substring(7, 2), 16);
                }

                return tempColor;
            }
            else
                return Colors.Black;
        }
    }
}
