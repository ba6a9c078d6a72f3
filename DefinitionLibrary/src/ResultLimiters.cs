/*
 * Holds one limiter-parameter row: attribute, name and value, plus room for an OBIS code, a
 * description and dates.
 */
namespace DefinitionLibrary
{
    /// <summary>
    /// Строка таблицы параметров ограничителя (класс 71): атрибут, его название и значение.
    /// </summary>
    public class ResultLimiters
    {
        public int numberAttribut { get; set; }
        public string obisKod { get; set; } = string.Empty;
        public string nameParameter { get; set; } = string.Empty;
        public string valueParameter { get; set; } = string.Empty;
        public string descriptionParameter { get; set; } = string.Empty;
        public string dateParameters { get; set; } = string.Empty;
        public string dateTimeA { get; set; } = string.Empty;

        /// <summary>
        /// Returns a row with every text property empty and numberAttribut 0, for the caller to
        /// fill.
        /// </summary>
        public static ResultLimiters CreateResultLimiters()
        {
            return new ResultLimiters();
        }
    }
}
