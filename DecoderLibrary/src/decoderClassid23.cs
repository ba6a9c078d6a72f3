/*
 * Decodes text replies for keys of the form "23,00.0N.22.00.00.255,AA" into readable values, and
 * gives each key a Russian parameter name. createAllDictionary must run first: it fills a table
 * from each key to an analysis method, a matching table from the same keys to names, and two
 * public tables that start empty. A caller gets a decoder from MetodDecoder and a label from
 * metodNameParametersToMetod, then passes the raw reply to the decoder. Each analysis method
 * except analysis23__ strips spaces, checks for "E6E700" and the titleNormalAnswer header, checks
 * a status byte, takes the data between the header and the last six characters, and turns it into
 * text. One of them, analysis23_00_00_22_00_00_255_08, also writes the shared
 * BasicClass.maxSecond.
 */
using System;
using System.Collections.Generic;
using static DefinitionLibrary.BasicClass;
using DefinitionLibrary;

namespace DecoderLibrary
{
    /// <summary>
    /// Each key has a leading "23", a six-part dotted group whose second part runs from 00 to 05,
    /// and a final two-digit field from 01 to 09. All six groups send the same final field to the
    /// same decoder and the same name, so the tables differ only in that second part.
    /// </summary>
    public class decoderClassid23 : AbstraсtDecoderClass
    {
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        private     DefinitionLibrary.dgaddItemListBox metodaddItemListBox;
        /// <summary>
        /// Key-to-name table, filled by createdictayNameParameters and read by
        /// metodNameParametersToMetod when typeRequest is 1; it stays null until
        /// createAllDictionary runs.
        /// </summary>
        private Dictionary<string, string> dictayNameParameters;
        /// <summary>
        /// Key-to-decoder table, filled by createDictayDecoderMetod and read by MetodDecoder when
        /// typeRequest is 1; it stays null until createAllDictionary runs.
        /// </summary>
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod; // классификатор функций разборки гшука
        /// <summary>
        /// Public tables read when typeRequest is 0; their create methods leave them empty, so
        /// those lookups find only entries a caller adds after createAllDictionary.
        /// </summary>
        public Dictionary<string, string> dictayNameParametersToMetod;
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod; // классификатор функций разборки гшука
        public decoderClassid23(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }




        /// <summary>
        /// Must be called before either lookup method, because both loop over fields that are null
        /// until now, and a foreach over null throws NullReferenceException. A second call replaces
        /// all four tables with new ones, which drops any entries a caller added to the public
        /// tables.
        /// </summary>
        public override void createAllDictionary()
        {
            createDictayDecoderMetod();
            createdictayNameParameters();
            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();
            
        }



        /// <summary>
        /// Finds the decoder for key x by scanning the chosen table with exact, case-sensitive
        /// string equality, so the result matches an indexed lookup. typeRequest 1 searches
        /// dictayDecoderMetod and 0 searches dictayDecoderMetodToMetod; any other typeRequest, a
        /// key with no match or a null x returns null, so callers must check before invoking.
        /// Example: "23,00.03.22.00.00.255,07" with typeRequest 1 returns
        /// analysis23_00_00_22_00_00_255_05.
        /// </summary>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            if (typeRequest == 1)
            {

                foreach (KeyValuePair<string, dgDecoderMetod> y in dictayDecoderMetod)
                {

                    if (y.Key == x)
                    {
                        return y.Value;
                    }
                }
            }

