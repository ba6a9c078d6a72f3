/*
 * Maps string keys, each built from an OBIS logical name and an attribute index, to decoder
 * delegates and to Russian display labels, and supplies the decoders that turn a meter's hex reply
 * into text. A caller runs createAllDictionary first. It then uses MetodDecoder to pick a decoder
 * for a key, metodNameParametersToMetod to pick its label, and passes the raw reply to that
 * decoder. Most decoders strip spaces, find the E6E700 marker, locate a response header, check a
 * result byte, read a type tag and return the value as text. Failures come back as message strings
 * or string.Empty rather than as exceptions, and two decoders write shared static fields of
 * BasicClass.
 */
using System;
using System.Collections.Generic;
using DefinitionLibrary;

namespace DecoderLibrary
{
    /// <summary>
    /// Implements the abstract decoder contract with fixed tables. The read-side tables are filled
    /// and the write-side tables are created empty, so every set-type lookup misses unless outside
    /// code adds entries to the public fields.
    /// </summary>
    public class decoderClassid1 : AbstraсtDecoderClass
    {
        /// <summary>
        /// Callback that receives the exception text when analysis01_00_00_96_11_130_255_02 fails.
        /// It stays null with the parameterless constructor, and that decoder checks for null
        /// before calling it.
        /// </summary>
        private dgaddItemListBox metodaddItemListBox;

        /// <summary>
        /// Read-side label table, null until createdictayNameParameters runs. A get-type
        /// metodNameParametersToMetod call made before createAllDictionary throws
        /// NullReferenceException when foreach reaches the null field.
        /// </summary>
        private Dictionary<string, string> dictayNameParameters = null;
        /// <summary>
        /// Read-side decoder table. It has the same null-until-built rule as the label table, and
        /// only call order enforces it.
        /// </summary>
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod = null;

        /// <summary>
        /// Write-side label table. It is public and rebuilt empty by
        /// createdictayNameParametersToMetod, so a set-type label lookup returns string.Empty
        /// unless entries are added after createAllDictionary.
        /// </summary>
        public Dictionary<string, string> dictayNameParametersToMetod = null;
        /// <summary>
        /// Write-side decoder table. It is rebuilt empty by createDictayDecoderMetodToMetod, so a
        /// set-type MetodDecoder call returns null unless entries are added to this public field
        /// afterwards.
        /// </summary>
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod = null;
        /// <summary>
        /// Keeps the callback used for error reporting. The tables are not built here, so
        /// createAllDictionary must still be called before any lookup.
        /// </summary>
        public decoderClassid1(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }
        /// <summary>
        /// Leaves the callback null. Errors in analysis01_00_00_96_11_130_255_02 then go only to
        /// BasicClass.logger, and only when that is set.
        /// </summary>
        public decoderClassid1() { }

        /// <summary>
        /// Builds all four tables. Each create method assigns a fresh Dictionary, so calling this
        /// again drops earlier entries, including any added to the public write-side fields. A
        /// repeated key in any Add call throws ArgumentException here, so a new key must be unique
        /// within its table.
        /// </summary>
        public override void createAllDictionary()
        {
            // The order of the four calls does not matter: each one fills its own field and reads
            // none of the others.
            this.createDictayDecoderMetod();
            this.createdictayNameParameters();
            this.createDictayDecoderMetodToMetod();
            this.createdictayNameParametersToMetod();
        }
        
        /// <summary>
        /// Возвращает имя метода по обис
        /// </summary>
        /// <param name="x"></param>
        /// <param name="typeRequest">тип запроса 1 - запрос значения параметра. 0 значение параметра записи</param>
        /// <returns></returns>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            // Linear scan with exact, case-sensitive string equality. Because dictionary keys are
            // unique, it returns the same entry an indexer lookup would. A typeRequest equal to
            // neither TypeR value skips both blocks and returns null, as an unknown key does.
            // Example: key "01,00.00.42.00.00.255,02" with the get value returns
            // analysis01_00_00_42_00_00_255_02.
            if (typeRequest == (int)TypeR.getRequestBasic)
            {

                    foreach (KeyValuePair<string, dgDecoderMetod> item in this.dictayDecoderMetod)
                    {
                        if (item.Key == x)
                        {
                            return item.Value;
                        }
                    }
            }

            // Set requests search the write-side table, which createAllDictionary leaves empty, so
            // this branch finds nothing unless entries were added to the public field.
            if (typeRequest == (int)TypeR.setRequestBasic)
            {
                    foreach (KeyValuePair<string, dgDecoderMetod> item in this.dictayDecoderMetodToMetod)
                    {
                        if (item.Key == x)
                        {
                            return item.Value;
                        }
                    }
            }
            // A null result means no decoder exists for the key. Invoking it without a check
            // throws NullReferenceException in the caller.
            return null;
        }
        /// <summary>
        /// Возвращает имя метода по обис
        /// </summary>
        /// <param name="x">OBIS</param>
        /// <param name="typeRequest">тип запроса 1 - запрос значения параметра. 0 значение параметра записи</param>
        /// <returns></returns>
        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            // Returns the label for an exact key match. Unlike MetodDecoder, it signals a miss
            // with string.Empty rather than null. The label and decoder tables overlap only in
            // part: keys ending in ,03 exist only here, and "01,00.00.129.02.001.255,01" has a
            // decoder but no label.
            if (typeRequest == (int)TypeR.getRequestBasic)
            {

                    foreach (KeyValuePair<string, string> item in this.dictayNameParameters)
                    {
                        if (item.Key == x)
                        {
                            return item.Value;
                        }
                    }
            }

