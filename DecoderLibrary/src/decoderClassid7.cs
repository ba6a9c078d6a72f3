using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DefinitionLibrary;

namespace DecoderLibrary
{
    /// <summary>
    /// Декодирует ответы объектов профиля (класс 7): буфер (атрибут 2), список захватываемых
    /// объектов (3), период захвата (4), число записей (7) и размер профиля (8).
    /// Декодер выбирается по атрибуту, как в decoderClassidG3: ключ "07,OBIS,атрибут".
    /// </summary>
    public class decoderClassid7 : AbstraсtDecoderClass
    {
        private dgaddItemListBox metodaddItemListBox;

        private Dictionary<string, string> dictayNameParameters = null;
        private Dictionary<string, dgDecoderMetod> dictayDecoderMetod = null;
        public Dictionary<string, string> dictayNameParametersToMetod = null;
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod = null;

        public decoderClassid7(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }
        public decoderClassid7() { }

        public override void createAllDictionary()
        {
            this.createDictayDecoderMetod();
            this.createdictayNameParameters();
            this.createDictayDecoderMetodToMetod();
            this.createdictayNameParametersToMetod();
        }

        /// <summary>
        /// Для чтения (typeRequest = 1) декодер выбирается по ключу или его атрибуту; выборочный доступ
        /// после "$" в атрибуте не учитывается.
        /// </summary>
        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            return decoderByAttribute(typeRequest == (int)TypeR.getRequestBasic ? dictayDecoderMetod : dictayDecoderMetodToMetod, x);
        }

        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            return typeRequest == (int)TypeR.getRequestBasic ? nameByAttribute(dictayNameParameters, x) : string.Empty;
        }

        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();
            dictayDecoderMetod.Add("02", ClassFunctionDecoder.separationAnswer0702);
            dictayDecoderMetod.Add("07,01.00.94.07.00.255,02", analysis07_94_07_00_02);
            dictayDecoderMetod.Add("03", analysis07_XX_03);
            dictayDecoderMetod.Add("04", analysis07_XX_04);
            dictayDecoderMetod.Add("07", analysis07_XX_04);
            dictayDecoderMetod.Add("08", analysis07_XX_04);
            return dictayDecoderMetod;
        }

        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();
            dictayNameParameters.Add("07,01.00.99.01.00.255,02", "Буфер профиля");
            dictayNameParameters.Add("07,01.00.99.01.00.255,03", "Захватываемые объекты");
            dictayNameParameters.Add("07,01.00.99.01.00.255,04", "Период захвата, с");
            dictayNameParameters.Add("07,01.00.99.01.00.255,07", "Число записей");
            dictayNameParameters.Add("07,01.00.99.01.00.255,08", "Размер профиля");
            return dictayNameParameters;
        }

        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod()
        {
            dictayDecoderMetodToMetod = new Dictionary<string, dgDecoderMetod>();
            // Метод 1 (reset): результат действия, "00" — выполнено.
            dictayDecoderMetodToMetod.Add("01", new decoderClassid8(metodaddItemListBox).analysisMetod08_00_00_01_00_00_255_02);
            return dictayDecoderMetodToMetod;
        }

        public override Dictionary<string, string> createdictayNameParametersToMetod()
        {
            dictayNameParametersToMetod = new Dictionary<string, string>();
            return dictayNameParametersToMetod;
        }

        /// <summary>
        /// Целое значение атрибута (период захвата, число записей, размер профиля) в десятичном
        /// виде; отказ счетчика — "Код ошибки XX", где XX — результат доступа к данным.
        /// </summary>
        public static string analysis07_XX_04(string answer)
        {
            answer = answer.Replace(" ", "");
            try
            {
                int pos = answer.IndexOf(BasicClass.titleNormalAnswer);
                if (answer.IndexOf("E6E700") <= 0 || pos <= 0)
                    return string.Empty;
                if (answer.Substring(pos + 6, 2) != "00")
                    return "Код ошибки " + answer.Substring(pos + 8, 2);
                return decoderClassidG3.analysisValue03_00_00_00_00_00_255_02(answer);
            }
            catch (SystemException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Буфер зафиксированных значений (1.0.94.7.0): значения одним рядом "тег значение ...", завершенные
        /// тегом 00, как их разбирает экран текущих значений; у ПО версии 53 и новее перед ними стоит
        /// число элементов массива (экран его пропускает).
        /// </summary>
        public static string analysis07_94_07_00_02(string answer)
        {
            string values = BasicClass.AnalysisItogProfil(answer);
            return values.Length == 0 ? values : (BasicClass.vesionMetrPO >= 53 ? "01" : string.Empty) + values + "00";
        }

        /// <summary>
        /// Список захватываемых объектов: структуры "020412 класс 0906 OBIS 0F атрибут 12 индекс"
        /// (по 18 байт), разделенные "$" (их разбирает ClassFunctionDecoder.obisCodColumnsProfil);
        /// контрольная сумма и флаг кадра за последней структурой отбрасываются.
        /// </summary>
        public static string analysis07_XX_03(string answer)
        {
            answer = answer.Replace(" ", "");
            if (answer.IndexOf("E6E700") <= 0)
                return string.Empty;
            const string sign = "020412";
            string[] parts = Regex.Split(answer, sign);
            return string.Join("$", parts.Skip(1).Select(s => sign + s.Substring(0, Math.Min(s.Length, 30))));
        }

        /// <summary>
        /// Описания команд класса 7 ("07,OBIS,атрибут[$...]") из ответов, без повторов.
        /// </summary>
        public static List<string> classid7(List<AnswerResult> listAnswerResult)
        {
            return listAnswerResult.Select(a => a.WtriteCommand.describCommand)
                .Where(d => d != null && d.StartsWith("07,"))
                .Distinct().ToList();
        }

        /// <summary>Описание команды списка захватываемых объектов (атрибут 3).</summary>
        public static string obisKodNameColumns(List<string> listDescrib)
        {
            return listDescrib.FirstOrDefault(d => d.Split(',').Length >= 3 && d.Split(',')[2] == "03") ?? string.Empty;
        }

        /// <summary>Описание команды чтения буфера (атрибут 2, с выборкой или без) профиля obis.</summary>
        public static string obisCaptureValue(List<string> listDescrib, string obis)
        {
            return listDescrib.FirstOrDefault(d => d.StartsWith("07," + obis + ",02")) ?? string.Empty;
        }
        /// <summary>Число из значения записи, умноженное на масштаб столбца; не число — как есть.</summary>
        private static string scaled(List<ValueFixed> values, List<UnitScaleProfil> scales, int i)
        {
            if (i >= values.Count) return string.Empty;
            double number;
            if (values[i].typeValue == (int)DataTypes.DateTimeAlt || !double.TryParse(values[i].valueParam, out number))
                return values[i].valueParam;
            double pow = i < scales.Count && scales[i] != null ? scales[i].pow : 1;
            return (number * pow).ToString();
        }

        private static DateTime commitTime(List<ValueFixed> values)
        {
            DateTime time;
            return values.Count > 0 && DateTime.TryParse(values[0].valueParam, out time) ? time : DateTime.MinValue;
        }

        /// <summary>Запись профиля: время фиксации из первого значения, param1..param8 — следующие с масштабом.</summary>
        public static ResultAnswerProfil ConvertFixedValueProfilValue(List<ValueFixed> values, List<UnitScaleProfil> scales)
        {
            return new ResultAnswerProfil
            {
                commitTime = commitTime(values),
                param1 = scaled(values, scales, 1), param2 = scaled(values, scales, 2), param3 = scaled(values, scales, 3),
                param4 = scaled(values, scales, 4), param5 = scaled(values, scales, 5), param6 = scaled(values, scales, 6),
                param7 = scaled(values, scales, 7), param8 = scaled(values, scales, 8)
            };
        }

        /// <summary>Запись журнала: время фиксации из первого значения, param1..param5 — следующие с масштабом.</summary>
        public static ResultEvent ConvertFixedValueResultEventalue(List<ValueFixed> values, List<UnitScaleProfil> scales)
        {
            ResultEvent result = ResultEvent.createResultEvent();
            result.commitTime = commitTime(values);
            for (int i = 1; i <= 5; i++)
                ResultEvent.NewEventValue(result, i, scaled(values, scales, i));
            return result;
        }
    }
}
