/*
 * Decodes hex meter responses for the class 11 object with the logical-name code
 * 00.00.11.00.00.255, selecting a decoder by a key string. createAllDictionary fills four lookup
 * tables. MetodDecoder and metodNameParametersToMetod then search them by exact key, using
 * typeRequest to pick the read table or the method table. Each decoder strips spaces, finds the
 * "E6E700" marker and cuts fields out by fixed character offsets. Failures come back as an empty
 * string or as an error text, not as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DefinitionLibrary;
using NLog.Filters;

namespace DecoderLibrary
{
    public class DecoderClassid11 : AbstraсtDecoderClass
    {
        // делегат для вывода сообщения в ListBox
        private DefinitionLibrary.dgaddItemListBox metodaddItemListBox;
        // коллекция для соответствия параметра метода и наименования другого метода на чтение

        private Dictionary<string, string> dictayNameParameters;
        // словарь для определения метода декодирования по логическому имени
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod;
        // массив имен для обращение к методу

        public Dictionary<string, string> dictayNameParametersToMetod;
        // массив для обращения к методу декодирования

        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod;

        /// <summary>
        /// Keeps the ListBox output delegate; the parameterless constructor leaves this field null.
        /// </summary>
        public DecoderClassid11(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }

        public DecoderClassid11()
        {

        }
        /// <summary>
        /// создание всех словарей 
        /// </summary>
        public override void createAllDictionary()
        {
            // All four tables must be built before either lookup method runs, because their
            // foreach loops over a still-null field would throw NullReferenceException.
            createDictayDecoderMetod();
            createdictayNameParameters();
            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();
        }
        /// <summary>
        /// определение метода декодирования 
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            // The search compares keys exactly and returns the first match. A typeRequest that is
            // neither Read nor Metod skips both loops and yields null.
            if (typeRequest == (int)eTypeRequest.Read)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> mp in dictayDecoderMetod)
                {
                    if (mp.Key == x)
                    {
                        return mp.Value;
                    }
                }
            }
            // The method table is created empty here, so every Metod request returns null.
            if (typeRequest == (int)eTypeRequest.Metod)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> mp in this.dictayDecoderMetodToMetod)
                {
                    if (mp.Key == x)
                    {
                        return mp.Value;
                    }
                }
            }

            return null;

        }
        /// <summary>
        /// возвращает имя параметра для запроса метода 
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            if (typeRequest == (int)eTypeRequest.Read)
            {
                foreach (KeyValuePair<string, string> mp in this.dictayNameParameters)
                {
                    if (mp.Key == x)
                    {
                        return mp.Value;
                    }
                }
            }

            if (typeRequest == (int)eTypeRequest.Metod)
            {
                foreach (KeyValuePair<string, string> mp in this.dictayNameParametersToMetod)
                {
                    if (mp.Key == x)
                    {
                        return mp.Value;
                    }
                }
            }
            // An unknown key gives an empty string, as does every Metod request, since that name
            // table is also empty.
            return string.Empty;
        }
        /// <summary>
        /// функции для создания словарей
        /// </summary>
        #region

        /// <summary>
        /// метод для словаря декодирования ответа для чтения
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            this.dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();

            // Each key is the class id, the logical-name code and the attribute number, joined by
            // commas. The names table shows that attribute 01 is the logical name.
            this.dictayDecoderMetod.Add("11,00.00.11.00.00.255,01", analysis11_00_00_11_00_00_255_01);
            this.dictayDecoderMetod.Add("11,00.00.11.00.00.255,02", analysis11_00_00_11_00_00_255_02);

            return this.dictayDecoderMetod;
        }

        /// <summary>
        /// метод для словаря имен параметров для запроса на чтение
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> createdictayNameParameters()
        {
            this.dictayNameParameters = new Dictionary<string, string>();

            this.dictayNameParameters.Add("11,00.00.11.00.00.255,01", "Логическое имя оюъеккта");
            this.dictayNameParameters.Add("11,00.00.11.00.00.255,02", "Записи спец. дней");

            return this.dictayNameParameters;
        }

        /// <summary>
        /// метод для словаря декодирования ответа от запроса метода 
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            this.dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();

            return this.dictayDecoderMetodToMetod;
        }

        /// <summary>
        /// метод для заполнения словаря параметров для запроса методов
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            this.dictayNameParametersToMetod = new Dictionary<string, string>();

            return this.dictayNameParametersToMetod;
        }
        #endregion
        #region
        public string analysis11_00_00_11_00_00_255_02(string answer)
        {
            string Result = String.Empty;
            int indexPos = 0;
            // A null answer throws here, before the try block, so the caller receives the
            // exception.
            answer = answer.Replace(" ", "");

            try
            {

                indexPos = answer.IndexOf("E6E700");

                // A result of 0 is rejected as well as -1, so the marker must be preceded by at
                // least one character.
                if (indexPos <= 0)
                {
                    return string.Empty;
                }
                // Only the text after the 6-character marker is kept, and all later offsets count
                // from there.
                answer = answer.Substring(indexPos + 6, answer.Length - indexPos - 6);

                int nFlagWrapper = 0;
                // проверить простая форма или обертка АРК
                // дополнительный байт , должен быть 0 иначе сущность в обертке

                if (answer.Substring(0, 6) == "C402C1")
                {
                    nFlagWrapper = 1;
                }

                if (nFlagWrapper == 0)
                {
                    // Drops 8 characters from the front and 6 from the end. For example, a
                    // 30-character string leaves the 16 characters from index 8 to 23.
                    answer = answer.Substring(8, answer.Length - 8 - 6);

                    int nDay = 0;
                    int nMonth = 0;

                    // The array tag and its element count (hex, as the other counts); nDay and
                    // nMonth are used only as a check that they parse.
                    nDay = Convert.ToInt32(answer.Substring(0, 2));
                    nMonth = (int)BasicClass.HexToInt(answer.Substring(2, 2));
                    // The 6 characters at index 4 act as the element separator. Splitting also
                    // starts at index 4, so the first piece is always empty and is skipped. For
                    // example, "020312AA020312BB" gives "$020312AA$020312BB".
                    string sCod = answer.Substring(4, 6);

                    string[] strParam;


                    // sCod holds only hex digits, so the regex pattern matches literally.
                    strParam = Regex.Split(answer.Substring(4, answer.Length - 4), sCod);

                    for (int i = 0; i < strParam.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(strParam[i]))
                        {
                            Result = Result + "$" + sCod + strParam[i];
                        }
                    }
                    return Result;
                }
                if (nFlagWrapper == 1)
                {
                    answer = answer.Substring(8, answer.Length - 8 - 6);

                    // The first 8 characters are read as a hex number. When it equals 1, the data
                    // starts at index 16; otherwise it starts at index 12.
                    int nLengthParam = (int)BasicClass.HexToInt(answer.Substring(0, 8));

                    int nIndexBlock = 12;

                    if (nLengthParam == 1)
                    {
                        nIndexBlock = 16;
                    }

                    // The remaining text and the separator "020312" go to
                    // BasicClass.decompositionString, and its result is returned unchanged.
                    Result = BasicClass.decompositionString(answer.Substring(nIndexBlock, answer.Length - nIndexBlock), "020312");

                   
                    return Result;
                }
                return string.Empty;
            }
            catch
            {
                // Any exception, such as a Substring call on a response that is too short, ends as
                // an empty string.
                return string.Empty;
            }
        }

        public string analysis11_00_00_11_00_00_255_01(string answer)
        {
            // A null answer throws here, outside the try block.
            answer = answer.Replace(" ", "");

            try
            {

                // Only the marker's presence is checked. A response that contains it returns an
                // empty string, and one without it returns the error text.
                if (answer.IndexOf("E6E700") <= 0)
                {

                    return "Код ошибки нет E6E700";
                }


                return string.Empty;

            }
            catch (SystemException er)
            {
                // The reply contains the exception's message, source and stack trace joined by
                // spaces.
                return "Код ошибки : " + er.Message + " " + er.Source + " " + er.StackTrace.ToString();
            }
        }
        #endregion

    




    }

}
