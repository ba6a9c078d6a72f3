/*
 * Holds one event-journal row, with static helpers that create an empty row and read or overwrite
 * its cells by column number. Journal tables can then be filled and edited by index.
 */
using System;

namespace DefinitionLibrary
{
    /// <summary>
    /// Строка журнала событий: время фиксации и до пяти значений.
    /// </summary>
    public class ResultEvent
    {
        public DateTime commitTime { get; set; }
        public string param1 { get; set; }
        public string param2 { get; set; }
        public string param3 { get; set; }
        public string param4 { get; set; }
        public string param5 { get; set; }
        /// <summary>
        /// Neither indexer reaches timeSec, so it is read and set only by name.
        /// </summary>
        public string timeSec { get; set; }

        /// <summary>
        /// All text properties start as null and commitTime starts at DateTime.MinValue.
        /// </summary>
        public static ResultEvent createResultEvent()
        {
            return new ResultEvent();
        }

        /// <summary>Значение столбца index: 0 — время фиксации, 1..5 — param1..param5.</summary>
        public static string EventIndexator(ResultEvent x, int index)
        {
            // Column 0 is the time as current-culture text. Indexes outside 0..5 give an empty
            // string.
            switch (index)
            {
                case 0: return x.commitTime.ToString();
                case 1: return x.param1;
                case 2: return x.param2;
                case 3: return x.param3;
                case 4: return x.param4;
                case 5: return x.param5;
                default: return string.Empty;
            }
        }

        /// <summary>Заменяет значение столбца index (1..5) и возвращает ту же строку.</summary>
        public static ResultEvent NewEventValue(ResultEvent x, int index, string value)
        {
            // Index 0, and any index outside 1..5, leaves the row unchanged. The same instance is
            // returned, so calls can be chained.
            switch (index)
            {
                case 1: x.param1 = value; break;
                case 2: x.param2 = value; break;
                case 3: x.param3 = value; break;
                case 4: x.param4 = value; break;
                case 5: x.param5 = value; break;
            }
            return x;
        }
    }
}
