/*
 * Holds either a scaler and unit pair or only a decoded text result. The text-only factory marks
 * unit as -1 and leaves scaler at 0, while the numeric factory leaves resultDecoding empty.
 */
namespace DefinitionLibrary
{
    public class scalUnitTypeid3
    {
        public sbyte scaler { get; set; }
        public int unit { get; set; }
        public string resultDecoding = string.Empty;
        private scalUnitTypeid3(string resultDecoding)
        {
            this.resultDecoding = resultDecoding;
            // A unit of -1 marks an object that holds only text, with no unit value.
            unit = -1;
        }
        public static scalUnitTypeid3 createscalUnitTypeid3(string resultDecoding)
        {
            return new scalUnitTypeid3(resultDecoding);
        }
        private scalUnitTypeid3(sbyte scaler, int unit)
        {
            this.scaler = scaler;
            this.unit = unit;
        }
        public static scalUnitTypeid3 createscalUnitTypeid3(sbyte scaler, int unit)
        {
            return new scalUnitTypeid3(scaler, unit);
        }
        

    }
}
