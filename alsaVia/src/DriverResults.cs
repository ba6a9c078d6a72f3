/*
 * Turns raw meter answers into display rows and then post-processes those rows. decodeAnswers
 * picks a decoder for each answer by the device id in its descriptor. riverResults and
 * riverResultsThersholdFixing sort rows by descriptor: a device-03 attribute-02 row is paired with
 * the attribute-03 row of the same code and scaled by a power of ten taken from that partner.
 * Other rows are passed through or converted from tagged hex into text by typeStringAnswer.
 * containsRecord finds a partner row by exact descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DecoderLibrary;
using DefinitionLibrary;
using System.Windows;
using Microsoft.Win32;


namespace alsaVia
{
    public class DriverResults
    {
        private DriverResults()
        {
        }
        /// <summary>
        /// The class has no fields, so one instance from createDriverResults can process any number
        /// of lists.
        /// </summary>
        public static DriverResults createDriverResults()
        {
            return new DriverResults();
        }

        /// <summary>Каждый ответ, декодированный декодером своего класса, как он есть (без обработки riverResults).</summary>
        public static List<resultRead> decodeAnswers(List<AnswerResult> answers, dgaddItemListBox addItem)
        {
            List<resultRead> rows = new List<resultRead>();
            // A single factory serves every answer. Each decoder is chosen by the number before
            // the first comma, so "03,12.00.00.00.00.255,02" gives 3, and by index 0.
            fabricaDecoderClass factory = fabricaDecoderClass.createFabricaDecoderClass(addItem);
            foreach (AnswerResult answer in answers)
            {
                string describ = answer.WtriteCommand.describCommand;
                AbstraсtDecoderClass decoder = factory.createSpecificCDecoder(0, System.Convert.ToInt32(describ.Split(',')[0]));
                // An answer is dropped when there is no decoder for its device id or no method for
                // its descriptor, so the output can be shorter than the input.
                if (decoder == null) continue;
                // createAllDictionary runs before MetodDecoder and metodNameParametersToMetod are
                // called on the decoder.
                decoder.createAllDictionary();
                dgDecoderMetod metod = decoder.MetodDecoder(describ, 1);
                if (metod == null) continue;
                resultRead row = resultRead.createresultRead();
                row.nameParameter = decoder.metodNameParametersToMetod(describ, 1);
                row.descriptionParameter = describ;
                // The answer bytes go through massivByteToString before the chosen delegate
                // decodes them.
                row.valueParameter = metod(BasicClass.massivByteToString(answer.ReadAnswer));
                row.dateParameters = System.DateTime.Now.ToString();
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Builds a new list. The two device-01 records checked below pass unchanged, other rows
        /// outside device 03 pass with their hex text converted, and device-03 attribute-02 rows
        /// come back scaled. Device-03 attribute-03 rows serve only as scale sources and are not
        /// returned.
        /// </summary>
        public List<resultRead> riverResults(List<resultRead> list)
        {
            //Исправления
            List<resultRead> listCorrect = new List<resultRead>();
            //список Threshold - startPrepareThresholdPowerOff, startHibernate
            List<resultRead> Threshold = new List<resultRead>();
            //Идем по списку и распределяем записи по спискам
            foreach (resultRead itemRead in list)
            {
                //01,01.00.00.03.03.255,02  !! 01,01.00.00.03.04.255,02
                string[] splitStr = itemRead.descriptionParameter.Split(new char[] { ',' });
                // Reading splitStr[1] requires at least two comma fields in every descriptor; a
                // descriptor without a comma throws IndexOutOfRangeException, which nothing here
                // catches.
                if (splitStr[0] == "01" && splitStr[1] == "01.00.00.03.03.255")
                {
                    //attempts
                    listCorrect.Add(itemRead);
                }
                else if (splitStr[0] == "01" && splitStr[1] == "01.00.00.03.04.255")
                {
                    listCorrect.Add(itemRead);
                }
                else if (splitStr[0] == "03")
                {
                    // Device-03 rows are held back for pairing and reach the result only through
                    // the second loop.
                    Threshold.Add(itemRead);
                }
                else
                {
                    //преобразовывем ответ из hex в cp1251
                    string convert1251 = typeStringAnswer(itemRead.valueParameter);
                    // An empty conversion means typeStringAnswer had nothing to convert or failed,
                    // so the decoded value is kept.
                    if (!string.IsNullOrEmpty(convert1251)) itemRead.valueParameter = convert1251;
                    listCorrect.Add(itemRead);
                }
            }
            //проверка на показания
            foreach (resultRead itemRead in Threshold)
            {
                string[] splitStr = itemRead.descriptionParameter.Split(new char[] { ',' });
                //startPrepareThresholdPowerOff - 03,12.00.00.00.00.255,02
                if (splitStr[2] == "02")
                {
                    // The partner descriptor changes only the attribute, so
                    // "03,12.00.00.00.00.255,02" looks for "03,12.00.00.00.00.255,03".
                    string findObis = splitStr[0] + "," + splitStr[1] + "," + "03";
                    resultRead item = containsRecord(Threshold, findObis);
                    // An attribute-02 row without a partner is left out of the result, as is any
                    // device-03 row whose attribute is not 02.
                    if (item != null)
                    {
                        // The partner value must read "exponent,type". Value "1234" with partner
                        // "-2,X" becomes 1234 × 10^-2, giving "12.34" in the current culture, and
                        // typeParameter becomes "X".
                        string[] scaleStr = item.valueParameter.Split(new char[] { ',' });
                        if (scaleStr.Length >= 2)
                        {
                            //Чтобы не срабатывали исключения конвертации, сначала проверяем, является ли значение целым или дробным числом
                            itemRead.nameParameter = item.nameParameter;
                            try
                            {
                                long iResult;
                                // The Int64 check picks the branch; parsing as Int64 is what
                                // gives the scale multiply its range.
                                if (long.TryParse(itemRead.valueParameter, out iResult))
                                {
                                    // An exponent that is not an integer makes Convert.ToInt32
                                    // throw, which sends the row to the Undefined branch.
                                    itemRead.valueParameter = ((Convert.ToInt64(itemRead.valueParameter)) *
                                        Math.Pow(10, Convert.ToInt32(scaleStr[0]))).ToString();
                                    itemRead.typeParameter = scaleStr[1];
                                }
                                else
                                {
                                    float fResult;
                                    // If neither parse succeeds, the value stays as decoded with
                                    // no type, but the row still takes the partner's name and is
                                    // added.
                                    if (float.TryParse(itemRead.valueParameter, out fResult))
                                    {
                                        itemRead.valueParameter = (fResult *
                                            Math.Pow(10, Convert.ToInt32(scaleStr[0]))).ToString();
                                        itemRead.typeParameter = scaleStr[1];
                                    }
                                }

                            }
                            catch (SystemException)
                            {
                                itemRead.nameParameter = item.nameParameter;
                                itemRead.valueParameter = "Undefined";
                                itemRead.typeParameter = "Undefined";
                            }
                            
                            listCorrect.Add(itemRead);
                        }
                        else
                        {
                            // A partner value with fewer than two parts gives the fixed "not
                            // determined" text for both value and type.
                            itemRead.nameParameter = item.nameParameter;
                            itemRead.valueParameter = "Не определен";
                            itemRead.typeParameter = "Не определен";
                            listCorrect.Add(itemRead);
                        }
                    }
                }
            }

            return listCorrect;
        }

        /// <summary>
        /// Returns only scaled threshold rows: device-03 attribute-02 rows whose partner has a
        /// two-part scale. Values are parsed with Convert.ToInt32, so a fractional value or one
        /// beyond Int32, such as "3000000000", becomes "Undefined".
        /// </summary>
        public List<resultRead> riverResultsThersholdFixing(List<resultRead> list)
        {
            List<resultRead> resRead = new List<resultRead>();
            List<resultRead> noCorrectResRead = new List<resultRead>();
            List<resultRead> Threshold = new List<resultRead>();
            //Идем по списку и отбираем пороговые значения
            foreach (resultRead itemRead in list)
            {
                string[] splitStr = itemRead.descriptionParameter.Split(new char[] { ',' });
                if (splitStr[0] == "03")
                {
                    Threshold.Add(itemRead);
                }
                else
                {
                    //преобразовывем ответ из hex в cp1251
                    string convert1251 = typeStringAnswer(itemRead.valueParameter);
                    // typeStringAnswer rewrites valueParameter on the caller's row object here.
                    if (!string.IsNullOrEmpty(convert1251)) itemRead.valueParameter = convert1251;
                    noCorrectResRead.Add(itemRead);
                }
            }
            List<resultRead> resReadValB = new List<resultRead>();
            List<resultRead> resReadKeys = new List<resultRead>();
            //проверка на показания
            foreach (resultRead itemRead in Threshold)
            {
                string[] splitStr = itemRead.descriptionParameter.Split(new char[] { ',' });
                //startPrepareThresholdPowerOff - 03,12.00.00.00.00.255,02
                if (splitStr[2] == "02")
                {
                    resReadValB.Add(itemRead);
                    string findObis = splitStr[0] + "," + splitStr[1] + "," + "03";
                    // Uses the same partner lookup as riverResults: the attribute field is
                    // replaced by 03 and the descriptor must match exactly.
                    resultRead item = containsRecord(Threshold, findObis);
                    if (item != null)
                    {
                        resReadKeys.Add(item);
                        string[] scaleStr = item.valueParameter.Split(new char[] { ',' });
                        if (scaleStr.Length >= 2)
                        {
                            itemRead.nameParameter = item.nameParameter;
                            try
                            {
                                itemRead.valueParameter = (Convert.ToInt32(itemRead.valueParameter) *
                                        Math.Pow(10, Convert.ToInt32(scaleStr[0]))).ToString();
                                itemRead.typeParameter = scaleStr[1];
                            }
                            catch
                            {
                                itemRead.valueParameter = "Undefined";
                                itemRead.typeParameter = "Undefined";
                            }
                            resRead.Add(itemRead);
                        }
                    }
                }
            }
            return resRead;
        }
        /// <summary>
        /// Проверяем, что запись прочитана и определяем ее значение
        /// </summary>
        /// <param name="list">Список прочианных параметров</param>
        /// <param name="obisCod">Код нужной записи</param>
        /// <returns>Возвращает ссылку на найденную запись</returns>
        private resultRead containsRecord(List<resultRead> list, string obisCod)
        {
            resultRead resRead = null;
            // Returns the first row whose descriptor equals obisCod exactly, so the earliest
            // duplicate wins; returns null when there is no match.
            resultRead findItem = list.FirstOrDefault(t=>t.descriptionParameter == obisCod);
            if(findItem!= null)
            {
                resRead = findItem;
            }
            return resRead;
        }
        /// <summary>
        /// Метод определения типа строчной переменной
        /// </summary>
        /// <param name="valueAnswer">Ответ командыя</param>
        /// <returns>Строка</returns>
        private string typeStringAnswer(string valueAnswer)
        {
            // Null, empty or one-character input returns an empty string, which both callers read
            // as "keep the decoded value".
            if (string.IsNullOrEmpty(valueAnswer)) return string.Empty;
            if (valueAnswer.Length < 2) return string.Empty;
            //Проверяем является ли строковым массивом
            try
            {
                string header = valueAnswer.Substring(0, 2);
                //Обрабатываем тип массив 0A
                if (header == "0A")
                {
                    // For a text tag, the byte after the tag gives the character count in hex, and
                    // each following pair of hex digits is cast straight from its byte value to a
                    // char. For example, "0A024142" has length 2 and gives "AB". Input of four
                    // characters or fewer falls through and is returned unchanged.
                    if (valueAnswer.Length > 4)
                    {
                        string lenValueString = valueAnswer.Substring(2, 2);
                        int len = (int)BasicClass.HexToInt(lenValueString);
                        //Конвертируем в строку
                        string str = string.Empty;
                        for (int i = 0; i < len; i++)
                        {
                            // When the input holds fewer than len pairs, Substring throws and the
                            // catch returns an empty string.
                            long lLongValue = BasicClass.HexToInt(valueAnswer.Substring(4 + i * 2, 2));
                            char lChar = (char)lLongValue;
                            string lstr = lChar.ToString();
                            str += lstr;
                        }
                        return str;
                    }
                }
                // Tag 09 is handled exactly like tag 0A.
                if (header == "09")
                {
                    if (valueAnswer.Length > 4)
                    {
                        string lenValueString = valueAnswer.Substring(2, 2);
                        int len = (int)BasicClass.HexToInt(lenValueString);
                        //Конвертируем в строку
                        string str = string.Empty;
                        for (int i = 0; i < len; i++)
                        {
                            long lLongValue = BasicClass.HexToInt(valueAnswer.Substring(4 + i * 2, 2));
                            char lChar = (char)lLongValue;
                            string lstr = lChar.ToString();
                            str += lstr;
                        }
                        return str;
                    }
                }
                //Обрабатываем тип счетчика 16
                if (header == "16")
                {
                    //Проверяем тип счетчика
                    if (BasicClass.HexToInt(valueAnswer.Substring(2, 2)) == 0)
                        return "Меркурий";
                    // Tag 16 gives one of two fixed labels: the first when the next byte is 00,
                    // the second otherwise. A bare "16" of two characters makes Substring throw
                    // and returns an empty string.
                    return "DLMS/СПОДЭС";
                }
            }
            catch
            {
                return string.Empty;
            }
            // Any other tag returns the input itself, so the caller writes back identical text.
            return valueAnswer;
        }
    }
}
