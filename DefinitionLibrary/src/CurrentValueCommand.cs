/*
 * Supplies fixed lists of request strings, one list per static method, each built fresh on every
 * call so a caller can add to or remove from it without changing what later calls return. Each
 * entry has three comma-separated fields: a two-digit field, a dotted six-part code, and a
 * two-digit field. Between a list's first and last entries the dotted codes come in pairs, the
 * same code given first with final field 03 and then with 02. List.Add keeps the entries in the
 * order written.
 */
using System.Collections.Generic;
using NLog;

namespace DefinitionLibrary
{
    /// <summary>
    /// Holds no state, and all three lists come from static methods, so no instance is needed to
    /// get them.
    /// </summary>
    public class CurrentValueCommand
    {
        /// <summary>
        /// Returns the longest list, 64 entries. It opens and closes with the same two entries as
        /// ListCommandTelemetry1 and ListCommandTelemetryK1, with 31 code pairs between them.
        /// </summary>
        public static List<string> ListCommandTelemetry0()
        {
            List<string> list = new List<string>();
            // The first and last entries are the only ones whose first field is 01, and each
            // appears once with final field 02 rather than as a 03/02 pair.
            list.Add("01,00.00.96.01.00.255,02");
            list.Add("03,01.00.31.07.00.255,03");
            list.Add("03,01.00.31.07.00.255,02");
            list.Add("03,01.00.51.07.00.255,03");
            list.Add("03,01.00.51.07.00.255,02");
            list.Add("03,01.00.71.07.00.255,03");
            list.Add("03,01.00.71.07.00.255,02");
            list.Add("03,01.00.32.07.00.255,03");
            list.Add("03,01.00.32.07.00.255,02");
            list.Add("03,01.00.52.07.00.255,03");
            list.Add("03,01.00.52.07.00.255,02");
            list.Add("03,01.00.72.07.00.255,03");
            list.Add("03,01.00.72.07.00.255,02");
            list.Add("03,01.00.33.07.00.255,03");
            list.Add("03,01.00.33.07.00.255,02");
            list.Add("03,01.00.53.07.00.255,03");
            list.Add("03,01.00.53.07.00.255,02");
            list.Add("03,01.00.73.07.00.255,03");
            list.Add("03,01.00.73.07.00.255,02");
            list.Add("03,01.00.13.07.00.255,03");
            list.Add("03,01.00.13.07.00.255,02");
            list.Add("03,01.00.14.07.00.255,03");
            list.Add("03,01.00.14.07.00.255,02");
            list.Add("03,01.00.09.07.00.255,03");
            list.Add("03,01.00.09.07.00.255,02");
            list.Add("03,01.00.29.07.00.255,03");
            list.Add("03,01.00.29.07.00.255,02");
            list.Add("03,01.00.49.07.00.255,03");
            list.Add("03,01.00.49.07.00.255,02");
            list.Add("03,01.00.69.07.00.255,03");
            list.Add("03,01.00.69.07.00.255,02");
            list.Add("03,01.00.01.07.00.255,03");
            list.Add("03,01.00.01.07.00.255,02");
            list.Add("03,01.00.21.07.00.255,03");
            list.Add("03,01.00.21.07.00.255,02");
            list.Add("03,01.00.41.07.00.255,03");
            list.Add("03,01.00.41.07.00.255,02");
            list.Add("03,01.00.61.07.00.255,03");
            list.Add("03,01.00.61.07.00.255,02");
            list.Add("03,01.00.03.07.00.255,03");
            list.Add("03,01.00.03.07.00.255,02");
            list.Add("03,01.00.23.07.00.255,03");
            list.Add("03,01.00.23.07.00.255,02");
            list.Add("03,01.00.43.07.00.255,03");
            list.Add("03,01.00.43.07.00.255,02");
            list.Add("03,01.00.63.07.00.255,03");
            list.Add("03,01.00.63.07.00.255,02");
            // From here on, codes in a run differ only in their fifth dotted part instead of
            // keeping it at 00, for example 01.00.12.07.01.255 and 01.00.12.07.02.255.
            list.Add("03,01.00.12.07.01.255,03");
            list.Add("03,01.00.12.07.01.255,02");
            list.Add("03,01.00.12.07.02.255,03");
            list.Add("03,01.00.12.07.02.255,02");
            list.Add("03,01.00.12.07.03.255,03");
            list.Add("03,01.00.12.07.03.255,02");
            list.Add("03,01.00.81.07.01.255,03");
            list.Add("03,01.00.81.07.01.255,02");
            list.Add("03,01.00.81.07.02.255,03");
            list.Add("03,01.00.81.07.02.255,02");
            list.Add("03,01.00.81.07.12.255,03");
            list.Add("03,01.00.81.07.12.255,02");
            // Dotted parts are not all two digits. Here the fifth part is 131, so entries vary in
            // length.
            list.Add("03,01.00.91.07.131.255,03");
            list.Add("03,01.00.91.07.131.255,02");
            list.Add("03,01.00.91.07.132.255,03");
            list.Add("03,01.00.91.07.132.255,02");
            list.Add("01,00.00.43.01.02.255,02");
            return list;
        }

