/*
 * Decodes meter replies for the object with class id 20, whose attribute names describe an active
 * and a passive calendar with season, week and day profile tables. Each attribute key maps both to
 * a readable name and to a delegate that turns a hex reply into a string. createAllDictionary must
 * run before MetodDecoder or metodNameParametersToMetod, because those two only scan the tables it
 * builds; typeRequest 1 selects the attribute tables and 0 the method tables. Each analysis method
 * strips spaces, finds the "E6E700" marker, then reads fixed hex offsets and the BasicClass marker
 * strings, returning an empty string or a message text instead of throwing.
 */
using DefinitionLibrary;
using System;
using System.Collections.Generic;

namespace DecoderLibrary
{
    //класс для декодировки описания символового счетчика
    public class DecoderClassId20 : AbstraсtDecoderClass
    {
        /// <summary>
        /// Callback handed in by the factory; it stays null when the parameterless constructor is
        /// used.
        /// </summary>
        private dgaddItemListBox metodaddItemListBox;
        /// <summary>
        /// Attribute key to readable name; null until createdictayNameParameters runs, so lookups
        /// before createAllDictionary throw NullReferenceException.
        /// </summary>
        private Dictionary<string, string> dictayNameParameters;
        /// <summary>
        /// Attribute key to decoding delegate; null until createDictayDecoderMetod runs.
        /// </summary>
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod;
     
        /// <summary>
        /// Public method-name table; it is built empty, so a typeRequest 0 name lookup finds
        /// something only if a caller adds entries.
        /// </summary>
        public Dictionary<string, string> dictayNameParametersToMetod;
        /// <summary>
        /// Public method-decoder table; it is built empty as well, so typeRequest 0 decoder lookups
        /// return null unless a caller fills it.
        /// </summary>
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod;


       
        /// <summary>
        /// Builds a decoder without the list-box callback.
        /// </summary>
        public DecoderClassId20()
            : base()
        {

        }
  
        /// <summary>
        /// Constructor used by fabricaDecoderClass; base() still runs implicitly before the field
        /// is stored.
        /// </summary>
        public DecoderClassId20(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }

       

        /// <summary>
        /// Each builder allocates a new dictionary, so calling this again replaces the tables
        /// rather than hitting duplicate-key errors from Add.
        /// </summary>
        public override void createAllDictionary()
        {

            createDictayDecoderMetod();
            createdictayNameParameters();
            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();
                 
        }
        /// <summary>
        /// Returns the decoder for key x: typeRequest 1 searches the attribute table and 0 searches
        /// the method table. Any other value, or an unknown key, gives null, so callers must check
        /// the result before invoking it.
        /// </summary>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {   
            if (typeRequest == 1)
            {

                // The linear scan with == is an ordinal, case-sensitive match, the same result a
                // dictionary lookup would give for these string keys.
                foreach (var item in dictayDecoderMetod)
                {

                    if (item.Key == x) return item.Value;


                }
            
            }
            
            if (typeRequest == 0)
            {

                foreach (var item in dictayDecoderMetodToMetod)
                {

                    if (item.Key == x) return item.Value;


                }

            }
             return null;
           
        }
        /// <summary>
        /// Same lookup pattern as MetodDecoder but for readable names. For example, key
        /// "20,00.00.13.00.00.255,06" with typeRequest 1 gives "Имя пассивного календаря"; a miss
        /// returns an empty string instead of null.
        /// </summary>
        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            if (typeRequest == 1)
            {
                foreach (var item in dictayNameParameters)
                {
                    if (item.Key == x) return item.Value;
                }

            }

            if (typeRequest == 0)
            {
                foreach (var item in dictayNameParametersToMetod)
                {
                    if (item.Key == x) return item.Value;
                }
            }
           