            // As in MetodDecoder, set requests read the write-side table, which starts empty.
            if (typeRequest == (int)TypeR.setRequestBasic)
            {
                    foreach (KeyValuePair<string, string> item in this.dictayNameParametersToMetod)
                    {
                        if (item.Key == x)
                        {
                            return item.Value;
                        }
                    }
            }
            // An empty label is the miss value both for an unknown key and for an unrecognised
            // typeRequest.
            return string.Empty;
        }

        /// <summary>
        /// Fills the read-side decoder table. Keys have three comma-separated parts: a two-digit
        /// prefix, six dot-separated groups and a two-digit attribute. Lookup is by exact text, so
        /// zero padding matters. Many keys share one decoder, which is why a decoder's name often
        /// differs from the keys routed to it. The same dictionary is stored in the field and
        /// returned.
        /// </summary>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();

            // This is the only key routed to analysisValue01_00_00_135_220_00_255_02, which
            // renders tag 0x11 as two flag texts joined by '#'.
            dictayDecoderMetod.Add("01,00.00.135.220.00.255,02", analysisValue01_00_00_135_220_00_255_02);
            // The three timer keys use the general numeric decoder
            // analysis01_00_00_96_15_00_255_02, which chooses an integer width from the type tag.
            dictayDecoderMetod.Add("01,00.00.96.98.00.255,02", analysis01_00_00_96_15_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.98.01.255,02", analysis01_00_00_96_15_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.98.02.255,02", analysis01_00_00_96_15_00_255_02);
            // The model identifier is returned as raw hex by analysis01_00_00_96_01_09_255_02 and
            // is not converted to characters.
            dictayDecoderMetod.Add("01,00.00.96.01.09.255,02", analysis01_00_00_96_01_09_255_02);
            // Attribute-01 keys like this one go to analysis01_00_00_00_00_00_255_01. That decoder
            // returns the twelve hex characters that follow the first two bytes of an eight-byte
            // value.
            dictayDecoderMetod.Add("01,00.00.96.05.131.255,01", analysis01_00_00_00_00_00_255_01);
            dictayDecoderMetod.Add("01,00.00.96.05.131.255,02", analysis01_00_00_96_15_00_255_02);
            // The 96.51 sensor and seal keys use analysis01_00_00_123_03_00_255_02, which accepts
            // only tag 11 and returns its single byte as two hex characters.
            dictayDecoderMetod.Add("01,00.00.96.51.00.255,02", analysis01_00_00_123_03_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.51.01.255,02", analysis01_00_00_123_03_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.51.03.255,02", analysis01_00_00_123_03_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.51.04.255,02", analysis01_00_00_123_03_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.51.05.255,02", analysis01_00_00_123_03_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.51.06.255,02", analysis01_00_00_123_03_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.51.07.255,02", analysis01_00_00_123_03_00_255_02);
            //Время первого вскрытия электронной пломбы корпуса)
            dictayDecoderMetod.Add("01,00.00.96.51.08.255,02", analysis01_00_00_42_00_00_255_02CEI);
            //Время первого вскрытия электронной пломбы крышки клеммников)
            dictayDecoderMetod.Add("01,00.00.96.51.09.255,02", analysis01_00_00_42_00_00_255_02CEI);
            // The load-disconnect counter follows the same attribute split as the other keys:
            // attribute 01 goes to the logical-name decoder and attribute 02 to the numeric
            // decoder.
            dictayDecoderMetod.Add("01,00.00.96.15.00.255,01", analysis01_00_00_00_00_00_255_01);
            dictayDecoderMetod.Add("01,00.00.96.15.00.255,02", analysis01_00_00_96_15_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.11.130.255,01", analysis01_00_00_00_00_00_255_01);
            // The relay-state keys for the three phases share analysis01_00_00_96_11_130_255_02,
            // the only decoder here that reports failures through the constructor's callback.
            dictayDecoderMetod.Add("01,00.00.96.11.130.255,02", analysis01_00_00_96_11_130_255_02);
            dictayDecoderMetod.Add("01,00.00.96.11.131.255,01", analysis01_00_00_00_00_00_255_01);
            dictayDecoderMetod.Add("01,00.00.96.11.131.255,02", analysis01_00_00_96_11_130_255_02);
            dictayDecoderMetod.Add("01,00.00.96.11.132.255,01", analysis01_00_00_00_00_00_255_01);
            dictayDecoderMetod.Add("01,00.00.96.11.132.255,02", analysis01_00_00_96_11_130_255_02);
            //Прозрачный режим открыт
            dictayDecoderMetod.Add("01,00.00.129.02.01.255,02", analysis01_00_00_129_02_01_255_02);
            // Attribute 01 of this key goes to the text decoder, which accepts only a 09 or 0A tag
            // after the header.
            dictayDecoderMetod.Add("01,00.00.129.02.01.255,01", analysis01_00_00_42_00_00_255_02);
            //Получение состояния закрытия прозрачного режима
            dictayDecoderMetod.Add("01,00.00.129.02.00.255,02", analysis01_00_00_129_02_00_255_02);

            // The fifth group is written 001 here, while the label table uses 00 and 01. Only a
            // caller that builds the key with exactly this text reaches this decoder.
            dictayDecoderMetod.Add("01,00.00.129.02.001.255,01", analysis01_00_00_42_00_00_255_02);
            // Text reply decoded through BasicClass.sumbolString. The same decoder also serves the
            // two attribute-01 transparent-mode keys above.
            dictayDecoderMetod.Add("01,00.00.42.00.00.255,02", analysis01_00_00_42_00_00_255_02);

            // Goes to analysis01_00_00_129_01_00_255_02, which returns string.Empty unless result
            // 00 and tag 12 appear at fixed offsets after the marker.
            dictayDecoderMetod.Add("01,00.00.129.01.00.255,02", analysis01_00_00_129_01_00_255_02);
            // Several identity keys below share analysis01_00_00_96_01_00_255_02 and return the
            // data part as raw hex. Keys 96.01.01 and 96.01.02 instead use the decoder that also
            // sets BasicClass.TypeCounter.
            dictayDecoderMetod.Add("01,00.00.96.01.00.255,02", analysis01_00_00_96_01_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.01.01.255,02", analysis01_00_00_96_01_02_255_02);
            //Версия метрологического ПО
            dictayDecoderMetod.Add("01,00.00.96.01.02.255,02", analysis01_00_00_96_01_02_255_02);
            //Версия коммуникационного ПО
            dictayDecoderMetod.Add("01,00.00.96.01.03.255,02", analysis01_00_00_96_01_00_255_02);
            // Идентификатор части ВПО, не относящейся к метрологии
            dictayDecoderMetod.Add("01,00.00.96.01.08.255,02", analysis01_00_00_96_01_00_255_02);
            //Дата выпуска счетчика
            dictayDecoderMetod.Add("01,00.00.96.01.04.255,02", analysis01_00_00_96_01_00_255_02);
            //SerNomerVideoDispleya
            dictayDecoderMetod.Add("01,00.00.96.01.05.255,02", analysis01_00_00_96_01_05_255_02);
            //Версия спецификации СПОДЭС
            dictayDecoderMetod.Add("01,00.00.96.01.06.255,02", analysis01_00_00_96_01_00_255_02);
            //Коэффициент трансформации по току
            dictayDecoderMetod.Add("01,01.00.04.02.00.255,02", analysis01_00_00_96_01_00_255_02);
            //Коэффициент трансформации по напряжению
            dictayDecoderMetod.Add("01,01.00.04.03.00.255,02", analysis01_00_00_96_01_00_255_02);
            //Данные точки учета
            dictayDecoderMetod.Add("01,00.00.96.01.10.255,02", analysis01_00_00_96_01_00_255_02);
            //Постоянная счетчика для активной энергии
            dictayDecoderMetod.Add("01,01.00.00.03.03.255,02", analysis01_00_00_00_03_03_255_02);
            //Постоянная счетчика для реактивной энергии
            dictayDecoderMetod.Add("01,01.00.00.03.04.255,02", analysis01_00_00_00_03_03_255_02);
            // The protocol keys for groups 00.00 through 00.05 share two decoders. Attribute 02
            // maps the enum byte to one of two protocol names, and attribute 01 returns six bytes
            // as hex.
            dictayDecoderMetod.Add("01,00.00.129.00.00.255,02", analysis01_00_00_129_00_00_255_02);
            dictayDecoderMetod.Add("01,00.01.129.00.00.255,02", analysis01_00_00_129_00_00_255_02);
            dictayDecoderMetod.Add("01,00.02.129.00.00.255,02", analysis01_00_00_129_00_00_255_02);
            dictayDecoderMetod.Add("01,00.03.129.00.00.255,02", analysis01_00_00_129_00_00_255_02);
            dictayDecoderMetod.Add("01,00.04.129.00.00.255,02", analysis01_00_00_129_00_00_255_02);
            dictayDecoderMetod.Add("01,00.00.129.00.00.255,01", analysis01_00_00_129_00_00_255_01);
            dictayDecoderMetod.Add("01,00.01.129.00.00.255,01", analysis01_00_00_129_00_00_255_01);
            dictayDecoderMetod.Add("01,00.02.129.00.00.255,01", analysis01_00_00_129_00_00_255_01);
            dictayDecoderMetod.Add("01,00.03.129.00.00.255,01", analysis01_00_00_129_00_00_255_01);
            dictayDecoderMetod.Add("01,00.04.129.00.00.255,01", analysis01_00_00_129_00_00_255_01);
            dictayDecoderMetod.Add("01,00.05.129.00.00.255,01", analysis01_00_00_129_00_00_255_01);
            dictayDecoderMetod.Add("01,00.05.129.00.00.255,02", analysis01_00_00_129_00_00_255_02);
            // The transformation-ratio keys read a tag-12 value and return its four hex characters
            // as they are, not as a decimal number.
            dictayDecoderMetod.Add("01,01.00.00.04.02.255,02", analysis01_00_00_04_02_255_02);
            dictayDecoderMetod.Add("01,01.00.00.04.03.255,02", analysis01_00_00_04_02_255_02);
            // Shares the one-byte tag-11 decoder used for the sensor states.
            dictayDecoderMetod.Add("01,00.00.129.03.00.255,02", analysis01_00_00_123_03_00_255_02);
            // Also returns four raw hex characters after result 00 and tag 12.
            dictayDecoderMetod.Add("01,00.00.129.01.03.255,02", analysis01_00_00_04_02_255_02);
            // Telemetry-mode keys return the raw hex of the data part, including its tag.
            dictayDecoderMetod.Add("01,00.00.96.04.02.255,02", analysis01_00_00_96_01_00_255_02);
            dictayDecoderMetod.Add("01,00.00.96.04.03.255,02", analysis01_00_00_96_01_00_255_02);
            // All of these event keys go to analysis01_00_00_96_80_01_255_02, which returns
            // string.Empty for any reply.
            dictayDecoderMetod.Add("01,00.00.96.80.01.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.81.01.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.83.01.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.83.02.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.83.03.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.84.01.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.84.02.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.84.03.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.84.04.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.85.01.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.85.02.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.85.03.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.85.04.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.86.01.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.86.02.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.86.03.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.86.04.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.87.01.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.87.02.255,02", analysis01_00_00_96_80_01_255_02);
            dictayDecoderMetod.Add("01,00.00.96.87.03.255,02", analysis01_00_00_96_80_01_255_02);
            // The flag keys use analysis01_00_00_96_01_05_255_02, which returns the eight hex
            // characters after tag 06 without converting them.
            dictayDecoderMetod.Add("01,00.00.97.98.00.255,02", analysis01_00_00_96_01_05_255_02);
            dictayDecoderMetod.Add("01,00.00.97.98.10.255,02", analysis01_00_00_96_01_05_255_02);
            dictayDecoderMetod.Add("01,00.00.97.98.20.255,02", analysis01_00_00_96_01_05_255_02);
            //Счётчик коррекций (конфигурирований)
            dictayDecoderMetod.Add("01,00.00.96.02.00.255,02", analysis01_00_00_42_00_00_255_02CEI);
            // The counter, timestamp and duration keys use the CEI decoder. It handles the integer
            // tags and, for an octet or visible string of length 0C, builds a date and time.
            dictayDecoderMetod.Add("01,00.00.96.02.01.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.02.05.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.02.07.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.02.12.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.02.13.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.00.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.01.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.02.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.03.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.05.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.06.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.07.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.08.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.15.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.16.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.17.255,02", analysis01_00_00_42_00_00_255_02CEI);
            dictayDecoderMetod.Add("01,00.00.96.20.18.255,02", analysis01_00_00_42_00_00_255_02CEI);
            // The self-diagnostic state comes back as the raw hex of a 09-tagged value. Its length
            // byte sets how many characters are returned.
            dictayDecoderMetod.Add("01,00.00.97.97.00.255,02", analysis01_00_00_97_97_00_255_02);
             // The wiring-scheme decoder compares the four hex characters after tag 12 with 0001
             // and 0000.
             dictayDecoderMetod.Add("01,00.00.96.01.07.255,02", analysis01_00_00_96_01_07_255_02);
            // The packet counter is read through the general numeric decoder.
            dictayDecoderMetod.Add("01,00.00.43.01.02.255,02", analysis01_00_00_96_15_00_255_02);

            // Lookups only ever see this instance through the field. Adding to the returned
            // reference also changes what MetodDecoder finds.
            return dictayDecoderMetod;
        }
        /// <summary>
        /// Fills the read-side label table with Russian display texts. Its keys only partly match
        /// the decoder table: attribute-03 keys and others such as 96.05.128 exist only here, so
        /// MetodDecoder returns null for them. Each key appears once, because Add throws
        /// ArgumentException on a repeat.
        /// </summary>
        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();

            dictayNameParameters.Add("01,00.00.135.220.00.255,02", "Настройка учета энергии");
            dictayNameParameters.Add("01,00.00.96.05.128.255,01", "Имя класса для контроля температуры");
            dictayNameParameters.Add("01,00.00.96.05.128.255,02", "Слово состояний контроля температуры");
            dictayNameParameters.Add("01,00.00.96.06.01.255,01", "Имя класса для контроля состояния заряда батареи питания часов реального времени");
            dictayNameParameters.Add("01,00.00.96.06.01.255,02", "Cостояния заряда батареи питания часов реального времени");

            dictayNameParameters.Add("01,00.00.96.98.00.255,01", "Имя класса значение таймера автовключения в секундах");
            dictayNameParameters.Add("01,00.00.96.98.00.255,02", "Значение таймера автовключения в секундах");

            dictayNameParameters.Add("01,00.00.96.98.01.255,01", "Имя класса число попыток автовключения");
            dictayNameParameters.Add("01,00.00.96.98.01.255,02", "Число попыток автовключения");

            dictayNameParameters.Add("01,00.00.96.98.02.255,01", "Имя класса Начальное значения таймера автовключения в секундах");
            dictayNameParameters.Add("01,00.00.96.98.02.255,02", "Начальное значения таймера автовключения в секундах");

            // Attribute-01 keys carry generic logical-name labels. Only the key is compared on
            // lookup, so the label text never affects matching.
            dictayNameParameters.Add("01,00.00.96.01.09.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.01.09.255,02", "Идентификатор исполнения счетчика(модель)");

            dictayNameParameters.Add("01,00.00.96.05.131.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.05.131.255,02", "Номер аварийного тарифа");

            dictayNameParameters.Add("01,00.00.131.27.00.255,02", "Коэффициент реактивной мощности tg (φ). Среднее значение на интервале интегрирования.");
            dictayNameParameters.Add("01,00.00.131.27.00.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.00.255,02", "Текущее состояние датчика вскрытия корпуса");
            dictayNameParameters.Add("01,00.00.96.51.00.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.01.255,02", "Текущее состояние датчика вскрытия крышки клеммников");
            dictayNameParameters.Add("01,00.00.96.51.01.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.03.255,02", "Текущее состояние датчика магнитного поля");
            dictayNameParameters.Add("01,00.00.96.51.03.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.04.255,02", "Текущее состояние датчика ВЧ поля");
            dictayNameParameters.Add("01,00.00.96.51.04.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.05.255,02", "Зафиксированное состояние событий электронных пломб");
            dictayNameParameters.Add("01,00.00.96.51.05.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.06.255,02", "Обжатие электронных пломб");
            dictayNameParameters.Add("01,00.00.96.51.06.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.07.255,02", "Очистка зафиксированных событий (магнит и ВЧ поле)");
            dictayNameParameters.Add("01,00.00.96.51.07.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.08.255,02", "Время первого вскрытия электронной пломбы корпуса)");
            dictayNameParameters.Add("01,00.00.96.51.08.255,01", "Логическое имя объекта");
            dictayNameParameters.Add("01,00.00.96.51.09.255,02", "Время первого вскрытия электронной пломбы крышки клеммников)");
            dictayNameParameters.Add("01,00.00.96.51.09.255,01", "Логическое имя объекта");


            // Labels can exist for keys that have no decoder, as here, so the UI can name a
            // parameter it cannot decode.
            dictayNameParameters.Add("01,00.00.96.12.06.255,02", "Адрес клиента");
            dictayNameParameters.Add("01,00.00.96.12.06.255,01", "Логическое имя оюъеккта");

            dictayNameParameters.Add("01,00.00.96.05.02.255,02", "Слово состояний контроля мощности");
            dictayNameParameters.Add("01,00.00.96.05.02.255,01", "Логическое имя оюъеккта");
            dictayNameParameters.Add("01,00.00.96.05.04.255,02", "Статус качества сети");
            dictayNameParameters.Add("01,00.00.96.05.04.255,01", "Логическое имя объеккта");
            dictayNameParameters.Add("01,00.00.96.05.01.255,02", "Статус некачественной энергии");
            dictayNameParameters.Add("01,00.00.96.05.01.255,01", "Логическое имя объеккта");
            dictayNameParameters.Add("01,00.00.96.05.129.255,02", "Статус записи");
            dictayNameParameters.Add("01,00.00.96.15.00.255,01", "Логическое имя класса");
            dictayNameParameters.Add("01,00.00.96.15.00.255,02", "Cчетчик циклов отключения нагрузки");
            dictayNameParameters.Add("01,00.00.96.11.130.255,01", "Логическое имя класса");
            dictayNameParameters.Add("01,00.00.96.11.130.255,02", "Фаза 1 состояние реле");
            dictayNameParameters.Add("01,00.00.96.11.131.255,01", "Логическое имя класса");
            dictayNameParameters.Add("01,00.00.96.11.131.255,02", "Фаза 2 состояние реле");
            dictayNameParameters.Add("01,00.00.96.11.132.255,01", "Логическое имя класса");
            dictayNameParameters.Add("01,00.00.96.11.132.255,02", "Фаза 3 состояние реле");
            dictayNameParameters.Add("01,00.00.00.09.01.255,01", "Имя класса локальное время");
            dictayNameParameters.Add("01,00.00.00.09.01.255,02", "Локальное время");
            dictayNameParameters.Add("01,00.00.00.09.02.255,01", "Имя класса локальная дата");
            dictayNameParameters.Add("01,00.00.00.09.02.255,02", "Локальная дата");
            dictayNameParameters.Add("01,00.00.97.98.00.255,01", "Имя класса чтение зафиксированных флагов");
            dictayNameParameters.Add("01,00.00.97.98.00.255,02", "Чтение зафиксированных флагов");
            dictayNameParameters.Add("01,00.00.97.98.10.255,01", "Имя класса чтение фильтра инициативного выхода");
            dictayNameParameters.Add("01,00.00.97.98.10.255,02", "Чтение фильтра инициативного выхода");
            dictayNameParameters.Add("01,00.00.97.98.20.255,01", "Имя класса сброс зафиксированных флагов");
            dictayNameParameters.Add("01,00.00.97.98.20.255,02", "Сброс зафиксированных флагов");

            dictayNameParameters.Add("01,00.00.96.99.00.255,01", "Имя класса идентификаторов PLC");
            dictayNameParameters.Add("01,00.00.96.99.00.255,02", "Идентификаторы PLC");
            dictayNameParameters.Add("01,00.00.129.02.00.255,01", "Имя класса прозрачного режима");
            //Получение состояния закрытия прозрачного режима
            dictayNameParameters.Add("01,00.00.129.02.00.255,02", "Параметры прозрачного режима 00.00.129.02.00.255");
            dictayNameParameters.Add("01,00.00.129.02.01.255,01", "Имя класса прозрачного режима");
            dictayNameParameters.Add("01,00.00.129.02.01.255,02", "Параметры прозрачного режима 00.00.129.02.01.255");   
            dictayNameParameters.Add("01,00.00.42.00.00.255,02", "Изготовитель счетчика");
            dictayNameParameters.Add("01,00.00.129.01.00.255,02", "Прямая установка времени");
            dictayNameParameters.Add("01,00.00.96.01.00.255,02", "Заводской номер счетчика");
            //HardtypSh_elektroshchetchika_PP
            dictayNameParameters.Add("01,00.00.96.01.01.255,02", "Тип счетчика");
            // VersMetrologichPo
            dictayNameParameters.Add("01,00.00.96.01.02.255,02", "Версия метрологического ПО");
            //VersKomunikasionPo
            dictayNameParameters.Add("01,00.00.96.01.03.255,02", "Версия коммуникационного ПО");
            dictayNameParameters.Add("01,00.00.96.01.08.255,02", "Идентификатор части ВПО, не относящейся к метрологии");
            //DataVipuskaShNomera
            dictayNameParameters.Add("01,00.00.96.01.04.255,02", "Дата выпуска счетчика");
            // SerNomerVideoDispleya
            dictayNameParameters.Add("01,00.00.96.01.05.255,02", "Серийный номер выносного дисплея");
            //Версия спецификации СПОДЭС
            dictayNameParameters.Add("01,00.00.96.01.06.255,02", "Версия спецификации СПОДЭС");

            //KoeffTransfPoTok
            dictayNameParameters.Add("01,01.00.04.02.00.255,02", "Коэффициент трансформации по току");
            dictayNameParameters.Add("01,01.00.04.03.00.255,02", "Коэффициент трансформации по напряжению");

            dictayNameParameters.Add("01,00.00.96.01.10.255,02", "Данные точки учета");

            dictayNameParameters.Add("01,01.00.00.03.03.255,02", "Постоянная счетчика для активной энергии");
            dictayNameParameters.Add("01,01.00.00.03.04.255,02", "Постоянная счетчика для реактивной энергии");
            dictayNameParameters.Add("01,01.00.00.04.02.255,02", "Коэффициенты трансформации по току");
            dictayNameParameters.Add("01,01.00.00.04.03.255,02", "Коэффициенты трансформации по напряжению  ");
            dictayNameParameters.Add("01,00.00.129.03.00.255,02", "Учет коэффициентов трансформации при индикации");

            // The event-code keys 96.11.00 to 96.11.08 have labels only; no decoder key matches
            // any of them.
            dictayNameParameters.Add("01,00.00.96.11.00.255,02", "Код события");
            dictayNameParameters.Add("01,00.00.96.11.01.255,02", "Код события");
            dictayNameParameters.Add("01,00.00.96.11.02.255,02", "Код события");
            dictayNameParameters.Add("01,00.00.96.11.03.255,02", "Код события");
            dictayNameParameters.Add("01,00.00.96.11.04.255,02", "Код события");
            dictayNameParameters.Add("01,00.00.96.11.05.255,02", "Код события");
            dictayNameParameters.Add("01,00.00.96.11.06.255,02", "Код события");
            dictayNameParameters.Add("01,00.00.96.11.07.255,02", "Код события");
            dictayNameParameters.Add("01,00.00.96.11.08.255,02", "Код события");

            dictayNameParameters.Add("01,00.00.96.08.10.255,02", "Длительность провала напряжения");
            dictayNameParameters.Add("01,00.00.96.12.04.255,02", "Номер канала");
            dictayNameParameters.Add("01,00.00.96.08.00.255,02", "Время работы счетчика");

            // Each protocol group from 00.00 to 00.05 has labels for both attributes, matching the
            // decoder keys one to one.
            dictayNameParameters.Add("01,00.00.129.00.00.255,01", "Имя класса");
            dictayNameParameters.Add("01,00.00.129.00.00.255,02", "Протокол счетчика");
            dictayNameParameters.Add("01,00.01.129.00.00.255,01", "Имя класса");
            dictayNameParameters.Add("01,00.01.129.00.00.255,02", "Протокол счетчика");
            dictayNameParameters.Add("01,00.02.129.00.00.255,01", "Имя класса");
            dictayNameParameters.Add("01,00.02.129.00.00.255,02", "Протокол счетчика");
            dictayNameParameters.Add("01,00.03.129.00.00.255,01", "Имя класса");
            dictayNameParameters.Add("01,00.03.129.00.00.255,02", "Протокол счетчика");
            dictayNameParameters.Add("01,00.04.129.00.00.255,01", "Имя класса");
            dictayNameParameters.Add("01,00.04.129.00.00.255,02", "Протокол счетчика");
            dictayNameParameters.Add("01,00.05.129.00.00.255,01", "Имя класса");
            dictayNameParameters.Add("01,00.05.129.00.00.255,02", "Протокол счетчика");

            // Attribute-03 keys appear only in this table; no decoder is registered for any of
            // them.
            dictayNameParameters.Add("01,00.00.96.02.01.255,03", "Дата последнего изменения конфигурации");
            dictayNameParameters.Add("01,00.00.96.20.01.255,03", "Метка последнего вскрытия корпуса");
            dictayNameParameters.Add("01,00.00.96.20.06.255,03", "Метка времени последнего вскрытия крышки клеммников");
            dictayNameParameters.Add("01,00.00.96.99.00.255,03", "Идентификаторы PLC");
            dictayNameParameters.Add("01,00.00.96.20.16.255,03", "Дата и время последнего э/м воздействия");
            dictayNameParameters.Add("01,00.00.96.04.02.255,02", "Режим телеметрии");
            dictayNameParameters.Add("01,00.00.96.04.03.255,02", "Режим телеметрического выхода");
            dictayNameParameters.Add("01,00.00.96.80.01.255,03", "Дата и время последнего события самодиагностики");
            dictayNameParameters.Add("01,00.00.96.81.01.255,03", "Дата и время последнего нарушения чередования фаз");
            dictayNameParameters.Add("01,00.00.96.83.01.255,03", "Дата и время последнего выхода U1 за мин. ПДЗ");
            dictayNameParameters.Add("01,00.00.96.83.02.255,03", "Дата и время последнего выхода U1 за мин. HДЗ");
            dictayNameParameters.Add("01,00.00.96.83.03.255,03", "Дата и время последнего выхода U1 за макс. HДЗ");
            dictayNameParameters.Add("01,00.00.96.83.04.255,03", "Дата и время последнего выхода U1 за макс. ПДЗ");
            dictayNameParameters.Add("01,00.00.96.84.01.255,03", "Дата и время последнего выхода U2 за макс. ПДЗ");
            dictayNameParameters.Add("01,00.00.96.84.02.255,03", "Дата и время последнего выхода U2 за мин. HДЗ");
            dictayNameParameters.Add("01,00.00.96.84.03.255,03", "Дата и время последнего выхода U2 за макс. HДЗ");
            dictayNameParameters.Add("01,00.00.96.84.04.255,03", "Дата и время последнего выхода U2 за макс. ПДЗ");
            dictayNameParameters.Add("01,00.00.96.85.01.255,03", "Дата и время последнего выхода U3 за мин. ПДЗ");
            dictayNameParameters.Add("01,00.00.96.85.02.255,03", "Дата и время последнего выхода U3 за мин. HДЗ");
            dictayNameParameters.Add("01,00.00.96.85.03.255,03", "Дата и время последнего выхода U3за макс.HДЗ");
            dictayNameParameters.Add("01,00.00.96.85.04.255,03", "Дата и время последнего выхода U3 за макс. ПДЗ");
            dictayNameParameters.Add("01,00.00.96.86.01.255,03", "Дата и время последнего выхода частоты сети за мин.ПДЗ");
            dictayNameParameters.Add("01,00.00.96.86.02.255,03", "Дата и время последнего выхода частоты сети за мин.HДЗ");
            dictayNameParameters.Add("01,00.00.96.86.03.255,03", "Дата и время последнего выхода частоты сети за макс.HДЗ");
            dictayNameParameters.Add("01,00.00.96.86.04.255,03", "Дата и время последнего выхода частоты сети за макс.ПДЗ");
            dictayNameParameters.Add("01,00.00.96.87.01.255,03", "Дата и время последнего события провалов, прерываний перенапряжений U1");
            dictayNameParameters.Add("01,00.00.96.87.02.255,03", "Дата и время последнего события провалов, прерываний перенапряжений U2");
            dictayNameParameters.Add("01,00.00.96.87.03.255,03", "Дата и время последнего события провалов, прерываний перенапряжений U3");
            // These labels line up with the CEI-decoded keys in the decoder table.
            dictayNameParameters.Add("01,00.00.96.02.00.255,02", "Счётчик коррекций (конфигурирований)");
            dictayNameParameters.Add("01,00.00.96.02.01.255,02", "Дата последнего конфигурирования");
            dictayNameParameters.Add("01,00.00.96.02.05.255,02", "Дата последней калибровки");
            dictayNameParameters.Add("01,00.00.96.02.07.255,02", "Дата последнего активирования календаря");
            dictayNameParameters.Add("01,00.00.96.02.12.255,02", "Дата последней установки времени");
            dictayNameParameters.Add("01,00.00.96.02.13.255,02", "Дата последнего изменения встроенного ПО");
            dictayNameParameters.Add("01,00.00.96.20.00.255,02", "Счётчик вскрытий корпуса");
            dictayNameParameters.Add("01,00.00.96.20.01.255,02", "Дата последнего вскрытия корпуса");
            dictayNameParameters.Add("01,00.00.96.20.02.255,02", "Продолжительность последнего вскрытия корпуса");
            dictayNameParameters.Add("01,00.00.96.20.03.255,02", "Общая продолжительность вскрытия корпуса");
            dictayNameParameters.Add("01,00.00.96.20.05.255,02", "Счётчик вскрытий крышки клеммников");
            dictayNameParameters.Add("01,00.00.96.20.06.255,02", "Дата последнего вскрытия крышки клеммников");
            dictayNameParameters.Add("01,00.00.96.20.07.255,02", "Продолжительность последнего вскрытия крышки клеммников");
            dictayNameParameters.Add("01,00.00.96.20.08.255,02", "Общая продолжительность вскрытия крышки клеммников");
            dictayNameParameters.Add("01,00.00.96.20.15.255,02", "Счётчик срабатываний датчика магнитного поля");
            dictayNameParameters.Add("01,00.00.96.20.16.255,02", "Дата последнего воздействия датчика МП");
            dictayNameParameters.Add("01,00.00.96.20.17.255,02", "Продолжительность последнего воздействия МП");
            dictayNameParameters.Add("01,00.00.96.20.18.255,02", "Общая продолжительность воздействия МП");
            dictayNameParameters.Add("01,00.00.97.97.00.255,02", "Состояние самодиагностики");
            dictayNameParameters.Add("01,00.00.96.01.07.255,02", "Схема подключения ПУ");
            dictayNameParameters.Add("01,00.00.43.01.02.255,02", "Счетчик пакетов");

            // Returns the same instance stored in the field, so later changes through either
            // reference are seen by metodNameParametersToMetod.
            return dictayNameParameters;
        }
        /// <summary>
        /// декодирование параметра для метода записи
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            // Creates the write-side decoder table empty; no set-type decoders exist until
            // something adds them to the public field.
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();

            return dictayDecoderMetodToMetod;
        }

        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            // Creates the write-side label table empty, so set-type label lookups return
            // string.Empty until entries are added.
            dictayNameParametersToMetod = new Dictionary<string, string>();
            return dictayNameParametersToMetod;
        }

        /// <summary>
        /// Reads an unsigned 32-bit value at fixed positions. The type tag is expected 14 hex
        /// characters after the start of E6E700: the six marker characters plus eight header
        /// characters. The value is expected at 16. Example: marker at p, "06" at p+14 and
        /// "0000012C" at p+16 give "300". Any SystemException becomes returned text.
        /// </summary>
        public string analysis01_00_00_00_03_03_255_02(string answer)
        {
            string ret = string.Empty;
            int position_strData;
            // Spaces are removed first, so every offset below counts hex characters only. All
            // matching is case-sensitive, so lowercase hex would not match E6E700.
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                // The test is <= 0, so a marker at index 0 counts as missing; the reply needs at
                // least one character before the marker.
                if (position_strData <= 0)
                {
                    return "Код ошибки ERROR  E6E700";
                }
                int dlinna_answer = answer.Length;
                int TitleDataStart = 0;

                // BasicClass.titleNormalAnswer is used only to find the result byte, which the
                // code reads six hex characters after the position where that header starts.
                TitleDataStart = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (TitleDataStart <= 0)
                {
                    return "Код ошибки ERROR title response";
                }
                else
                {
                    // A nonzero result byte means the meter refused. massiv is everything from
                    // that byte on, and x removes six trailing characters. x == 4 means two bytes
                    // remain, and a second byte of 04 is reported as unsupported. x == 2 means one
                    // byte. Other lengths fall through to the tag check below.
                    if (BasicClass.str_To_Byte(answer.Substring(TitleDataStart + 6, 2))[0] != 0)
                    {
                        string massiv = answer.Substring(TitleDataStart + 6, answer.Length - TitleDataStart - 6);
                        int x = massiv.Length - 6;
                        if (x == 4)
                        {
                            if (massiv.Substring(2, 2) == "04")
                            {
                                return "Код ошибки" + "04 не поддерживается";
                            }
                            else
                            {
                                return "Код ошибки" + massiv.Substring(0, 2);
                            }
                        }
                        else if (x == 2)
                        {
                            return "Код ошибки" + massiv.Substring(0, 2);
                        }
                    }
                }
                string strDataAnswer = string.Empty;
                // The tag is read at marker + 14 whatever position the header search found, so
                // this assumes eight header characters directly after the marker.
                strDataAnswer = answer.Substring(position_strData + 8 + 6, 2);
                if (strDataAnswer == "06")
                {
                    // The eight characters are the four value bytes in reply order, most
                    // significant first. Example: 0000012C gives 300.
                    ret = ((UInt32)BasicClass.HexToInt(answer.Substring(position_strData + 10 + 6, 8))).ToString();
                }
                else
                {
                    // Any tag other than 06 is reported with the method name appended.
                    return "Код ошибкиТип данных не соответствует 06" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                }
            }
            catch (System.SystemException se)
            {
                // SystemException includes ArgumentOutOfRangeException from Substring, so a
                // truncated reply ends here. The returned text carries the message, source and
                // stack trace.
                return "Код ошибки : " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
            return ret;
        }

        /// <summary>
        /// Returns the data part of a reply as raw hex. This is everything after the result byte,
        /// including any tag and length, minus the final six characters. Example: length 40 and
        /// header at 10 give 40 - 6 - 10 - 8 = 16 characters, starting at 18. The length must be
        /// positive and even.
        /// </summary>
        public string analysis01_00_00_96_01_00_255_02(string answer)
        {
            string ret = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                // Unlike the fixed-offset decoder, this one only checks that E6E700 exists; all
                // offsets below come from the header position.
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "ERROR  E6E700";
                }
                int dlinna_answer = answer.Length;
                int TitleDataStart = 0;
                string masshexData;

                TitleDataStart = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (TitleDataStart <= 0)
                {
                    return "ERROR title response";
                }
                else
                {
                    // Refusals are parsed as in analysis01_00_00_00_03_03_255_02. If two bytes
                    // remain and the second is 04, the reply is reported unsupported; otherwise
                    // the first byte is reported as the code.
                    if (BasicClass.str_To_Byte(answer.Substring(TitleDataStart + 6, 2))[0] != 0)
                    {
                        string massiv = answer.Substring(TitleDataStart + 6, answer.Length - TitleDataStart - 6);
                        int x = massiv.Length - 6;
                        if (x == 4)
                        {
                            if (massiv.Substring(2, 2) == "04")
                            {
                                return "04" + " не поддерживается";
                            }
                            else
                            {
                                return "Код ошибки " + massiv.Substring(0, 2);
                            }
                        }
                        else if (x == 2)
                        {
                            return "Код ошибки " + massiv.Substring(0, 2);
                        }
                    }
                }

                masshexData = string.Empty;

                // dlina_text is the data length in hex characters: the total, minus six trailing
                // characters, minus the header position, minus eight characters up to the end of
                // the result byte.
                int dlina_text = dlinna_answer - 6 - TitleDataStart - 8;

                // If nothing follows the result byte, or an odd number of characters does, the
                // not-found message with the method name is returned.
                if (dlina_text > 0 && dlina_text % 2 == 0)
                {
                    masshexData = answer.Substring(TitleDataStart + 8, dlinna_answer - 6 - TitleDataStart - 8);
                }
                else
                {
                    return "Код ошибки  не найден ответ" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                }
                return masshexData;
            }
            catch (System.SystemException se)
            {
                return "Код ошибки : " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }
        /// <summary>
        /// 01.00.00.96.01.09.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_96_01_09_255_02(string answer)
        {
            // Same steps and results as analysis01_00_00_96_01_00_255_02, but static. The data
            // part after the result byte is returned as raw hex and is not converted to
            // characters.
            string ret = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "ERROR  E6E700";
                }
                int dlinna_answer = answer.Length;
                int TitleDataStart = 0;
                string masshexData;

                TitleDataStart = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (TitleDataStart <= 0)
                {
                    return "ERROR title response";
                }
                else
                {
                    // A nonzero result byte with a tail of two or four characters is turned into a
                    // message here. Other tail lengths continue to the length check.
                    if (BasicClass.str_To_Byte(answer.Substring(TitleDataStart + 6, 2))[0] != 0)
                    {
                        string massiv = answer.Substring(TitleDataStart + 6, answer.Length - TitleDataStart - 6);
                        int x = massiv.Length - 6;
                        if (x == 4)
                        {
                            if (massiv.Substring(2, 2) == "04")
                            {
                                return "04" + " не поддерживается";
                            }
                            else
                            {
                                return "Код ошибки " + massiv.Substring(0, 2);
                            }
                        }
                        else if (x == 2)
                        {
                            return "Код ошибки " + massiv.Substring(0, 2);
                        }
                    }
                }

                masshexData = string.Empty;

                // The same length formula as the instance decoder: total minus trailer, minus
                // header position, minus eight.
                int dlina_text = dlinna_answer - 6 - TitleDataStart - 8;

                if (dlina_text > 0 && dlina_text % 2 == 0)
                {
                    masshexData = answer.Substring(TitleDataStart + 8, dlinna_answer - 6 - TitleDataStart - 8);
                }
                else
                {
                    return "Код ошибки  не найден ответ" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                }
                return masshexData;
            }
            catch (System.SystemException se)
            {
                return "Код ошибки : " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }
        /// <summary>
        /// Extends the raw-hex decoder. The data is turned into text by
        /// BasicClass.strByteToAsciiString. If that text splits on '.' into at least four parts,
        /// the first two characters of the fourth part are parsed as an int and stored in the
        /// static BasicClass.IdentificatorPartWPO. Example: "a.b.c.07x" stores 7. A failed parse
        /// leaves the stored value unchanged.
        /// </summary>
        public static string analysis01_00_00_96_01_00_255_02WPO(string answer)
        {
            string ret = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "ERROR  E6E700";
                }
                int dlinna_answer = answer.Length;
                int TitleDataStart = 0;
                string masshexData;

                TitleDataStart = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (TitleDataStart <= 0)
                {
                    return "ERROR title response";
                }
                else
                {
                    // Refusals are handled exactly as in the other raw-hex decoders, before any
                    // conversion or shared-state change.
                    if (BasicClass.str_To_Byte(answer.Substring(TitleDataStart + 6, 2))[0] != 0)
                    {
                        string massiv = answer.Substring(TitleDataStart + 6, answer.Length - TitleDataStart - 6);
                        int x = massiv.Length - 6;
                        if (x == 4)
                        {
                            if (massiv.Substring(2, 2) == "04")
                            {
                                return "04" + " не поддерживается";
                            }
                            else
                            {
                                return "Код ошибки " + massiv.Substring(0, 2);
                            }
                        }
                        else if (x == 2)
                        {
                            return "Код ошибки " + massiv.Substring(0, 2);
                        }
                    }
                }

                masshexData = string.Empty;

                int dlina_text = dlinna_answer - 6 - TitleDataStart - 8;

                if (dlina_text > 0 && dlina_text % 2 == 0)
                {
                    masshexData = answer.Substring(TitleDataStart + 8, dlinna_answer - 6 - TitleDataStart - 8);
                }
                else
                {
                    return "Код ошибки  не найден ответ" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                }

                // The conversion covers the whole data part, including its leading tag bytes,
                // before the split on '.'.
                masshexData = BasicClass.strByteToAsciiString(masshexData);

                string[] masstext = masshexData.Split('.');
                if (masstext.Length >= 4)
                {
                    int partWPO;
                    partWPO = 0;
                    // A fourth part shorter than two characters makes Substring throw. The catch
                    // message is then returned instead of the text, and the stored identifier is
                    // not changed.
                    if (int.TryParse(masstext[3].Substring(0, 2), out partWPO))
                    {
                        // IdentificatorPartWPO is shared through BasicClass, so the order in which
                        // replies are decoded decides which value other code reads.
                        BasicClass.IdentificatorPartWPO = partWPO;
                    }
                }

                return masshexData;
            }
            catch (System.SystemException se)
            {
                return "Код ошибки : " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }

        /// <summary>
        /// 01,00.00.96.01.02.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_96_01_02_255_02(string answer)
        {
            // Decodes a text reply and classifies the meter. Unlike the other raw-hex decoders,
            // any nonzero result byte gives one generic message. On success, the first four hex
            // characters of the data set BasicClass.TypeCounter before the data is turned into
            // text. The keys 96.01.01 and 96.01.02 both route here, so reading either one
            // overwrites TypeCounter.
            string ret = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message ";
                }
                int dlinna_answer = answer.Length;
                int TitleDataStart = 0;
                string masshexData;

                TitleDataStart = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (TitleDataStart <= 0)
                {
                    return "Код ошибки  " + System.Reflection.MethodBase.GetCurrentMethod().Name;
                }

                // No unsupported-case handling here: any nonzero result byte returns the method
                // name as the error.
                if (BasicClass.str_To_Byte(answer.Substring(TitleDataStart + 6, 2))[0] != 0)
                {
                    return "Код ошибки" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                }

                masshexData = string.Empty;

                int dlina_text = dlinna_answer - 6 - TitleDataStart - 8;

                if (dlina_text > 0 && dlina_text % 2 == 0)
                {
                    masshexData = answer.Substring(TitleDataStart + 8, dlinna_answer - 6 - TitleDataStart - 8);
                    // Data starting with 0A10 sets asup and anything else sets asd. Every
                    // successful call writes one of the two, so the last decoded reply decides the
                    // value.
                    if (masshexData.Substring(0, 4) == "0A10")
                    {
                        BasicClass.TypeCounter = (int)TypeCouner.asup;
                    }
                    else
                    {
                        BasicClass.TypeCounter = (int)TypeCouner.asd;
                    }

                    // The whole data part, including its first two bytes, is handed to
                    // strByteToAsciiString.
                    return BasicClass.strByteToAsciiString(masshexData);
                }
                else
                {
                    return "Код ошибки " + System.Reflection.MethodBase.GetCurrentMethod().Name;
                }
            }
            catch (System.SystemException se)
            {
                return "Код ошибки : " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }


        /// <summary>
        /// Returns the eight hex characters after tag 06 without conversion. The reply is cut
        /// twice: past the six marker characters, then past eight more header characters. The tag
        /// must therefore sit exactly 14 characters after the start of E6E700. Any tag other than
        /// 04 or 06 returns string.Empty.
        /// </summary>
        public string analysis01_00_00_96_01_05_255_02(string answer)
        {
            string ret = string.Empty;
            string sb = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                // A tail of eight characters or fewer has no room for a tag after the header, so
                // it is reported as a missing header.
                if (answer.Length <= 8)
                {
                    return "Код ошибки Код ошибки не определен заголовок ответа + System.Reflection.MethodBase.GetCurrentMethod().Name";
                }
                answer = answer.Substring(8, answer.Length - 8);

                // 04 in the tag position is reported as unsupported before the 06 check.
                if (answer.Length >= 2)
                {
                    if (answer.Substring(0, 2) == "04")
                    {
                        return "04 - Не поддерживается";
                    }
                }

                // If exactly one character is left, Substring(0, 2) throws and the catch message
                // is returned.
                if (answer.Substring(0, 2) == "06")
                {
                    // Example: a tail of "0600000A0B..." returns "00000A0B". Fewer than eight
                    // characters after the tag throw into the catch.
                    return answer.Substring(2, 8);
                }
            }
            catch (System.SystemException se)
            {
                return "Код ошибки : " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// //01,00.00.129.00.00.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_129_00_00_255_02(string answer)
        {
            // Maps an enum reply to a protocol name. After the marker, the C401C100 header must be
            // present, followed by tag 16 and a value byte. Values 00 and 01 give the two names in
            // the switch; any other value or tag gives string.Empty.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C100");
                // The test here is < 0 on the text after the marker, so a header at index 0 of
                // that text is accepted.
                if (title_position < 0)
                {
                    return "Параметр не определен";
                }
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8);


                // With fewer than eight characters after the header, the not-found message is
                // returned. The trailing characters are not removed in this decoder but are never
                // read.
                if (answer.Length >= 8)
                {
                    if (answer.Substring(0, 2) == "16")
                    {
                        string type = answer.Substring(2, 2);
                        // The value byte sits right after tag 16; values other than the two cases
                        // leave ret empty.
                        switch (type)
                        {
                            case "00":
                                {
                                    ret = "Меркурий";
                                } break;
                            case "01":
                                {
                                    ret = "СПОДЭС";
                                } break;
                        }
                    }
                    return ret;
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }
        /// <summary>
        /// //01,00.00.129.00.00.255,01
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_129_00_00_255_01(string answer)
        {
            // When the data after C401C100 starts with 09 06, returns twelve hex characters (six
            // bytes); any other start gives an error text. The trailer is not removed, so only the
            // twelve characters after the prefix are taken.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C100");
                if (title_position < 0)
                {
                    return "Код ошибки Параметр C401C100 не определен";
                }
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8);


                // If fewer than four characters follow the header, Substring throws and the catch
                // message, with the method name, is returned.
                if ((answer.Substring(0, 2) == "09" && answer.Substring(2, 2) == "06"))
                {
                    ret = answer.Substring(4, 12);
                }
                else
                {
                    return "Код ошибки  ответ не найден";
                }
                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name;
            }
        }
        /// <summary>
        /// //01,00.00.42.00.00.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_42_00_00_255_02(string answer)
        {
            // Turns a 09- or 0A-tagged reply into text. The tag and length byte are skipped,
            // everything up to the final six characters is passed to BasicClass.sumbolString, and
            // its result is returned. The slice runs to the end of the data whatever the length
            // byte says.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C100");
                if (title_position < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                // The header and the six trailing characters are cut in one step, so answer holds
                // only the tag, the length and the data.
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8 - 6);

                // Only these two tags are decoded; anything else returns a message naming this
                // method.
                if ((answer.Substring(0, 2) == "09" || answer.Substring(0, 2) == "0A"))
                {
                    int dlina = (int)BasicClass.HexToInt(answer.Substring(2, 2));
                    if (answer.Length - 4 >= 0)
                    {
                        ret = answer.Substring(4, answer.Length - 4);
                        ret = BasicClass.sumbolString(ret);
                    }
                }
                else
                {
                    return "Тип ответа не определен   analysis01_00_00_42_00_00_255_02";
                }
                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + " analysis01_00_00_42_00_00_255_02";
            }
        }
        /// <summary>
        /// //01,00.00.96.80.01.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_96_80_01_255_02(string answer)
        {
            // Returns string.Empty for every reply without reading it, so all keys mapped here
            // show an empty value.
            string ret = string.Empty;
            return ret;
        }

        /// <summary>
        /// //01,00.00.129.01.00.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_129_01_00_255_02(string answer)
        {
            // Reads a tag-12 value at fixed offsets after the marker. Six characters are skipped
            // unchecked, the result byte must be 00 and the tag 12, and the next four hex
            // characters are returned raw. Example: "C401C1" "00" "12" "0E10" after the marker
            // returns "0E10". A wrong result byte or tag returns string.Empty.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);
                // Skips six characters without searching, so this decoder relies on the header
                // directly following the marker.
                answer = answer.Substring(6, answer.Length - 6);

                if (answer.Substring(0, 2) != "00")
                {
                    return ret;
                }
                answer = answer.Substring(2, answer.Length - 2);
                if (answer.Substring(0, 2) != "12")
                {
                    return ret;
                }
                answer = answer.Substring(2, answer.Length - 2);

                int dlina_answer = answer.Length;


                // With fewer than four characters after the tag, the not-found message is
                // returned.
                if (answer.Length >= 4)
                {
                    ret = answer.Substring(0, 4);
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }


                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }
        /// <summary>
        /// //01,00.00.42.00.00.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_42_00_00_255_02XX(string answer)
        {
            // Variant of the text decoder that accepts only tag 0A. It always takes sixteen hex
            // characters (eight bytes) after the length byte, whatever the length byte says, and a
            // shorter reply throws into the catch. The slice goes through BasicClass.sumbolString.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C100");
                if (title_position < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8 - 6);

                if (answer.Substring(0, 2) == "0A")
                {

                    ret = answer.Substring(4, 16);
                    int dlina = (int)BasicClass.HexToInt(answer.Substring(2, 2));
                    ret = BasicClass.sumbolString(ret);

                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }
                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки: " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }

        /// <summary>
        /// //01,00.00.129.02.01.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_129_02_01_255_02(string answer)
        {
            // Returns the raw hex of a reply whose data begins with 0204 or 0203, from that start
            // up to the final six characters; the caller must split the fields itself. Any other
            // start gives the not-found message.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C100");
                if (title_position < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                // The header and trailer are removed together, so the returned text starts at the
                // 02 byte.
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8 - 6);

                if (answer.Substring(0, 4) == "0204" || answer.Substring(0, 4) == "0203")
                {
                    ret = answer.Substring(0, answer.Length);
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }
                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name;
            }
        }

        /// <summary>
        /// Reads a tag-12 value after a shorter header search. It looks for C401C1 instead of
        /// C401C100, so it can report a nonzero result byte as "код ошибки" plus that byte. With
        /// result 00 and tag 12, it returns the next four hex characters raw. Example: "001200C8"
        /// gives "00C8". Any other tag gives the not-found message.
        /// </summary>
        public static string analysis01_00_00_04_02_255_02(string answer)
        {
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C1");
                if (title_position < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                // Six header characters and six trailing characters are removed together, leaving
                // the result byte, the tag and the value.
                answer = answer.Substring(title_position + 6, answer.Length - title_position - 6 - 6);
                if (answer.Substring(0, 2) != "00")
                {
                    return "код ошибки " + answer.Substring(0, 2);
                }
                answer = answer.Substring(2, answer.Length - 2);

                if (answer.Substring(0, 2) == "12")
                {
                    ret = answer.Substring(2, 4);
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }
                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name;
            }
        }

        /// <summary>
        /// Same layout as analysis01_00_00_04_02_255_02, but for tag 11. After result 00 it returns
        /// the single value byte as two hex characters. Example: "001101" gives "01". It serves the
        /// 96.51 keys and 129.03.00.
        /// </summary>
        public static string analysis01_00_00_123_03_00_255_02(string answer)
        {
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C1");
                if (title_position < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                answer = answer.Substring(title_position + 6, answer.Length - title_position - 6 - 6);
                if (answer.Substring(0, 2) != "00")
                {
                    return "код ошибки " + answer.Substring(0, 2);
                }
                answer = answer.Substring(2, answer.Length - 2);
                // Any tag other than 11 gives the not-found message, even when the result byte was
                // 00.
                if (answer.Substring(0, 2) == "11")
                {
                    ret = answer.Substring(2, 2);
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }
                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name;
            }
        }
        /// <summary>
        /// //01,00.00.129.02.00.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_129_02_00_255_02(string answer)
        {
            // Same logic as analysis01_00_00_129_02_01_255_02: returns the raw hex from a 0204 or
            // 0203 start up to the final six characters.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C100");
                if (title_position < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8 - 6);

                if (answer.Substring(0, 4) == "0204" || answer.Substring(0, 4) == "0203")
                {
                    ret = answer.Substring(0, answer.Length);
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }
                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name;
            }
        }
        /// <summary>
        /// //01,00.00.96.11.130.255,02" - Фаза 1 состояние реле
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public string analysis01_00_00_96_11_130_255_02(string answer)
        {
            // Decodes a relay state from either a normal reply or an action reply. The byte six
            // characters after the chosen header is the result. With result 00 and nothing but the
            // trailer left, it returns "0". Otherwise exactly two data bytes must remain, and the
            // second is returned as a decimal number. Failures are logged, passed to the callback
            // and returned as string.Empty.
            string ret = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                int position_strData = 0;
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                int dlina_answer = answer.Length;
                int title_position = -1;
                title_position = answer.IndexOf(BasicClass.titleNormalAnswer);
                int title_position1 = -1;
                title_position1 = answer.IndexOf(BasicClass.titleNormalActionRequest);
                // The early error happens only when neither header is found after index 0; a
                // header at index 0 counts as missing here.
                if ((title_position <= 0) && (title_position1 <= 0))
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                // title_position1 >= 0 means the action header was found. It replaces the normal
                // header even when both occur.
                if (title_position1 >= 0)
                {
                    title_position = title_position1;
                }

                List<byte> coded_error = BasicClass.str_To_Byte(answer.Substring(title_position + 6, 2));

                string mw = answer.Substring(title_position + 6 + 2, answer.Length - title_position - 6 - 2);
                // mw is everything after the result byte. Six characters means only the trailer
                // follows, which is read as state 0.
                if ((coded_error.Count == 1) && (mw.Length == 6) && (coded_error[0] == 0))
                {
                    return "0";
                }
                if ((coded_error[0] != 0))
                {
                    return "код ошибки не 00" + (BasicClass.str_To_Byte(answer.Substring(title_position + 6, 2))).ToString();
                }
                else
                {
                    ret = string.Empty;
                    ret = answer.Substring(title_position + 6 + 2, answer.Length - title_position - 6 - 2 - 6);
                    // Example: remaining data 1101 returns "1", taken from the second byte. Any
                    // length other than four characters gives the not-found message.
                    if (ret.Length == 4)
                    {
                        byte x = (byte)BasicClass.HexToInt(ret.Substring(0, 2));
                        ret = ((int)BasicClass.HexToInt(ret.Substring(2, 2))).ToString();
                    }
                    else
                    {
                        return "Код ошибки  не найден ответ";
                    }
                }
            }
            catch (System.SystemException se)
            {
                string mes = "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name;
                // Errors reach the logger when it is set and the callback when this instance has
                // one; the caller only sees string.Empty.
                if (BasicClass.logger != null)
                {
                    BasicClass.logger.Error("Код ошибки  " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }

                if (metodaddItemListBox != null)
                {
                    metodaddItemListBox(mes);
                }
                return string.Empty;
            }
            return ret;
        }
        /// <summary>
        /// //01,00.00.96.15.00.255,02" - Cчетчик циклов отключения нагрузки
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_96_15_00_255_02(string answer)
        {

            // General numeric decoder. After the marker, it drops six header characters, checks
            // the result byte, reads a type tag and converts the remaining bytes according to the
            // tag. Tags 10, 06, 05, 12, 11, 15, 14 and 17 give signed or unsigned 16-, 32-, 8- and
            // 64-bit integers or a 32-bit float as text. Other tags return a format error, and
            // exceptions are logged and become string.Empty.
            string ret = string.Empty;
            int position_strData = 0;

            answer = answer.Replace(" ", "");
            try
            {
                string answerEval = string.Empty;

                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "код ошибки нет Е6Е700";
                }
                answerEval = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);


                // The normal header only has to exist somewhere after index 0. Its position is not
                // used; the six characters skipped next are taken to be that header.
                if (answer.IndexOf(BasicClass.titleNormalAnswer) <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                answerEval = answerEval.Substring(6, answerEval.Length - 6);

                // On a nonzero result, the returned code is the two characters after the result
                // byte, not the result byte itself.
                if (BasicClass.str_To_Byte(answerEval.Substring(0, 2))[0] != 0)
                {
                    return "Код ошибки " + answerEval.Substring(2, 2);
                }
                answerEval = answerEval.Substring(2, answerEval.Length - 2);

                byte typeAnswer = BasicClass.str_To_Byte(answerEval.Substring(0, 2))[0];
                // Removes the tag and the six trailing characters, leaving only value bytes for
                // the conversions.
                answerEval = answerEval.Substring(2, answerEval.Length - 2 - 6);

                string answerValue = string.Empty;
                int value_int = 0;
                List<byte> str_byte = BasicClass.str_To_Byte(answerEval);
                // Tag 10 needs exactly two bytes. Example: FF FE sums to 65534, which the short
                // cast prints as -2.
                if ((typeAnswer == 0x10) && (str_byte.Count == 2))
                {
                    value_int = str_byte[0] * 256 + str_byte[1];
                    return ((short)value_int).ToString();
                }
                else if ((str_byte.Count == 4) && (typeAnswer == (byte)0x6))
                {
                    // Big-endian 32-bit. Under default unchecked arithmetic, the int sum wraps
                    // when the first byte is 0x80 or more, and the UInt32 cast restores the
                    // unsigned value. Example: 00 00 01 2C gives 300.
                    return ((UInt32)(str_byte[0] * 16777216 + str_byte[1] * 65536 + str_byte[2] * 256 + str_byte[3])).ToString();
                }
                else if ((str_byte.Count == 4) && ((byte)typeAnswer == (byte)0x5))
                {
                    Int64 valueEnd = 0;
                    valueEnd = str_byte[0] * 16777216 + str_byte[1] * 65536 + str_byte[2] * 256 + str_byte[3];
                    // The int sum is sign-extended when stored in Int64, so bit 32 is set exactly
                    // when the value is negative.
                    if ((valueEnd & 4294967296) > 0)
                    {
                        // Subtracting one, inverting within the 40-bit mask ff and negating
                        // rebuilds the negative number. Example: FF FF FF FE sums to -2; minus one
                        // is -3, ~(-3) & ff is 2, and negation gives -2.
                        Int64 ff = 1099511627775;
                        valueEnd = valueEnd - 1;
                        valueEnd = (~valueEnd & ff);
                        valueEnd = -valueEnd;
                    }
                    return ((Int32)valueEnd).ToString();
                }
                else if ((typeAnswer == 0x12))
                {
                    // Tag 12 has no length check. It reads the first two bytes, so a one-byte
                    // value throws and is logged.
                    value_int = str_byte[0] * 256 + str_byte[1];
                    return ((UInt16)value_int).ToString();
                }
                else if ((typeAnswer == 0x11))
                {
                    // Tag 11 uses only the first byte, whatever the byte count.
                    value_int = str_byte[0];
                    return ((Byte)value_int).ToString();
                }
                else if ((typeAnswer == 0x15) && (str_byte.Count == 8))
                {
                    // Each byte is weighted by a power of 256, from 2^56 for the first down to 1
                    // for the last, giving the big-endian 64-bit value in ulong.
                    ulong value_int83 = (ulong)str_byte[0] * 72057594037927936;
                    ulong value_int84 = (ulong)str_byte[1] * 281474976710656;
                    ulong value_int85 = (ulong)str_byte[2] * 1099511627776;
                    ulong value_int86 = (ulong)str_byte[3] * 4294967296;
                    ulong value_int87 = (ulong)str_byte[4] * 16777216;
                    ulong value_int88 = (ulong)str_byte[5] * 65536;
                    ulong value_int89 = (ulong)str_byte[6] * 256;
                    ulong value_int90 = (ulong)str_byte[7] * 1;
                    return (((value_int83 + value_int84 + value_int85 + value_int86 + value_int87 + value_int88 + value_int89 + value_int90))).ToString();
                }
                else if ((typeAnswer == 0x14) && (str_byte.Count == 8))
                {
                    // Same sum as the unsigned branch. The Int64 cast makes a value with the top
                    // bit set print as negative.
                    ulong value_int83 = (ulong)str_byte[0] * 72057594037927936;
                    ulong value_int84 = (ulong)str_byte[1] * 281474976710656;
                    ulong value_int85 = (ulong)str_byte[2] * 1099511627776;
                    ulong value_int86 = (ulong)str_byte[3] * 4294967296;
                    ulong value_int87 = (ulong)str_byte[4] * 16777216;
                    ulong value_int88 = (ulong)str_byte[5] * 65536;
                    ulong value_int89 = (ulong)str_byte[6] * 256;
                    ulong value_int90 = (ulong)str_byte[7] * 1;
                    return ((Int64)((value_int83 + value_int84 + value_int85 + value_int86 + value_int87 + value_int88 + value_int89 + value_int90))).ToString();
                }


                else if ((typeAnswer == 0x17))
                {
                    if (str_byte.Count == 4)
                    {
                        byte a = str_byte[0]; byte b = str_byte[1]; byte c = str_byte[2]; byte d = str_byte[3];

                        // The bytes are reversed before BitConverter.ToSingle, which reads in the
                        // machine's byte order. On little-endian hardware, 3F 80 00 00 prints as
                        // 1.
                        return BitConverter.ToSingle((new byte[] { d, c, b, a }), 0).ToString();
                    }

                    // A tag-17 value with any byte count other than four returns string.Empty
                    // rather than an error text.
                    return string.Empty;
                }
                else
                {
                    return "Value03_00_00_00_00_00_255_02  код ошибки не определен формат ответа ";
                }
            }
            catch (System.SystemException se)
            {
                // Failures are logged when BasicClass.logger is set and are otherwise dropped;
                // callers see string.Empty.
                if (BasicClass.logger != null)
                {
                    BasicClass.logger.Error("Код ошибки 03_00_00_00_00_00_255_03: " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// After the marker, header and a zero result byte are confirmed, returns the hex after the
        /// result byte, including the tag and the six trailing characters. A nonzero result returns
        /// its decimal value in the error text.
        /// </summary>
        public static string analysis01_00_00_96_08_08_255_02(string answer)
        {

            string ret = string.Empty;
            int position_strData = 0;

            answer = answer.Replace(" ", "");
            try
            {
                string answerEval = string.Empty;

                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "код ошибки нет Е6Е700";
                }
                answerEval = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                if (answer.IndexOf(BasicClass.titleNormalAnswer) <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                answerEval = answerEval.Substring(6, answerEval.Length - 6);
                List<byte> kodeAnswer = BasicClass.str_To_Byte(answerEval.Substring(0, 2));
                if (kodeAnswer[0] != 0)
                {
                    return "Value03_00_00_00_00_00_255_02: код ошибки " + kodeAnswer[0].ToString();
                }
                answerEval = answerEval.Substring(2, answerEval.Length - 2);

                return answerEval;
            }
            catch (System.SystemException se)
            {
                if (BasicClass.logger != null)
                {
                    BasicClass.logger.Error("Код ошибки 03_00_00_00_00_00_255_03: " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Decoder for attribute-01 keys. After the normal header and a zero result byte, it
        /// expects exactly sixteen hex characters before the trailer. It drops the first four (two
        /// bytes) and returns the remaining twelve. Example: "AABB" followed by twelve characters
        /// returns those twelve.
        /// </summary>
        public string analysis01_00_00_00_00_00_255_01(string answer)
        {
            string ret = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                int position_strData = 0;
                int dlina_answer = answer.Length;

                position_strData = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (position_strData <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                if (BasicClass.str_To_Byte(answer.Substring(position_strData + 6, 2))[0] != 0)
                {
                    return "код ошибки не 00" + (BasicClass.str_To_Byte(answer.Substring(position_strData + 6, 2))).ToString();
                }

                ret = string.Empty;
                // The slice starts after the result byte and stops six characters before the end
                // of the reply.
                ret = answer.Substring(position_strData + 6 + 2, answer.Length - position_strData - 6 - 2 - 6);

                if (ret.Length == 16)
                {
                    ret = ret.Substring(4, ret.Length - 4);
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }
                return ret;
            }
            catch (System.SystemException se)
            {
                // As in the other logging decoders, the failure text goes only to the logger and
                // the caller gets string.Empty.
                if (BasicClass.logger != null)
                {
                    BasicClass.logger.Error("Код ошибки  " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Decoder for counters, durations and timestamps. After the C401C100 header and the
        /// trailer are cut off, the first byte, held in coded_error, is read as a type tag. Tags 0F
        /// and 10 with matching lengths give signed 8- and 16-bit values. Tags 06, 05, 12, 11, 15
        /// and 14 follow the general numeric decoder's rules. A 09 or 0A tag with length 0C is read
        /// as a date and time.
        /// </summary>
        public static string analysis01_00_00_42_00_00_255_02CEI(string answer)
        {
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C100");
                if (title_position < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8 - 6);

                byte coded_error = BasicClass.str_To_Byte(answer.Substring(0, 2))[0];

                string mw = answer.Substring(2, answer.Length - 2);
                // Tag 0F needs exactly one value byte. Example: FF prints as -1 after the SByte
                // cast.
                if (coded_error == 0x0F && mw.Length == 2)
                {
                    int value = 0;
                    value = BasicClass.str_To_Byte(answer.Substring(2, answer.Length - 2))[0];
                    return ((SByte)value).ToString();
                }
                else if (coded_error == 0x10 && mw.Length == 4)
                {
                    // Tag 10 with two bytes: 00 0A gives 10, while FF FF gives 65535, which the
                    // Int16 cast prints as -1.
                    int value = 0;
                    value = BasicClass.str_To_Byte(answer.Substring(2, answer.Length - 2))[0] * 256
                        + BasicClass.str_To_Byte(answer.Substring(2, answer.Length - 2))[1];
                    return ((Int16)value).ToString();
                }


                // str_byte is built after the two short-value branches, so every later branch
                // converts mw, the bytes after the tag.
                List<byte> str_byte = BasicClass.str_To_Byte(mw);
                if ((str_byte.Count == 4) && (coded_error == 0x6))
                {
                    return ((UInt32)(str_byte[0] * 16777216 + str_byte[1] * 65536 + str_byte[2] * 256 + str_byte[3])).ToString();
                }
                else if ((str_byte.Count == 4) && (coded_error == (byte)0x5))
                {
                    Int64 valueEnd = 0;
                    valueEnd = str_byte[0] * 16777216 + str_byte[1] * 65536 + str_byte[2] * 256 + str_byte[3];
                    if ((valueEnd & 4294967296) > 0)
                    {
                        Int64 ff = 1099511627775;
                        valueEnd = valueEnd - 1;
                        valueEnd = (~valueEnd & ff);
                        valueEnd = -valueEnd;
                    }
                    return ((Int32)valueEnd).ToString();
                }
                else if ((coded_error == 0x12))
                {
                    int value = 0;
                    value = BasicClass.str_To_Byte(answer.Substring(2, answer.Length - 2))[0] * 256
                        + BasicClass.str_To_Byte(answer.Substring(2, answer.Length - 2))[1];
                    return ((UInt16)value).ToString();
                }
                else if ((coded_error == 0x11))
                {
                    int value = 0;
                    value = BasicClass.str_To_Byte(answer.Substring(2, answer.Length - 2))[0];
                    return ((Byte)value).ToString();
                }
                else if ((coded_error == 0x15) && (str_byte.Count == 8))
                {
                    ulong value_int83 = (ulong)str_byte[0] * 72057594037927936;
                    ulong value_int84 = (ulong)str_byte[1] * 281474976710656;
                    ulong value_int85 = (ulong)str_byte[2] * 1099511627776;
                    ulong value_int86 = (ulong)str_byte[3] * 4294967296;
                    ulong value_int87 = (ulong)str_byte[4] * 16777216;
                    ulong value_int88 = (ulong)str_byte[5] * 65536;
                    ulong value_int89 = (ulong)str_byte[6] * 256;
                    ulong value_int90 = (ulong)str_byte[7] * 1;
                    return (((value_int83 + value_int84 + value_int85 + value_int86 + value_int87 + value_int88 + value_int89 + value_int90))).ToString();
                }
                else if ((coded_error == 0x14) && (str_byte.Count == 8))
                {
                    ulong value_int83 = (ulong)str_byte[0] * 72057594037927936;
                    ulong value_int84 = (ulong)str_byte[1] * 281474976710656;
                    ulong value_int85 = (ulong)str_byte[2] * 1099511627776;
                    ulong value_int86 = (ulong)str_byte[3] * 4294967296;
                    ulong value_int87 = (ulong)str_byte[4] * 16777216;
                    ulong value_int88 = (ulong)str_byte[5] * 65536;
                    ulong value_int89 = (ulong)str_byte[6] * 256;
                    ulong value_int90 = (ulong)str_byte[7] * 1;
                    return ((Int64)(value_int83 + value_int84 + value_int85 + value_int86 + value_int87 + value_int88 + value_int89 + value_int90)).ToString();
                }

                else if (answer.Substring(0, 2) == "09" || answer.Substring(0, 2) == "0A")
                {
                    // Only length 0C is decoded as a timestamp; a 09 or 0A reply with any other
                    // length returns string.Empty.
                    if (answer.Substring(2, 2) == "0C")
                    {
                        {
                            try
                            {
                                int dlina = (int)BasicClass.HexToInt(answer.Substring(2, 2));
                                // The twelve bytes are read as year (two bytes), month, day,
                                // weekday, hour, minute, second and one more byte. The weekday and
                                // the last byte do not enter the DateTime.
                                string massiv1 = answer.Substring(4, answer.Length - 4);

                                string godd = massiv1.Substring(0, 4);

                                string mes = (massiv1.Substring(4, 2));

                                string day = (massiv1.Substring(6, 2));

                                string week = massiv1.Substring(8, 2);

                                string hour = (massiv1.Substring(10, 2));

                                string min = (massiv1.Substring(12, 2));
                                string sec = (massiv1.Substring(14, 2));
                                string sec1 = (massiv1.Substring(16, 2));

                                int goda = (int)BasicClass.HexToInt(godd);
                                int mesa = (int)BasicClass.HexToInt(mes);
                                int daya = (int)BasicClass.HexToInt(day);
                                int weeka = (int)BasicClass.HexToInt(week);
                                int coura = (int)BasicClass.HexToInt(hour);
                                int minua = (int)BasicClass.HexToInt(min);
                                int seca = (int)BasicClass.HexToInt(sec);

                                // The DateTime constructor throws on out-of-range fields such as
                                // month 0 or hour 24. The inner catch then returns
                                // DateTime.MinValue's text instead of an error.
                                DateTime dateTimer1 = new DateTime(goda, mesa, daya, coura, minua, seca);

                                // ToString uses the current culture's date format, so the text
                                // differs between machines with different settings.
                                return dateTimer1.ToString();
                            }
                            catch
                            {
                                DateTime dateTimer1 = new DateTime(1, 1, 1);

                                return dateTimer1.ToString();

                            }
                        }
                    }
                    return string.Empty;
                }
                else
                {
                    return "Тип ответа не определен   analysis01_00_00_42_00_00_255_02CEI";
                }
            }
            catch (System.SystemException se)
            {

                return "Код ошибки : " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + " analysis01_00_00_42_00_00_255_0202CEI";
            }
        }
        /// <summary>
        /// //01,00.00.97.97.00.255,02" - Состояние самодиагностики
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_97_97_00_255_02(string answer)
        {

            // Returns the data bytes of a 09-tagged reply as raw hex, taking as many bytes as the
            // length byte states. Example: length 02 returns four characters. A length larger than
            // what remains throws, and an error text with the method name comes back.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C100");
                if (title_position < 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8 - 6);

                if (answer.Substring(0, 2) == "09")
                {
                    int dlina = (int)BasicClass.HexToInt(answer.Substring(2, 2));
                    ret = answer.Substring(4, 2 * dlina);
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }
                return ret;
            }
            catch (System.SystemException se)
            {

                return "Код ошибки: " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }
        /// <summary>
        /// //01,00.00.135.220.00.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysisValue01_00_00_135_220_00_255_02(string answer)
        {
            // Numeric decoder like analysis01_00_00_96_15_00_255_02, with two differences: tag 0F
            // with one byte prints a signed 8-bit value, and tag 11 is read as two flags joined by
            // '#'. A float needs exactly four bytes here and otherwise falls through to the format
            // error. Only the 135.220.00 key is mapped to it.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                string answerEval = string.Empty;

                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "код ошбки нет Е6Е700";
                }
                answerEval = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                if (answer.IndexOf(BasicClass.titleNormalAnswer) <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                answerEval = answerEval.Substring(6, answerEval.Length - 6);

                List<byte> kodeAnswer = BasicClass.str_To_Byte(answerEval.Substring(0, 2));
                if (kodeAnswer[0] != 0)
                {
                    // A nonzero result is reported with its decimal value.
                    return "Value03_00_00_00_00_00_255_02: код ошибки " + kodeAnswer[0].ToString();
                }
                answerEval = answerEval.Substring(2, answerEval.Length - 2);



                byte typeAnswer = BasicClass.str_To_Byte(answerEval.Substring(0, 2))[0];
                answerEval = answerEval.Substring(2, answerEval.Length - 2 - 6);

                string answerValue = string.Empty;
                int value_int = 0;
                List<byte> str_byte = BasicClass.str_To_Byte(answerEval);
                if ((typeAnswer == 0x0F) && (str_byte.Count == 1))
                {
                    value_int = str_byte[0];
                    return ((SByte)value_int).ToString();
                }

                else if ((typeAnswer == 0x10) && (str_byte.Count == 2))
                {
                    value_int = str_byte[0] * 256 + str_byte[1];
                    return ((Int16)value_int).ToString();
                }
                else if ((str_byte.Count == 4) && (typeAnswer == (byte)0x6))
                {
                    return ((UInt32)(str_byte[0] * 16777216 + str_byte[1] * 65536 + str_byte[2] * 256 + str_byte[3])).ToString();
                }
                else if ((str_byte.Count == 4) && ((byte)typeAnswer == (byte)0x5))
                {
                    Int64 valueEnd = 0;
                    valueEnd = str_byte[0] * 16777216 + str_byte[1] * 65536 + str_byte[2] * 256 + str_byte[3];
                    if ((valueEnd & 4294967296) > 0)
                    {
                        Int64 ff = 1099511627775;
                        valueEnd = valueEnd - 1;
                        valueEnd = (~valueEnd & ff);
                        valueEnd = -valueEnd;
                    }
                    return ((Int32)valueEnd).ToString();
                }
                else if ((typeAnswer == 0x12))
                {
                    value_int = str_byte[0] * 256 + str_byte[1];
                    return ((UInt16)value_int).ToString();
                }
                else if ((typeAnswer == 0x11))
                {
                    value_int = str_byte[0];
                    // Bit 0 chooses between the applied and not-applied texts. Example: byte 03
                    // gives "Применяется#2 направления", and byte 00 gives "Не применяется#1
                    // направление".
                    int bit4 = value_int & 1;
                    // Bit 1 is the two-direction flag that SaveModeTransform writes (value 2).
                    int bit5 = (value_int >> 1) & 1;
                    string val = String.Empty;
                    string val1 = String.Empty;
                    if (bit4 == 1) { val = "Применяется"; }
                    if (bit4 == 0) { val = "Не применяется"; }
                    if (bit5 == 0) { val1 = "1 направление"; }
                    if (bit5 == 1) { val1 = "2 направления"; }
                    return val + "#" + val1;
                }
                else if ((typeAnswer == 0x17) && (str_byte.Count == 4))
                {
                    byte a = str_byte[0]; byte b = str_byte[1]; byte c = str_byte[2]; byte d = str_byte[3];

                    return BitConverter.ToSingle((new byte[] { d, c, b, a }), 0).ToString();
                }

                else if ((typeAnswer == 0x15) && (str_byte.Count == 8))
                {
                    ulong value_int83 = (ulong)str_byte[0] * 72057594037927936;
                    ulong value_int84 = (ulong)str_byte[1] * 281474976710656;
                    ulong value_int85 = (ulong)str_byte[2] * 1099511627776;
                    ulong value_int86 = (ulong)str_byte[3] * 4294967296;
                    ulong value_int87 = (ulong)str_byte[4] * 16777216;
                    ulong value_int88 = (ulong)str_byte[5] * 65536;
                    ulong value_int89 = (ulong)str_byte[6] * 256;
                    ulong value_int90 = (ulong)str_byte[7] * 1;
                    return (((value_int83 + value_int84 + value_int85 + value_int86 + value_int87 + value_int88 + value_int89 + value_int90))).ToString();
                }
                else if ((typeAnswer == 0x14) && (str_byte.Count == 8))
                {
                    ulong value_int83 = (ulong)str_byte[0] * 72057594037927936;
                    ulong value_int84 = (ulong)str_byte[1] * 281474976710656;
                    ulong value_int85 = (ulong)str_byte[2] * 1099511627776;
                    ulong value_int86 = (ulong)str_byte[3] * 4294967296;
                    ulong value_int87 = (ulong)str_byte[4] * 16777216;
                    ulong value_int88 = (ulong)str_byte[5] * 65536;
                    ulong value_int89 = (ulong)str_byte[6] * 256;
                    ulong value_int90 = (ulong)str_byte[7] * 1;
                    return ((Int64)((value_int83 + value_int84 + value_int85 + value_int86 + value_int87 + value_int88 + value_int89 + value_int90))).ToString();
                }

                else
                {
                    return "Value03_00_00_135_220_00_255_02  код ошибки не определен формат ответа ";
                }
            }
            catch (System.SystemException se)
            {
                if (BasicClass.logger != null)
                {
                    BasicClass.logger.Error("Код ошибки 03_00_00_135_220_00_255_02: " + se.Message + " " + se.Source + " " + se.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// //01,00.00.96.01.07.255,02
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string analysis01_00_00_96_01_07_255_02(string answer)
        {
            // Reads the wiring scheme. It searches for C401C1 but skips eight characters, so the
            // result byte after that header is passed over unchecked. Tag 12 then gives four hex
            // characters that are compared as text: 0001 and 0000 map to the two scheme names, and
            // anything else gives the undefined text.
            string ret = string.Empty;
            int position_strData = 0;
            answer = answer.Replace(" ", "");
            try
            {
                position_strData = answer.IndexOf("E6E700");
                if (position_strData <= 0)
                {
                    return "Код ошибки нет E6E700";
                }
                answer = answer.Substring(position_strData + 6, answer.Length - position_strData - 6);

                int dlina_answer = answer.Length;
                int title_position = 0;
                title_position = answer.IndexOf("C401C1");
                if (title_position < 0)
                {
                    return "Код ошибки- не определен заголовок ответа";
                }
                answer = answer.Substring(title_position + 8, answer.Length - title_position - 8 - 6);
                // Any tag other than 12 at this position gives the not-found message.
                if (answer.Substring(0, 2) == "12")
                {
                    ret = answer.Substring(2, 4);

                    if (ret == "0001")
                    {
                        return "Четырехпроводная";
                    }
                    else if (ret == "0000")
                    {
                        return "Трехпроводная";
                    }
                    else
                    {
                        return "Схема подключения не определена";
                    }
                }
                else
                {
                    return "Код ошибки  не найден ответ";
                }

            }
            catch (System.SystemException se)
            {

                return "Код ошибки: " + System.Reflection.MethodBase.GetCurrentMethod().Name + se.Message + " " + se.Source + " " + se.StackTrace.ToString();
            }
        }

    }
}
