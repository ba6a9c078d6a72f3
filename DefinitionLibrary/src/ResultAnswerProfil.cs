/*
 * Holds one load-profile row, a fixing time plus up to eight values kept as text. Callers read its
 * cells by column number, so a table can be filled in a loop.
 */
using System;

namespace DefinitionLibrary
{
    /// <summary>
    /// Строка профиля нагрузки: время фиксации и до восьми значений.
    /// </summary>
    public class ResultAnswerProfil
    {
        public DateTime commitTime { get; set; }
        public string param1 { get; set; }
        public string param2 { get; set; }
        public string param3 { get; set; }
        public string param4 { get; set; }
        public string param5 { get; set; }
        public string param6 { get; set; }
        public string param7 { get; set; }
        public string param8 { get; set; }

        /// <summary>Значение столбца i: 0 — время фиксации, 1..8 — param1..param8.</summary>
        public string IndexatorAnswerResult(int i)
        {
            // Column 0 renders commitTime with DateTime.ToString under the current culture.
            // Unassigned parameters come back as null. Any index outside 0..8, negative ones
            // included, gives an empty string instead of an exception.
            switch (i)
            {
                case 0: return commitTime.ToString();
                case 1: return param1;
                case 2: return param2;
                case 3: return param3;
                case 4: return param4;
                case 5: return param5;
                case 6: return param6;
                case 7: return param7;
                case 8: return param8;
                default: return string.Empty;
            }
        }
    }
}