            return string.Empty;
        }

        
        /// <summary>
        /// Several keys share one decoder because their replies have the same layout: 01, 02 and 06
        /// use the _01 string decoder, 03 and 07 use _03, 04 and 08 use _04, 05 and 09 use _05, and
        /// only 10 has its own.
        /// </summary>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();

            dictayDecoderMetod.Add("20,00.00.13.00.00.255,01", new dgDecoderMetod(analysis20_00_00_13_00_00_255_01));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,02", new dgDecoderMetod(analysis20_00_00_13_00_00_255_01));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,03", new dgDecoderMetod(analysis20_00_00_13_00_00_255_03));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,04", new dgDecoderMetod(analysis20_00_00_13_00_00_255_04));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,05", new dgDecoderMetod(analysis20_00_00_13_00_00_255_05));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,06", new dgDecoderMetod(analysis20_00_00_13_00_00_255_01));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,07", new dgDecoderMetod(analysis20_00_00_13_00_00_255_03));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,08", new dgDecoderMetod(analysis20_00_00_13_00_00_255_04));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,09", new dgDecoderMetod(analysis20_00_00_13_00_00_255_05));
            dictayDecoderMetod.Add("20,00.00.13.00.00.255,10", new dgDecoderMetod(analysis20_00_00_13_00_00_255_10));
          
         







            return dictayDecoderMetod;
         }
        /// <summary>
        /// Names are stored in the same key format as the decoders, so one key addresses both
        /// tables.
        /// </summary>
        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();
            dictayNameParameters.Add("20,00.00.13.00.00.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("20,00.00.13.00.00.255,02", "Имя активного календаря");
            dictayNameParameters.Add("20,00.00.13.00.00.255,03", "Таблица активных сезонных профилей");
            dictayNameParameters.Add("20,00.00.13.00.00.255,04", "Таблица активных недельных профилей");
            dictayNameParameters.Add("20,00.00.13.00.00.255,05", "Таблица активных суточных профилей");
            dictayNameParameters.Add("20,00.00.13.00.00.255,06", "Имя пассивного календаря");
            dictayNameParameters.Add("20,00.00.13.00.00.255,07", "Таблица пассивных сезонных профилей");
            dictayNameParameters.Add("20,00.00.13.00.00.255,08", "Таблица пассивных недельных профилей");
            dictayNameParameters.Add("20,00.00.13.00.00.255,09", "Таблица пассивных суточных профилей");
            dictayNameParameters.Add("20,00.00.13.00.00.255,10", "Дата активирования пассивного календаря");
            return dictayNameParameters;

        }
        /// <summary>
        /// Returns an empty table; no method decoders are registered for this class.
        /// </summary>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();
      
            return dictayDecoderMetodToMetod;
        }
        /// <summary>
        /// Returns an empty table; no method names are registered for this class.
        /// </summary>
        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            dictayNameParametersToMetod = new Dictionary<string, string>();
                       
            return dictayNameParametersToMetod;
        }
           
        // анализ результата содержимого объекта  Логическое имя объекта - обьект = 20,00.00.13.00.00.255,01 , 20,00.00.13.00.00.255,02 ,  20,00.00.13.00.00.255,06
        public string analysis20_00_00_13_00_00_255_01(string answer)
        {
            string strResult = string.Empty;
            // answer must not be null: Replace runs before the try, so a null reaches the caller
            // as an exception instead of being caught.
            answer = answer.Replace(" ", "");
            try
            {
                // Because the test is <= 0, a marker found at index 0 counts as missing too.
                if (answer.IndexOf("E6E700") <= 0) return "Код ошибки нет E6E700";
                int e6e700;

                e6e700 = answer.IndexOf(BasicClass.titleNormalAnswer); //Определим положение титула
                if (e6e700 <= 0) return "Код ошибки не определен заголовок ответа";

                // Skips 8 hex characters past the start of titleNormalAnswer, so stringTemp begins
                // at the data type byte.
                var stringTemp = answer.Substring(e6e700 + 8, answer.Length - e6e700 - 8);

                if (stringTemp.Substring(0, 2) != "09") return "ERROR TYPE RESPONSE"; //тип ответа не строка OCTET STRING так как 09

                // The byte after the type gives the string length in bytes; each byte is two hex
                // characters.
                int lenghtString = (int)BasicClass.HexToInt(stringTemp.Substring(2, 2)); //длина строки
                // Example: length "05" makes 6 + 10 = 16 the minimum length of stringTemp; a
                // shorter reply returns the message instead of failing in Substring.
                if (6 + 2 * lenghtString > stringTemp.Length) return "incorrect response length"; //ошибка проверки длины сообщения


                // Takes the 2 * length hex characters after the type and length bytes and converts
                // them to text.
                return BasicClass.convertOctetStringToCharString(stringTemp.Substring(4, 2 * lenghtString));
            }
            catch
            {

                // Any parse exception, such as a reply too short for the Substring calls, gives an
                // empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Splits a block reply into fixed 18-hex-character records, 9 bytes each, joined by "$".
        /// It returns an empty string when there is no "E6E700" marker or no signBlockAnswer, or on
        /// any parse error.
        /// </summary>
        public string analysis15_00_00_40_00_00_255_02(string answer)
        {

            string str1 = string.Empty;
            answer = answer.Replace(" ", "");

            try
            {
                if (answer.IndexOf("E6E700") <= 0) return string.Empty;
                int e6e700 = -1;
                e6e700 = answer.IndexOf(BasicClass.signBlockAnswer);


                if (e6e700 > 0)
                {
                    // Parses the hex digits as hex, and the value is not used afterwards.
                    int baseByteTemp = (int)BasicClass.HexToInt(answer.Substring(e6e700 + 8, 2));
                    //second byte block  информация о размере блока
                    int countParametrs = (int)BasicClass.HexToInt(answer.Substring(e6e700 + 10, 2));


                    for (int i = 0; i < countParametrs; i++)
                    {
                        if (i < countParametrs - 1)
                        {
                            // Records start 12 characters after the block marker. With
                            // countParametrs = 3 they are read at offsets +12, +30 and +48 and
                            // give "r1$r2$r3". The last record has no trailing "$".
                            str1 = str1 + answer.Substring(e6e700 + 10 + 2 + i * 18, 18) + "$";
                        }
                        else str1 = str1 + answer.Substring(e6e700 + 10 + 2 + i * 18, 18);
                    }
                }
                return str1;
            }
            catch
            {
                return string.Empty;
            }

        }

        // анализ результата содержимого объекта  Таблица активных сезонных профилей - обьект = 20,00.00.13.00.00.255,03
        public string analysis20_00_00_13_00_00_255_03(string answer)
        {
            // Null or empty input returns an empty string before any parsing.
            if (string.IsNullOrEmpty(answer)) return string.Empty;
            string result = string.Empty;
            int answerIndexTemp = 0;
            answer = answer.Replace(" ", "");
            try
            {
                answerIndexTemp = answer.IndexOf("E6E700"); //Определим положение титула
                if (answerIndexTemp <= 0) return string.Empty;

                // Drops everything through the 6-character marker and also the last 6 hex
                // characters, so later searches and offsets work on the middle part only.
                answer = answer.Substring(answerIndexTemp + 6, answer.Length - answerIndexTemp - 6 - 6);
                int counter = -1;
                counter = answer.IndexOf(BasicClass.signBlockAnswer);
                int counterUan = -1;
                counterUan = answer.IndexOf(BasicClass.signUanBlockAnswer);
                int countRecord = -1;
                countRecord = answer.IndexOf(BasicClass.signEndBlockAnswer);
                // The data branch runs when a data block or end-block marker is present and no
                // failure block is present.
                if ((counter >= 0) || (countRecord >= 0)) //если не ошибка и есть блок с данными или end block
                {
                    if (counterUan < 0) // нет блока с описанием неудачного действия
                    {
                        // The 8 hex characters after the block marker hold the number of profiles.
                        // For example, "00000001" selects the single-profile path.
                        int countOfProfile = (int)BasicClass.HexToInt(answer.Substring(counter + 8, 8));
                        string resultString = string.Empty;
                        resultString = answer.Substring(counter + 8 + 8, answer.Length - counter - 8 - 8);
                        // For one profile, 4 count characters and 4 more header characters are
                        // skipped before splitting. For several profiles, only the 4 count
                        // characters are skipped.
                        if (countOfProfile == 1)
                        {
                            int count = (int)BasicClass.HexToInt(resultString.Substring(0, 4));
                            resultString = resultString.Substring(4, resultString.Length - 4);
                            int dateFlagStart = (int)BasicClass.HexToInt(resultString.Substring(0, 2));
                            int DatestrartWinter = (int)BasicClass.HexToInt(resultString.Substring(2, 2));
                            resultString = resultString.Substring(4, resultString.Length - 4);
                            result = BasicClass.decompositionString(resultString, "020309");
                            return result;
                        }
                        else if (countOfProfile > 1)
                        {
                            int count = (int)BasicClass.HexToInt(resultString.Substring(0, 4));
                            resultString = resultString.Substring(4, resultString.Length - 4);
                            result = BasicClass.decompositionString(resultString, "020309");
                            return result;
                        }
                    }
                }
                // Failure block without a data block: two bytes after the marker are parsed and
                // skipped, and the rest is split the same way.
                if ((counterUan >= 0) && (counter < 0))
                {
                    BasicClass.HexToInt(answer.Substring(counterUan + 8, 2)); // первый байт
                    BasicClass.HexToInt(answer.Substring(counterUan + 8 + 2, 2));
                    result = BasicClass.decompositionString(answer.Substring(counterUan + 8 + 2 + 2, answer.Length - counterUan - 8 - 2 - 2), "020309");
                    return result;
                }

                return result;
            }
            catch
            {
                // Malformed replies that make Substring or HexToInt throw come back as an empty
                // string.
                return string.Empty;
            }

        }

        // анализ результата содержимого объекта  Таблица активных недельных профилей - обьект = 20,00.00.13.00.00.255,04
        public string analysis20_00_00_13_00_00_255_04(string answer)
        {
            if (string.IsNullOrEmpty(answer)) return string.Empty;
            string result = string.Empty;
            int answerIndexTemp = 0;
            answer = answer.Replace(" ", "");
            try
            {
                answerIndexTemp = answer.IndexOf("E6E700"); //Определим положение титула
                if (answerIndexTemp <= 0) return string.Empty;
                // Unlike _03, only the prefix through the marker is dropped here; the end of the
                // reply is kept.
                answer = answer.Substring(answerIndexTemp + 6, answer.Length - answerIndexTemp - 6);
                int counter = -1;
                counter = answer.IndexOf(BasicClass.signBlockAnswer);
                int countRecord = -1;
                countRecord = answer.IndexOf(BasicClass.signEndBlockAnswer);
                int counterUan = -1;
                counterUan = answer.IndexOf(BasicClass.signUanBlockAnswer);
                if ((counter >= 0) || (countRecord >= 0))  //если не ошибка и есть блок с данными или end block
                {
                    if (counterUan < 0) // нет блока с описанием неудачного действия
                    {
                        // Offsets here are fixed from the start of the trimmed answer rather than
                        // relative to the block marker: 8 characters of block header, then 8 for
                        // the profile count.
                        int countOfProfile = (int)BasicClass.HexToInt(answer.Substring(8, 8));
                        string resultString = string.Empty;
                        resultString = answer.Substring(16, answer.Length - 8 - 8);
                        if (countOfProfile == 1)
                        {
                            int count = (int)BasicClass.HexToInt(resultString.Substring(0, 4));
                            resultString = resultString.Substring(4, resultString.Length - 4);
                            int dateFlagStart = (int)BasicClass.HexToInt(resultString.Substring(0, 2));
                            int DatestrartWinter = (int)BasicClass.HexToInt(resultString.Substring(2, 2));
                            // The single-profile path also drops the last 6 hex characters before
                            // splitting on "020809".
                            resultString = resultString.Substring(4, resultString.Length - 4 - 6);
                            result = BasicClass.decompositionString(resultString, "020809");
                            return result;
                        }
                        else if (countOfProfile > 1)
                        {
                            int count = (int)BasicClass.HexToInt(resultString.Substring(0, 4));
                            resultString = resultString.Substring(4, resultString.Length - 4);
                            result = BasicClass.decompositionString(resultString, "020809");
                            return result;
                        }
                    }
                }
                // This mirrors _03 but splits with the "020809" pattern.
                if ((counterUan >= 0) && (counter < 0))  //есть блок uan - код ошибки неудачно формируется отказ операции
                {
                    BasicClass.HexToInt(answer.Substring(counterUan + 8, 2)); // первый байт
                    BasicClass.HexToInt(answer.Substring(counterUan + 8 + 2, 2));
                    result = BasicClass.decompositionString(answer.Substring(counterUan + 8 + 2 + 2, answer.Length - counterUan - 8 - 2 - 2), "020809");
                    return result;
                }
                return result;
            }
            catch
            {
                return string.Empty;
            }

        }

        // анализ результата содержимого объекта  Таблица активных суточных профилей - обьект = 20,00.00.13.00.00.255,05
        public string analysis20_00_00_13_00_00_255_05(string answer)
        {
            if (string.IsNullOrEmpty(answer)) return string.Empty;
            string result = string.Empty;
            int answerIndexTemp = 0;
            answer = answer.Replace(" ", "");
            try
            {
                // The answer is not trimmed here; every offset below is counted from the marker
                // position inside the full string.
                answerIndexTemp = answer.IndexOf("E6E700"); //Определим положение титула
                if (answerIndexTemp <= 0) return string.Empty;
                int counter = -1;
                counter = answer.IndexOf(BasicClass.signBlockAnswer);
                int countRecord = -1;
                countRecord = answer.IndexOf(BasicClass.signEndBlockAnswer);
                int counterUan = -1;
                counterUan = answer.IndexOf(BasicClass.signUanBlockAnswer);
                string resstring = string.Empty;
                // Uses > 0, so markers found at index 0 do not count; this differs from the >= 0
                // tests in _03 and _04.
                if ((counter > 0) || (countRecord > 0))  //если не ошибка и есть блок с данными или end block
                {
                    if (counterUan < 0) // нет блока с описанием неудачного действия
                    {
                        // Skips the 6 marker characters and 8 more, so resstring starts at the
                        // 8-character profile count.
                        resstring = answer.Substring(answerIndexTemp + 6 + 8, answer.Length - answerIndexTemp - 6 - 8);
                        int countOfProfile = (int)BasicClass.HexToInt(resstring.Substring(0, 8));
                        if (countOfProfile == 1)
                        {
                            resstring = resstring.Substring(8, resstring.Length - 8);
                            int count = (int)BasicClass.HexToInt(resstring.Substring(0, 4));
                            int dateFlagStart = (int)BasicClass.HexToInt(resstring.Substring(4, 2));
                            int DatestrartWinter = (int)BasicClass.HexToInt(resstring.Substring(6, 2));
                            // After skipping 8 header characters, the last 6 hex characters are
                            // also dropped before decompositionStringMod splits on "020211".
                            resstring = resstring.Substring(8, resstring.Length - 8 - 6);

                            result = BasicClass.decompositionStringMod(resstring, "020211");
                            return result;
                        }
                        else if (countOfProfile > 1)
                        {
                            // Rebuilds resstring from the answer, then removes the 8-character
                            // count and 4 more characters, and trims the last 6 before splitting.
                            resstring = answer.Substring(answerIndexTemp + 6 + 8, answer.Length - answerIndexTemp - 6 - 8);
                            countOfProfile = (int)BasicClass.HexToInt(resstring.Substring(0, 8));
                            resstring = resstring.Substring(8, resstring.Length - 8);
                            resstring = resstring.Substring(4, resstring.Length - 4 - 6);
                            result = BasicClass.decompositionStringMod(resstring, "020211");
                            return result;
                        }
                    }
                }
                // The failure path runs when a failure block is present and either the data or the
                // end-block marker is missing. It skips two bytes and splits the rest.
                if (((counter < 0) || (countRecord < 0)) && (counterUan > 0))
                {
                    resstring = answer.Substring(answerIndexTemp + 6 + 8, answer.Length - answerIndexTemp - 6 - 8);
                    BasicClass.HexToInt(resstring.Substring(0, 2)); // первый байт
                    BasicClass.HexToInt(resstring.Substring(2, 2));
                    resstring = resstring.Substring(4, resstring.Length - 4);
                    result = BasicClass.decompositionStringMod(resstring, "020211");
                    return result;
                }
                         return result;
            }
            catch
            {
                return string.Empty;
            }
        }

        // анализ результата содержимого объекта  Дата активирования пассивного календаря - обьект = 20,00.00.13.00.00.255,10
        public string analysis20_00_00_13_00_00_255_10(string answer)
        {

            if (string.IsNullOrEmpty(answer)) return string.Empty;
            string result = string.Empty;
            int answerIndex = 0;
            answer = answer.Replace(" ", "");
            try
            {
                answerIndex = answer.IndexOf("E6E700"); //Определим положение титула
                // Returns message texts rather than an empty string when the marker or the title
                // is missing, so callers see why parsing stopped.
                if (answerIndex <= 0) return "Код ошибки нет E6E700";
                int e6e700;

                e6e700 = answer.IndexOf(BasicClass.titleNormalAnswer); //Определим положение титула
                if (e6e700 <= 0) return "Код ошибки не определен заголовок ответа";


                answer = answer.Substring(e6e700 + 8, answer.Length - e6e700 - 8);

                // Only a reply whose type byte is "09" and whose length byte is "0C" is accepted.
                // 0x0C is 12 bytes, which is why exactly 24 hex characters are taken.
                if (answer.Substring(0, 4) == "090C")
                {

                    // The 24 characters are returned as raw hex and are not converted to a date or
                    // text here.
                    result = answer.Substring(4, 24);

                    return result;
                }
                return string.Empty;


            }
            catch
            {
                return string.Empty;
            }

        }

        #region после этого объекта только статические методы для анализа ответов

        /// <summary>
        /// Static method helper: after the marker it expects "C70140", which the inline comment
        /// marks as an OK reply, and returns the single byte, as two hex characters, that follows.
        /// Any other prefix returns an empty string.
        /// </summary>
        public static string analysisMetod20_00_00_13_00_00_255_01(string answer)
        {
            string result = string.Empty;
            int answerIndex = 0;
            // There is no null check, and Replace runs outside the try, so a null answer throws to
            // the caller.
            answer = answer.Replace(" ", "");
            try
            {
                answerIndex = answer.IndexOf("E6E700"); //Определим положение титула
                if (answerIndex <= 0) return "Код ошибки нет E6E700";
                answer = answer.Substring(answerIndex + 6, answer.Length - answerIndex - 6);
                if (answer.Substring(0, 6) == "C70140")// C70140 - ответ = ок
                {

                    result = answer.Substring(6, 2);

                    return result;
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