        /// <summary>
        /// Returns 30 entries: the shared opening and closing entries with 14 code pairs between
        /// them. Its content matches ListCommandTelemetryK1 entry for entry, but each call still
        /// builds a separate list.
        /// </summary>
        public static List<string> ListCommandTelemetry1()
        {
            List<string> list = new List<string>();
            list.Add("01,00.00.96.01.00.255,02");
            list.Add("03,01.00.11.07.00.255,03");
            list.Add("03,01.00.11.07.00.255,02");
            list.Add("03,01.00.91.07.00.255,03");
            list.Add("03,01.00.91.07.00.255,02");
            list.Add("03,01.00.12.07.00.255,03");
            list.Add("03,01.00.12.07.00.255,02");
            list.Add("03,01.00.13.07.00.255,03");
            list.Add("03,01.00.13.07.00.255,02");
            list.Add("03,01.00.14.07.00.255,03");
            list.Add("03,01.00.14.07.00.255,02");
            list.Add("03,01.00.09.07.00.255,03");
            list.Add("03,01.00.09.07.00.255,02");
            list.Add("03,01.00.01.07.00.255,03");
            list.Add("03,01.00.01.07.00.255,02");
            list.Add("03,01.00.03.07.00.255,03");
            list.Add("03,01.00.03.07.00.255,02");
            // The third dotted part here is the three-digit 131.
            list.Add("03,01.00.131.07.00.255,03");
            list.Add("03,01.00.131.07.00.255,02");
            // For the next four pairs the fourth dotted part is 08 instead of 07, for example
            // 01.00.01.08.00.255.
            list.Add("03,01.00.01.08.00.255,03");
            list.Add("03,01.00.01.08.00.255,02");
            list.Add("03,01.00.02.08.00.255,03");
            list.Add("03,01.00.02.08.00.255,02");
            list.Add("03,01.00.03.08.00.255,03");
            list.Add("03,01.00.03.08.00.255,02");
            list.Add("03,01.00.04.08.00.255,03");
            list.Add("03,01.00.04.08.00.255,02");
            // Unlike the pairs above, this code begins 00.00 rather than 01.00, but it still comes
            // as a 03/02 pair.
            list.Add("03,00.00.96.09.00.255,03");
            list.Add("03,00.00.96.09.00.255,02");
            list.Add("01,00.00.43.01.02.255,02");
            return list;
        }

        /// <summary>
        /// Builds the same 30 entries in the same order as ListCommandTelemetry1. Editing one
        /// method's entries does not change the other's.
        /// </summary>
        public static List<string> ListCommandTelemetryK1()
        {
            List<string> list = new List<string>();
            list.Add("01,00.00.96.01.00.255,02");
            list.Add("03,01.00.11.07.00.255,03");
            list.Add("03,01.00.11.07.00.255,02");
            list.Add("03,01.00.91.07.00.255,03");
            list.Add("03,01.00.91.07.00.255,02");
            list.Add("03,01.00.12.07.00.255,03");
            list.Add("03,01.00.12.07.00.255,02");
            list.Add("03,01.00.13.07.00.255,03");
            list.Add("03,01.00.13.07.00.255,02");
            list.Add("03,01.00.14.07.00.255,03");
            list.Add("03,01.00.14.07.00.255,02");
            list.Add("03,01.00.09.07.00.255,03");
            list.Add("03,01.00.09.07.00.255,02");
            list.Add("03,01.00.01.07.00.255,03");
            list.Add("03,01.00.01.07.00.255,02");
            list.Add("03,01.00.03.07.00.255,03");
            list.Add("03,01.00.03.07.00.255,02");
            list.Add("03,01.00.131.07.00.255,03");
            list.Add("03,01.00.131.07.00.255,02");
            list.Add("03,01.00.01.08.00.255,03");
            list.Add("03,01.00.01.08.00.255,02");
            list.Add("03,01.00.02.08.00.255,03");
            list.Add("03,01.00.02.08.00.255,02");
            list.Add("03,01.00.03.08.00.255,03");
            list.Add("03,01.00.03.08.00.255,02");
            list.Add("03,01.00.04.08.00.255,03");
            list.Add("03,01.00.04.08.00.255,02");
            list.Add("03,00.00.96.09.00.255,03");
            list.Add("03,00.00.96.09.00.255,02");
            list.Add("01,00.00.43.01.02.255,02");
            return list;
        }
        /// <summary>
        /// Creating an instance gives access to nothing extra, since every list method is static.
        /// </summary>
        public CurrentValueCommand() { }
    }
}
