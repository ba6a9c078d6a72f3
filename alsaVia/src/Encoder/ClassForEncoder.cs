using System;
using System.IO.Ports;
using System.Text;

namespace alsaVia.Encoder
{
    /// <summary>
    /// Static helpers that turn text or decimal numbers into hexadecimal strings.
    /// </summary>
    public static class ClassForEncoder
    {
        #region encoderToString
        /// <summary>
        /// Перевод string to string массив в Hex
        /// </summary>
        /// <param name="text">Тект который нужно перевести</param>
        /// <returns>Hex массив string</returns>
        public static string encoderToString(string text)
        {
            // A null input gives null back, not an empty string.
            if (text != null)
            {
                // Each character becomes its UTF-8 bytes, so a non-ASCII character gives more than
                // two hex digits.
                byte[] data = Encoding.UTF8.GetBytes(text);
                // BitConverter writes "41-42"; removing the dashes gives "4142" for "AB", in upper
                // case.
                text = BitConverter.ToString(data).Replace("-", string.Empty);
                return text;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region encoderDecimalToHex
        /// <summary>
        /// Перевод Decimal в Hex
        /// </summary>
        /// <param name="text">Тект который нужно перевести</param>
        /// <param name="titleToHex">Из какой системы переводим лирирующие нули</param>
        /// <param name="length">Длина ответа</param>
        /// <returns>Hex массив string</returns>
        public static string encoderDecimalToHex(string text, int titleToHex = 0, int length = 0)
        {
            // Convert.ToInt16 accepts only -32768..32767 and throws for text outside that range or
            // text that is not a number. The result is lower case, so "255" gives "ff".
            string hex = Convert.ToString(Convert.ToInt16(text), 16);
            if (titleToHex == 0)
            {
                // Pads to at least four digits, so "ff" becomes "00ff". Longer results are never
                // cut.
                hex = hex.PadLeft(4, '0');
            }
            return hex;
        }
        #endregion
    }
}
