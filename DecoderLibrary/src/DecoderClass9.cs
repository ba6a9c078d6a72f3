/*
 * Turns hex response strings into text results. DecoderClass9 keeps string-keyed dictionaries that
 * map a request key to a decoding delegate and to a display name, and MetodDecoder and
 * metodNameParametersToMetod pick a dictionary by typeRequest and look the key up.
 * createAllDictionary must run before either lookup, because the dictionaries are only created
 * there. The two analysis methods check the response header, cut out the payload between a fixed
 * offset and a six-character tail, and return it raw or split into parts that stringStuct parses
 * into '$'-joined fields. DecoderClassAssociation separately extracts a 32-character block from a
 * response.
 */
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DecoderLibrary
{
    public class DecoderClass9 : AbstraсtDecoderClass
    {

        /// <summary>
        /// Добавление строки из расшифрованного ответа в списоквывода
        /// </summary>
        private dgaddItemListBox metodaddItemListBox;


        /// <summary>
        /// Maps each request key to a readable name; its keys are the same strings used in
        /// dictayDecoderMetod, so one key resolves to both a decoder and a label.
        /// </summary>
        private Dictionary<string, string> dictayNameParameters;


        /// <summary>
        /// Request key to decoder delegate, searched when typeRequest is 1.
        /// </summary>
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod;


        /// <summary>
        /// Searched when typeRequest is 0; createdictayNameParametersToMetod creates it empty.
        /// </summary>
        public Dictionary<string, string> dictayNameParametersToMetod;


        /// <summary>
        /// Searched by MetodDecoder when typeRequest is 0; createDictayDecoderMetodToMetod creates
        /// it empty.
        /// </summary>
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod;


        public DecoderClass9(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }


        /// <summary>
        /// Each create method builds an independent dictionary, so their order does not matter, but
        /// this must run before any lookup: a foreach over a still-null dictionary throws
        /// NullReferenceException.
        /// </summary>
        public override void createAllDictionary()
        {
            createDictayDecoderMetod();
            createdictayNameParameters();
            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();
        }

        /// <summary>
        /// Replaces any earlier dictionary with a new empty one and returns the same instance the
        /// field holds, so the caller and the class share it.
        /// </summary>
        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            dictayNameParametersToMetod = new Dictionary<string, string>();
            return dictayNameParametersToMetod;
        }


        /// <summary>
        /// typeRequest 1 searches dictayDecoderMetod, 0 searches dictayDecoderMetodToMetod, and any
        /// other value returns null at once. The loop compares keys with ordinal equality and
        /// returns the first match, so a missing key also gives null. For example,
        /// "09,00.00.10.00.106.255,02" with typeRequest 1 returns
        /// analysis09_00_00_10_00_106_255_02.
        /// </summary>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            switch (typeRequest)
            {
                case 1:
                    foreach (KeyValuePair<string, dgDecoderMetod> item in dictayDecoderMetod)
                    {
                        if (item.Key == x)
                        {
                            return item.Value;
                        }
                    }
                    break;
                case 0:
                    foreach (KeyValuePair<string, dgDecoderMetod> item in dictayDecoderMetodToMetod)
                    {
                        if (item.Key == x)
                        {
                            return item.Value;
                        }
                    }
                    break;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Same selection as MetodDecoder, applied to the name dictionaries, but a miss or an
        /// unknown typeRequest yields string.Empty instead of null.
        /// </summary>
        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            switch (typeRequest)
            {
                case 1:
                    foreach (KeyValuePair<string, string> item in dictayNameParameters)
                    {
                        if (item.Key == x)
                        {
                            return item.Value;
                        }
                    }
                    break;
                case 0:
                    foreach (KeyValuePair<string, string> item in dictayNameParametersToMetod)
                    {
                        if (item.Key == x)
                        {
                            return item.Value;
                        }
                    }
                    break;
                default:
                    break;
            }
            return string.Empty;
        }


        /// <summary>
        /// Создает словарь для соответсвия кода запроса с декодером ответа
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();
            return dictayDecoderMetodToMetod;
        }

        /// <summary>
        /// Создает словарь для соответсвия кода запроса с декодером ответа
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            // Calling this again discards the earlier dictionary; Add throws ArgumentException on
            // a duplicate key, so each key may appear only once.
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();

            
            // One decoder is an instance method and the other is static; both convert to the same
            // delegate type.
            dictayDecoderMetod.Add("09,00.00.10.00.106.255,01", analysis09_00_00_10_00_106_255_01);
            dictayDecoderMetod.Add("09,00.00.10.00.106.255,02", analysis09_00_00_10_00_106_255_02);
          
            return dictayDecoderMetod;
        }

        /// <summary>
        /// Создает словарь для соответсвия кода запроса и наименования запроса
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();
            dictayNameParameters.Add("09,00.00.10.00.106.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("09,00.00.10.00.106.255,02", "Состояние выхода");
           
            return dictayNameParameters;
        }

        /// <summary>
        /// Returns either the decoded payload or a text starting with the error prefix, so callers
        /// can tell them apart only by content; SystemException failures never escape.
        /// </summary>
        public string analysis09_00_00_10_00_106_255_01(string answer)
        {
            string resultAnswer = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                //            E6 E7 00 C4 01 C1 00 0901090000600A0101FF0200020009000A 3237303730313130343031373730 01000200020411001200050906272200000F001200680904F2A7E52000000F02DD0009067900010276 0E06
                //проверка это нормальный ответ
                if (answer.IndexOf("E6E700") <= 0)
                {
                    // IndexOf gives -1 when the marker is absent, and the <= 0 test also rejects a
                    // marker found at index 0.
                    return "Код ошибки нет E6E700" + MethodBase.GetCurrentMethod().Name;
                }
                //получение длинны полезных данных
                int answerLength = answer.Length;
                int startPosition = 0;
                // titleNormalAnswer is searched separately; the status byte is read six characters
                // (three bytes) after the start of that match.
                startPosition = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (startPosition <= 0)
                {
                    return "Код ошибки не определен заголовок ответа" + MethodBase.GetCurrentMethod().Name;
                }
                // The first element of the str_To_Byte result is the status; any non-zero value
                // ends decoding with an error text.
                int errorCode = BasicClass.str_To_Byte(answer.Substring(startPosition + 6, 2))[0];
                if (errorCode != 0)
                {
                    return "код ошбки не 00" + BasicClass.str_To_Byte(answer.Substring(startPosition + 6, 2))?.ToString();
                }
                string answerPart = string.Empty;
                // Takes everything after the status byte except the last six characters (three
                // bytes). Example: a title at index 10 in a 40-character string gives a length of
                // 40 - 10 - 8 - 6 = 16. Input too short for this gives a negative length,
                // Substring throws ArgumentOutOfRangeException and the catch returns the error
                // text.
                answerPart = answer.Substring(startPosition + 6 + 2, answer.Length - startPosition - 6 - 2 - 6);


                // Only an 8-byte payload is accepted; its first four characters are dropped and
                // the remaining 12 characters (6 bytes) are returned as raw hex.
                if (answerPart.Length == 16)
                {
                    answerPart = answerPart.Substring(4, answerPart.Length - 4);
                }
                else
                {
                    return "Код ошибки  не найден ответ" + MethodBase.GetCurrentMethod().Name;
                }

                return answerPart;
            }
            catch (SystemException e)
            {
                // SystemException covers the range and index errors that Substring and array
                // access throw on short input, so a malformed response becomes text rather than an
                // exception.
                return "Код ошибки " + e.Message + e.Source + e.StackTrace.ToString() + MethodBase.GetCurrentMethod().Name; 
            }
        }

        /// <summary>
        /// Decodes a list response: a "00" status and a "01" marker, then a count byte, then count
        /// equal-length parts, each parsed by stringStuct and joined with '#'. Any other status or
        /// marker yields an empty string.
        /// </summary>
        public static string analysis09_00_00_10_00_106_255_02(string answer)
        {
            string resultAnswer = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                //            E6 E7 00 C4 01 C1 00 0901090000600A0101FF0200020009000A 3237303730313130343031373730 01000200020411001200050906272200000F001200680904F2A7E52000000F02DD0009067900010276 0E06
                //проверка это нормальный ответ
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                //получение длинны полезных данных
                int answerLength = answer.Length;
                int startPosition = 0;
                startPosition = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (startPosition <= 0)
                {
                    return "Код ошибки не определен заголовок ответа" + MethodBase.GetCurrentMethod().Name;
                }
                // Unlike the _01 decoder, this cut keeps the status byte at the front, so the
                // check below reads it at position 0.
                answer = answer.Substring(startPosition + 6, answer.Length - startPosition - 6 - 6);
                if (answer.Substring(0, 2) == "00" && answer.Substring(2, 2) == "01")
                {
                    answer = answer.Substring(4, answer.Length - 4);
                    // The count byte follows the status and marker and is removed before the parts
                    // are split.
                    int countAnswerPart = (int)BasicClass.HexToInt(answer.Substring(0, 2));
                    answer = answer.Substring(2, answer.Length - 2);
                    // A zero count returns the empty result before the division below could throw
                    // DivideByZeroException.
                    if (countAnswerPart < 1)
                    {
                        return resultAnswer;
                    }
                    // Integer division: 100 characters with a count of 4 gives 25-character parts,
                    // and any remainder shorter than a part is left unread after the loop.
                    int partOfAnswerLength = answer.Length / countAnswerPart;
                    string[] partsAnswer = new string[countAnswerPart];
                    int counter = 0;
                    // Each pass moves one part from the front of answer into partsAnswer.
                    while (answer.Length >= partOfAnswerLength)
                    {
                        partsAnswer[counter] = answer.Substring(0, partOfAnswerLength);
                        counter = counter + 1;
                        answer = answer.Substring(partOfAnswerLength, answer.Length - partOfAnswerLength);
                    }
                    foreach (string item in partsAnswer)
                    {
                        // A part that stringStuct rejects adds an empty field, so the '#'
                        // separators keep their positions.
                        resultAnswer = resultAnswer + stringStuct(item) + "#";
                    }
                    // Removes the trailing '#'; the count is at least one here, so there is always
                    // one to remove.
                    resultAnswer = resultAnswer.Substring(0, resultAnswer.Length - 1);
                    return resultAnswer;
                }
                return resultAnswer;
            }
            catch (SystemException e)
            {
                return "Код ошибки " + e.Message + e.Source + e.StackTrace.ToString() + MethodBase.GetCurrentMethod().Name;
            }
        }

        /// <summary>
        /// Parses one part as a chain of tag-prefixed fields and returns six values joined with
        /// '$'. A tag mismatch at any step returns string.Empty, and a part too short inside the
        /// try returns the error text from the catch.
        /// </summary>
        public static string stringStuct(string partAnswer)
        {
            string logicalName = string.Empty;
            string grup = string.Empty;
            string typeParameters = string.Empty;
            // This cut runs outside the try, so a part shorter than four characters throws to the
            // caller, whose catch turns it into its own error text.
            partAnswer = partAnswer.Substring(4, partAnswer.Length - 4);

            string logicalState = string.Empty;
            string impulseControl = string.Empty;
            string fireParameters = string.Empty;
            try
            {
                if (partAnswer.Substring(0, 2) == "12")
                {
                    // Tag "12" is followed by four hex characters; the HexToInt value is printed
                    // with at least four decimal digits, so a value of 10 becomes "0010".
                    logicalName = ((int)BasicClass.HexToInt(partAnswer.Substring(2, 4))).ToString("0000");
                }
                else
                {
                    return string.Empty;
                }
                // Skips 14 characters: the six just read plus eight more that are not decoded.
                partAnswer = partAnswer.Substring(14, partAnswer.Length - 14);
                if (partAnswer.Substring(0, 2) == "16")
                {
                    partAnswer = partAnswer.Substring(2, partAnswer.Length - 2);
                    // The byte after tag "16" is printed as at least two decimal digits.
                    grup = ((int)BasicClass.HexToInt(partAnswer.Substring(0, 2))).ToString("00");
                }
                else
                {
                    return string.Empty;
                }
                partAnswer = partAnswer.Substring(2, partAnswer.Length - 2);
                if (partAnswer.Substring(0, 2) == "12")
                {
                    typeParameters = ((int)BasicClass.HexToInt(partAnswer.Substring(2, 4))).ToString("0000");
                }
                else
                {
                    return string.Empty;
                }
                // Drops the tag and its four value characters.
                partAnswer = partAnswer.Substring(6, partAnswer.Length - 6);
                if (partAnswer.Substring(0, 4) == "0906")
                {
                    partAnswer = partAnswer.Substring(4, partAnswer.Length - 4);
                    // After the "0906" prefix, the next 12 characters (6 bytes) are kept as raw
                    // hex, not converted.
                    logicalState = partAnswer.Substring(0, 12);
                }
                else
                {
                    return string.Empty;
                }
                //01 11 00 12 0008 02 12 03E8 04 12 012C 05 09 0906272200000F00 0F 12 0068 10 09 0904F2A63F2000000F02DD 22 16 00 23 16 01
                partAnswer = partAnswer.Substring(12, partAnswer.Length - 12);
                // Only two single bytes are read from the rest, at byte offsets 1 and 3, each
                // printed as at least two decimal digits; anything after them is ignored.
                int temp = (int)BasicClass.HexToInt(partAnswer.Substring(2, 2));
                impulseControl = temp.ToString("00");
                int temp1 = (int)BasicClass.HexToInt(partAnswer.Substring(6, 2));
                fireParameters = temp1.ToString("00");
                

                // Fields are joined with '$', which stays distinct from the '#' the caller puts
                // between parts.
                return logicalName + '$'  + grup + '$' + typeParameters + '$' + logicalState + '$' + impulseControl + '$' + fireParameters;
            }
            catch (SystemException e)
            {
                return "Код ошибки " + e.Message + e.Source + e.StackTrace.ToString() + MethodBase.GetCurrentMethod().Name;
            }
        }
    }

    public class DecoderClassAssociation
    {
        /// <summary>
        /// Returns the 32 hex characters (16 bytes) after the first "AA128010", but only when
        /// "E6E700" is found at an index above 0 and is followed by "61". Every other case,
        /// including any exception caught by the bare catch, gives string.Empty.
        /// </summary>
        public static string association48(string answer)
        {
            string part = string.Empty;
            int startPosition = 0;
            answer = answer.Replace(" ", "");
            //E6 E7 00 C4 01 C1 00 300E00AA01013300302E E8008004400000 E4 0306 01030505FF 000F1E01087510 840500000000 800520FF 008010 0123456789 AB 061C02 0000 04 001D 0006 010009 0F 000102 04 00000404 097D0004 0003B074A11EAD 0004 00000000 000200 04 00000003 00010001010002001400110710FF2F4701
            try
            {
                startPosition = answer.IndexOf("E6E700");
                if (startPosition <= 0)
                {
                    return string.Empty;
                }
                // Код ошибки
                string kodOwibki = answer.Substring(startPosition + 6, 2);
                if (kodOwibki != "61")
                {
                    return string.Empty;
                }
                int index1 = -1;
                // The marker is searched from the start of the whole string, not from after the
                // status byte.
                index1 = answer.IndexOf("AA128010");
                if (index1 < 0)
                {
                    return string.Empty;
                }
                string rezult = answer.Substring(index1 + 8, 32);
                return rezult;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
