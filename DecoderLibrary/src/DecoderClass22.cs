/*
 * Looks up a decoder delegate and display name by an exact key, then turns a hex response into a
 * result string. createAllDictionary fills two analysis tables and two sborOpros tables. After
 * that, MetodDecoder returns the delegate and metodNameParametersToMetod the name stored under the
 * same key. Only the analysis tables get an entry, so sborOpros lookups end in null or an empty
 * string. The static decoder strips spaces, cuts the text past two fixed markers and returns the
 * payload or an error text.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using DefinitionLibrary;

namespace DecoderLibrary
{
    public class DecoderClass22 : AbstraсtDecoderClass
    {
        private dgaddItemListBox metodaddItemListBox;

        private Dictionary<string, string> dictayNameParameters;
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod;

        public Dictionary<string, string> dictayNameParametersToMetod;
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod;

        public DecoderClass22()
        {

        }
        public DecoderClass22(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }

        /// <summary>
        /// Each call replaces all four tables with new instances, so calling it again does not
        /// trigger duplicate-key errors from Add.
        /// </summary>
        public override void createAllDictionary()
        {
            createDictayDecoderMetod();
            createdictayNameParameters();
            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();
        }
        /// <summary>
        /// Scans the table chosen by typeRequest for an exact key match; an unknown typeRequest or
        /// a missing key gives null. createAllDictionary must run first, because iterating a table
        /// that was never built throws.
        /// </summary>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            if (typeRequest == (int)DefinitionLibrary.TypeMetod.analysis)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> pair in dictayDecoderMetod)
                {
                    if (pair.Key == x) return pair.Value;
                }

            }
            if (typeRequest == (int)DefinitionLibrary.TypeMetod.sborOpros)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> pair in dictayDecoderMetodToMetod)
                {
                   if (pair.Key == x) return pair.Value;
                }
            }
           
            
            
            return null;
        }
        /// <summary>
        /// Same lookup as MetodDecoder but over the name tables, and a miss gives string.Empty
        /// rather than null.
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




        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();
            // The key text must match exactly what callers pass to the lookups, and the name table
            // below uses the same key.
            dictayDecoderMetod.Add("22,00.00.15.00.00.255,04", new dgDecoderMetod(analysis_22_00_00_15_00_00_255_04));

            return dictayDecoderMetod;
        }
        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();
            dictayNameParameters.Add("22,00.00.15.00.00.255,04", "Расчетный день и час");

            return dictayNameParameters;
        }


        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();

            return dictayDecoderMetodToMetod;
        }

        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            dictayNameParametersToMetod = new Dictionary<string, string>();

            return dictayNameParametersToMetod;
        }
        /// <summary>
        /// Returns the payload hex after the fixed prefix or an error text. It returns an empty
        /// string when the status is 00 but the next eight characters differ from 01010202.
        /// </summary>
        public static string analysis_22_00_00_15_00_00_255_04(string answer)
        {
            string result = string.Empty;
            int index = 0;

            answer = answer.Replace(" ", "");
            try
            {
                index = answer.IndexOf("E6E700");

                // A marker found at position 0 is treated the same as a missing one.
                if (index <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(index + 6, answer.Length - index - 6);

                int lengthAnswer = answer.Length;

                int indexT;
                indexT = answer.IndexOf("C401C1");

                if (indexT < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                // Keeps what follows the six-character header and drops the last six characters.
                // For example, a tail of 000101020212345678ABCDEF becomes 000101020212345678, then
                // 0101020212345678 after the status pair, and 12345678 is returned.
                answer = answer.Substring(indexT + 6, answer.Length - indexT - 6 - 6);
                if (answer.Substring(0, 2) == "00")
                {
                    answer = answer.Substring(2, answer.Length - 2);
                    if (answer.Substring(0, 8) == "01010202")
                    {
                        answer = answer.Substring(8, answer.Length - 8);
                        return answer;
                    };

                }
                else
                {
                    // Any status pair other than 00 is echoed back inside the error text.
                    return "код ошибки " + answer.Substring(0, 2);
                }
                return result;
            }
            catch (SystemException err)
            {
                // A Substring on a too-short answer lands here, so the caller gets the exception
                // details as a string instead of a throw.
                return "Код ошибки : " + err.Message + " " + err.Source + " " + err.StackTrace.ToString();
            }
        }
    }
}
