/*
 * Decodes hex text replies whose keys start with 71 into readable values and Russian captions.
 * createAllDictionary fills lookup tables keyed as 71,<six dotted groups>,<two-digit attribute>,
 * and MetodDecoder and metodNameParametersToMetod look keys up in them, with typeRequest choosing
 * the table. Each analysis decoder strips spaces, finds the E6E700 marker, checks a fixed prefix
 * and status, then reads fields at fixed character offsets and returns either the value or a
 * Russian error text. Most decoders return string.Empty when parsing throws.
 * ConvertStringDateTime, SplitAnswer and NumericRepresentation are helpers for the attribute 08
 * and 11 decoders.
 */
using System;
using System.Collections.Generic;
using DefinitionLibrary;


namespace DecoderLibrary
{
    /// <summary>
    /// The tables are per-instance state that both lookup methods read directly, so
    /// createAllDictionary must run on the same instance first. Until then the fields are null, and
    /// the foreach in either lookup throws NullReferenceException.
    /// </summary>
    public class DecoderClass71 : AbstraсtDecoderClass
    {
        /// <summary>
        /// Holds a caption for each of 121 keys: the fifth dotted group runs 00 to 10 and the
        /// attribute runs 01 to 11. metodNameParametersToMetod reads it when typeRequest is 1.
        /// </summary>
        Dictionary<string, string> dictayNameParameters;
        /// <summary>
        /// Has the same 121 keys as the caption table, each mapped to one analysis decoder.
        /// MetodDecoder reads it when typeRequest is 1.
        /// </summary>
        Dictionary<string, dgDecoderMetod> dictayDecoderMetod;
        /// <summary>
        /// These public tables are the ones searched when typeRequest is 0. The create methods
        /// leave both empty, so lookups through them return null or string.Empty unless a caller
        /// adds entries.
        /// </summary>
        public Dictionary<string, string> dictayNameParametersToMetod;
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod;

        /// <summary>
        /// Builds no tables; createAllDictionary has to be called before any lookup.
        /// </summary>
        public DecoderClass71()
        {
        }

       

        /// <summary>
        /// Each create method assigns a fresh dictionary, so calling this again replaces the old
        /// tables instead of failing on duplicate keys in Add. No create method reads another
        /// table, so the order of these calls does not change the result.
        /// </summary>
        public override void createAllDictionary()
        {
            createDictayDecoderMetod();
            createdictayNameParameters();
            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();
        }

        /// <summary>
        /// The new empty table is both stored in the public field and returned, so the caller and
        /// this instance share one dictionary object. Entries added through the returned reference
        /// are found by lookups with typeRequest 0.
        /// </summary>
        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {

            dictayNameParametersToMetod = new Dictionary<string, string>();


            return dictayNameParametersToMetod;
        }

        //Метод по декодированию метода
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {


            // typeRequest 1 searches the decoder table and 0 the public one. The key must match
            // exactly, leading zeros included, so 71,00.00.17.00.03.255,05 finds the attribute 03
            // decoder but 71,0.0.17.0.3.255,5 does not. Because keys are unique, the linear scan
            // gives the same result as a keyed lookup. Any other typeRequest, or a missing key,
            // falls through to null, so callers must test the delegate before invoking it.
            if (typeRequest == 1)
                foreach (KeyValuePair<string, dgDecoderMetod> entry in dictayDecoderMetod)
                    if (entry.Key == x)
                    {
                        dgDecoderMetod d = entry.Value;
                        return d;
                    }
            // After an unmatched typeRequest 1 search this test is false, because the two values
            // exclude each other.
            if (typeRequest == 0)
                foreach (KeyValuePair<string, dgDecoderMetod> entry in dictayDecoderMetodToMetod)
                    if (entry.Key == x)
                    {
                        dgDecoderMetod d = entry.Value;
                        return d;
                    }

            return null;
        }

        //Метод по декодированию запросов
        public override String metodNameParametersToMetod(string x, int typeRequest)
        {


            // Searches the caption tables the same way MetodDecoder searches the decoder tables;
            // for example, key 71,00.00.17.00.04.255,03 yields Активный порог. A missing key, or a
            // typeRequest other than 0 or 1, yields string.Empty rather than null.
            if (typeRequest == 1)
                foreach (KeyValuePair<string, string> entry in dictayNameParameters)
                    if (entry.Key == x)
                    {
                        string d = (string)entry.Value;
                        return d;
                    }
            if (typeRequest == 0)
                foreach (KeyValuePair<string, string> entry in dictayNameParametersToMetod)
                    if (entry.Key == x)
                    {
                        string d = (string)entry.Value;
                        return d;
                    }
            return string.Empty;
        }

        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            // Like its caption counterpart, this table is left empty and returned. Only entries a
            // caller adds through this reference or the public field are found with typeRequest 0.
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();


