/*
 * Decodes meter answers given as hex text, and names the meter objects behind them, for a
 * DLMS-based decoder built on AbstraсtDecoderClass. The constructor builds four dictionaries
 * through createAllDictionary, but only dictayNameParameters gets entries: each key is a
 * "class,object,attribute" string, mapped to a description for attribute 03 or to "Value" for
 * attribute 02. MetodDecoder and metodNameParametersToMetod use typeRequest to choose between the
 * connection-check lookups and the database lookups; for a connection check the attribute part
 * alone selects analysisValue03_00_00_00_00_00_255_02 or analysis03_00_00_00_00_00_255_03 as the
 * decoder delegate. The static decoders strip spaces, look for the E6E700 marker and
 * BasicClass.titleNormalAnswer, require a zero result byte and then read fixed hex offsets.
 * analysis03_00_00_00_00_00_255_03 also turns a unit code into text through
 * typeValuesForPhysicalUnits, which reads an XML file next to the executable.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DefinitionLibrary;

namespace DecoderLibrary
{
    /// <summary>
    /// Декодирует ответы и отправляет для дальнейшей переработки
    /// </summary>
    public class decoderClassidG3 : AbstraсtDecoderClass
    {
        /// <summary>
        /// словарь для сопоставления ответов и наименований параметров
        /// </summary>
        public Dictionary<string, string> dictayNameParameters { get; set; }
        /// <summary>
        /// словарь что бы определить методы декодирования ответа для различных параметров
        /// </summary>
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetod { get; set; }
        /// <summary>
        /// словарь для сопоставления ответов и наименований параметров для заноса в базу метода
        /// </summary>
        public Dictionary<string, string> dictayNameParametersToMetod { get; set; }
        /// <summary>
        /// словарь что бы определить методы декодирования ответа для различных параметров для заноса в базу
        /// </summary>
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod { get; set; }


        /// <summary>
        /// Builds all four dictionaries during construction, so every lookup method can run on a
        /// new instance without meeting a null dictionary. Afterwards only dictayNameParameters
        /// holds entries; the other three exist but are empty.
        /// </summary>
        public decoderClassidG3()
        {
            createAllDictionary();
        }

        /// <summary>
        /// Each create method assigns a brand-new dictionary to its property, so calling this again
        /// throws away anything callers stored through the public setters. None of the four methods
        /// reads another dictionary, so their order here does not change the result.
        /// </summary>
        public override void createAllDictionary()
        {
            createDictayDecoderMetod();
            createdictayNameParameters();
            // The two ...ToMetod dictionaries serve the typeRequest 0 branches of MetodDecoder and
            // metodNameParametersToMetod. Both are left empty in this class, so those branches
            // find nothing until entries are added from outside.
            createDictayDecoderMetodToMetod();
            createdictayNameParametersToMetod();
        }

        /// <summary>
        /// Определяет метод как нужно декодировать ответ для данного параметра профиля
        /// </summary>
        /// <param name="x"> значение метода в терминологии dlms</param>
        /// <param name="typeRequest">0-запрос для добавления в базу метода, 1-запрос для проверки соединения</param>
        /// <returns>метод декодирования</returns>

        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            // For a connection check the decoder is picked from the attribute part alone. Example:
            // "03,01.00.32.07.00.255,02" splits into three parts whose third part is "02", so
            // analysisValue03_00_00_00_00_00_255_02 is returned; the same key ending in ",03"
            // returns analysis03_00_00_00_00_00_255_03. The class and object parts are not
            // examined, so every object shares these two decoders and dictayDecoderMetod is never
            // consulted.
            if (typeRequest == 1)
            {
                // The split gives class id, dotted object code and attribute. A null x throws
                // NullReferenceException here, and this method does not catch it; with typeRequest
                // 0 a null x simply matches no key.
                string[] temp = x.Split(',');
                // A key with more or fewer than three parts, or with an attribute other than "02"
                // or "03", skips both returns. The typeRequest 0 block does not run when
                // typeRequest is 1, so such keys end at the final return of null.
                if (temp.Length == 3)
                {
                    if (temp[2] == "02")
                    {
                        return analysisValue03_00_00_00_00_00_255_02;
                    }
                    if (temp[2] == "03")
                    {
                        return analysis03_00_00_00_00_00_255_03;
                    }

                }

            }
            // For the database request the whole key must equal a dictionary key exactly, using
            // ordinal comparison, so case and spaces matter. The scan gives the same result as a
            // TryGetValue lookup. dictayDecoderMetodToMetod is created empty, so the result stays
            // null unless entries were added through its setter.
            if (typeRequest == 0)
            {
                foreach (KeyValuePair<string, dgDecoderMetod> item in dictayDecoderMetodToMetod)
                {
                    if (item.Key == x)
                    {
                        return item.Value;
                    }
                }

            }
            // Reached when nothing matches and for any typeRequest other than 0 or 1. Callers must
            // check for a null delegate before invoking it.
            return null;
        }


        /// <summary>
        /// сопоставляет метод значению для контроля
        /// </summary>
        /// <param name="x">определяется класс_версия,Чтотестируем</param>
        /// <param name="typeRequest">0-запрос для добавления в базу метода, 1-запрос для проверки соединения</param>
        /// <returns></returns>
        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            // typeRequest 1 searches the connection-check names and typeRequest 0 searches the
            // names kept for the database; both compare the full "class,object,attribute" key
            // exactly. Example: "03,01.00.14.07.00.255,03" with typeRequest 1 returns the
            // description stored for that key, and the same object with ",02" returns "Value".
            if (typeRequest == 1)
            {
                foreach (KeyValuePair<string, string> item in dictayNameParameters)
                {
                    if (item.Key == x)
                    {
                        return item.Value;
                    }
                }
            }
            // dictayNameParametersToMetod is created empty, so this branch returns string.Empty
            // unless entries were stored from outside.
            if (typeRequest == 0)
            {
                foreach (KeyValuePair<string, string> item in dictayNameParametersToMetod)
                {
                    if (item.Key == x)
                    {
                        return item.Value;
                    }
                }
            }
            // An empty string, not null, signals both a missing key and an unknown typeRequest, so
            // callers cannot tell these two cases apart.
            return string.Empty;
        }

        /// <summary>
        /// создает словарь для определения метода декодирования по атрибуту и objectlist
        /// </summary>
        /// <returns>словарь</returns>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            // Left empty, and MetodDecoder does not read it: decoders for typeRequest 1 are chosen
            // by attribute alone. The method returns the same instance it stores in the property.
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();
            return dictayDecoderMetod;
        }

        /// <summary>
        /// возвращает наименование параметра по ключу
        /// </summary>
        /// <param name="t">ключ параметра</param>
        /// <returns>наименование параметра или пустая строка</returns>
        public string checking(string t)
        {
            // Performs the same lookup as metodNameParametersToMetod with typeRequest 1 over
            // dictayNameParameters. A null t equals no key, so it also yields the empty string and
            // does not throw.
            string s = "";

            foreach (KeyValuePair<string, string> item in dictayNameParameters)
            {
                if (item.Key == t)
                {
                    return item.Value;

                }
            }
            return s;
        }

       

        /// <summary>
        /// создает словарь сопоставления значения параметра в сети и его название для проверки связи
        /// </summary>
        /// <returns>словарь</returns>
        public override Dictionary<string, string> createdictayNameParameters()
        {
            // Each call replaces the property with a new dictionary. Keys have the form
            // "class,object,attribute", and the object is six dot-separated groups. Each object
            // normally appears twice: with ",03" mapped to a readable description and with ",02"
            // mapped to "Value".
            dictayNameParameters = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException on a repeated key. The catch below logs it,
            // and because the rest of the block is skipped, the dictionary then holds only the
            // entries added before the repeat.
            try
            {
                #region словарь определения параметов
                // This object and its attribute 02 partner are the only keys with class 01; every
                // other key has class 03. MetodDecoder ignores the class, so these attributes are
                // decoded in the same way as all the others.
                dictayNameParameters.Add("01,00.00.131.27.00.255,03", "Коэффициент реактивной мощности tg (φ). Среднее значение на интервале интегрирования.");
                dictayNameParameters.Add("01,00.00.131.27.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.35.128.255,03", "Максимальное значение активной мощности на интервале интегрирования за расчетный период. Пороговое значение");
                dictayNameParameters.Add("03,01.00.15.35.128.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.35.130.255,03", "Максимальное значение активной мощности на интервале интегрирования за расчетный период в период пиковых нагрузок. Пороговое значение");
                dictayNameParameters.Add("03,01.00.15.35.130.255,02", "Value");
                dictayNameParameters.Add("03,01.00.145.35.00.255,03" , "Порог отклонения частоты, Гц");
                dictayNameParameters.Add("03,01.00.145.35.00.255,02" , "Value");
                dictayNameParameters.Add("03,01.00.11.134.00.255,03", "Значение ограничителя по току");
                dictayNameParameters.Add("03,01.00.11.134.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.134.00.255,03", "Значение ограничителя по напряяжению");
                dictayNameParameters.Add("03,01.00.12.134.00.255,02", "Value");
                dictayNameParameters.Add("03,00.00.96.51.03.255,03" , "По магнитному полю");
                dictayNameParameters.Add("03,00.00.96.51.03.255,02" , "Value");
                dictayNameParameters.Add("03,01.00.01.08.00.101,03", "Активная энергия нарастающим итогом, импорт. Сумма по тарифам");
                dictayNameParameters.Add("03,01.00.01.08.00.101,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.01.101,03", "Активная энергия нарастающим итогом, импорт. Тариф 1");
                dictayNameParameters.Add("03,01.00.01.08.01.101,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.02.101,03", "Активная энергия нарастающим итогом, импорт. Тариф 2");
                dictayNameParameters.Add("03,01.00.01.08.02.101,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.03.101,03", "Активная энергия нарастающим итогом, импорт. Тариф 3");
                dictayNameParameters.Add("03,01.00.01.08.03.101,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.04.101,03", "Активная энергия нарастающим итогом, импорт. Тариф 4");
                dictayNameParameters.Add("03,01.00.01.08.04.101,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.00.101,03", "Активная энергия нарастающим итогом, экспорт. Сумма по тарифам");
                dictayNameParameters.Add("03,01.00.02.08.00.101,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.01.101,03", "Активная энергия нарастающим итогом, экспорт. Тариф 1");
                dictayNameParameters.Add("03,01.00.02.08.01.101,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.02.101,03", "Активная энергия нарастающим итогом, экспорт. Тариф 2");
                dictayNameParameters.Add("03,01.00.02.08.02.101,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.03.101,03", "Активная энергия нарастающим итогом, экспорт. Тариф 3");
                dictayNameParameters.Add("03,01.00.02.08.03.101,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.04.101,03", "Активная энергия нарастающим итогом, экспорт. Тариф 4");
                dictayNameParameters.Add("03,01.00.02.08.04.101,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.00.101,03", "Реактивная энергия нарастающим итогом, импорт. Сумма по тарифам");
                dictayNameParameters.Add("03,01.00.03.08.00.101,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.01.101,03", "Реактивная энергия нарастающим итогом, импорт. Тариф 1");
                dictayNameParameters.Add("03,01.00.03.08.01.101,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.02.101,03", "Реактивная энергия нарастающим итогом, импорт. Тариф 2");
                dictayNameParameters.Add("03,01.00.03.08.02.101,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.03.101,03", "Реактивная энергия нарастающим итогом, импорт. Тариф 3");
                dictayNameParameters.Add("03,01.00.03.08.03.101,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.04.101,03", "Реактивная энергия нарастающим итогом, импорт. Тариф 4");
                dictayNameParameters.Add("03,01.00.03.08.04.101,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.00.101,03", "Реактивная энергия нарастающим итогом, экспорт. Сумма по тарифам");
                dictayNameParameters.Add("03,01.00.04.08.00.101,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.01.101,03", "Реактивная энергия нарастающим итогом, экспорт. Тариф 1");
                dictayNameParameters.Add("03,01.00.04.08.01.101,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.02.101,03", "Реактивная энергия нарастающим итогом, экспорт. Тариф 2");
                dictayNameParameters.Add("03,01.00.04.08.02.101,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.03.101,03", "Реактивная энергия нарастающим итогом, экспорт. Тариф 3");
                dictayNameParameters.Add("03,01.00.04.08.03.101,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.04.101,03", "Реактивная энергия нарастающим итогом, экспорт. Тариф 4");
                dictayNameParameters.Add("03,01.00.04.08.04.101,02", "Value");
                dictayNameParameters.Add("03,01.00.09.08.00.255,03", "Полная энергия");
                dictayNameParameters.Add("03,01.00.09.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.124.07.00.255,03", "Линейное напряжение АВ");
                dictayNameParameters.Add("03,01.00.124.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.125.07.00.255,03", "Линейное напряжение ВC");
                dictayNameParameters.Add("03,01.00.125.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.126.07.00.255,03", "Линейное напряжение АC");
                dictayNameParameters.Add("03,01.00.126.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.81.07.10.255,03", "Угол Uab");
                dictayNameParameters.Add("03,01.00.81.07.10.255,02", "Value");
                dictayNameParameters.Add("03,01.00.81.07.21.255,03", "Угол Ubc");
                dictayNameParameters.Add("03,01.00.81.07.21.255,02", "Value");
                dictayNameParameters.Add("03,01.00.81.07.04.255,03", "Угол UI фазы A");
                dictayNameParameters.Add("03,01.00.81.07.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.81.07.15.255,03", "Угол UI фазы B");
                dictayNameParameters.Add("03,01.00.81.07.15.255,02", "Value");
                dictayNameParameters.Add("03,01.00.81.07.26.255,03", "Угол UI фазы C");
                dictayNameParameters.Add("03,01.00.81.07.26.255,02", "Value");
                dictayNameParameters.Add("03,01.00.128.07.00.255,03", "Коэффициент реактивной мощности фазы А");
                dictayNameParameters.Add("03,01.00.128.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.129.07.00.255,03", "Коэффициент реактивной мощности фазы B");
                dictayNameParameters.Add("03,01.00.129.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.130.07.00.255,03", "Коэффициент реактивной мощности фазы C");
                dictayNameParameters.Add("03,01.00.130.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.131.06.128.255,03", "Коэффициент реактивной мощности tg (φ).Максимальное значение на интервале интегрирования за расчетный период");
                dictayNameParameters.Add("03,01.00.131.06.128.255,02", "Value");
                dictayNameParameters.Add("03,01.00.09.03.128.255,03", "Минимальное значение полной мощности на интервале интегрирования за расчетный период");
                dictayNameParameters.Add("03,01.00.09.03.128.255,02", "Value");
                dictayNameParameters.Add("03,01.00.09.06.128.255,03", "Максимальное значение полной мощности на интервале интегрирования за расчетный период");
                dictayNameParameters.Add("03,01.00.09.06.128.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.03.128.255,03", "Минимальное значение активной мощности на интервале интегрирования за расчетный период");
                dictayNameParameters.Add("03,01.00.15.03.128.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.06.128.255,03", "Максимальное значение активной мощности на интервале интегрирования за расчетный период");
                dictayNameParameters.Add("03,01.00.15.06.128.255,02", "Value");
                dictayNameParameters.Add("03,01.00.137.03.128.255,03", "Минимальное значение реактивной мощности на интервале интегрирования за расчетный период");
                dictayNameParameters.Add("03,01.00.137.03.128.255,02", "Value");
                dictayNameParameters.Add("03,01.00.137.06.128.255,03", "Максимальное значение реактивной мощности на интервале интегрирования за расчетный период");
                dictayNameParameters.Add("03,01.00.137.06.128.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.06.129.255,03", "Усредненное за месяц суточное значение максимальной активной мощности на интервале интегрирования");
                dictayNameParameters.Add("03,01.00.15.06.129.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.06.130.255,03", "Усредненное за месяц суточное значение максимальной активной мощности на интервале интегрирования в период пиковых нагрузок");
                dictayNameParameters.Add("03,01.00.15.06.130.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.05.255,03", "Активная энергия, импорт по 5 тарифу");
                dictayNameParameters.Add("03,01.00.01.08.05.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.06.255,03", "Активная энергия, импорт по 6 тарифу");
                dictayNameParameters.Add("03,01.00.01.08.06.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.07.255,03", "Активная энергия, импорт по 7 тарифу");
                dictayNameParameters.Add("03,01.00.01.08.07.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.08.255,03", "Активная энергия, импорт по 8 тарифу");
                dictayNameParameters.Add("03,01.00.01.08.08.255,02", "Value");
                dictayNameParameters.Add("03,00.00.96.08.01.255,03", "Время отклонения частоты от нормируемых параметров");
                dictayNameParameters.Add("03,00.00.96.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.09.29.00.255,03", "Полная энергия, импорт за период записи");
                dictayNameParameters.Add("03,01.00.09.29.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.10.29.00.255,03", "Полная энергия, экспорт за период записи");
                dictayNameParameters.Add("03,01.00.10.29.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.07.04.255,03", "Глубина провала перенапряжения");
                dictayNameParameters.Add("03,01.00.12.07.04.255,02", "Value");
                dictayNameParameters.Add("03,00.00.96.08.10.255,03", "Длительность провала перенапряжения");
                dictayNameParameters.Add("03,00.00.96.08.10.255,02", "Value");
                dictayNameParameters.Add("03,00.00.96.08.00.255,03", "Время работы ПУ");
                dictayNameParameters.Add("03,00.00.96.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.29.00.255,03", "A+ на текущем периоде интегрирования");
                dictayNameParameters.Add("03,01.00.01.29.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.29.00.255,03", "A- на текущем периоде интегрирования");
                dictayNameParameters.Add("03,01.00.02.29.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.29.00.255,03", "R+ на текущем периоде интегрирования");
                dictayNameParameters.Add("03,01.00.03.29.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.29.00.255,03", "R- на текущем периоде интегрирования");
                dictayNameParameters.Add("03,01.00.04.29.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.11.07.00.255,03", "Ток фазы");
                // The name stored here and at the neutral-current entry below ends with a space.
                // Lookups return the stored string character for character, trailing space
                // included.
                dictayNameParameters.Add("03,01.00.11.07.00.255,02", "Value ");
                dictayNameParameters.Add("03,01.00.91.07.00.255,03", "Ток нейтрали");
                dictayNameParameters.Add("03,01.00.91.07.00.255,02", "Value ");
                dictayNameParameters.Add("03,01.00.12.07.00.255,03", "Напряжение фазы");
                dictayNameParameters.Add("03,01.00.12.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.91.07.131.255,03", "Дифференциальный ток");
                dictayNameParameters.Add("03,01.00.91.07.131.255,02", "Value");
                dictayNameParameters.Add("03,01.00.91.07.132.255,03", "Дифференциальный ток, % от фазного тока");
                dictayNameParameters.Add("03,01.00.91.07.132.255,02", "Value");
                dictayNameParameters.Add("03,01.00.31.07.00.255,03", "Ток фазы А");
                dictayNameParameters.Add("03,01.00.31.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.51.07.00.255,03", "Ток фазы В");
                dictayNameParameters.Add("03,01.00.51.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.71.07.00.255,03", "Ток фазы С");
                dictayNameParameters.Add("03,01.00.71.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.32.07.00.255,03", "Напряжение фазы А");
                dictayNameParameters.Add("03,01.00.32.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.52.07.00.255,03", "Напряжение фазы В");
                dictayNameParameters.Add("03,01.00.52.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.72.07.00.255,03", "Напряжение фазы С");
                dictayNameParameters.Add("03,01.00.72.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.33.07.00.255,03", "Коэффициент мощности фазы A");
                dictayNameParameters.Add("03,01.00.33.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.53.07.00.255,03", "Коэффициент мощности фазы B");
                dictayNameParameters.Add("03,01.00.53.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.73.07.00.255,03", "Коэффициент мощности фазы C");
                dictayNameParameters.Add("03,01.00.73.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.13.07.00.255,03", "Общий коэффициент мощности");
                dictayNameParameters.Add("03,01.00.13.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.14.07.00.255,03", "Частота сети");
                dictayNameParameters.Add("03,01.00.14.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.131.07.00.255,03", "Соотношение активной и реактивной мощности (tg Ф)");
                dictayNameParameters.Add("03,01.00.131.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.09.07.00.255,03", "Полная мощность");
                dictayNameParameters.Add("03,01.00.09.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.29.07.00.255,03", "Полная мощность фазы А");
                dictayNameParameters.Add("03,01.00.29.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.49.07.00.255,03", "Полная мощность фазы В");
                dictayNameParameters.Add("03,01.00.49.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.69.07.00.255,03", "Полная мощность фазы С");
                dictayNameParameters.Add("03,01.00.69.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.07.00.255,03", "Активная мощность");
                dictayNameParameters.Add("03,01.00.01.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.21.07.00.255,03", "Активная мощность фазы А");
                dictayNameParameters.Add("03,01.00.21.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.41.07.00.255,03", "Активная мощность фазы В");
                dictayNameParameters.Add("03,01.00.41.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.61.07.00.255,03", "Активная мощность фазы С");
                dictayNameParameters.Add("03,01.00.61.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.07.00.255,03", "Реактивная мощность");
                dictayNameParameters.Add("03,01.00.03.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.23.07.00.255,03", "Реактивная мощность фазы А");
                dictayNameParameters.Add("03,01.00.23.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.43.07.00.255,03", "Реактивная мощность фазы В");
                dictayNameParameters.Add("03,01.00.43.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.63.07.00.255,03", "Реактивная мощность фазы С");
                dictayNameParameters.Add("03,01.00.63.07.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.00.255,03", "Активная энергия, импорт");
                dictayNameParameters.Add("03,01.00.01.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.01.255,03", "Активная энергия, импорт Тариф 1");
                dictayNameParameters.Add("03,01.00.01.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.02.255,03", "Активная энергия, импорт Тариф 2");
                dictayNameParameters.Add("03,01.00.01.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.03.255,03", "Активная энергия, импорт Тариф 3");
                dictayNameParameters.Add("03,01.00.01.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.01.08.04.255,03", "Активная энергия, импорт Тариф 4");
                dictayNameParameters.Add("03,01.00.01.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.00.255,03", "Активная энергия, экспорт ");
                dictayNameParameters.Add("03,01.00.02.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.01.255,03", "Активная энергия, экспорт Тариф 1");
                dictayNameParameters.Add("03,01.00.02.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.02.255,03", "Активная энергия, экспорт Тариф 2");
                dictayNameParameters.Add("03,01.00.02.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.03.255,03", "Активная энергия, экспорт Тариф 3");
                dictayNameParameters.Add("03,01.00.02.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.04.255,03", "Активная энергия, экспорт Тариф 4");
                dictayNameParameters.Add("03,01.00.02.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.05.255,03", "Активная энергия, экспорт Тариф 5");
                dictayNameParameters.Add("03,01.00.02.08.05.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.06.255,03", "Активная энергия, экспорт Тариф 6");
                dictayNameParameters.Add("03,01.00.02.08.06.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.07.255,03", "Активная энергия, экспорт Тариф 7");
                dictayNameParameters.Add("03,01.00.02.08.07.255,02", "Value");
                dictayNameParameters.Add("03,01.00.02.08.08.255,03", "Активная энергия, экспорт Тариф 8");
                dictayNameParameters.Add("03,01.00.02.08.08.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.00.255,03", "Реактивная  энергия, импорт");
                dictayNameParameters.Add("03,01.00.03.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.01.255,03", "Реактивная  энергия, импорт Тариф 1");
                dictayNameParameters.Add("03,01.00.03.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.02.255,03", "Реактивная  энергия, импорт Тариф 2");
                dictayNameParameters.Add("03,01.00.03.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.03.255,03", "Реактивная  энергия, импорт Тариф 3");
                dictayNameParameters.Add("03,01.00.03.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.04.255,03", "Реактивная  энергия, импорт Тариф 4");
                dictayNameParameters.Add("03,01.00.03.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.05.255,03", "Реактивная  энергия, импорт Тариф 5");
                dictayNameParameters.Add("03,01.00.03.08.05.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.06.255,03", "Реактивная  энергия, импорт Тариф 6");
                dictayNameParameters.Add("03,01.00.03.08.06.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.07.255,03", "Реактивная  энергия, импорт Тариф 7");
                dictayNameParameters.Add("03,01.00.03.08.07.255,02", "Value");
                dictayNameParameters.Add("03,01.00.03.08.08.255,03", "Реактивная  энергия, импорт Тариф 8");
                dictayNameParameters.Add("03,01.00.03.08.08.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.00.255,03", "Реактивная энергия, экспорт ");
                dictayNameParameters.Add("03,01.00.04.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.01.255,03", "Реактивная энергия, экспорт Тариф 1");
                dictayNameParameters.Add("03,01.00.04.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.02.255,03", "Реактивная энергия, экспорт Тариф 2");
                dictayNameParameters.Add("03,01.00.04.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.03.255,03", "Реактивная энергия, экспорт Тариф 3");
                dictayNameParameters.Add("03,01.00.04.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.04.255,03", "Реактивная энергия, экспорт Тариф 4");
                dictayNameParameters.Add("03,01.00.04.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.05.255,03", "Реактивная энергия, экспорт Тариф 5");
                dictayNameParameters.Add("03,01.00.04.08.05.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.06.255,03", "Реактивная энергия, экспорт Тариф 6");
                dictayNameParameters.Add("03,01.00.04.08.06.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.07.255,03", "Реактивная энергия, экспорт Тариф 7");
                dictayNameParameters.Add("03,01.00.04.08.07.255,02", "Value");
                dictayNameParameters.Add("03,01.00.04.08.08.255,03", "Реактивная энергия, экспорт Тариф 8");
                dictayNameParameters.Add("03,01.00.04.08.08.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.08.00.255,03", "Активная энергия | A +| + | A -| сумма");
                dictayNameParameters.Add("03,01.00.15.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.08.01.255,03", "Активная энергия | A +| + | A -| сумма Тариф 1");
                dictayNameParameters.Add("03,01.00.15.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.08.02.255,03", "Активная энергия | A +| + | A -| сумма Тариф 2");
                dictayNameParameters.Add("03,01.00.15.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.08.03.255,03", "Активная энергия | A +| + | A -| сумма Тариф 3");
                dictayNameParameters.Add("03,01.00.15.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.08.04.255,03", "Активная энергия | A +| + | A -| сумма Тариф 4");
                dictayNameParameters.Add("03,01.00.15.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.05.08.00.255,03", "Реактивная энергия QI ");
                dictayNameParameters.Add("03,01.00.05.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.05.08.01.255,03", "Реактивная энергия QI Тариф1 ");
                dictayNameParameters.Add("03,01.00.05.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.05.08.02.255,03", "Реактивная энергия QI Тариф2 ");
                dictayNameParameters.Add("03,01.00.05.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.05.08.03.255,03", "Реактивная энергия QI Тариф3 ");
                dictayNameParameters.Add("03,01.00.05.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.05.08.04.255,03", "Реактивная энергия QI Тариф4 ");
                dictayNameParameters.Add("03,01.00.05.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.06.08.00.255,03", "Реактивная энергия QII ");
                dictayNameParameters.Add("03,01.00.06.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.06.08.01.255,03", "Реактивная энергия QII Тариф1 ");
                dictayNameParameters.Add("03,01.00.06.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.06.08.02.255,03", "Реактивная энергия QII Тариф2 ");
                dictayNameParameters.Add("03,01.00.06.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.06.08.03.255,03", "Реактивная энергия QII Тариф3 ");
                dictayNameParameters.Add("03,01.00.06.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.06.08.04.255,03", "Реактивная энергия QII Тариф4 ");
                dictayNameParameters.Add("03,01.00.06.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.07.08.00.255,03", "Реактивная энергия QIII ");
                dictayNameParameters.Add("03,01.00.07.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.07.08.01.255,03", "Реактивная энергия QIII Тариф1 ");
                dictayNameParameters.Add("03,01.00.07.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.07.08.02.255,03", "Реактивная энергия QIII Тариф2 ");
                dictayNameParameters.Add("03,01.00.07.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.07.08.03.255,03", "Реактивная энергия QIII Тариф3 ");
                dictayNameParameters.Add("03,01.00.07.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.07.08.04.255,03", "Реактивная энергия QIII Тариф4 ");
                dictayNameParameters.Add("03,01.00.07.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.08.08.00.255,03", "Реактивная энергия QIV ");
                dictayNameParameters.Add("03,01.00.08.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.08.08.01.255,03", "Реактивная энергия QIV Тариф1 ");
                dictayNameParameters.Add("03,01.00.08.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.08.08.02.255,03", "Реактивная энергия QIV Тариф2 ");
                dictayNameParameters.Add("03,01.00.08.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.08.08.03.255,03", "Реактивная энергия QIV Тариф3 ");
                dictayNameParameters.Add("03,01.00.08.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.08.08.04.255,03", "Реактивная мощность QIV Тариф4 ");
                dictayNameParameters.Add("03,01.00.08.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.81.07.02.255,03", "Угол между напряжениями Фазы C и Фазы A ");
                dictayNameParameters.Add("03,01.00.81.07.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.81.07.01.255,03", "Угол между напряжениями Фазы B и Фазы A ");
                dictayNameParameters.Add("03,01.00.81.07.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.81.07.12.255,03", "Угол между напряжениями Фазы C и Фазы B ");
                dictayNameParameters.Add("03,01.00.81.07.12.255,02", "Value");
                dictayNameParameters.Add("03,01.00.32.07.124.255,03", "Общий коэффициент гармоник Фаза А ");
                dictayNameParameters.Add("03,01.00.32.07.124.255,02", "Value");
                dictayNameParameters.Add("03,01.00.52.07.124.255,03", "Общий коэффициент гармоник Фаза B ");
                dictayNameParameters.Add("03,01.00.52.07.124.255,02", "Value");
                dictayNameParameters.Add("03,01.00.72.07.124.255,03", "Общий коэффициент гармоник Фаза C ");
                dictayNameParameters.Add("03,01.00.72.07.124.255,02", "Value");
                dictayNameParameters.Add("03,00.00.96.09.00.255,03", "Температура внутри корпуса");
                dictayNameParameters.Add("03,00.00.96.09.00.255,02", "Value");
                dictayNameParameters.Add("03,00.00.96.11.129.255,03", "Вскрытие клемной крышки");
                dictayNameParameters.Add("03,00.00.96.11.129.255,02", "Value");
                dictayNameParameters.Add("03,01.00.00.06.00.255,03", "Номинальное напряжение");
                dictayNameParameters.Add("03,01.00.00.06.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.00.06.01.255,03", "Номинальное (базовый)ток");
                dictayNameParameters.Add("03,01.00.00.06.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.00.06.02.255,03", "Номинальная частота");
                dictayNameParameters.Add("03,01.00.00.06.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.00.06.03.255,03", "Максимальный ток");
                dictayNameParameters.Add("03,01.00.00.06.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.00.06.04.255,03", "Контрактное напряжение");
                dictayNameParameters.Add("03,01.00.00.06.04.255,02", "Value");
                // Here both attribute 03 keys are added before their attribute 02 keys. The order
                // of Add calls does not affect lookups; only the uniqueness of each key matters.
                dictayNameParameters.Add("03,01.00.00.03.03.255,03", "Постоянная счетчика для активной энергии");
                dictayNameParameters.Add("03,01.00.00.03.04.255,03", "Постоянная счетчика для реактивной энергии");
                dictayNameParameters.Add("03,01.00.00.03.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.00.03.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.07.01.255,03", "Линейное напряжение между фазами А и В");
                dictayNameParameters.Add("03,01.00.12.07.02.255,03", "Линейное напряжение между фазами В и С");
                dictayNameParameters.Add("03,01.00.12.07.03.255,03", "Линейное напряжение между фазами C и A");
                dictayNameParameters.Add("03,01.00.12.07.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.07.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.07.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.31.00.255,03", "Порог фиксации провала фазного напряжения");
                dictayNameParameters.Add("03,01.00.12.31.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.43.00.255,03", "Длительность усреднения при фиксации провала фазного напряжения");
                dictayNameParameters.Add("03,01.00.12.43.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.35.00.255,03", "Порог фиксации перенапряжения фазного напряжения");
                dictayNameParameters.Add("03,01.00.12.35.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.44.00.255,03", "Длительность усреднения при фиксации перенапряжения фазного напряжения");
                dictayNameParameters.Add("03,01.00.12.44.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.39.00.255,03", "Порог фиксации прерывания фазного напряжения");
                dictayNameParameters.Add("03,01.00.12.39.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.12.45.00.255,03", "Длительность усреднения при фиксации прерывания фазного напряжения");
                dictayNameParameters.Add("03,01.00.12.45.00.255,02", "Value");
                // Keys are compared literally. An object whose last group is 00 or 01 is therefore
                // a separate entry from the one ending in 255, with its own name, and a caller
                // must send exactly that form to find it.
                dictayNameParameters.Add("03,01.00.12.31.00.00,03" , "Порог фиксации отклонения фазного напряжения за границы МинНДЗ");
                dictayNameParameters.Add("03,01.00.12.31.00.00,02" , "Value");
                dictayNameParameters.Add("03,01.00.12.43.00.00,03" , "Длительность усреднения при фиксации отклонения фазного напряжения за границы МинНДЗ");
                dictayNameParameters.Add("03,01.00.12.43.00.00,02" , "Value");
                dictayNameParameters.Add("03,01.00.12.31.00.01,03" , "Порог фиксации отклонения фазного напряжения за границы МинПДЗ");
                dictayNameParameters.Add("03,01.00.12.31.00.01,02" , "Value");
                dictayNameParameters.Add("03,01.00.12.43.00.01,03" , "Длительность усреднения при фиксации отклонения фазного напряжения за границы  МинПДЗ");
                dictayNameParameters.Add("03,01.00.12.43.00.01,02" , "Value");
                dictayNameParameters.Add("03,01.00.12.35.00.00,03" , "Порог фиксации отклонения фазного напряжения за границы МаксНДЗ");
                dictayNameParameters.Add("03,01.00.12.35.00.00,02" , "Value");
                dictayNameParameters.Add("03,01.00.12.44.00.00,03" , "Длительность усреднения при фиксации отклонения фазного напряжения за границы МаксНДЗ");
                dictayNameParameters.Add("03,01.00.12.44.00.00,02" , "Value");
                dictayNameParameters.Add("03,01.00.12.35.00.01,03" , "Порог фиксации отклонения фазного напряжения за границы МаксПДЗ");
                dictayNameParameters.Add("03,01.00.12.35.00.01,02" , "Value");
                dictayNameParameters.Add("03,01.00.12.44.00.01,03" , "Длительность усреднения при фиксации отклонения фазного напряжения за границы МаксПДЗ");
                dictayNameParameters.Add("03,01.00.12.44.00.01,02" , "Value");
                dictayNameParameters.Add("03,01.00.14.31.00.255,03", "Порог фиксации отклонения частоты сети за границы МинПДЗ");
                dictayNameParameters.Add("03,01.00.14.31.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.14.43.00.255,03", "Длительность усреднения при фиксации отклонения частоты сети за границы МинПДЗ");
                dictayNameParameters.Add("03,01.00.14.43.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.14.31.00.00,03" , "Порог фиксации отклонения частоты сети за границы МинНДЗ");
                dictayNameParameters.Add("03,01.00.14.31.00.00,02" , "Value");
                dictayNameParameters.Add("03,01.00.14.43.00.00,03" , "Длительность усреднения при фиксации отклонения частоты сети за границы МинНДЗ");
                dictayNameParameters.Add("03,01.00.14.43.00.00,02" , "Value");
                dictayNameParameters.Add("03,01.00.14.35.00.255,03", "Порог фиксации отклонения частоты сети за границы МаксПДЗ");
                dictayNameParameters.Add("03,01.00.14.35.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.14.44.00.255,03", "Длительность усреднения при фиксации отклонения частоты сети за границы МаксПДЗ");
                dictayNameParameters.Add("03,01.00.14.44.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.14.35.00.00,03" , "Порог фиксации отклонения частоты сети за границы МаксНДЗ");
                dictayNameParameters.Add("03,01.00.14.35.00.00,02" , "Value");
                dictayNameParameters.Add("03,01.00.14.44.00.00,03" , "Длительность усреднения при фиксации отклонения частоты сети за границы МаксНДЗ");
                dictayNameParameters.Add("03,01.00.14.44.00.00,02" , "Value");
                dictayNameParameters.Add("03,01.00.11.39.00.255,03", "Порог фиксации прерывания тока");
                dictayNameParameters.Add("03,01.00.11.39.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.11.45.00.255,03", "Длительность усреднения при фиксации прерывания тока");
                dictayNameParameters.Add("03,01.00.11.45.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.91.35.00.255,03", "Порог фиксации выхода дифференциального тока за границу МаксПДЗ");
                dictayNameParameters.Add("03,01.00.91.35.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.91.44.131.255,03", "Длительность усреднения при выходе дифференциального тока за границу МаксПДЗ");
                dictayNameParameters.Add("03,01.00.91.44.131.255,02", "Value");
                dictayNameParameters.Add("03,01.00.91.35.132.255,03", "Порог фиксации выхода отношения дифференциального тока к номинальному за границу МаксПДЗ");
                dictayNameParameters.Add("03,01.00.91.35.132.255,02", "Value");
                dictayNameParameters.Add("03,01.00.91.44.132.255,03", "Длительность усреднения при выходе отношения дифференциального тока к номиналь ному за границу МаксПДЗ");
                dictayNameParameters.Add("03,01.00.91.44.132.255,02", "Value");
                dictayNameParameters.Add("03,01.00.131.35.00.255,03", "Порог фиксации выхода к-та реактивной мощности за границу МаксПДЗ");
                dictayNameParameters.Add("03,01.00.131.35.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.131.44.00.255,03", "Длительность усреднения при выходе к - та реактивной мощности за границу МаксПДЗ");
                dictayNameParameters.Add("03,01.00.131.44.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.91.35.131.255,03", "Порог фиксации выхода дифференциального тока за границу МаксПДЗ");
                dictayNameParameters.Add("03,01.00.91.35.131.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.00.255,03", "Удельная энергия потерь в цепях тока");
                dictayNameParameters.Add("03,01.00.88.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.00.255,03", "Удельная энергия потерь в силовых трансформаторах");
                dictayNameParameters.Add("03,01.00.89.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.21.08.00.255,03", "Активная энергия фаза А. Импорт");
                dictayNameParameters.Add("03,01.00.21.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.41.08.00.255,03", "Активная энергия фаза B. Импорт");
                dictayNameParameters.Add("03,01.00.41.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.61.08.00.255,03", "Активная энергия фаза C. Импорт");
                dictayNameParameters.Add("03,01.00.61.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.22.08.00.255,03", "Активная энергия фаза А. Экспорт");
                dictayNameParameters.Add("03,01.00.22.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.42.08.00.255,03", "Активная энергия фаза B. Экспорт");
                dictayNameParameters.Add("03,01.00.42.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.62.08.00.255,03", "Активная энергия фаза C. Экспорт");
                dictayNameParameters.Add("03,01.00.62.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.23.08.00.255,03", "Реактивная энергия фаза А. Импорт");
                dictayNameParameters.Add("03,01.00.23.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.43.08.00.255,03", "Реактивная энергия фаза B. Импорт");
                dictayNameParameters.Add("03,01.00.43.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.63.08.00.255,03", "Реактивная энергия фаза C. Импорт");
                dictayNameParameters.Add("03,01.00.63.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.24.08.00.255,03", "Реактивная энергия фаза А. Экспорт");
                dictayNameParameters.Add("03,01.00.24.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.44.08.00.255,03", "Реактивная энергия фаза B. Экспорт");
                dictayNameParameters.Add("03,01.00.44.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.64.08.00.255,03", "Реактивная энергия фаза C.Экспорт");
                dictayNameParameters.Add("03,01.00.64.08.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.01.255,03", "Удельная энергия потерь в ЛЭП по 1 тарифу");
                dictayNameParameters.Add("03,01.00.88.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.02.255,03", "Удельная энергия потерь в ЛЭП по 2 тарифу");
                dictayNameParameters.Add("03,01.00.88.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.03.255,03", "Удельная энергия потерь в ЛЭП по 3 тарифу");
                dictayNameParameters.Add("03,01.00.88.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.04.255,03", "Удельная энергия потерь в ЛЭП по 4 тарифу");
                dictayNameParameters.Add("03,01.00.88.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.05.255,03", "Удельная энергия потерь в ЛЭП по 5 тарифу");
                dictayNameParameters.Add("03,01.00.88.08.05.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.06.255,03", "Удельная энергия потерь в ЛЭП по 6 тарифу");
                dictayNameParameters.Add("03,01.00.88.08.06.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.07.255,03", "Удельная энергия потерь в ЛЭП по 7 тарифу");
                dictayNameParameters.Add("03,01.00.88.08.07.255,02", "Value");
                dictayNameParameters.Add("03,01.00.88.08.08.255,03", "Удельная энергия потерь в ЛЭП по 8 тарифу");
                dictayNameParameters.Add("03,01.00.88.08.08.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.01.255,03", "Удельная энергия потерь в силовых трансформаторах по 1 тарифу");
                dictayNameParameters.Add("03,01.00.89.08.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.02.255,03", "Удельная энергия потерь в силовых трансформаторах по 2 тарифу");
                dictayNameParameters.Add("03,01.00.89.08.02.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.03.255,03", "Удельная энергия потерь в силовых трансформаторах по 3 тарифу");
                dictayNameParameters.Add("03,01.00.89.08.03.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.04.255,03", "Удельная энергия потерь в силовых трансформаторах по 4 тарифу");
                dictayNameParameters.Add("03,01.00.89.08.04.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.05.255,03", "Удельная энергия потерь в силовых трансформаторах по 5 тарифу");
                dictayNameParameters.Add("03,01.00.89.08.05.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.06.255,03", "Удельная энергия потерь в силовых трансформаторах по 6 тарифу");
                dictayNameParameters.Add("03,01.00.89.08.06.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.07.255,03", "Удельная энергия потерь в силовых трансформаторах по 7 тарифу");
                dictayNameParameters.Add("03,01.00.89.08.07.255,02", "Value");
                dictayNameParameters.Add("03,01.00.89.08.08.255,03", "Удельная энергия потерь в силовых трансформаторах по 8 тарифу");
                dictayNameParameters.Add("03,01.00.89.08.08.255,02", "Value");
                dictayNameParameters.Add("03,01.00.147.133.00.255,03", "Суммарное время отклонения напряжения за расчетный период");
                dictayNameParameters.Add("03,01.00.147.133.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.148.36.00.255,03", "Количество перенапряжений за расчётный период");
                dictayNameParameters.Add("03,01.00.148.36.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.16.00.255,03", "Суточное значение максимальной активной мощности на интервале интегрирования");
                dictayNameParameters.Add("03,01.00.15.16.00.255,02", "Value");
                dictayNameParameters.Add("03,01.00.15.16.01.255,03", "Суточное значение максимальной активной мощности на интервале интегрирования в период пиковых нагрузок");
                dictayNameParameters.Add("03,01.00.15.16.01.255,02", "Value");
                dictayNameParameters.Add("03,01.00.00.08.06.255,03", "Интервал интегрирования параметров сети");
                dictayNameParameters.Add("03,01.00.00.08.06.255,02", "Value");
                dictayNameParameters.Add("03,01.00.131.27.00.255,03", "Интервал интегрирования параметров сети");
                dictayNameParameters.Add("03,01.00.131.27.00.255,02", "Value");
                #endregion
            }
            catch (SystemException err)
            {
                // The logger is optional. Without one, the exception is swallowed silently and the
                // partly filled dictionary is still returned.
                if (BasicClass.logger != null)
                {
                    // The log text joins message, source, stack trace, runtime type name and
                    // current method name with no separators between them.
                    BasicClass.logger.Error(err.Message + err.Source + err.StackTrace.ToString() +
                                     ((this.GetType()).ToString()) + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }


            // Returns the same reference that is stored in dictayNameParameters, so changes made
            // through either one are seen through both.
            return dictayNameParameters;
        }

        /// <summary>
        /// создает словарь для определения метода декодирования по атрибуту и objectlist при сохранении в базе
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            // Created empty. MetodDecoder's typeRequest 0 branch scans it and so returns null
            // until entries are added.
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();

            return dictayDecoderMetodToMetod;
        }
        /// <summary>
        /// создает словарь сопоставления значения параметра в сети и его название для сохранения настроек из файла
        /// </summary>
        /// <returns>словарь</returns>
        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            // Created empty. metodNameParametersToMetod with typeRequest 0 reads it and so returns
            // string.Empty until entries are added.
            dictayNameParametersToMetod = new Dictionary<string, string>();



            return dictayNameParametersToMetod;
        }

        /// <summary>
        /// 03 Код ошибки структура
        /// </summary>
        /// <param name="answer"> ответ счетчика</param>
        /// <returns></returns>
        public static string analysis03_00_00_00_00_00_255_03(string answer)
        {
            // Decodes an attribute 03 answer into "signed value,multiplier,unit name". Checks that
            // fail before the catch return descriptive error text, while exceptions (short input,
            // unit lookup) return string.Empty. Callers must tell a result from a message by its
            // content.
            string result = string.Empty;
            // Spaces are removed first so that every byte takes exactly two characters and the
            // offsets below line up. For example, "E6 E7 00" becomes "E6E700".
            answer = answer.Replace(" ", "");
            try
            {
                // IndexOf returns -1 when the text is missing, but the test is <= 0. A marker at
                // index 0 is therefore also rejected, so at least one character must come before
                // it.
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "03_00_00_00_00_00_255_03 код ошбки нет Е6Е700";
                }
                int pos = 0;
                // All later reads are offsets in hex characters from the start of
                // titleNormalAnswer. The result byte is at +6, two bytes that must both be "02"
                // are at +8 and +10, a byte that must be "0F" is at +12, and the value bytes are
                // at +14, +16 and +18.
                pos = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (pos <= 0)
                {
                    return "03_00_00_00_00_00_255_03 Код ошибки не определен заголовок ответа";
                }
                // A non-zero result byte ends decoding with a fixed error text. The byte's value
                // is not included in that text.
                if (BasicClass.str_To_Byte(answer.Substring(pos + 6, 2))[0] != 0)
                {
                    return "03_00_00_00_00_00_255_03   код ошбки не 00";
                }
                // These checks compare the raw hex text, so they are case-sensitive: a lowercase
                // "0f" or other lowercase hex would not match the expected uppercase characters.
                if (answer.Substring(pos + 8, 2) != "02")
                {
                    return "03_00_00_00_00_00_255_03 код ошибки неправильный формат ответа";
                }
                if (answer.Substring(pos + 10, 2) != "02")
                {
                    return "03_00_00_00_00_00_255_03 код ошибки ответ не структура";
                }
                // Answers shorter than pos+14 characters get an error text here. Answers that pass
                // this check but are shorter than pos+20 reach the Substring calls below, which
                // throw, and the catch then returns string.Empty.
                if (pos + 14 > answer.Length)
                {
                    return "03_00_00_00_00_00_255_03  код ошибки- Некорректная длина ответа";
                }
                string typeValue = string.Empty;
                if (answer.Substring(pos + 12, 2) != "0F")
                {
                    return "03_00_00_00_00_00_255_03  код ошибки не 0F";
                }
                // The byte at pos+14 is cast to sbyte, so it is read as signed: the pair "FE"
                // gives -2 and "03" gives 3.
                sbyte valueType = (sbyte)BasicClass.str_To_Byte(answer.Substring(pos + 14, 2))[0];
                byte valueScaler = (byte)BasicClass.str_To_Byte(answer.Substring(pos + 16, 2))[0];
                // The byte at pos+18 is passed on as a unit code. Code 255 yields an empty unit
                // string; any other code yields "multiplier,name" from the XML file, or the
                // setManufacturer placeholder pair when no entry matches.
                string nameUnite = typeValuesForPhysicalUnits(BasicClass.str_To_Byte(answer.Substring(pos + 18, 2))[0]);
                // Example: with "FE" at pos+14 and unit code 255 the result is "-2,". With a code
                // that is found in the file whose entry holds multiplier M and name N, the result
                // is "-2,M,N".
                result = valueType.ToString() + "," +  nameUnite;
                return result;


            }
            catch (SystemException error)
            {
                // This also catches errors raised inside typeValuesForPhysicalUnits, such as a
                // missing or malformed XML file or a non-numeric code, because that method has no
                // handler of its own.
                if (BasicClass.logger != null)
                {
                    BasicClass.logger.Error("Код ошибки 03_00_00_00_00_00_255_03: " + error.Message + " " + error.Source + " " + error.StackTrace.ToString() + ((System.Reflection.MethodInfo.GetCurrentMethod().Name)));
                }
                // Unlike the texts returned above, string.Empty here marks that an exception
                // occurred, not that the answer was rejected by a check.
                return string.Empty;
            }
        }

        /// <summary>
        /// расшифровывает тип данных enum UnitEnum
        /// </summary>
        /// <param name="enumUnit">код типа данных</param>
        /// <returns>строковое примещливоемое значение единица измерения, действия какая нужно умножать для перевода в СИ</returns>
        public static string typeValuesForPhysicalUnits(int enumUnit)
        {
            // Code 255 is handled before the file is touched, so no XML is loaded for it and the
            // caller gets an empty unit part.
            if (enumUnit == 255)
            {
                return string.Empty;
            }
            string valueUnit = string.Empty;
            // The file is loaded again on every call, and no copy is kept between calls.
            System.Xml.XmlDocument valueForPhysicalAll = new System.Xml.XmlDocument();
            // With the resolver set to null, loading does not fetch external resources, such as
            // DTDs, that the file may reference.
            valueForPhysicalAll.XmlResolver = null;
            string path = BasicClass.pathExecFile;
            // The path is BasicClass.pathExecFile followed by a backslash and
            // valuesForPhysicalUnits.xml. A missing or malformed file makes Load throw out of this
            // method.
            valueForPhysicalAll.Load(path + "\\valuesForPhysicalUnits.xml");
            string multiple = string.Empty;
            string unitName = string.Empty;
            // Each child element of the root describes one unit through its own children, in
            // order: the numeric code, the multiplier text and the unit name.
            System.Xml.XmlNodeList searchNodeUnit = valueForPhysicalAll.DocumentElement.SelectNodes("*");
            int iter = 0;
            foreach (System.Xml.XmlNode node in searchNodeUnit)
            {
                // Elements without children are skipped. The first child's text must parse as an
                // Int32, or Convert.ToInt32 throws. The search stops at the first element whose
                // code equals enumUnit, so a later duplicate code is never reached.
                System.Xml.XmlNode childNode = node.FirstChild;
                if (childNode != null)
                {
                    int analysis = Convert.ToInt32(childNode.InnerText);

                    if (analysis == enumUnit)
                    {
                        // A missing second or third child leaves multiple or unitName empty, which
                        // gives results such as "M," or ",". An entry whose children read the
                        // code, then M, then N makes a call with that code return "M,N".
                        childNode = childNode.NextSibling;
                        if (childNode != null)
                        {
                            multiple = childNode.InnerText;
                            childNode = childNode.NextSibling;
                        }
                        if (childNode != null)
                        {
                            unitName = childNode.InnerText;
                        }
                        return multiple + "," + unitName;

                    }
                    iter++;
                }
            }


            // Returned when no element matches. The caller's result then ends in
            // ",setManufacturer,setManufacturer" instead of a real unit.
            return "setManufacturer,setManufacturer";
        }

        /// <summary>
        /// декодирует значение атрибута 02 из ответа счетчика
        /// </summary>
        /// <param name="answer"> ответ счетчика</param>
        /// <returns>значение в строковом виде или описание ошибки</returns>
        public static string analysisValue03_00_00_00_00_00_255_02(string answer)
        {
            // Decodes an attribute 02 answer into the decimal text of its value, interpreted
            // according to the type byte that follows the result byte. Checks that fail before the
            // catch return descriptive text, and exceptions return string.Empty.
            int result = 0;
            int pos = 0;
            answer = answer.Replace(" ", "");
            try
            {
                string answerUse = string.Empty;
                // Unlike analysis03_00_00_00_00_00_255_03, the offsets here are counted from this
                // marker, not from titleNormalAnswer. A marker at index 0 counts as missing
                // because the test is <= 0.
                pos = answer.IndexOf("E6E700");
                if (pos <= 0)
                {
                    return "код ошбки нет Е6Е700";
                }
                // answerUse keeps everything after the six marker characters.
                answerUse = answer.Substring(pos + 6, (answer.Length - pos) - 6);
                // titleNormalAnswer only has to appear somewhere after index 0 of the whole
                // answer. Its position is not used by the reads below.
                if (answer.IndexOf(BasicClass.titleNormalAnswer) <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                // The six characters right after the marker (three bytes) are dropped without any
                // comparison. The layout below therefore requires exactly three bytes between the
                // marker and the result byte.
                answerUse = answerUse.Substring(6, answerUse.Length - 6);
                List<byte> t = BasicClass.str_To_Byte(answerUse.Substring(0, 2));
                // A non-zero result byte is returned in the text as a decimal number; for example,
                // the pair "0B" gives "... код ошибки 11".
                if (t[0] != 0)
                {
                    return "Value03_00_00_00_00_00_255_02: код ошибки " + t[0].ToString();
                }
                answerUse = answerUse.Substring(2, answerUse.Length - 2);
                // The type byte is compared below as a decimal number. So hex 0F is 15, 10 is 16,
                // 11 is 17, 12 is 18, 05 and 06 stay 5 and 6, 14 is 20, 15 is 21 and 17 is 23.
                byte type = BasicClass.str_To_Byte(answerUse.Substring(0, 2))[0];
                // Drops the type byte and the last six characters (three trailing bytes); what
                // remains is the value. Example: after the marker, "AABBCC" "00" "12" "012C"
                // "DDEEFF" leaves "012C" with type 18. An answer too short for this makes
                // Substring throw, and the result is string.Empty.
                answerUse = answerUse.Substring(2, answerUse.Length - 2 - 6);
                string nameParamet = string.Empty;

                List<byte> tempList = BasicClass.str_To_Byte(answerUse);
                // Type 15 needs exactly one byte, read as signed: "FF" gives "-1" and "7F" gives
                // "127". With any other byte count the code moves on to the later checks and,
                // unless another branch matches, ends at the undefined-format text.
                if (type == 15)
                {
                    if (tempList.Count == 1)
                    {
                        result = (int)tempList[0];
                        return ((sbyte)result).ToString();
                    }
                }
                // Type 16 takes two bytes, most significant first, and casts the sum to short.
                // "012C" gives 300, and "FFFE" gives 65534, which the cast turns into -2 in the
                // default unchecked context.
                if (type == 16)
                {
                    if (tempList.Count == 2)
                    {
                        result = (int)tempList[0] * 16 * 16 + (int)tempList[1];
                        return ((short)result).ToString();
                    }
                }
                // Type 6 takes four bytes, most significant first, and prints them as an unsigned
                // 32-bit value; "0000012C" gives 300.
                if (tempList.Count == 4 && type == 6)
                {
                    return ((UInt32)((int)tempList[0] * 16 * 16 * 16 * 16 * 16 * 16 + tempList[1] * 16 * 16 * 16 * 16 + tempList[2] * 16 * 16 + tempList[3])).ToString();

                }
                Int64 result64 = 0;
                // Type 5 takes four bytes, most significant first, as a signed value. In the
                // default unchecked context the int sum already wraps to a negative number when
                // the first byte is 80 or more, and its 64-bit form has bit 32 set. The branch
                // below then decrements, inverts and negates, which gives the same value back:
                // "FFFFFFFE" gives -2, and "0000012C" gives 300.
                if (tempList.Count == 4 && type == 5)
                {
                    result64 = (Int64)(tempList[0] * 16 * 16 * 16 * 16 * 16 * 16 + tempList[1] * 16 * 16 * 16 * 16 + tempList[2] * 16 * 16 + tempList[3]);
                    if ((result64 & (Int64)Math.Pow(16, 8)) > 0)
                    {
                        result64--;
                        result64 = (Int32)(~result64 & ((Int64)Math.Pow(16, 10) - 1));
                        result64 = -result64;


                    }
                    return ((Int32)result64).ToString();

                }
                // Type 18 reads the first two bytes, most significant first, as unsigned, so
                // "012C" gives 300. There is no count check here: fewer than two bytes throws and
                // ends in string.Empty, and any extra bytes are ignored.
                if (type == 18)
                {
                    result = (int)tempList[0] * 16 * 16 + (int)tempList[1];
                    return ((Int32)result).ToString();
                }
                // Type 17 reads only the first byte, as unsigned, so "C8" gives 200. An empty
                // value throws and ends in string.Empty.
                if (type == 17)
                {
                    result = (int)tempList[0];
                    return ((Int32)result).ToString();
                }
                // Type 23 needs four bytes. They are reversed before BitConverter.ToSingle, which
                // reads in host order (little-endian on usual Windows machines), so the
                // most-significant-first order from the meter is honoured: "3F800000" gives "1".
                if (type == 23 && tempList.Count == 4)
                {
                    int a1 = (int)tempList[0];
                    int a2 = (int)tempList[1];
                    int a3 = (int)tempList[2];
                    int a4 = (int)tempList[3];
                    return (BitConverter.ToSingle(new byte[] { tempList[3], tempList[2], tempList[1], tempList[0] }, 0)).ToString();
                }
                // Type 21 needs eight bytes, most significant first, summed as unsigned 64-bit
                // byte times power of 256. Math.Pow(256, n) is exact in double for these powers,
                // so "000000000000012C" gives 300.
                if (type == 21 && tempList.Count == 8)
                {
                    UInt64 a8 = (UInt64)tempList[0] * (UInt64)Math.Pow(256, 7);
                    UInt64 a7 = (UInt64)tempList[1] * (UInt64)Math.Pow(256, 6);
                    UInt64 a6 = (UInt64)tempList[2] * (UInt64)Math.Pow(256, 5);
                    UInt64 a5 = (UInt64)tempList[3] * (UInt64)Math.Pow(256, 4);
                    UInt64 a4 = (UInt64)tempList[4] * (UInt64)Math.Pow(256, 3);
                    UInt64 a3 = (UInt64)tempList[5] * (UInt64)Math.Pow(256, 2);
                    UInt64 a2 = (UInt64)tempList[6] * 256;
                    UInt64 a1 = (UInt64)tempList[7];
                    return (a8 + a7 + a6 + a5 + a4 + a3 + a2 + a1).ToString();

                }
                // Type 20 uses the same eight-byte layout, but the parts are Int64 and the sum is
                // printed as signed; "000000000000012C" gives 300.
                if (type == 20 && tempList.Count == 8)
                {
                    Int64 a8 = (Int64)tempList[0] * (Int64)Math.Pow(256, 7);
                    Int64 a7 = (Int64)tempList[1] * (Int64)Math.Pow(256, 6);
                    Int64 a6 = (Int64)tempList[2] * (Int64)Math.Pow(256, 5);
                    Int64 a5 = (Int64)tempList[3] * (Int64)Math.Pow(256, 4);
                    Int64 a4 = (Int64)tempList[4] * (Int64)Math.Pow(256, 3);
                    Int64 a3 = (Int64)tempList[5] * (Int64)Math.Pow(256, 2);
                    Int64 a2 = (Int64)tempList[6] * 256;
                    Int64 a1 = (Int64)tempList[7];
                    return (a8 + a7 + a6 + a5 + a4 + a3 + a2 + a1).ToString();

                }
                // Any other type byte, or a byte count that does not fit the type, ends here with
                // error text rather than an exception.
                return "Value03_00_00_00_00_00_255_02  код ошибки не определен формат ответа ";
            }
            catch (SystemException error)
            {
                // Exceptions are logged when a logger exists and are reported as string.Empty. The
                // usual cause is a Substring with a negative length or an index past the end of
                // the byte list, both of which come from answers that are too short.
                if (BasicClass.logger != null)
                {
                    BasicClass.logger.Error("Код ошибки 03_00_00_00_00_00_255_03: " + error.Message + " " + error.Source + " " + error.StackTrace.ToString() + ((System.Reflection.MethodInfo.GetCurrentMethod().Name)));
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// расшифровывает toptTupe в числовое выражение 
        /// </summary>
        /// <param name="answer"> ответ счетчика</param>
        /// <returns></returns>
        public static string analysisValueTypeValue(string answer)
        {
            // Returns only the type byte of an answer, as decimal text. It uses the same offsets
            // from titleNormalAnswer as analysis03_00_00_00_00_00_255_03: the marker check, the
            // header at pos, a result byte at pos+6 that must be 00, and the type byte at pos+8.
            // Example: "12" at pos+8 gives "18".
            string nameBool = string.Empty;
            answer = answer.Replace(" ", "");
            try
            {
                // As in the other decoders, a marker at index 0 is treated as missing because the
                // test is <= 0.
                if (answer.IndexOf("E6E700") <= 0)
                {
                    return "код ошбки нет Е6Е700";
                }
                int pos = 0;
                pos = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (pos <= 0)
                {
                    return "Код ошибки не определен заголовок ответа";
                }
                if (BasicClass.str_To_Byte(answer.Substring(pos + 6, 2))[0] != 0)
                {
                    return "Value03_00_00_00_00_00_255_02:код ошбки не 00";
                }
                // An answer that ends before pos+10 makes Substring throw, and the catch then
                // returns string.Empty instead of a type.
                byte type = (byte)BasicClass.str_To_Byte(answer.Substring(pos + 8, 2))[0];
                return type.ToString();
            }
            catch (SystemException error)
            {
                // The logger is optional here as well, and string.Empty marks an exception rather
                // than a decoded type.
                if (BasicClass.logger != null)
                {
                    BasicClass.logger.Error("Код ошибки 03_00_00_00_00_00_255_03: " + error.Message + " " + error.Source + " " + error.StackTrace.ToString() + ((System.Reflection.MethodInfo.GetCurrentMethod().Name)));
                }
                return string.Empty;

            }

        }
        /// <summary>
        /// Returns string.Empty for every input; answer is not read.
        /// </summary>
        public static string zag(string answer)
        {
            string outString = string.Empty;
            return outString;
        }


    }
}
