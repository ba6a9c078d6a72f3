/*
 * Turns hex-text replies into readable strings, using four lookup tables keyed by strings such as
 * "08,00.00.01.00.00.255,02". Two tables serve attribute reads (typeRequest 1) and two serve
 * method calls (typeRequest 0); each set pairs a table of decoder delegates with a table of
 * display labels. createAllDictionary fills all four, and MetodDecoder and
 * metodNameParametersToMetod then look entries up by key. Every decoder removes spaces from the
 * reply, requires the marker "E6E700" and a header string from BasicClass, and checks that the
 * result byte after the header is zero. It then reads fields at fixed hex-character offsets from
 * the header, and it reports failures as text rather than throwing.
 */
using System;
using System.Collections.Generic;
using DefinitionLibrary;

namespace DecoderLibrary
{
    public class decoderClassid8 : AbstraсtDecoderClass
    {
        private dgaddItemListBox metodaddItemListBox;

        /// <summary>
        /// Attribute-read labels; the last comma-separated part of each key matches the attribute
        /// numbers in the comments below.
        /// </summary>
        private Dictionary<string, string> dictayNameParameters;
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod;

        /// <summary>
        /// Method-call tables, public unlike the attribute-read pair, and selected when typeRequest
        /// is 0.
        /// </summary>
        public Dictionary<string, string> dictayNameParametersToMetod;
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod;

        public decoderClassid8(dgaddItemListBox metodaddItemListBox)
        {
        }

        /// <summary>
        /// Must run before any lookup: until then the table fields are null and the foreach in the
        /// lookup methods throws NullReferenceException. Each create method allocates a new
        /// dictionary, so calling this again rebuilds the tables instead of hitting duplicate-key
        /// errors from Add.
        /// </summary>
        public override void createAllDictionary()
        {
            createDictayDecoderMetod();
            createdictayNameParameters();

            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();

        }

