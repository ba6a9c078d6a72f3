using System.Collections.Generic;
using DefinitionLibrary;

namespace DecoderLibrary
{
    /// <summary>
    /// Декодирует ответы расширенного регистра (класс 4): значение (атрибут 2), масштаб и единица (3),
    /// статус (4) и время фиксации (5). Декодер выбирается по атрибуту, как в decoderClassidG3.
    /// </summary>
    public class DecoderClassId4 : AbstraсtDecoderClass
    {
        private dgaddItemListBox metodaddItemListBox;

        public Dictionary<string, string> dictayNameParameters { get; set; }
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetod { get; set; }
        public Dictionary<string, string> dictayNameParametersToMetod { get; set; }
        public Dictionary<string, dgDecoderMetod> dictayDecoderMetodToMetod { get; set; }

        public DecoderClassId4(dgaddItemListBox metodaddItemListBox)
        {
            // The delegate has to be stored before createAllDictionary runs, because
            // createDictayDecoderMetod hands it to a new decoderClassid8.
            this.metodaddItemListBox = metodaddItemListBox;
            createAllDictionary();
        }

        public override void createAllDictionary()
        {
            this.createDictayDecoderMetod();
            this.createdictayNameParameters();
            this.createDictayDecoderMetodToMetod();
            this.createdictayNameParametersToMetod();
        }

        public override dgDecoderMetod MetodDecoder(string x, int typeRequest)
        {
            // Any typeRequest other than getRequestBasic goes to dictayDecoderMetodToMetod, which
            // is always empty in this class.
            return decoderByAttribute(typeRequest == (int)TypeR.getRequestBasic ? dictayDecoderMetod : dictayDecoderMetodToMetod, x);
        }

        public override string metodNameParametersToMetod(string x, int typeRequest)
        {
            // Method requests never consult dictayNameParametersToMetod and always get an empty
            // string.
            return typeRequest == (int)TypeR.getRequestBasic ? nameByAttribute(dictayNameParameters, x) : string.Empty;
        }

        public override Dictionary<string, dgDecoderMetod> createDictayDecoderMetod()
        {
            dictayDecoderMetod = new Dictionary<string, dgDecoderMetod>();
            // Decoder keys are the attribute alone, while name keys carry the full "class,logical
            // name,attribute" form. Attributes 02 and 04 share the class-3 value parser.
            dictayDecoderMetod.Add("02", decoderClassidG3.analysisValue03_00_00_00_00_00_255_02);
            dictayDecoderMetod.Add("03", analysis04_XX_03);
            dictayDecoderMetod.Add("04", decoderClassidG3.analysisValue03_00_00_00_00_00_255_02);
            // Each call builds a fresh decoderClassid8 bound to the current delegate.
            dictayDecoderMetod.Add("05", new decoderClassid8(metodaddItemListBox).analysis08_00_00_01_00_00_255_02);
            return dictayDecoderMetod;
        }

        public override Dictionary<string, string> createdictayNameParameters()
        {
            dictayNameParameters = new Dictionary<string, string>();
            dictayNameParameters.Add("04,01.00.01.06.00.255,02", "Значение");
            dictayNameParameters.Add("04,01.00.01.06.00.255,03", "Масштаб и единица");
            dictayNameParameters.Add("04,01.00.01.06.00.255,04", "Статус");
            dictayNameParameters.Add("04,01.00.01.06.00.255,05", "Время фиксации");
            return dictayNameParameters;
        }

        /// <summary>Масштаб и единица в виде "масштаб$единица,наименование", как их делят MaxMinUC и EnergyEndPeriodUC.</summary>
        public static string analysis04_XX_03(string answer)
        {
            string value = decoderClassidG3.analysis03_00_00_00_00_00_255_03(answer);
            // Only the first comma is replaced. "A,B,C" becomes "A$B,C", and a value without a
            // comma is returned unchanged.
            int comma = value.IndexOf(',');
            return comma < 0 ? value : value.Substring(0, comma) + "$" + value.Substring(comma + 1);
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
    }
}