            return dictayDecoderMetodToMetod;
        }

        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {

            // Dictionary.Add throws ArgumentException on a repeated key, so any new key must
            // differ from all 121 below. The mapping depends only on the last field: 01, 02 and 08
            // to 11 each have their own decoder, and 03 to 07 share one.
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();
            // Attribute 01 uses the only instance decoder, so the delegate stored here is bound to
            // this object; the others are static.
            dictayDecoderMetod.Add("71,00.00.17.00.00.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,01", analysis71_00_00_17_00_00_255_01);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,01", analysis71_00_00_17_00_00_255_01);
            // Attribute 02 replies are parsed into a four-digit number, six dotted bytes and a
            // final number.
            dictayDecoderMetod.Add("71,00.00.17.00.00.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,02", analysis71_00_00_17_00_00_255_02);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,02", analysis71_00_00_17_00_00_255_02);
            // Attribute 03 uses the typed scalar decoder, which picks its conversion from the type
            // byte inside the reply, not from the attribute number.
            dictayDecoderMetod.Add("71,00.00.17.00.00.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,03", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,03", analysis71_00_00_17_00_00_255_03);

            // Attributes 04, 05, 06 and 07 also map to the attribute 03 decoder. Giving one of
            // them its own decoder means changing only the values of its eleven keys.
            dictayDecoderMetod.Add("71,00.00.17.00.00.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,04", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,04", analysis71_00_00_17_00_00_255_03);

            dictayDecoderMetod.Add("71,00.00.17.00.00.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,05", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,05", analysis71_00_00_17_00_00_255_03);

            dictayDecoderMetod.Add("71,00.00.17.00.00.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,06", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,06", analysis71_00_00_17_00_00_255_03);

            dictayDecoderMetod.Add("71,00.00.17.00.00.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,07", analysis71_00_00_17_00_00_255_03);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,07", analysis71_00_00_17_00_00_255_03);

            // Attribute 08 replies are decoded into a number, a date-time and a typed value on one
            // line.
            dictayDecoderMetod.Add("71,00.00.17.00.00.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,08", analysis71_00_00_17_00_00_255_08);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,08", analysis71_00_00_17_00_00_255_08);
            // Attribute 09 replies are lists of 16-bit numbers, returned comma-separated.
            dictayDecoderMetod.Add("71,00.00.17.00.00.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,09", analysis71_00_00_17_00_00_255_09);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,09", analysis71_00_00_17_00_00_255_09);
            // Attribute 10 replies carry one flag, returned as TRUE or FALSE.
            dictayDecoderMetod.Add("71,00.00.17.00.00.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,10", analysis71_00_00_17_00_00_255_10);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,10", analysis71_00_00_17_00_00_255_10);
            // Attribute 11 replies are split into entries of six dotted bytes plus a two-character
            // code.
            dictayDecoderMetod.Add("71,00.00.17.00.00.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.01.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.02.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.03.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.04.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.05.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.06.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.07.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.08.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.09.255,11", analysis71_00_00_17_00_00_255_11);
            dictayDecoderMetod.Add("71,00.00.17.00.10.255,11", analysis71_00_00_17_00_00_255_11);

 
            return dictayDecoderMetod;
        }

        public override Dictionary<string, string> createdictayNameParameters()
        {

            // The eleven groups repeat the same eleven captions, so a caption depends only on the
            // attribute number. This table and the decoder table use the same key set.
            dictayNameParameters = new Dictionary<string, string>();

            dictayNameParameters.Add("71,00.00.17.00.00.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.00.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.00.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.00.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.00.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.00.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.00.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.00.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.00.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.00.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.00.255,11", "Действия");


            dictayNameParameters.Add("71,00.00.17.00.01.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.01.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.01.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.01.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.01.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.01.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.01.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.01.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.01.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.01.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.01.255,11", "Действия");

            dictayNameParameters.Add("71,00.00.17.00.02.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.02.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.02.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.02.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.02.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.02.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.02.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.02.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.02.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.02.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.02.255,11", "Действия");


            dictayNameParameters.Add("71,00.00.17.00.03.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.03.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.03.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.03.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.03.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.03.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.03.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.03.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.03.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.03.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.03.255,11", "Действия");


            dictayNameParameters.Add("71,00.00.17.00.04.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.04.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.04.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.04.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.04.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.04.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.04.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.04.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.04.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.04.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.04.255,11", "Действия");

            dictayNameParameters.Add("71,00.00.17.00.05.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.05.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.05.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.05.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.05.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.05.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.05.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.05.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.05.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.05.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.05.255,11", "Действия");


            dictayNameParameters.Add("71,00.00.17.00.06.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.06.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.06.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.06.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.06.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.06.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.06.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.06.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.06.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.06.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.06.255,11", "Действия");


            dictayNameParameters.Add("71,00.00.17.00.07.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.07.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.07.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.07.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.07.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.07.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.07.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.07.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.07.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.07.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.07.255,11", "Действия");


            dictayNameParameters.Add("71,00.00.17.00.08.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.08.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.08.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.08.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.08.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.08.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.08.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.08.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.08.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.08.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.08.255,11", "Действия");

            dictayNameParameters.Add("71,00.00.17.00.09.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.09.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.09.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.09.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.09.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.09.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.09.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.09.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.09.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.09.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.09.255,11", "Действия");

            dictayNameParameters.Add("71,00.00.17.00.10.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("71,00.00.17.00.10.255,02", "Контролируемая величина");
            dictayNameParameters.Add("71,00.00.17.00.10.255,03", "Активный порог");
            dictayNameParameters.Add("71,00.00.17.00.10.255,04", "Нормальный порог");
            dictayNameParameters.Add("71,00.00.17.00.10.255,05", "Аварийный порог");
            dictayNameParameters.Add("71,00.00.17.00.10.255,06", "Минимальная длительность превышения порога");
            dictayNameParameters.Add("71,00.00.17.00.10.255,07", "Минимальная длительность снижения ниже порога");
            dictayNameParameters.Add("71,00.00.17.00.10.255,08", "Аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.10.255,09", "Список аварийных профилей");
            dictayNameParameters.Add("71,00.00.17.00.10.255,10", "Активный аварийный профиль");
            dictayNameParameters.Add("71,00.00.17.00.10.255,11", "Действия");




            return dictayNameParameters;
        }


        /// <summary>
        /// Returns the six-byte body of the reply as 12 hex characters, or a Russian error text.
        /// Comparisons are case-sensitive, so lower-case hex never matches the markers.
        /// </summary>
        public string analysis71_00_00_17_00_00_255_01(string answer)
        {
            string b = string.Empty;

            b = string.Empty;
            // Spaces are removed first so that every later offset counts hex characters only, two
            // per byte. Other separators, such as dashes or line breaks, are kept and would shift
            // every offset.
            answer = answer.Replace(" ", "");
            try
            {
                // IndexOf returns -1 when the marker is absent. The <= 0 test also rejects a
                // marker at position 0, so at least one character must come before it.
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return ("Код ошибки нет E6E700");
                }
                int y = answer.Length;

                int s = 0;
                // The header must also be found after position 0. Reading starts six characters
                // past where the header begins.
                s = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (s <= 0)
                {
                    return ("Код ошибки не определен заголовок ответа");
                }
                // g begins at the status byte that follows those six characters.
                string g = (answer.Substring(s + 6, (answer.Length - s - 6)));

                List<byte> bs = BasicClass.str_To_Byte(answer.Substring((s + 6), 2));


                // A non-zero status returns an error carrying the following byte as the code. For
                // example, status 04 followed by 0B gives Код ошибки  0B plus the not-implemented
                // note; any other non-zero status gets no note.
                if (g.Substring(0, 2) != "00")
                {

                    string serr = string.Empty;
                    if (g.Substring(0, 2) == "04")
                    {
                        serr = " Параметр не реализован";
                    }

                    return ("Код ошибки  " + g.Substring(2, 2) + serr);
                }

                b = string.Empty;
                // b is the text between the status byte and the last six characters of the reply;
                // those six are left out as a three-byte tail.
                b = (answer.Substring((s + 6 + 2), (answer.Length - s - 6 - 2 - 6)));



                // Only a body of exactly 16 characters is accepted, and its first four are
                // dropped, so 1122334455667788 becomes 334455667788. Any other length, empty
                // included, returns the not-found error.
                if (b.Length == 16)
                    b = b.Substring(4, (b.Length - 4));
                else
                {
                    return ("Код ошибки  не найден ответ");
                }


                return b;
            }
            catch
            {
                // An exception, such as ArgumentOutOfRangeException from Substring on a truncated
                // reply, ends here. This is the only path on which this decoder returns
                // string.Empty.
                return (string.Empty);
            }
        }



        /// <summary>
        /// Turns an attribute 02 reply into number,b.b.b.b.b.b,number text. It reads fixed offsets
        /// after the C401C100 prefix and the 0203 tag. Errors come back as Russian text and
        /// exceptions as string.Empty.
        /// </summary>
        public static string analysis71_00_00_17_00_00_255_02(string answer)
        {
            string srez = string.Empty;
            string ss = string.Empty;
            int m = 0;
            answer = answer.Replace(" ", "");
            try
            {
                m = answer.IndexOf("E6E700");
                if (m <= 0)
                {
                    return ("Код ошибки нет E6E700");
                }

                // From here answer starts right after the marker; the marker and everything before
                // it are discarded.
                answer = (answer.Substring(m + 6, (answer.Length - m - 6)));


                // Only the exact C401C100 prefix is decoded. Any other prefix is reported using
                // the two characters at offset 8; on a reply too short for that, Substring throws
                // and the catch returns string.Empty.
                if (answer.Substring(0, 8) == "C401C100")
                {

                    answer = (answer.Substring(8, answer.Length - 8));
                    if (answer.Substring(0, 4) == "0203")
                    {


                        int n = 0;

                        // Drops the 0203 tag and the last six characters, so the fields below are
                        // read from what lies between them.
                        answer = answer.Substring(4, answer.Length - 4 - 6);



                        // Offsets in the trimmed text: 0-1 skipped, 2-5 a1, 6-9 skipped, 10-21 the
                        // six bytes a2, 22-23 skipped, and from 24 to the end the final number.
                        string a1 = answer.Substring(2, 4);
                        answer = (answer.Substring(6, (answer.Length - 6)));

                        answer = (answer.Substring(4, (answer.Length - 4)));
                        string a2 = answer.Substring(0, 12);
                        answer = (answer.Substring(14, (answer.Length - 14)));

                        ss = a1 + "." + a2 + "." + answer;

                        // Each field is converted from hex to decimal and padded, a1 to four
                        // digits and each a2 byte and the final number to two. Example:
                        // AA0003BBBB010203040506CC02 decodes to 0003,01.02.03.04.05.06,02.
                        n = (int)BasicClass.HexToInt((a1));
                        string s1 = n.ToString("0000");





                        n = (int)BasicClass.HexToInt(a2.Substring(0, 2));
                        string s2 = s1 + "," + n.ToString("00");



                        n = (int)BasicClass.HexToInt(a2.Substring(2, 2));
                        string sa3 = s2 + "." + n.ToString("00");


                        n = (int)BasicClass.HexToInt(a2.Substring(4, 2));
                        string sa4 = sa3 + "." + n.ToString("00");



                        n = (int)BasicClass.HexToInt(a2.Substring(6, 2));
                        string sa5 = sa4 + "." + n.ToString("00");




                        n = (int)BasicClass.HexToInt(a2.Substring(8, 2));
                        string sa6 = sa5 + "." + n.ToString("00");




                        n = (int)BasicClass.HexToInt(a2.Substring(10, 2));
                        string sa7 = sa6 + "." + n.ToString("00");





                        // The remainder is converted as a whole, so more than two leftover
                        // characters form one larger number. Since 00 is only a minimum width,
                        // values above 99 print with more digits.
                        n = (int)BasicClass.HexToInt(answer);



                        string sa8 = sa7 + "," + n.ToString("00");
                        return sa8;
                    }
                    else
                    {

                        // Reports the four characters found where 0203 was expected.
                        return ("Ошибка Не определена структура ответа " + answer.Substring(0, 4));
                    }
                }
                else
                {
                    return ("Код ошибки " + answer.Substring(8, 2));
                }
            }
            catch
            {
                return (string.Empty);
            }
        }

        /// <summary>
        /// Decodes one typed scalar for attributes 03 to 07. After the marker and a six-character
        /// skip it checks the status, then reads a type byte and converts the data bytes according
        /// to that type. An unhandled type or byte count yields the ERROR FORMAT ANSWER text. A
        /// SystemException returns its message, source and stack trace instead of string.Empty.
        /// </summary>
        public static string analysis71_00_00_17_00_00_255_03(string answer)
        {



            int m = 0;

            answer = answer.Replace(" ", "");

            try
            {
                string srez = string.Empty;


                m = answer.IndexOf("E6E700");
                if (m <= 0)
                {
                    return ("код ошбки нет Е6Е700");
                }

                // srez holds everything after the marker; answer is kept whole for the header
                // check below.
                srez = (answer.Substring(m + 6, (answer.Length - m - 6)));






                // Only whether the header occurs past position 0 is checked. Its position is not
                // used, and the next step always skips the first six characters after the marker.
                if (answer.IndexOf(BasicClass.titleNormalAnswer) <= 0)
                {
                    return ("Код ошибки не определен заголовок ответа");
                }

                srez = (srez.Substring(6, (srez.Length - 6)));

                // When the text is longer than four characters and starts with 01, the two hex
                // characters that follow are returned as the error code, so 010B gives code 0B.
                if ((srez.Length > 4))
                {
                    if (srez.Substring(0, 2) == "01")
                    {
                        return ("код ошбки " + srez.Substring(2, 2));
                    }
                }

                // Otherwise a non-zero first byte reports the second byte in decimal, so 020B
                // gives Код ошибки 11. A text of four characters or fewer that starts with 01 also
                // ends up here.
                List<byte> bs = BasicClass.str_To_Byte(srez.Substring(0, 4));

                if (bs[0] != 0)
                 { return ("Код ошибки " + bs[1].ToString("00")); }




                // Only the status byte is dropped. The byte reported as the error code on failure
                // is therefore read as the type code when the status is 00.
                srez = (srez.Substring(2, (srez.Length - 2)));

                



                // The data runs from after the type byte up to the last six characters, which are
                // dropped as a tail.
                byte kodtype = BasicClass.str_To_Byte((srez.Substring(0, 2)))[0];
                srez = (srez.Substring(2, (srez.Length - 2 - 6)));





                // Type 3 is a flag: 01 gives lower-case true and 00 gives false. Any other value
                // falls through every later check, none of which accepts type 3, and ends at the
                // format error.
                if (kodtype == 3)
                {

                    if (srez.Substring(0, 2) == "01")
                    {
                        return ("true");

                    }
                    else if (srez.Substring(0, 2) == "00")
                        {
                           return ("false");
                        }

                    }


                string bufLog = string.Empty;
                Int32 bb = 0;
                // ibs holds the data bytes. The count checks below treat each pair of characters
                // as one byte, most significant first.
                List<byte> ibs = BasicClass.str_To_Byte(srez);
                // Type 16 is two bytes, big-endian unsigned, so 01 2C gives 300.
                if (kodtype == 16 && ibs.Count == 2)
                {
                    bb = ibs[0] * 256 + ibs[1];
                    return ((UInt16)bb).ToString();
                }

                // Type 6 is four bytes, big-endian, so 00 00 01 00 gives 256. If all four bytes
                // are FF, the literal FFFFFFFF is returned instead of a number.
                if ((ibs.Count == 4 && kodtype == 6))
                {
                    Int32 cc = (Int32)(ibs[0] * 16777216 + ibs[1] * 65536 + ibs[2] * 256 + ibs[3]);
                    if ((ibs[0] == 255) && (ibs[1] == 255) && (ibs[2] == 255) && (ibs[3] == 255))
                    {
                        return ("FFFFFFFF");
                    }
                    else
                    {
                        return (cc.ToString());
                    }

                }




                Int64 aa;

                aa = 0;
                // Type 5 is a signed four-byte value. For a top byte of 0x80 or more the int sum
                // wraps negative in unchecked arithmetic, and widening to Int64 sign-extends it,
                // which sets bit 32. The subtract, invert and negate steps then rebuild the same
                // negative number: FF FF FF FE traces -2, -3, 2, -2 and prints -2. Positive values
                // skip the block.
                if ((ibs.Count == 4 && kodtype == 5))
                {
                    aa = ibs[0] * 16777216 + ibs[1] * 65536 +
                    ibs[2] * 256 + ibs[3];

                    if ((aa & 0x100000000L) > 0)
                    {
                        aa -= 1;

                        aa = (int)(~aa & 0xFFFFFFFFFFL);

                        aa = -aa;
                    }

                    return ((Int32)aa).ToString();
                }






                // Type 18 takes the first two bytes as unsigned 16-bit, with no count check. Extra
                // bytes are ignored. Fewer than two bytes throw ArgumentOutOfRangeException, which
                // the SystemException catch turns into an error text.
                if ((kodtype == 18))
                {

                    bb = ibs[0] * 256 + ibs[1];

                    return (bb.ToString());
                }



                // Type 17 takes the first byte only, giving 0 to 255. With no data bytes it throws
                // and is caught the same way.
                if ((kodtype == 17))
                {
                    bb = ibs[0];

                    return (bb.ToString());
                }




                // Type 21 is eight bytes, unsigned 64-bit big-endian. The multipliers are powers
                // of two written as doubles, which convert to UInt64 exactly, so eight FF bytes
                // give 18446744073709551615.
                if ((kodtype == 21 && ibs.Count == 8))
                {

                    UInt64 wss0 = ibs[0] * (UInt64)72057594037927936.0;
                    UInt64 wss1 = ibs[1] * (UInt64)281474976710656.0;
                    UInt64 wss2 = ibs[2] * (UInt64)1099511627776.0;
                    UInt64 wss3 = ibs[3] * (UInt64)4294967296.0;
                    UInt64 wss4 = ibs[4] * (UInt64)16777216.0;
                    UInt64 wss5 = ibs[5] * (UInt64)65536.0;
                    UInt64 wss6 = ibs[6] * (UInt64)256.0;
                    UInt64 wss7 = ibs[7];


                    return ((wss0 + wss1 + wss2 + wss3 + wss4 + wss5 + wss6 + wss7).ToString());
                }

                // Type 20 is eight bytes, signed 64-bit big-endian. A top byte of 0x80 or more
                // wraps the first product negative in unchecked arithmetic, which yields two's
                // complement, so eight FF bytes sum to -1.
                if ((kodtype == 20 && ibs.Count == 8))
                {

                    Int64 wss0 = ibs[0] * 72057594037927936L;
                    Int64 wss1 = ibs[1] * 281474976710656L;
                    Int64 wss2 = ibs[2] * 1099511627776L;
                    Int64 wss3 = ibs[3] * 4294967296L;
                    Int64 wss4 = ibs[4] * 16777216L;
                    Int64 wss5 = ibs[5] * 65536L;
                    Int64 wss6 = ibs[6] * 256L;
                    Int64 wss7 = ibs[7];


                    return ((wss0 + wss1 + wss2 + wss3 + wss4 + wss5 + wss6 + wss7).ToString());
                }




                // Type 23 is a four-byte big-endian IEEE single. The bytes are reversed for
                // BitConverter.ToSingle, which matches a little-endian machine, so 3F 80 00 00
                // gives 1. The text uses the current culture's decimal separator.
                if ((kodtype == 23 && ibs.Count == 4))
                {



                    var _var2 = ibs[0];

                    var _var3 = ibs[1];

                    var _var4 = ibs[2];

                    var _var5 = ibs[3];



                    return ((BitConverter.ToSingle(new byte[] { ibs[3], ibs[2], ibs[1], ibs[0] }, 0)).ToString());
                }







                // Type 15 is one signed byte, so FF gives -1 and 7F gives 127.
                if ((kodtype == 15 && ibs.Count == 1))
                {
                    sbyte sbb = (sbyte)ibs[0];

                    return (sbb.ToString());
                }




                // Reached for any other type, and for a known type whose byte count fails its
                // check.
                return ("Value03_00_00_00_00_00_255_02 ERROR FORMAT ANSWER ");
            }

            catch (SystemException ex)
            {
                // The failure text includes the exception message, source and stack trace.
                return ("Код ошибки Value03_00_00_00_00_00_255_02: " + ex.Message + " " + ex.Source + " " + ex.StackTrace.ToString());
            }
        }


        /// <summary>
        /// Decodes an attribute 08 reply into a four-digit number, a date-time and a typed value on
        /// one line. After C401C100 and 0203, characters 6-9 are the number, 14-37 a 24-character
        /// date-time field, then a type byte and its data up to the last six characters. Type
        /// handling follows the attribute 03 decoder but has no type 3 branch.
        /// </summary>
        public static string analysis71_00_00_17_00_00_255_08(string answer)
        {
            string resultanswer = string.Empty;
            string srez = string.Empty;
            int m = 0;

            answer = answer.Replace(" ", "");
            try
            {


                m = answer.IndexOf("E6E700");
                if (m <= 0)
                {
                    return ("Код ошибки нет E6E700");
                }

                answer = (answer.Substring(m + 6, (answer.Length - m - 6)));

                if (answer.Substring(0, 8) == "C401C100")
                {

                    answer = (answer.Substring(8, (answer.Length - 8)));
                    if (answer.Substring(0, 4) == "0203")
                    {

                        // The number is read as 16-bit and padded to four digits, so 002A becomes
                        // 0042.
                        ushort n = (ushort)BasicClass.HexToInt((answer.Substring(6, 4)));
                        resultanswer = n.ToString("0000");





                        // A length of Length minus 14 keeps everything from character 14 to the
                        // end, the final six characters included; they are dropped only after the
                        // type byte is read.
                        answer = (answer.Substring(14, (answer.Length - 6 - 8)));


                        // ConvertStringDateTime reads only the first 18 of these 24 characters. An
                        // impossible calendar value makes the DateTime constructor throw, and the
                        // whole reply then returns string.Empty.
                        string num = ConvertStringDateTime((answer.Substring(0, 24)));
                        resultanswer = resultanswer + " " + num;





                        answer = (answer.Substring(24, (answer.Length - 24)));

                        // The type byte sits right after the 24-character field.
                        byte kodtype = BasicClass.str_To_Byte((answer.Substring(0, 2)))[0];





                        answer = (answer.Substring(2, (answer.Length - 2 - 6)));





                        string bufLog = string.Empty;
                        int bb = 0;
                        // From here each branch adds its converted value to resultanswer, the
                        // number and date built above.
                        List<byte> bs = BasicClass.str_To_Byte(answer);
                        if (kodtype == 16 && bs.Count == 2)
                        {
                            bb = bs[0] * 256 + bs[1];

                            UInt16 bufdata = (UInt16)bb;
                            return (resultanswer + bufdata.ToString());
                        }
                        else if ((bs.Count == 4 && kodtype == 6))
                        {


                            // Type 6 here is cast to UInt32, which turns a wrapped negative int
                            // sum back into the unsigned value. There is no FFFFFFFF case, so four
                            // FF bytes print 4294967295.
                            UInt32 cc = (UInt32)(bs[0] * 16777216 + bs[1] * 65536 + bs[2] * 256 + bs[3]);

                            return resultanswer + "  " + cc.ToString();
                        }
                        Int64 aa;

                        aa = 0;
                        // Type 5 uses the same wrap and sign-extend steps as in the attribute 03
                        // decoder, so FF FF FF FE also prints -2.
                        if ((bs.Count == 4 && kodtype == 5))
                        {
                            aa = bs[0] * 16777216 + bs[1] * 65536 +
                            bs[2] * 256 + bs[3];

                            if ((aa & 0x100000000L) > 0)
                            {
                                aa -= 1;

                                aa = (int)(~aa & 0xFFFFFFFFFFL);

                                aa = -aa;
                            }

                            Int32 bufdata = (Int32)aa;
                            return resultanswer + bufdata.ToString();
                        }

                        else if ((kodtype == 18))
                        {
                            // Types 18 and 17 read the first two bytes or the first byte without a
                            // count check. Too few bytes throw, and this decoder's catch returns
                            // string.Empty.
                            bb = (bs[0] * 256 + bs[1]);

                            return (resultanswer + "  " + bb.ToString());
                        }

                        else if ((kodtype == 17))
                        {
                            bb = (bs[0]);

                            return (resultanswer + "  " + bb.ToString());
                        }



                        else if ((kodtype == 21 && bs.Count == 8))
                        {

                            UInt64 wss0 = bs[0] * (UInt64)72057594037927936.0;
                            UInt64 wss1 = bs[1] * (UInt64)281474976710656.0;
                            UInt64 wss2 = bs[2] * (UInt64)1099511627776.0;
                            UInt64 wss3 = bs[3] * (UInt64)4294967296.0;
                            UInt64 wss4 = bs[4] * (UInt64)16777216.0;
                            UInt64 wss5 = bs[5] * (UInt64)65536.0;
                            UInt64 wss6 = bs[6] * (UInt64)256.0;
                            UInt64 wss7 = bs[7];

                            UInt64 wss9 = wss0 + wss1 + wss2 + wss3 + wss4 + wss5 + wss6 + wss7;
                            return resultanswer + "  " + wss9.ToString();
                        }


                        else if ((kodtype == 20 && bs.Count == 8))
                        {

                            Int64 wss0 = bs[0] * 72057594037927936L;
                            Int64 wss1 = bs[1] * 281474976710656L;
                            Int64 wss2 = bs[2] * 1099511627776L;
                            Int64 wss3 = bs[3] * 4294967296L;
                            Int64 wss4 = bs[4] * 16777216L;
                            Int64 wss5 = bs[5] * 65536L;
                            Int64 wss6 = bs[6] * 256L;
                            Int64 wss7 = bs[7];



                            Int64 wss9 = wss0 + wss1 + wss2 + wss3 + wss4 + wss5 + wss6 + wss7;
                            return resultanswer + "  " + wss9.ToString();
                        }

                        else if ((kodtype == 23 && bs.Count == 4))
                        {



                            var _var2 = bs[0];

                            var _var3 = bs[1];

                            var _var4 = bs[2];

                            var _var5 = bs[3];



                            return (BitConverter.ToSingle(new byte[] { bs[3], bs[2], bs[1], bs[0] }, 0)).ToString();
                        }



                        // A type not handled above, or a count mismatch, returns the number and
                        // date with no value.
                        return (resultanswer);

                    }
                    else
                    {

                        // Without the 0203 tag the result is string.Empty rather than an error
                        // text.
                        return (string.Empty);
                    }
                }
                else if (answer.Substring(0, 8) == "C401C101")
                {
                    // The C401C101 prefix returns the two characters at offset 8 as the error
                    // code; any other prefix returns string.Empty.
                    return ("Код ошибки  " + answer.Substring(8, 2));
                }
                else
                {
                    return (string.Empty);
                }
            }
            catch
            {
                return (string.Empty);
            }
        }

        /// <summary>
        /// Decodes an attribute 09 reply: a 01 tag and a count byte, then elements each tagged 12
        /// and holding a 16-bit number. The numbers are returned in decimal, separated by commas.
        /// </summary>
        public static string analysis71_00_00_17_00_00_255_09(string answer)
        {
            string resultanswer = string.Empty;
            string srez = string.Empty;
            int m = 0;


            answer = answer.Replace(" ", "");
            try
            {
                m = answer.IndexOf("E6E700");
                if (m <= 0)
                {
                    return ("Код ошибки нет E6E700");
                }

                answer = (answer.Substring(m + 6, (answer.Length - m - 6)));



                if (answer.Substring(0, 8) == "C401C100")
                {
                    // The prefix and the last six characters are removed together, so the list
                    // runs to the end of answer.
                    answer = (answer.Substring(8, (answer.Length - 8 - 6)));





                    if (answer.Substring(0, 2) == "01")
                    {
                        byte count = (byte)BasicClass.HexToInt((answer.Substring(2, 2)));
                        answer = (answer.Substring(4, (answer.Length - 4)));

                        // Each pass consumes six characters, the 12 tag and four hex digits. For
                        // 0102120001120002, 120002 remains after the first pass and nothing after
                        // the second, so the trailing comma is trimmed and 1,2 is returned. An
                        // empty list makes Substring(0, 2) throw and returns string.Empty. A tag
                        // other than 12 stops the loop and returns the text with its trailing
                        // comma.
                        while (answer.Substring(0, 2) == "12")
                        {

                            answer = (answer.Substring(2, (answer.Length - 2)));

                            ushort n = (ushort)BasicClass.HexToInt((answer.Substring(0, 4)));
                            resultanswer = resultanswer + (n.ToString() + ",");
                            answer = (answer.Substring(4, (answer.Length - 4)));

                            // Fewer than six characters cannot hold another element, so the list
                            // ends here and the last comma is removed.
                            if (answer.Length < 6)
                            {
                                resultanswer = resultanswer.Substring(0, resultanswer.Length - 1);
                                return resultanswer;
                            }
                        }
                        return resultanswer;
                    }
                    else
                    {

                        return (string.Empty);
                    }
                }
                else if (answer.Substring(0, 8) == "C401C101")
                {
                    return ("Код ошибки  " + answer.Substring(8, 2));
                }
                else
                {
                    return (string.Empty);
                }
            }
            catch
            {
                return (string.Empty);
            }
        }


        /// <summary>
        /// Decodes attribute 10 as a flag. After C401C100 and removal of the last six characters,
        /// tag 03 followed by 00 gives FALSE, and any other byte gives TRUE. These are upper case,
        /// unlike the attribute 03 decoder's true and false.
        /// </summary>
        public static string analysis71_00_00_17_00_00_255_10(string answer)
        {
            string srez = string.Empty;
            string ss = string.Empty;
            int m = 0;

            answer = answer.Replace(" ", "");
            try
            {
                m = answer.IndexOf("E6E700");
                if (m <= 0)
                {
                    return ("Код ошибки нет E6E700");
                }

                answer = (answer.Substring(m + 6, (answer.Length - m - 6)));






                if (answer.Substring(0, 8) == "C401C100")
                {

                    answer = (answer.Substring(8, (answer.Length - 8 - 6)));



                    if (answer.Substring(0, 2) == "03")
                    {
                        if (answer.Substring(2, 2) == "00")
                        {
                            return ("FALSE");
                        }
                        else
                        {
                            return ("TRUE");
                        }

                    }
                    else
                    {

                        // A tag other than 03 gives string.Empty.
                        return (string.Empty);
                    }

                }
                else if (answer.Substring(0, 8) == "C401C101")
                {
                    return ("Код ошибки  " + answer.Substring(8, 2));
                }
                else
                {
                    return (string.Empty);
                }
            }
            catch
            {
                return (string.Empty);
            }
        }




        /// <summary>
        /// Decodes attribute 11. After C401C100 and a 02 tag with a count byte, the rest is passed
        /// to SplitAnswer. C401C101 returns an error code, and other prefixes or exceptions thrown
        /// by SplitAnswer give string.Empty.
        /// </summary>
        public static string analysis71_00_00_17_00_00_255_11(string answer)
        {
            ushort srez = 0;
            string ss = string.Empty;
            int m = 0;

            answer = answer.Replace(" ", "");
            try
            {
                m = answer.IndexOf("E6E700");
                if (m <= 0)
                {
                    return ("Код ошибки нет E6E700");
                }

                answer = (answer.Substring(m + 6, (answer.Length - m - 6)));






                if (answer.Substring(0, 8) == "C401C100")
                {

                    answer = (answer.Substring(8, (answer.Length - 8 - 6)));



                    if (answer.Substring(0, 2) == "02")
                    {
                        srez = (ushort)BasicClass.HexToInt(answer.Substring(2, 2));
                        // Skips the tag and the count byte. SplitAnswer finds entries by its
                        // separator, not by the count.
                        answer = (answer.Substring(4, (answer.Length - 4)));




                        return SplitAnswer(answer);
                    }
                    else
                    {

                        return (string.Empty);
                    }

                }
                else if (answer.Substring(0, 8) == "C401C101")
                {
                    return ("Код ошибки  " + answer.Substring(8, 2));
                }
                else
                {
                    return (string.Empty);
                }
            }
            catch
            {
                return (string.Empty);
            }
        }


        /// <summary>
        /// Formats the date-time field of an attribute 08 reply. Characters 0-3 are the year, 4-5
        /// month, 6-7 day, 8-9 a further byte, 10-11 hour, 12-13 minute, 14-15 second and 16-17 one
        /// more byte. Nothing past 18 characters is read, and shorter input makes Substring throw
        /// to the caller.
        /// </summary>
        public static string ConvertStringDateTime(string analysisAnswer)
        {
            string sz = string.Empty;

            string ys = analysisAnswer.Substring(0, 4);
            string ms = analysisAnswer.Substring(4, 2);
            string ds = analysisAnswer.Substring(6, 2);
            string dd = analysisAnswer.Substring(8, 2);
            string hs = analysisAnswer.Substring(10, 2);
            string mi = analysisAnswer.Substring(12, 2);
            string ss = analysisAnswer.Substring(14, 2);
            string hun = analysisAnswer.Substring(16, 2);


            int year;
            int ms1;
            int ds1;
            int hs1;
            int mis1;
            int ss1;
            // When the year, month, day and the byte at 8-9 are all set, a DateTime is built and
            // printed in the current culture's format. Hour 0xFF or an impossible date makes the
            // constructor throw ArgumentOutOfRangeException, which is not caught here.
            if ((ys != "FFFF" && ms != "FF" && ds != "FF" && dd != "FF"))
            {
                year = (int)BasicClass.HexToInt((ys));

                ms1 = (int)BasicClass.HexToInt(ms);
                ds1 = (int)BasicClass.HexToInt(ds);
                hs1 = (int)BasicClass.HexToInt(hs);
                mis1 = (int)BasicClass.HexToInt(mi);
                ss1 = (int)BasicClass.HexToInt(ss);
                DateTime w = new DateTime(year, ms1, ds1, hs1, mis1, ss1);

                return (w.ToString());
            }


            // Otherwise year, month and day are each printed in decimal, or kept as FFFF or FF
            // when unset, followed by hour, minute and second. For FFFFFF0F..0C1E00 the result is
            // FFFF.FF.15  12;30;00. The byte at 8-9 does not appear in this text.
            string syear = "";
            if (ys != "FFFF")
            {
                int tt = (int)BasicClass.HexToInt(ys);
                syear = tt.ToString("0000");
            }
            else
            {
                syear = "FFFF";
            }
            string sms = "";
            if (ms != "FF")
            {
                int tt = (int)BasicClass.HexToInt(ms);
                sms = tt.ToString("00");
            }
            else
            {
                sms = "FF";
            }

            string sds = "";
            if (ds != "FF")
            {

                int tt = (int)BasicClass.HexToInt(ds);

                sds = tt.ToString("00");
            }
            else
            {
                sds = "FF";
            }




            if (dd != "FF")
            {

                int tt = (int)BasicClass.HexToInt(dd);


            }




            // Time parts are not checked for FF on this path, so an unset hour prints as 255.
            hs1 = (int)BasicClass.HexToInt(hs);

            mis1 = (int)BasicClass.HexToInt(mi);

            ss1 = (int)BasicClass.HexToInt(ss);

            return (syear + "." + sms + "." + sds + "  " + hs1.ToString("00") +
                ";" + mis1.ToString("00") + ";" + ss1.ToString("00"));
        }


        /// <summary>
        /// Splits the attribute 11 data on the separator 02020906. Each non-empty piece prints as
        /// six dotted decimal bytes from its first 12 characters, then a space, a semicolon and the
        /// two characters at offset 16. Piece 0A0B0C0D0E0F123405 gives 10.11.12.13.14.15 ;05 with a
        /// trailing space. A non-empty piece shorter than 18 characters throws, and the calling
        /// decoder returns string.Empty.
        /// </summary>
        public static string SplitAnswer(string answer)
        {

            string result = string.Empty;

            string[] ab = { "02020906" };
            string[] ba = answer.Split(ab, StringSplitOptions.None);

            for (int i = 0; i <= ba.Length - 1; i++)
            {
                // Empty pieces come from a separator at the very start or end, or two in a row,
                // and are skipped.
                if (!(string.IsNullOrEmpty(ba[i])))
                {
                    string ss = NumericRepresentation(ba[i].Substring(0, 12));
                    result = result + ss + " ;" + ba[i].Substring(16, 2) + " ";


                }
            }

            return result;

        }


        /// <summary>
        /// Exactly 12 hex characters are read with HexToInt in pairs and joined with dots, without
        /// padding, so 000A0B0C0DFF gives 0.10.11.12.13.255. Any other length, empty included,
        /// gives string.Empty.
        /// </summary>
        public static string NumericRepresentation(string x)
        {
            if (x.Length == 12)
            {
                string s2;
                string ss = BasicClass.HexToInt(x.Substring(0, 2)).ToString();


                s2 = BasicClass.HexToInt(x.Substring(2, 2)).ToString();
                string sa1 = ss + "." + s2;


                s2 = BasicClass.HexToInt(x.Substring(4, 2)).ToString();
                string sa2 = sa1 + "." + s2;


                s2 = BasicClass.HexToInt(x.Substring(6, 2)).ToString();
                string sa3 = sa2 + "." + s2;



                s2 = BasicClass.HexToInt(x.Substring(8, 2)).ToString();
                string sa4 = sa3 + "." + s2;






                return sa4 + "." + BasicClass.HexToInt(x.Substring(10, 2)).ToString();
            }

            return string.Empty;
        }

    }
}
