using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace alsaVia
{
    /// <summary>
    /// Пороги фиксации событий в журналах и показателей качества электроэнергии (регистры класса 3,
    /// названные в декодере класса 3 "Порог фиксации ..."): чтение значений с масштабом и запись
    /// нового значения в выбранный порог.
    /// </summary>
    public class ThresholdFixingUC : ManagmentReadPage
    {
        private readonly Dictionary<string, string> types = new Dictionary<string, string>();
        private readonly Dictionary<string, int> scalers = new Dictionary<string, int>();

        public ThresholdFixingUC(ArgumentListProfil argument)
            : this(argument, CustomCommands.ReadThresholdFixing, CustomCommands.SaveThresholdFixing)
        {
        }

        protected ThresholdFixingUC(ArgumentListProfil argument, System.Windows.Input.ICommand read, System.Windows.Input.ICommand save)
            : base(argument, read, "Прочитать пороги", save, "Записать значение")
        {
        }

        protected override List<string> ReadCommands()
        {
            decoderClassidG3 decoder = new decoderClassidG3();
            return decoder.dictayNameParameters.Where(p => p.Value.StartsWith("Порог фиксации"))
                .SelectMany(p => new[] { p.Key, p.Key.Substring(0, p.Key.Length - 2) + "02" }).ToList();
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            Remember(answers);
            // Значение и масштаб каждого порога сводит riverResultsThersholdFixing, поэтому ответы берутся как есть.
            return DriverResults.createDriverResults().riverResultsThersholdFixing(DriverResults.decodeAnswers(answers, argument.metodAddItemListBox));
        }

        /// <summary>Тип значения каждого прочитанного атрибута и масштаб порогов класса 3 — для записи.</summary>
        protected void Remember(List<AnswerResult> answers)
        {
            types.Clear();
            scalers.Clear();
            foreach (AnswerResult answer in answers)
            {
                string describ = answer.WtriteCommand.describCommand, hex = BasicClass.massivByteToString(answer.ReadAnswer);
                types[describ] = decoderClassidG3.analysisValueTypeValue(hex);
                int scaler;
                if (describ.EndsWith(",03") && int.TryParse(decoderClassidG3.analysis03_00_00_00_00_00_255_03(hex).Split(',')[0], out scaler))
                    scalers[describ.Substring(0, describ.Length - 2) + "02"] = scaler;
            }
        }

        /// <summary>
        /// Значение в единицах таблицы делится на 10 в степени масштаба регистра и записывается с тем
        /// типом, с которым счетчик прислал его при чтении.
        /// </summary>
        protected override List<stCommand> SaveCommands(object selected, string value)
        {
            resultRead row = selected as resultRead;
            double number;
            string type;
            int typeTag;
            // A threshold the meter did not give (its read is an error text) has no type to write in.
            if (row == null || !double.TryParse(value, out number) || !types.TryGetValue(row.descriptionParameter, out type)
                || !int.TryParse(type, out typeTag))
            {
                MessageBox.Show("Выберите порог и введите число", "Внимание!!!");
                return null;
            }
            int scaler;
            scalers.TryGetValue(row.descriptionParameter, out scaler);
            long raw = (long)Math.Round(number / Math.Pow(10, scaler));
            return WriteValue(row.descriptionParameter, typeTag.ToString("X2"), HexOf(typeTag, raw));
        }

        /// <summary>Значение в шестнадцатеричном виде по длине типа DLMS.</summary>
        private static string HexOf(int type, long value)
        {
            int length = BasicClass.LenValueToStringPresent(type);
            return length == 16 ? BasicClass.intToHex8byte(value) : length == 8 ? BasicClass.intToHex4byte(value)
                : length == 4 ? BasicClass.intToHex2byte(value) : BasicClass.intToHex1byte((int)value);
        }
    }

    /// <summary>Пороги фиксации событий (объекты класса 1 0.0.97.98.x), без масштаба.</summary>
    public class ThresholdFixingEvent : ThresholdFixingUC
    {
        public ThresholdFixingEvent(ArgumentListProfil argument)
            : base(argument, CustomCommands.ReadThresholdFixingEvent, CustomCommands.SaveThresholdFixingEvent)
        {
        }

        protected override List<string> ReadCommands()
        {
            return ClassDataString.ReadTreshodFixingEvent();
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            Remember(answers);
            return rows;
        }

        /// <summary>Пороги показаны в шестнадцатеричном виде, и введенное значение читается так же.</summary>
        protected override List<stCommand> SaveCommands(object selected, string value)
        {
            long number;
            return base.SaveCommands(selected, long.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out number)
                ? number.ToString() : string.Empty);
        }
    }
}