        /// <summary>
        /// Picks the attribute table for typeRequest 1 and the method table for 0, then scans it
        /// for an exact, case-sensitive key match. Any other typeRequest, or a key not in the
        /// chosen table, yields null, so callers must check for null before invoking the delegate.
        /// </summary>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            if (typeRequest == 1)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> pr in dictayDecoderMetod)
                {
                    if (pr.Key == x)
                        return pr.Value;
                }
            }
            if (typeRequest == 0)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> pr in dictayDecoderMetodToMetod)
                {
                    if (pr.Key == x)
                        return pr.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Same selection as MetodDecoder, but over the label tables, and a miss gives string.Empty
        /// instead of null.
        /// </summary>
        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            if (typeRequest == 1)
            {
                foreach (KeyValuePair<string, string> pr in dictayNameParameters)
                {
                    if (pr.Key == x)
                        return pr.Value;

                }
            }
            if (typeRequest == 0)
            {
                foreach (KeyValuePair<string, string> pr in dictayNameParametersToMetod)
                {
                    if (pr.Key == x)
                        return pr.Value;
                }
            }
            return string.Empty;
        }

        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();
            // get attr date time  2
            dictayDecoderMetod.Add("08,00.00.01.00.00.255,02", analysis08_00_00_01_00_00_255_02);
            // The second date-time key differs only in its fifth code part and reuses the same
            // decoder; its label in createdictayNameParameters sets it apart.
            dictayDecoderMetod.Add("08,00.00.01.00.01.255,02", analysis08_00_00_01_00_00_255_02);
            // get attr time zone  3
            dictayDecoderMetod.Add("08,00.00.01.00.00.255,03", analysis08_00_00_01_00_00_255_03);
            // get attr status  4
            dictayDecoderMetod.Add("08,00.00.01.00.00.255,04", analysis08_00_00_01_00_00_255_04);
            // get attr DST begin date  5
            dictayDecoderMetod.Add("08,00.00.01.00.00.255,05", analysis08_00_00_01_00_00_255_05);
            // get attr DST end date  6
            dictayDecoderMetod.Add("08,00.00.01.00.00.255,06", analysis08_00_00_01_00_00_255_05);
            // get attr DST deviation 7
            dictayDecoderMetod.Add("08,00.00.01.00.00.255,07", analysis08_00_00_01_00_00_255_07);
            // get attr DST enabled deviation 8
            dictayDecoderMetod.Add("08,00.00.01.00.00.255,08", analysis08_00_00_01_00_00_255_07);
            // get attr clock base 9
            dictayDecoderMetod.Add("08,00.00.01.00.00.255,09", analysis08_00_00_01_00_00_255_09);
            // Several keys share one handler here: attribute 6 reuses the attribute 5 decoder and
            // attribute 8 reuses the attribute 7 decoder, since each reply has the same layout.
            return dictayDecoderMetod;
        }

        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();
            // get attr date time  2
            dictayNameParameters.Add("08,00.00.01.00.00.255,02", "Дата/Время ");
            dictayNameParameters.Add("08,00.00.01.00.01.255,02", "Дата/Время до коррекции");

            // get attr time zone  3
            dictayNameParameters.Add("08,00.00.01.00.00.255,03", "Часовой пояс ");

            // get attr status  4
            dictayNameParameters.Add("08,00.00.01.00.00.255,04", "Статус ");

            // get attr DST begin date  5
            dictayNameParameters.Add("08,00.00.01.00.00.255,05", "Переход на летнее время");

            // get attr DST end date  6
            dictayNameParameters.Add("08,00.00.01.00.00.255,06", "Переход на зимнее время");

            // get attr DST deviation 7
            dictayNameParameters.Add("08,00.00.01.00.00.255,07", "Летнее смещение");

            // get attr DST enabled deviation 8
            dictayNameParameters.Add("08,00.00.01.00.00.255,08", "Разрешено летнее смещение ");

            // get attr clock base 9
            dictayNameParameters.Add("08,00.00.01.00.00.255,09", "Способ синхронизации");

            // These two keys have labels only; the decoder table has no entry for them, so
            // MetodDecoder returns null for them with typeRequest 1.
            dictayNameParameters.Add("08,00.00.00.09.01.255,03", "Локальная дата");
            dictayNameParameters.Add("08,00.00.00.09.02.255,03", "Локальное время");

            return dictayNameParameters;
        }

        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();
            // Only method index 02 has a reply decoder, although the label table below names
            // indices 01 to 06.
            dictayDecoderMetodToMetod.Add("08,00.00.01.00.00.255,02", analysisMetod08_00_00_01_00_00_255_02);
            return dictayDecoderMetodToMetod;
        }

        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            dictayNameParametersToMetod = new Dictionary<string, string>();
            dictayNameParametersToMetod.Add("08,00.00.01.00.00.255,01", "Подстойка к четверти часа");
            dictayNameParametersToMetod.Add("08,00.00.01.00.00.255,02", "Подстойка к измерительному периоду");
            dictayNameParametersToMetod.Add("08,00.00.01.00.00.255,03", "Подстойка к минуте");
            dictayNameParametersToMetod.Add("08,00.00.01.00.00.255,04", "Подстойка к установке времени");
            dictayNameParametersToMetod.Add("08,00.00.01.00.00.255,05", "Задание установки времени");
            dictayNameParametersToMetod.Add("08,00.00.01.00.00.255,06", "Сдвиг времени");

            return dictayNameParametersToMetod;
        }

        /// <summary>
        /// Returns the decoded date-time as text from DateTime.ToString, so the format follows the
        /// current culture.
        /// </summary>
        public string analysis08_00_00_01_00_00_255_02(string answer)
        {
            string res;
            string strRes = String.Empty;

            answer = answer.Replace(" ", "");
            try
            {
                // IndexOf returns -1 when the marker is absent, and the "<= 0" test also rejects a
                // marker at position 0.
                if (answer.IndexOf("E6E700") <= 0)
                    return "Код ошибки нет E6E700";
                int index = 0;
                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (index <= 0)
                    return "Код ошибки не определен заголовок ответа";
                // The result byte is the two hex characters starting 6 characters after the header
                // match; any nonzero value stops decoding.
                List<byte> error = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                if (error[0] != 0)
                    return "код ошбки не 00";

                // Takes everything after the result byte but drops the final 6 hex characters,
                // that is, the last three bytes of the reply.
                string b = answer.Substring(index + 8, (answer.Length - index - 8) - 6);
                if (b.Substring(0, 2) != "09")
                    return (" код ошибки неправильный формат ответа");

                if (b.Substring(2, 2) != "0C")
                    return (" incorrect response length");

                b = b.Substring(4, b.Length - 4);

                // The year takes four hex characters (two bytes) and every other field takes one
                // byte; for example month "0C" gives 12 and hour "17" gives 23.
                string year = b.Substring(0, 4);
                string moth = b.Substring(4, 2);
                string day = b.Substring(6, 2);
                string dayOfWeek = b.Substring(8, 2);
                string hour = b.Substring(10, 2);
                string minute = b.Substring(12, 2);
                string second = b.Substring(14, 2);
                string partHundred = b.Substring(16, 2);

                int year1 = (int)BasicClass.HexToInt(year);
                int month1 = (int)BasicClass.HexToInt(moth);
                int day1 = (int)BasicClass.HexToInt(day);
                int notUsed = (int)BasicClass.HexToInt(dayOfWeek);
                int hour1 = (int)BasicClass.HexToInt(hour);
                int minute1 = (int)BasicClass.HexToInt(minute);
                int second1 = (int)BasicClass.HexToInt(second);


                // Field values that cannot form a real date, such as a month of 0xFF, make the
                // constructor throw ArgumentOutOfRangeException. The catch below handles it,
                // because it derives from SystemException.
                System.DateTime date = new DateTime(year1, month1, day1, hour1, minute1, second1);

                string correctString = (year1.ToString() + " " + month1.ToString() + "  " + day1.ToString()
                                        + " " + hour1.ToString() + " " + minute1.ToString() + " " + second1.ToString());

                // Logs the parsed numbers next to the space-stripped reply, which helps when the
                // displayed culture format hides values.
                BasicClass.logger.Info("TIME: " + correctString + " answer " + answer);

                res = date.ToString();
                return res;
            }
            catch (SystemException e)
            {
                // This catch also covers a Substring that runs past the end of a short reply. It
                // logs the error and returns an empty string, unlike most decoders here, which
                // return the error text itself.
                BasicClass.logger.Error("Код ошибки TIME: " + answer + "  " + e.Message + e.Source + e.StackTrace);
                return strRes;
            }
        }

        /// <summary>
        /// Static twin of the date-time decoder with the same validation and offsets. It stops
        /// after locating the day-of-week byte, the fifth byte of the payload, and returns its name
        /// instead of a DateTime.
        /// </summary>
        public static string analysis08_00_00_01_00_00_255_02DayWeek(string answer)
        {
            string res;
            string strRes = String.Empty;

            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                    return "Код ошибки нет E6E700";
                int index = 0;
                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (index <= 0)
                    return "Код ошибки не определен заголовок ответа";
                List<byte> error = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                if (error[0] != 0)
                    return "код ошбки не 00";

                String b = answer.Substring(index + 8, (answer.Length - index - 8) - 6);
                if (b.Substring(0, 2) != "09")
                    return (" код ошибки неправильный формат ответа");

                if (b.Substring(2, 2) != "0C")
                    return (" incorrect response length");

                b = b.Substring(4, b.Length - 4);

                string year = b.Substring(0, 4);
                string moth = b.Substring(4, 2);
                string day = b.Substring(6, 2);
                string dayOfWeek = b.Substring(8, 2);

                // Passes the raw two hex characters on, so the lookup depends on the exact text
                // such as "03", not on a parsed number.
                res = NameDayOfWeek(dayOfWeek);
                return res;
            }
            catch (SystemException e)
            {
                BasicClass.logger.Error("Код ошибки TIME: " + answer + "  " + e.Message + e.Source + e.StackTrace);
                return strRes;
            }
        }

        /// <summary>
        /// Maps "01" through "07" to the weekday names from Monday to Sunday; any other text, for
        /// example "FF" or "00", gives string.Empty.
        /// </summary>
        public static string NameDayOfWeek(string dayOfWeek)
        {
            string nameDayOfWeek = string.Empty;

            switch (dayOfWeek)
            {
                case "01":
                    nameDayOfWeek = "понедельник";
                    break;
                case "02":
                    nameDayOfWeek = "вторник";
                    break;
                case "03":
                    nameDayOfWeek = "среда";
                    break;
                case "04":
                    nameDayOfWeek = "четверг";
                    break;
                case "05":
                    nameDayOfWeek = "пятница";
                    break;
                case "06":
                    nameDayOfWeek = "суббота";
                    break;
                case "07":
                    nameDayOfWeek = "воскресенье";
                    break;
                default:
                    nameDayOfWeek = string.Empty;
                    break;
            }
            return nameDayOfWeek;
        }

        /// <summary>
        /// Decodes the reply to a method call. It searches for BasicClass.titleNormalActionRequest
        /// rather than the read header, and returns the result byte's two characters, so success
        /// gives the characters just checked as zero.
        /// </summary>
        public string analysisMetod08_00_00_01_00_00_255_02(string answer)
        {
            string strRes = String.Empty;

            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                    return "Код ошибки нет E6E700";
                int index = 0;
                index = answer.IndexOf(BasicClass.titleNormalActionRequest);
                if (index <= 0)
                    return "NOT FOUND titleNormalActionRequest";
                List<byte> error = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                if (error[0] != 0)
                    return "код ошбки не 00";

                return (answer.Substring(index + 6, 2));
            }
            catch (SystemException e)
            {
                // Unlike the read decoders' headers, this path returns the exception message,
                // source and stack trace as the result string.
                return "Код ошибки SET TIME: " + e.Message + " " + e.Source + " " + e.StackTrace.ToString();
            }
        }

        /// <summary>
        /// Decodes a signed 16-bit value stored after a type byte that must be "10".
        /// </summary>
        public string analysis08_00_00_01_00_00_255_03(string answer)
        {
            string strRes = String.Empty;

            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                    return "Код ошибки нет E6E700";
                int index = 0;
                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (index <= 0)
                    return "Код ошибки не определен заголовок ответа";
                List<byte> error = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                if (error[0] != 0)
                    return "код ошбки не 00";

                string classString = answer.Substring(index + 8, 2);

                if (classString != "10")
                    return " код ошибки неправильный формат ответа";
                // Makes sure the two value bytes (four hex characters at index+10) exist, so the
                // Substring calls below do not throw.
                if (index + 14 > answer.Length)
                    return "incorrect response length";

                int number = (int)BasicClass.HexToInt(answer.Substring(index + 10, 2));

                string str = answer.Substring(index + 10, 4);

                // "8000" is returned as written instead of being converted, so callers can tell
                // this value apart from -32768.
                if (str == "8000")
                    return "8000";

                int number1 = (int)BasicClass.HexToInt(str);

                byte b1 = (byte)BasicClass.HexToInt(answer.Substring(index + 10, 2));
                byte b2 = (byte)BasicClass.HexToInt(answer.Substring(index + 12, 2));

                // Casting to short makes the value signed: bytes FF and 4C give 0xFF4C, which
                // becomes -180, while 00 and B4 give 180.
                int value16 = (short)((b1 << 8) | b2);
                string hh = value16.ToString();

                return (hh);
            }
            catch (SystemException e)
            {
                return "Код ошибки TIMEZONE: " + e.Message + " " + e.Source + " " + e.StackTrace.ToString();
            }
        }

        /// <summary>
        /// Only the high bit of the byte at index+10 matters: 0x80 or above gives the summer-time
        /// label and anything else, such as 0x09, gives the winter-time label.
        /// </summary>
        public string analysis08_00_00_01_00_00_255_04(string answer)
        {
            string strRes = String.Empty;

            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                    return "Код ошибки нет E6E700";
                int index = 0;
                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (index <= 0)
                    return "Код ошибки не определен заголовок ответа";
                List<byte> error = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                if (error[0] != 0)
                    return "код ошбки не 00";

                List<byte> ieo = BasicClass.str_To_Byte(answer.Substring(index + 8, 2));
                byte flags = ieo[0];

                if (index + 4 > answer.Length)
                    return "incorrect response length";

                List<byte> ieo1 = BasicClass.str_To_Byte(answer.Substring(index + 10, 2));
                byte flags1 = ieo1[0];

                if ((flags1 & 0x80) >= 0x80)
                    return "Летнее время";
                else
                    return "Зимнее время";
            }
            catch (SystemException e)
            {
                return "Код ошибки TIMEZONE: " + e.Message + " " + e.Source + " " + e.StackTrace.ToString();
            }
        }

        /// <summary>
        /// Used for attributes 5 and 6. It reads a length byte at index+10 and returns that many
        /// bytes as raw hex text without further decoding.
        /// </summary>
        public string analysis08_00_00_01_00_00_255_05(string answer)
        {
            string strRes = String.Empty;

            answer = answer.Replace(" ", "");
            try
            {

                if (answer.IndexOf("E6E700") <= 0)
                    return "Код ошибки нет E6E700";
                int index = 0;
                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (index <= 0)
                    return "Код ошибки не определен заголовок ответа";
                List<byte> error = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                if (error[0] != 0)
                    return "код ошбки не 00";

                List<byte> ieo = BasicClass.str_To_Byte(answer.Substring(index + 8, 2));
                byte flags = ieo[0];

                List<byte> ieo1 = BasicClass.str_To_Byte(answer.Substring(index + 10, 2));
                byte len = ieo1[0];
                // With a length of 0x0C the method needs 24 hex characters after index+12, and the
                // check returns a message instead of letting Substring throw.
                if (index + 12 + (2 * len) > answer.Length)
                    return "incorrect response length";

                return (answer.Substring(index + 12, 2 * len).ToString());
            }
            catch (SystemException e)
            {
                return "Код ошибки TIMEZONE: " + e.Message + " " + e.Source + " " + e.StackTrace.ToString();
            }
        }

        /// <summary>
        /// Reads the byte at index+10 and uses it as an index into BasicClass.clock_base, so 0x02
        /// returns clock_base[2].
        /// </summary>
        public string analysis08_00_00_01_00_00_255_09(string answer)
        {
            string strRes = String.Empty;
            string src;
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                    return "Код ошибки нет E6E700";
                int index = 0;
                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (index <= 0)
                    return "Код ошибки не определен заголовок ответа";
                List<byte> error = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                if (error[0] != 0)
                    return "код ошбки не 00";

                List<byte> ieo = BasicClass.str_To_Byte(answer.Substring(index + 8, 2));
                byte flags = ieo[0];

                List<byte> ieo1 = BasicClass.str_To_Byte(answer.Substring(index + 10, 2));
                byte clockBase = ieo1[0];

                // Values of 6 and up give an empty string instead of indexing the table.
                if (clockBase < 6)
                    src = BasicClass.clock_base[clockBase];
                else
                    src = string.Empty;

                return src;
            }
            catch (SystemException e)
            {
                return "Код ошибки TIMEZONE: " + e.Message + " " + e.Source + " " + e.StackTrace.ToString();
            }
        }

        /// <summary>
        /// Serves attributes 7 and 8 and returns the byte at index+10 as an unsigned decimal; for
        /// example 0x3C gives "60" and 0xFF gives "255".
        /// </summary>
        public string analysis08_00_00_01_00_00_255_07(string answer)
        {
            string strRes = String.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                    return "Код ошибки нет E6E700";
                int index = 0;
                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (index <= 0)
                    return "Код ошибки не определен заголовок ответа";
                List<byte> error = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                if (error[0] != 0)
                    return "код ошбки не 00";

                List<byte> ieo = BasicClass.str_To_Byte(answer.Substring(index + 8, 2));
                byte flags = ieo[0];

                List<byte> ieo1 = BasicClass.str_To_Byte(answer.Substring(index + 10, 2));
                byte deviation = ieo1[0];

                return deviation.ToString();
            }
            catch (SystemException e)
            {
                return "Код ошибки TIMEZONE: " + e.Message + " " + e.Source + " " + e.StackTrace.ToString();
            }
        }
    }
}