            if (typeRequest == 0)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> y in dictayDecoderMetodToMetod)
                {

                    if (y.Key == x)
                    {
                        return y.Value;
                    }
                }
            }

            return null;

        }


        /// <summary>
        /// получить метод разбора
        /// </summary>
        /// <param name="x">дополнительный параметр</param>
        /// <param name="typeRequest">0 - поиск по методу 1 - поиск по параметру</param>
        /// <returns></returns>
        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            // Scans the name tables the same way MetodDecoder scans the decoder tables. A miss, or
            // a typeRequest other than 0 or 1, gives string.Empty rather than null. Example:
            // "23,00.00.22.00.00.255,02" with typeRequest 1 gives "Скорость связи".
            if (typeRequest == 1)
            {

                foreach (KeyValuePair<string, string> y in dictayNameParameters)
                {

                    if (y.Key == x)
                    {
                        return y.Value;
                    }
                }
            }

            if (typeRequest == 0) // по имени метода
            {

                foreach (KeyValuePair<string, string> y in dictayNameParametersToMetod)
                {

                    if (y.Key == x)
                    {
                        return y.Value;
                    }
                }
            }

            return string.Empty;

        }


        /// <summary>
        /// Keys ending 01 and 02 each have their own decoder, 03 and 04 share
        /// analysis23_00_00_22_00_00_255_03, and 05 through 09 share
        /// analysis23_00_00_22_00_00_255_05. The same nine-entry block repeats for each second-part
        /// value from 00 to 05, giving 54 entries.
        /// </summary>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {

            // A new dictionary on every call, so rebuilding never collides with keys from an
            // earlier build; within one build, Add throws ArgumentException on a repeated key, so
            // each new key must be unique.
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();

            dictayDecoderMetod.Add("23,00.00.22.00.00.255,01", analysis23_00_00_22_00_00_255_01);
            dictayDecoderMetod.Add("23,00.00.22.00.00.255,02", analysis23_00_00_22_00_00_255_02);
            dictayDecoderMetod.Add("23,00.00.22.00.00.255,03", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.00.22.00.00.255,04", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.00.22.00.00.255,05", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.00.22.00.00.255,06", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.00.22.00.00.255,07", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.00.22.00.00.255,08", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.00.22.00.00.255,09", analysis23_00_00_22_00_00_255_05);


            dictayDecoderMetod.Add("23,00.01.22.00.00.255,01", analysis23_00_00_22_00_00_255_01);
            dictayDecoderMetod.Add("23,00.01.22.00.00.255,02", analysis23_00_00_22_00_00_255_02);
            dictayDecoderMetod.Add("23,00.01.22.00.00.255,03", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.01.22.00.00.255,04", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.01.22.00.00.255,05", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.01.22.00.00.255,06", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.01.22.00.00.255,07", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.01.22.00.00.255,08", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.01.22.00.00.255,09", analysis23_00_00_22_00_00_255_05);


            dictayDecoderMetod.Add("23,00.02.22.00.00.255,01", analysis23_00_00_22_00_00_255_01);
            dictayDecoderMetod.Add("23,00.02.22.00.00.255,02", analysis23_00_00_22_00_00_255_02);
            dictayDecoderMetod.Add("23,00.02.22.00.00.255,03", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.02.22.00.00.255,04", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.02.22.00.00.255,05", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.02.22.00.00.255,06", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.02.22.00.00.255,07", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.02.22.00.00.255,08", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.02.22.00.00.255,09", analysis23_00_00_22_00_00_255_05);


            dictayDecoderMetod.Add("23,00.03.22.00.00.255,01", analysis23_00_00_22_00_00_255_01);
            dictayDecoderMetod.Add("23,00.03.22.00.00.255,02", analysis23_00_00_22_00_00_255_02);
            dictayDecoderMetod.Add("23,00.03.22.00.00.255,03", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.03.22.00.00.255,04", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.03.22.00.00.255,05", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.03.22.00.00.255,06", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.03.22.00.00.255,07", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.03.22.00.00.255,08", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.03.22.00.00.255,09", analysis23_00_00_22_00_00_255_05);

            dictayDecoderMetod.Add("23,00.04.22.00.00.255,01", analysis23_00_00_22_00_00_255_01);
            dictayDecoderMetod.Add("23,00.04.22.00.00.255,02", analysis23_00_00_22_00_00_255_02);
            dictayDecoderMetod.Add("23,00.04.22.00.00.255,03", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.04.22.00.00.255,04", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.04.22.00.00.255,05", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.04.22.00.00.255,06", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.04.22.00.00.255,07", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.04.22.00.00.255,08", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.04.22.00.00.255,09", analysis23_00_00_22_00_00_255_05);

            dictayDecoderMetod.Add("23,00.05.22.00.00.255,01", analysis23_00_00_22_00_00_255_01);
            dictayDecoderMetod.Add("23,00.05.22.00.00.255,02", analysis23_00_00_22_00_00_255_02);
            dictayDecoderMetod.Add("23,00.05.22.00.00.255,03", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.05.22.00.00.255,04", analysis23_00_00_22_00_00_255_03);
            dictayDecoderMetod.Add("23,00.05.22.00.00.255,05", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.05.22.00.00.255,06", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.05.22.00.00.255,07", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.05.22.00.00.255,08", analysis23_00_00_22_00_00_255_05);
            dictayDecoderMetod.Add("23,00.05.22.00.00.255,09", analysis23_00_00_22_00_00_255_05);


            // The field and the returned value are the same dictionary reference.
            return dictayDecoderMetod;
        }

        /// <summary>
        /// Used by analysis23_00_00_22_00_00_255_02, whose decoded byte is the index: 0 gives
        /// "300", 5 gives "9600" and 12 gives "921600". There are 13 entries, so a byte of 13 or
        /// more falls outside the array.
        /// </summary>
        public static readonly string[] baudRate = new string[]

           {
              "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200", "230400", "460800", "921600"
           };


        /// <summary>
        /// Uses exactly the 54 keys of the decoder table, so every key that has a decoder also has
        /// a name. Keep the two tables in step when adding a key, or the name lookup returns
        /// string.Empty for it.
        /// </summary>
        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();

            dictayNameParameters.Add("23,00.00.22.00.00.255,01", "Логическое имя");
            dictayNameParameters.Add("23,00.00.22.00.00.255,02", "Скорость связи");
            dictayNameParameters.Add("23,00.00.22.00.00.255,03", "Размер окна передачи");
            dictayNameParameters.Add("23,00.00.22.00.00.255,04", "Размер окна приема");
            dictayNameParameters.Add("23,00.00.22.00.00.255,05", "Максимальная число байт во фрейме передачи");
            dictayNameParameters.Add("23,00.00.22.00.00.255,06", "Максимальная число байт во фрейме приема");
            dictayNameParameters.Add("23,00.00.22.00.00.255,07", "Тайм-аут между октетами (мс)");
            dictayNameParameters.Add("23,00.00.22.00.00.255,08", "Тайм-аут неактивности (с)");
            dictayNameParameters.Add("23,00.00.22.00.00.255,09", "Адрес счетчика");


            dictayNameParameters.Add("23,00.01.22.00.00.255,01", "Логическое имя");
            dictayNameParameters.Add("23,00.01.22.00.00.255,02", "Скорость связи");
            dictayNameParameters.Add("23,00.01.22.00.00.255,03", "Размер окна передачи");
            dictayNameParameters.Add("23,00.01.22.00.00.255,04", "Размер окна приема");
            dictayNameParameters.Add("23,00.01.22.00.00.255,05", "Максимальная число байт во фрейме передачи");
            dictayNameParameters.Add("23,00.01.22.00.00.255,06", "Максимальная число байт во фрейме приема");
            dictayNameParameters.Add("23,00.01.22.00.00.255,07", "Тайм-аут между октетами (мс)");
            dictayNameParameters.Add("23,00.01.22.00.00.255,08", "Тайм-аут неактивности (с)");
            dictayNameParameters.Add("23,00.01.22.00.00.255,09", "Адрес счетчика");


            dictayNameParameters.Add("23,00.02.22.00.00.255,01", "Логическое имя");
            dictayNameParameters.Add("23,00.02.22.00.00.255,02", "Скорость связи");
            dictayNameParameters.Add("23,00.02.22.00.00.255,03", "Размер окна передачи");
            dictayNameParameters.Add("23,00.02.22.00.00.255,04", "Размер окна приема");
            dictayNameParameters.Add("23,00.02.22.00.00.255,05", "Максимальная число байт во фрейме передачи");
            dictayNameParameters.Add("23,00.02.22.00.00.255,06", "Максимальная число байт во фрейме приема");
            dictayNameParameters.Add("23,00.02.22.00.00.255,07", "Тайм-аут между октетами (мс)");
            dictayNameParameters.Add("23,00.02.22.00.00.255,08", "Тайм-аут неактивности (с)");
            dictayNameParameters.Add("23,00.02.22.00.00.255,09", "Адрес счетчика");


            dictayNameParameters.Add("23,00.03.22.00.00.255,01", "Логическое имя");
            dictayNameParameters.Add("23,00.03.22.00.00.255,02", "Скорость связи");
            dictayNameParameters.Add("23,00.03.22.00.00.255,03", "Размер окна передачи");
            dictayNameParameters.Add("23,00.03.22.00.00.255,04", "Размер окна приема");
            dictayNameParameters.Add("23,00.03.22.00.00.255,05", "Максимальная число байт во фрейме передачи");
            dictayNameParameters.Add("23,00.03.22.00.00.255,06", "Максимальная число байт во фрейме приема");
            dictayNameParameters.Add("23,00.03.22.00.00.255,07", "Тайм-аут между октетами (мс)");
            dictayNameParameters.Add("23,00.03.22.00.00.255,08", "Тайм-аут неактивности (с)");
            dictayNameParameters.Add("23,00.03.22.00.00.255,09", "Адрес счетчика");

            dictayNameParameters.Add("23,00.04.22.00.00.255,01", "Логическое имя");
            dictayNameParameters.Add("23,00.04.22.00.00.255,02", "Скорость связи");
            dictayNameParameters.Add("23,00.04.22.00.00.255,03", "Размер окна передачи");
            dictayNameParameters.Add("23,00.04.22.00.00.255,04", "Размер окна приема");
            dictayNameParameters.Add("23,00.04.22.00.00.255,05", "Максимальная число байт во фрейме передачи");
            dictayNameParameters.Add("23,00.04.22.00.00.255,06", "Максимальная число байт во фрейме приема");
            dictayNameParameters.Add("23,00.04.22.00.00.255,07", "Тайм-аут между октетами (мс)");
            dictayNameParameters.Add("23,00.04.22.00.00.255,08", "Тайм-аут неактивности (с)");
            dictayNameParameters.Add("23,00.04.22.00.00.255,09", "Адрес счетчика");

            dictayNameParameters.Add("23,00.05.22.00.00.255,01", "Логическое имя");
            dictayNameParameters.Add("23,00.05.22.00.00.255,02", "Скорость связи");
            dictayNameParameters.Add("23,00.05.22.00.00.255,03", "Размер окна передачи");
            dictayNameParameters.Add("23,00.05.22.00.00.255,04", "Размер окна приема");
            dictayNameParameters.Add("23,00.05.22.00.00.255,05", "Максимальная число байт во фрейме передачи");
            dictayNameParameters.Add("23,00.05.22.00.00.255,06", "Максимальная число байт во фрейме приема");
            dictayNameParameters.Add("23,00.05.22.00.00.255,07", "Тайм-аут между октетами (мс)");
            dictayNameParameters.Add("23,00.05.22.00.00.255,08", "Тайм-аут неактивности (с)");
            dictayNameParameters.Add("23,00.05.22.00.00.255,09", "Адрес счетчика");


            return dictayNameParameters;
        }


        /// <summary>
        /// Starts empty, so MetodDecoder with typeRequest 0 returns null until entries are added to
        /// the public field.
        /// </summary>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {

            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();

            return dictayDecoderMetodToMetod;
        }

        /// <summary>
        /// Also starts empty, so metodNameParametersToMetod with typeRequest 0 returns string.Empty
        /// until this public table is filled.
        /// </summary>
        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            dictayNameParametersToMetod = new Dictionary<string, string>();

            return dictayNameParametersToMetod;

        }








        /// <summary>
        /// Decodes keys ending 01 and returns a 12-character hex string, not a number. The data
        /// must be exactly 16 characters, and the first four are dropped. Example: data
        /// "AABB112233445566" returns "112233445566". Any exception inside, such as Substring
        /// receiving a negative length when the reply is too short, returns string.Empty.
        /// </summary>
        public  string analysis23_00_00_22_00_00_255_01(string answer)
        {
            // Spaces are removed first so that every offset below counts only hex characters; "E6
            // E7 00" becomes "E6E700".
            answer = answer.Replace(" ", "");
            try
            {
                // IndexOf returns -1 on a miss, and a match at index 0 is rejected as well, so the
                // marker must have at least one character before it.
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                int pos = 0;
                // titleNormalAnswer comes from BasicClass. The same <= 0 test means the header
                // also may not start at index 0.
                pos = answer.IndexOf(titleNormalAnswer);
                if (pos <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                else
                {

                    // The two characters at pos + 6 hold the status byte. Only 0 lets decoding go
                    // on; any other value returns "Параметр не определен".
                    if (str_To_Byte(answer.Substring(pos + 6, 2))[0] != 0) // код ошибки
                    {
                        return "Параметр не определен";
                    }
                    else
                    {
                        string m_stNameModel = string.Empty;
                        // The data starts at pos + 8, after the header and status, and ends six
                        // characters before the end of the reply. Example: a 40-character reply
                        // with pos 10 gives a length of 40 - 10 - 8 - 6 = 16, which passes the
                        // check below.
                        m_stNameModel = answer.Substring(pos + 6 + 2, answer.Length - pos - 6 - 2 - 6);
                        if (m_stNameModel.Length == 16)
                        {
                            // Keeps the last 12 of the 16 characters.
                            m_stNameModel = m_stNameModel.Substring(4, m_stNameModel.Length - 4);
                        }
                        else
                        {
                            return "Код ошибки  не найден ответ";
                        }

                        return m_stNameModel;
                    }

                }
            }
            catch
            {
                return string.Empty;
            }
        }



        /// <summary>
        /// Decodes whole-byte data. If there are exactly three bytes, the last two are combined
        /// into a number, stored in BasicClass.maxSecond and returned as decimal text. Any other
        /// even length returns the raw hex data.
        /// </summary>
        public  string analysis23_00_00_22_00_00_255_08(string answer)
        {
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                // Taken after the spaces are removed, so it matches the offsets used below.
                int leng = answer.Length;
                int pos = 0;
                pos = answer.IndexOf(titleNormalAnswer);
                if (pos <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                else
                {

                    if (str_To_Byte(answer.Substring(pos + 6, 2))[0] != 0) // код ошибки
                    {
                        return "Параметр не определен";
                    }
                    else
                    {
                        string m_stNameModel = string.Empty;
                        // This is the same span the other decoders take: the total length, minus
                        // pos, minus 8 for header and status, minus the last six characters. Zero
                        // or less means there is no data, and an odd count would split a byte;
                        // both return "Код ошибки  не найден ответ".
                        int leng4 = leng - 6 - pos - 8;
                        if (leng4 > 0)
                        {
                            if ((leng4) % 2 == 0)
                            {
                                m_stNameModel = answer.Substring(pos + 6 + 2, leng - 6 - pos - 8);
                            }
                            else
                            {
                                return "Код ошибки  не найден ответ";
                            }
                            
                        }
                        else
                        {
                            return "Код ошибки  не найден ответ";
                        }
                        List<byte> nameSec = str_To_Byte(m_stNameModel);
                        // With exactly three bytes, byte 0 is skipped and bytes 1 and 2 are
                        // combined high byte first. Example: data "120078" gives bytes 0x12, 0x00
                        // and 0x78, so the result is 0 * 256 + 120 = 120.
                        if (nameSec.Count == 3)
                        {
                            int d = (nameSec)[1] * 256 + (nameSec)[2];

                            // This is a shared static, so anything reading BasicClass.maxSecond
                            // sees the last value decoded here. It is written only on this
                            // three-byte path.
                            BasicClass.maxSecond = d;
                            return  d.ToString();
                        }
                        
                        // Any other byte count returns the hex data as it stands.
                        return m_stNameModel;
                    }

                }
            }
            catch (SystemException ex)
            {
                // Unlike the other decoders, which return string.Empty, this one returns the text
                // of any SystemException, with its source and stack trace.
                return "Код ошибки : " + ex.Message + " " + ex.Source + " " + ex.StackTrace.ToString();
            }
        }




        /// <summary>
        /// Returns string.Empty for any input, null included, without reading it.
        /// </summary>
        public  string analysis23__(string answer)
        {
            return string.Empty;
        }


        /// <summary>
        /// Decodes keys ending 02. The data must be exactly four characters; only the second byte
        /// is used, as an index into baudRate. Example: data "1605" gives index 5 and returns
        /// "9600". Any other length returns the error text.
        /// </summary>
        public  string analysis23_00_00_22_00_00_255_02(string answer)
        {
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                int pos = 0;
                pos = answer.IndexOf(titleNormalAnswer);
                if (pos <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                else
                {

                    if (str_To_Byte(answer.Substring(pos + 6, 2))[0] != 0) // код ошибки
                    {
                        return "Параметр не определен";
                    }
                    else
                    {
                        string m_stNameModel = string.Empty;
                        m_stNameModel = answer.Substring(pos + 6 + 2, answer.Length - pos - 6 - 2 - 6);
                        if (m_stNameModel.Length == 4)
                        {
                            HexToInt(m_stNameModel.Substring(0, 2));

                            decimal m_Rate1 = HexToInt(m_stNameModel.Substring(2, 2));



                            int si1 = (int)m_Rate1;

                            // An index of 13 or more throws IndexOutOfRangeException, which the
                            // bare catch turns into string.Empty.
                            m_stNameModel = baudRate[si1];
                        }
                        else
                        {
                            return "Код ошибки  не найден ответ";
                        }

                        return m_stNameModel;
                    }

                }
            }
            catch
            {
                return string.Empty;
            }
        }







        /// <summary>
        /// Decodes keys ending 03 and 04. The data must be exactly four characters, and the second
        /// byte is returned as decimal text. Example: data "1107" returns "7". Any failure inside
        /// returns string.Empty.
        /// </summary>
        public  string analysis23_00_00_22_00_00_255_03(string answer)
        {
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                int pos = 0;
                pos = answer.IndexOf(titleNormalAnswer);
                if (pos <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                else
                {

                    if (str_To_Byte(answer.Substring(pos + 6, 2))[0] != 0) // код ошибки
                    {
                        return "Параметр не определен";
                    }
                    else
                    {
                        string m_stNameModel = string.Empty;
                        m_stNameModel = answer.Substring(pos + 6 + 2, answer.Length - pos - 6 - 2 - 6);
                        if (m_stNameModel.Length == 4)
                        {
                            HexToInt(m_stNameModel.Substring(0, 2));

                            decimal m_Rate1 = HexToInt(m_stNameModel.Substring(2, 2));



                            int si1 = (int)m_Rate1;

                            m_stNameModel = si1.ToString();
                        }
                        else
                        {
                            return "Код ошибки  не найден ответ";
                        }

                        return m_stNameModel;
                    }

                }
            }
            catch
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Decodes keys ending 05 through 09. The data must be exactly six characters; the last
        /// four, two bytes with the high byte first, are read as hex and returned as unsigned
        /// 16-bit decimal text. Example: data "120400" reads "0400", giving 1024.
        /// </summary>
        public  string analysis23_00_00_22_00_00_255_05(string answer)
        {
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                int pos = 0;
                pos = answer.IndexOf(titleNormalAnswer);
                if (pos <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                else
                {

                    if (str_To_Byte(answer.Substring(pos + 6, 2))[0] != 0) // код ошибки
                    {
                        return "Параметр не определен";
                    }
                    else
                    {
                        string m_stNameModel = string.Empty;
                        m_stNameModel = answer.Substring(pos + 6 + 2, answer.Length - pos - 6 - 2 - 6);
                        if (m_stNameModel.Length == 6)
                        {
                            HexToInt(m_stNameModel.Substring(0, 2));

                            decimal m_Rate1 = HexToInt(m_stNameModel.Substring(2, 4));
                            ushort si1 = (ushort)m_Rate1;
                            m_stNameModel = si1.ToString();
                        }
                        else
                        {
                            return "Код ошибки  не найден ответ";
                        }

                        return m_stNameModel;
                    }

                }
            }
            catch
            {
                return string.Empty;
            }
        }




        /// <summary>
        /// Reads the same six-character layout as analysis23_00_00_22_00_00_255_05 and returns the
        /// same result. Example: data "120400" returns "1024", and a wrong length returns "Код
        /// ошибки  не найден ответ".
        /// </summary>
        public  string analysis23_00_00_22_00_00_255_09(string answer)
        {
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                int pos = 0;
                pos = answer.IndexOf(titleNormalAnswer);
                if (pos <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                else
                {

                    if (str_To_Byte(answer.Substring(pos + 6, 2))[0] != 0) // код ошибки
                    {
                        return "Параметр не определен";
                    }
                    else
                    {
                        string m_stNameModel = string.Empty;
                        m_stNameModel = answer.Substring(pos + 6 + 2, answer.Length - pos - 6 - 2 - 6);
                        if (m_stNameModel.Length == 6)
                        {
                            HexToInt(m_stNameModel.Substring(0, 2));



                            decimal m_Rate1 = HexToInt(m_stNameModel.Substring(2, 4));
                            ushort si1 = (ushort)m_Rate1;
                            m_stNameModel = si1.ToString();
                        }
                        else
                        {
                            return "Код ошибки  не найден ответ";
                        }

                        return m_stNameModel;
                    }

                }
            }
            catch
            {
                return string.Empty;
            }
        }



    }
}
