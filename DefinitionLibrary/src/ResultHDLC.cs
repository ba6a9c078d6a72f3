/*
 * Holds one HDLC setting row for display, normally built through createResultHDLC.
 */
namespace DefinitionLibrary
{
    /// <summary>
    /// Строка таблицы настроек HDLC (класс 23): номер атрибута, название и значение.
    /// </summary>
    public class ResultHDLC
    {
        public int numberAttribut { get; set; }
        public string nameParameter { get; set; } = string.Empty;
        public string valueParameter { get; set; } = string.Empty;
        /// <summary>
        /// createResultHDLC does not set obisKod, so it stays empty unless assigned later.
        /// </summary>
        public string obisKod { get; set; } = string.Empty;

        public static ResultHDLC createResultHDLC(int numberAttribut, string nameParameter, string valueParameter)
        {
            return new ResultHDLC { numberAttribut = numberAttribut, nameParameter = nameParameter, valueParameter = valueParameter };
        }
    }
}
