/*
 * Looks up decoder delegates and display names by keys such as 70,00.00.96.03.10.255,01, then
 * turns a hex response, with spaces removed, into a short result string. createAllDictionary must
 * run before MetodDecoder or metodNameParametersToMetod, which scan the analysis or sborOpros
 * tables chosen by typeRequest; only the analysis tables get entries. The _01 decoder returns a
 * fixed-length hex slice. The _02 decoder, shared by three keys, returns the HexToInt value of two
 * characters as decimal text. Both report problems as error text or empty strings instead of
 * throwing.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using DefinitionLibrary;


/// <summary>
/// Декодер вывода
/// DLMS UA 1000 Таблица 16 – DO class_id = 70, интерфейсные классы «Дисконнектор»
/// </summary>
namespace DecoderLibrary
{
    public class DecoderClass70 : AbstraсtDecoderClass
    {
        private dgaddItemListBox metodaddItemListBox;
        private Dictionary<string, string> dictayNameParameters;
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod;

        public Dictionary<string, string> dictayNameParametersToMetod;
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod;

  
        public DecoderClass70(dgaddItemListBox metodaddItemListBox)
        {

        }

        /// <summary>
        /// Rebuilds all four tables as new instances, so repeat calls do not hit duplicate keys in
        /// Add.
        /// </summary>
        public override void createAllDictionary()
        {
            createDictayDecoderMetod();
            createdictayNameParameters();
            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();
        }



        /// <summary>
        /// Linear scan with exact string comparison. Null means the key is absent, typeRequest
        /// matches neither type, or the request is for sborOpros, whose table is always empty here.
        /// </summary>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            if (typeRequest == ((int)DefinitionLibrary.TypeMetod.analysis))
            {
                foreach (KeyValuePair<string, dgDecoderMetod> pair in dictayDecoderMetod)
                {
                    if (pair.Key == x) return pair.Value;
                }
            }
            if (typeRequest == ((int)DefinitionLibrary.TypeMetod.sborOpros))
            {
                foreach (KeyValuePair<string, dgDecoderMetod> pair in dictayDecoderMetodToMetod)
                {
                    if (pair.Key == x) return pair.Value;
                }

            }



            return null;
        }
        /// <summary>
        /// Mirrors MetodDecoder over the name tables, returning string.Empty on a miss.
        /// </summary>
        public override string metodNameParametersToMetod(string x, int typeRequest)
        {

            if (typeRequest == (int)DefinitionLibrary.TypeMetod.analysis)
            {
                foreach (KeyValuePair<string, string> pair in dictayNameParameters)
                {
                    if (pair.Key == x) return pair.Value;

                }
            }
            if (typeRequest == (int)DefinitionLibrary.TypeMetod.sborOpros)
            {

                foreach (KeyValuePair<string, string> pair in dictayNameParametersToMetod)
                {
                    if (pair.Key == x) return pair.Value;
                }
            }


            return string.Empty;

        }


        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();

            return dictayDecoderMetodToMetod;
        }

        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();
            dictayDecoderMetod.Add("70,00.00.96.03.10.255,01", new dgDecoderMetod(this.analysis70_00_00_93_10_00_255_01));
            // Keys 02, 03 and 04 all share the _02 decoder, so they are parsed the same way and
            // differ only in their display names.
            dictayDecoderMetod.Add("70,00.00.96.03.10.255,02", new dgDecoderMetod(this.analysis70_00_00_93_10_00_255_02));
            dictayDecoderMetod.Add("70,00.00.96.03.10.255,03", new dgDecoderMetod(this.analysis70_00_00_93_10_00_255_02));
            dictayDecoderMetod.Add("70,00.00.96.03.10.255,04", new dgDecoderMetod(this.analysis70_00_00_93_10_00_255_02));
            return dictayDecoderMetod;
        }
        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();
            dictayNameParameters.Add("70,00.00.96.03.10.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("70,00.00.96.03.10.255,02", "Состояние выхода");
            dictayNameParameters.Add("70,00.00.96.03.10.255,03", "Cостояние элемента управления");
            dictayNameParameters.Add("70,00.00.96.03.10.255,04", "Режим управления");

            return dictayNameParameters;
        }
        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            dictayNameParametersToMetod = new Dictionary<string, string>();

            return dictayNameParametersToMetod;
        }
        /// <summary>
        /// After the answer header and a 00 status pair, expects exactly 16 hex characters before a
        /// six-character tail, and returns the last 12 of those 16.
        /// </summary>
        public string analysis70_00_00_93_10_00_255_01(string answer)
        {
            string result = string.Empty;
            answer = answer.Replace(" ", "");

            try
            {
                // Only the presence of this marker is checked, and a match at position 0 counts as
                // missing; parsing continues from the header found below.
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }

                int lengthAnswer = answer.Length;
                int index = 0;

                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (index <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }

                // The header is taken as six characters long, so the status pair sits right after
                // it.
                if(BasicClass.str_To_Byte(answer.Substring(index + 6, 2))[0] != 0)
                {
                    return "код ошбки не 00" + answer.Substring(index + 6, 2);
                }

                string resultText = string.Empty;
                // Drops the header, the status pair and the last six characters. For example,
                // ABCD112233445566 followed by six more characters gives a 16-character slice, and
                // 112233445566 is returned.
                resultText = answer.Substring(index + 6 + 2, answer.Length - index - 6 - 2 - 6);
                if (resultText.Length == 16)
                {
                    resultText = resultText.Substring(4, resultText.Length - 4);
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }

                return resultText;

            }
            catch
            {
                // Any exception, such as Substring running past the end, yields an empty string.
                return System.String.Empty;
            }
        }

        /// <summary>
        /// Accepts either BasicClass header and returns "0", an error text, or decimal text built
        /// from a four-character value.
        /// </summary>
        public string analysis70_00_00_93_10_00_255_02(string answer)
        {
            string result = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }

                int lengthAnswer = answer.Length;
                int index = -1;
                int index2 = -1;
                index = answer.IndexOf(BasicClass.titleNormalAnswer);
                index2 = answer.IndexOf(BasicClass.titleNormalActionRequest);
                if ((index <= 0) && (index2 <= 0))
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                else
                { if(index2 >=0) { index = index2; } }

                List<byte> o1 = new List<byte>();
                o1 = BasicClass.str_To_Byte(answer.Substring(index + 6, 2));
                string ont1 = answer.Substring(index + 6 + 2, answer.Length - index - 6 - 2);
                // A 00 status followed by exactly six characters means no value before the tail,
                // and this is reported as "0".
                if ((o1.Count == 1) && (ont1.Length == 6) && (o1[0] == 0))
                {
                    return "0";
                }



                if (o1[0] != 0)
                {
                    return "код ошбки не 00" + answer.Substring(index + 6, 2);
                }

                string resultText = string.Empty;
                // Cuts off the six-character tail. For example, status 00 then 0A01 plus six more
                // characters leaves 0A01, and the result is HexToInt of 01 written in decimal.
                resultText = answer.Substring(index + 6 + 2, answer.Length - index - 6 - 2 - 6);
                if (resultText.Length == 4)
                {
                    var o = BasicClass.HexToInt(resultText.Substring(0, 2));
                    resultText = ((int)BasicClass.HexToInt(resultText.Substring(2, 2))).ToString();
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }

                return resultText;

            }
            catch(SystemException err)
            {
                string h = err.Message + " " + err.Source + " " + err.StackTrace.ToString();
                // Exceptions, such as Substring running past a short answer, come back as an empty
                // string.
                return string.Empty;
            }
        }
    }
}
