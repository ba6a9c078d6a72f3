using System;
using System.Collections.Generic;
using DefinitionLibrary;


namespace DecoderLibrary
{
    /// <summary>
    /// класс для расшифровки класса id = 15, (Association  LN )
    /// Ассоциация LN является классом DLMS/COSEM для определения отдельной связи между клиентом и сервером на логическом уровне. 
    /// Он определяет отдельное приложение, представленное логическим устройством сервера, и связанные методы доступа для этого приложения.
    /// Таблица 59
    /// Атрибут Data Type Class Access Rights
    ///  * Role 0 Role 1 Role 2
    /// 1. Logical_name OCTET STRING 15 Read Read Read
    /// 2. Object_list Array 15 Read None None
    /// 3. Associated_partners_id structure 15 Read None None
    /// 4. Application_context_name application-context-name 15 Read None None
    /// 5. xDLMS_context_info xDLMS-context-info 15 Read None None
    /// 6. Authentication_mechanism_name Authentication-mechanism-name 15 Read None None
    /// 7. Secret OCTET STRING 15 Read None None
    /// 9. Security_setup_reference 15 Read Read Read
    /// 8. Association_status 15 Read Read Read
    /// 
    /// METHOD ACCESS RIGHTS
    /// Метод Метод Role 0 Действующий объект 'Настройки безопасности' * 
    /// Role 1  Метод сервера Role 2
    /// 1. reply_to_HLS_authentication Access Method: (f_data, type: octet-string)→f_ResultS 4 authenticated None authenticated
    /// 2. change_HLS_secret Access Method: (input: octet-string) → () 3 authenticated None authenticated
    /// 3. add_object Access Method: Object_List_Element → () 1 authenticated None none
    /// 4. remove_object Access Method: Object_List_Element → () 2 authenticated None none
    /// 
    /// </summary>
    public class DecoderClassid15 : AbstraсtDecoderClass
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
        /// Without a delegate, metodaddItemListBox stays null.
        /// </summary>
        public DecoderClassid15() { 
        }
        public DecoderClassid15(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }
        /// <summary>
        /// создание всех словарей 
        /// </summary>
        public override void createAllDictionary()
        {
            // All four dictionaries must exist before MetodDecoder or metodNameParametersToMetod
            // is called, because both iterate them without a null check.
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

            // Lookup is a linear scan over the pairs. The result is the same as an indexer lookup,
            // but a missing key gives null instead of throwing.
            if (typeRequest == (int)eTypeRequest.Read)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> mp in this.dictayDecoderMetod)
                {
                    if (mp.Key == x)
                    {
                        return mp.Value;
                    }
                }
            }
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
            // Returns a display name for the read or method key. Unknown keys give an empty
            // string.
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
            // Decoders cover instances 00–02 only, while names are registered for 00–04. A read of
            // instances 03 or 04 therefore gets a name but a null decoder. Attributes 03–07 reuse
            // the object-list parser, and 08–09 have no decoder.
            this.dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();

            this.dictayDecoderMetod.Add("15,00.00.40.00.00.255,01", analysis15_00_00_40_00_00_255_01);
            this.dictayDecoderMetod.Add("15,00.00.40.00.01.255,01", analysis15_00_00_40_00_00_255_01);
            this.dictayDecoderMetod.Add("15,00.00.40.00.02.255,01", analysis15_00_00_40_00_00_255_01);

            this.dictayDecoderMetod.Add("15,00.00.40.00.00.255,02", analysis15_00_00_40_00_00_255_02);

            this.dictayDecoderMetod.Add("15,00.00.40.00.01.255,02", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.02.255,02", analysis15_00_00_40_00_00_255_02);

            this.dictayDecoderMetod.Add("15,00.00.40.00.00.255,03", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.01.255,03", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.02.255,03", analysis15_00_00_40_00_00_255_02);

            this.dictayDecoderMetod.Add("15,00.00.40.00.00.255,04", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.01.255,04", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.02.255,04", analysis15_00_00_40_00_00_255_02);

            this.dictayDecoderMetod.Add("15,00.00.40.00.00.255,05", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.01.255,05", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.02.255,05", analysis15_00_00_40_00_00_255_02);

            this.dictayDecoderMetod.Add("15,00.00.40.00.00.255,06", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.01.255,06", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.02.255,06", analysis15_00_00_40_00_00_255_02);

            this.dictayDecoderMetod.Add("15,00.00.40.00.00.255,07", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.01.255,07", analysis15_00_00_40_00_00_255_02);
            this.dictayDecoderMetod.Add("15,00.00.40.00.02.255,07", analysis15_00_00_40_00_00_255_02);


            return this.dictayDecoderMetod;
        }

        /// <summary>
        /// метод для словаря имен параметров для запроса на чтение
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> createdictayNameParameters()
        {
            this.dictayNameParameters = new Dictionary<string, string>();

            this.dictayNameParameters.Add("15,00.00.40.00.00.255,01", "Логическое имя объекта");
            this.dictayNameParameters.Add("15,00.00.40.00.00.255,02", "Список объектов");
            this.dictayNameParameters.Add("15,00.00.40.00.00.255,03", "Идентификатор партнера");
            this.dictayNameParameters.Add("15,00.00.40.00.00.255,04", "Имя контекста приложения");
            this.dictayNameParameters.Add("15,00.00.40.00.00.255,05", "xDLMS_context_info");
            this.dictayNameParameters.Add("15,00.00.40.00.00.255,06", "Имя алгоритма подлинности");
            this.dictayNameParameters.Add("15,00.00.40.00.00.255,07", "Секрет (пароль)");
            this.dictayNameParameters.Add("15,00.00.40.00.00.255,08", "Статус соединения");
            this.dictayNameParameters.Add("15,00.00.40.00.00.255,09", "Ссылки на объект 'Настройки безопасности'");


            this.dictayNameParameters.Add("15,00.00.40.00.01.255,01", "Логическое имя объекта");
            this.dictayNameParameters.Add("15,00.00.40.00.01.255,02", "Список объектов");
            this.dictayNameParameters.Add("15,00.00.40.00.01.255,03", "Идентификатор партнера");
            this.dictayNameParameters.Add("15,00.00.40.00.01.255,04", "Имя контекста приложения");
            this.dictayNameParameters.Add("15,00.00.40.00.01.255,05", "xDLMS_context_info");
            this.dictayNameParameters.Add("15,00.00.40.00.01.255,06", "Имя алгоритма подлинности");
            this.dictayNameParameters.Add("15,00.00.40.00.01.255,07", "Секрет (пароль)");
            this.dictayNameParameters.Add("15,00.00.40.00.01.255,08", "Статус соединения");
            this.dictayNameParameters.Add("15,00.00.40.00.01.255,09", "Ссылки на объект 'Настройки безопасности'");

            this.dictayNameParameters.Add("15,00.00.40.00.02.255,01", "Логическое имя объекта");
            this.dictayNameParameters.Add("15,00.00.40.00.02.255,02", "Список объектов");
            this.dictayNameParameters.Add("15,00.00.40.00.02.255,03", "Идентификатор партнера");
            this.dictayNameParameters.Add("15,00.00.40.00.02.255,04", "Имя контекста приложения");
            this.dictayNameParameters.Add("15,00.00.40.00.02.255,05", "xDLMS_context_info");
            this.dictayNameParameters.Add("15,00.00.40.00.02.255,06", "Имя алгоритма подлинности");
            this.dictayNameParameters.Add("15,00.00.40.00.02.255,07", "Секрет (пароль)");
            this.dictayNameParameters.Add("15,00.00.40.00.02.255,08", "Статус соединения");
            this.dictayNameParameters.Add("15,00.00.40.00.02.255,09", "Ссылки на объект 'Настройки безопасности'");

            this.dictayNameParameters.Add("15,00.00.40.00.03.255,01", "Логическое имя объекта");
            this.dictayNameParameters.Add("15,00.00.40.00.03.255,02", "Список объектов");
            this.dictayNameParameters.Add("15,00.00.40.00.03.255,03", "Идентификатор партнера");
            this.dictayNameParameters.Add("15,00.00.40.00.03.255,04", "Имя контекста приложения");
            this.dictayNameParameters.Add("15,00.00.40.00.03.255,05", "xDLMS_context_info");
            this.dictayNameParameters.Add("15,00.00.40.00.03.255,06", "Имя алгоритма подлинности");
            this.dictayNameParameters.Add("15,00.00.40.00.03.255,07", "Секрет (пароль)");
            this.dictayNameParameters.Add("15,00.00.40.00.03.255,08", "Статус соединения");
            this.dictayNameParameters.Add("15,00.00.40.00.03.255,09", "Ссылки на объект 'Настройки безопасности'");

            this.dictayNameParameters.Add("15,00.00.40.00.04.255,01", "Логическое имя объекта");
            this.dictayNameParameters.Add("15,00.00.40.00.04.255,02", "Список объектов");
            this.dictayNameParameters.Add("15,00.00.40.00.04.255,03", "Идентификатор партнера");
            this.dictayNameParameters.Add("15,00.00.40.00.04.255,04", "Имя контекста приложения");
            this.dictayNameParameters.Add("15,00.00.40.00.04.255,05", "xDLMS_context_info");
            this.dictayNameParameters.Add("15,00.00.40.00.04.255,06", "Имя алгоритма подлинности");
            this.dictayNameParameters.Add("15,00.00.40.00.04.255,07", "Секрет (пароль)");
            this.dictayNameParameters.Add("15,00.00.40.00.04.255,08", "Статус соединения");
            this.dictayNameParameters.Add("15,00.00.40.00.04.255,09", "Ссылки на объект 'Настройки безопасности'");

            return this.dictayNameParameters;
        }

        /// <summary>
        /// метод для словаря декодирования ответа от запроса метода 
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            this.dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();

            // Only method 1 of instance 00 has a decoder. Every other method key, including names
            // registered below, resolves to null.
            this.dictayDecoderMetodToMetod.Add("15,00.00.40.00.00.255,01", analysisAnswerMetod15_00_00_40_00_00_255_01);

            return this.dictayDecoderMetodToMetod;
        }

        /// <summary>
        /// метод для заполнения словаря параметров для запроса методов
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            // Each Add throws ArgumentException on a duplicate key, so each instance/method pair
            // must appear once.
            dictayNameParametersToMetod = new Dictionary<string, string>();

            this.dictayNameParametersToMetod.Add("15,00.00.40.00.00.255,01", "Ответ на проверку подлинности");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.00.255,02", "Изменение пароля");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.00.255,03", "Добавление объекта");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.00.255,04", "Удаление объекта");

            dictayNameParametersToMetod.Add("15,00.00.40.00.01.255,01", "Ответ на проверку подлинности");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.01.255,02", "Изменение пароля");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.01.255,03", "Добавление объекта");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.01.255,04", "Удаление объекта");

            dictayNameParametersToMetod.Add("15,00.00.40.00.02.255,01", "Ответ на проверку подлинности");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.02.255,02", "Изменение пароля");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.02.255,03", "Добавление объекта");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.02.255,04", "Удаление объекта");

            dictayNameParametersToMetod.Add("15,00.00.40.00.03.255,01", "Ответ на проверку подлинности");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.03.255,02", "Изменение пароля");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.03.255,03", "Добавление объекта");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.03.255,04", "Удаление объекта");

            dictayNameParametersToMetod.Add("15,00.00.40.00.04.255,01", "Ответ на проверку подлинности");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.04.255,02", "Изменение пароля");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.04.255,03", "Добавление объекта");
            this.dictayNameParametersToMetod.Add("15,00.00.40.00.04.255,04", "Удаление объекта");

            return this.dictayNameParametersToMetod;
        }
        #endregion

        #region
        /// <summary>
        /// методы для декодирования обмена для ОБЪЕКТА асоциации
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public string analysis15_00_00_40_00_00_255_01(string answer)
        {
            answer = answer.Replace(" ", "");

            try
            {
                int nIndex = 0;

                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }

                // The header must appear after position 0. nIndex is then the base for fixed
                // offsets: the status byte at +6, ba1 at +8 and the length byte at +10.
                if ((nIndex = answer.IndexOf(BasicClass.titleNormalAnswer)) <= 0)
                {

                    return "Код ошибки не определен заголовок ответа";

                }
                // код ошибки 
                if (BasicClass.str_To_Byte(answer.Substring(nIndex + 6, 2))[0] != 0)
                {
                    return "код ошбки не 00";
                }
                byte ba1 = BasicClass.str_To_Byte(answer.Substring(nIndex + 8, 2))[0];
                byte ba3 = BasicClass.str_To_Byte(answer.Substring(nIndex + 10, 2))[0];
                // The check compares nIndex + 2·ba3 with the length, but the substring below
                // starts at nIndex + 12 and takes 2·ba3 characters. A short response can still
                // pass the check and then throw inside Substring, which lands in the catch.
                if ((nIndex + 2 * ba3) > answer.Length)
                {
                    return "incorrect response length";
                }
                // The length byte ba3 is a byte count, so 2·ba3 hex characters are returned. With
                // ba3 = 6, 12 hex characters (6 bytes) are returned.
                return answer.Substring((nIndex + 12), 2 * ba3).ToString();

            }
            catch (SystemException er)
            {
                // The exception text, source and stack trace go into the returned string, and the
                // "TIMEZONE" label appears here even though this is an association decoder.
                return "Код ошибки TIMEZONE: " + er.Message + " " + er.Source + " " + er.StackTrace.ToString();
            }
        }

        /// <summary>
        /// Splits an array answer into fixed 18-character (9-byte) elements joined with "$" and no
        /// trailing "$". When the block marker is absent, the result is empty.
        /// </summary>
        public string analysis15_00_00_40_00_00_255_02(string answer)
        {
            string Result = string.Empty;

            answer = answer.Replace(" ", "");
            int nIndex = 0;

            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return string.Empty;
                }
                nIndex = answer.IndexOf(BasicClass.signBlockAnswer);

                if (nIndex > 0)
                {

                    // leleAnswer is parsed as hex and not used afterwards.
                    int leleAnswer = (int)BasicClass.HexToInt(answer.Substring(nIndex + 8, 2));

                    // The element count is a single byte, so it ranges from 0 to 255. A count of 0
                    // gives an empty string.
                    int nCountElements = (int)BasicClass.HexToInt(answer.Substring(nIndex + 10, 2));

                    for (int i = 0; i < nCountElements; i++)
                    {


                        if (i < nCountElements - 1)
                        {
                            // Element i starts at nIndex + 12 + 18·i, so the first element is read
                            // from +12, right after the count. For
                            // example, with nIndex = 10 and a count of 2, the elements are taken
                            // at 22 and 40.
                            Result = Result + answer.Substring(nIndex + 10 + 2 + i * 18, 18) + "$";
                        }
                        else
                        {
                            Result += answer.Substring(nIndex + 10 + 2 + i * 18, 18);
                        }

                    }
                }

                return Result;
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion
        #region
        /// <summary>
        /// методы для декодирования обмена для ответов методов ассоциации
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public string analysisAnswerMetod15_00_00_40_00_00_255_01(string answer)
        {
            // Returns the 32-hex-character (16-byte) octet string from a method reply, or empty on
            // any mismatch or exception.
            int posIndex = 0;

            answer = answer.Replace(" ", "");

            try
            {

                posIndex = answer.IndexOf("E6E700");

                if (posIndex <= 0)
                {
                    return string.Empty;
                }
                // Offsets from here on are relative to the text after "E6E700".
                answer = answer.Substring(posIndex + 6, answer.Length - posIndex - 6);

                // The reply must carry the "method with parameters" header, but its position is
                // not used. Only its presence matters.
                if (answer.IndexOf(BasicClass.signTitleNormalMetodWhithParameters) < 0)
                {
                    return string.Empty;
                }

                int nPosIndex = -1;

                // The first occurrence of "01000910" is taken as the start: 0x09 marks an octet
                // string and 0x10 gives its length of 16 bytes. The 8 marker characters are
                // skipped, and exactly 32 characters follow. A shorter tail throws and returns
                // empty.
                nPosIndex = answer.IndexOf("01" + "00" + "09" + "10");

                if (nPosIndex < 0)
                {
                    return string.Empty;
                }

                return answer.Substring(nPosIndex + 8, 32);
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion



    }
}
