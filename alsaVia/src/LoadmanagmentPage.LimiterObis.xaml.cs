/*
 * Maps the Russian display names of eleven limiters to attribute addresses, each a comma-separated
 * string of class "71", a dotted logical name and a two-digit attribute number. Four lookups build
 * on one another. ObisEorLimiters returns all eleven attribute strings for a limiter, and
 * ObisEorLimitersAttribut03 returns only the attribute 03 string. ObisEorLimitersAttribut picks a
 * single attribute by number. ObisCodLimiters cuts the logical name out of that result, and
 * AutoActivationIsOnly tests it against GetVs. The name lists in the three lookups match, so a
 * name missing from one is missing from all of them.
 */
using DecoderLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace alsaVia
{
    /// <summary>
    /// Страница управления нагрузкой 
    /// </summary>
    public partial class LoadmanagmentPage : Page
    {
        #region
        /// <summary>
        /// получить Obis коды для значений Лимиттеров (класс 71) атр. 01-11
        /// </summary>
        /// <param name="nameLimiters">string наименование лимитера</param>
        /// <returns> коды obis лимитера</returns>
        private List<string> ObisEorLimiters(string nameLimiters)
        {
            // A new list is built on every call, so callers can change the result without
            // affecting later calls; a name that does not match returns this list empty rather
            // than null.
            List<string> obisList = new List<string>();
            // String == is an exact ordinal, case-sensitive comparison, so a name with a different
            // case, an extra space or a different letter matches nothing and falls through to the
            // empty result; a null name also matches nothing.
            if (nameLimiters == "активная мощность прямого направления")
            {
                // Each entry has the form class,logical name,attribute, and entries are added in
                // attribute order 01 to 11, so index i holds attribute i+1; for example, index 2
                // is "71,00.00.17.00.00.255,03".
                obisList.Add("71,00.00.17.00.00.255,01");
                obisList.Add("71,00.00.17.00.00.255,02");
                obisList.Add("71,00.00.17.00.00.255,03");
                obisList.Add("71,00.00.17.00.00.255,04");
                obisList.Add("71,00.00.17.00.00.255,05");
                obisList.Add("71,00.00.17.00.00.255,06");
                obisList.Add("71,00.00.17.00.00.255,07");
                obisList.Add("71,00.00.17.00.00.255,08");
                obisList.Add("71,00.00.17.00.00.255,09");
                obisList.Add("71,00.00.17.00.00.255,10");
                obisList.Add("71,00.00.17.00.00.255,11");

                // Returning here stops the later if blocks from running, so one matched name gives
                // exactly eleven entries.
                return obisList;
            }
            // The limiters differ only in the fifth group of the logical name: 00 for the first
            // name, 01 for this one, and so on up to 10 for tariff 4; the attribute suffixes stay
            // the same.
            if (nameLimiters == "максимальный ток")
            {
                obisList.Add("71,00.00.17.00.01.255,01");
                obisList.Add("71,00.00.17.00.01.255,02");
                obisList.Add("71,00.00.17.00.01.255,03");
                obisList.Add("71,00.00.17.00.01.255,04");
                obisList.Add("71,00.00.17.00.01.255,05");
                obisList.Add("71,00.00.17.00.01.255,06");
                obisList.Add("71,00.00.17.00.01.255,07");
                obisList.Add("71,00.00.17.00.01.255,08");
                obisList.Add("71,00.00.17.00.01.255,09");
                obisList.Add("71,00.00.17.00.01.255,10");
                obisList.Add("71,00.00.17.00.01.255,11");

                return obisList;
            }
            if (nameLimiters == "максимальное напряжение")
            {
                obisList.Add("71,00.00.17.00.02.255,01");
                obisList.Add("71,00.00.17.00.02.255,02");
                obisList.Add("71,00.00.17.00.02.255,03");
                obisList.Add("71,00.00.17.00.02.255,04");
                obisList.Add("71,00.00.17.00.02.255,05");
                obisList.Add("71,00.00.17.00.02.255,06");
                obisList.Add("71,00.00.17.00.02.255,07");
                obisList.Add("71,00.00.17.00.02.255,08");
                obisList.Add("71,00.00.17.00.02.255,09");
                obisList.Add("71,00.00.17.00.02.255,10");
                obisList.Add("71,00.00.17.00.02.255,11");

                return obisList;
            }
            // As in every block here, the fifth group (03) is the only part that differs from the
            // neighbouring limiters.
            if (nameLimiters == "магнитное поле")
            {
                obisList.Add("71,00.00.17.00.03.255,01");
                obisList.Add("71,00.00.17.00.03.255,02");
                obisList.Add("71,00.00.17.00.03.255,03");
                obisList.Add("71,00.00.17.00.03.255,04");
                obisList.Add("71,00.00.17.00.03.255,05");
                obisList.Add("71,00.00.17.00.03.255,06");
                obisList.Add("71,00.00.17.00.03.255,07");
                obisList.Add("71,00.00.17.00.03.255,08");
                obisList.Add("71,00.00.17.00.03.255,09");
                obisList.Add("71,00.00.17.00.03.255,10");
                obisList.Add("71,00.00.17.00.03.255,11");

                return obisList;
            }
            if (nameLimiters == "небаланс токов")
            {
                obisList.Add("71,00.00.17.00.04.255,01");
                obisList.Add("71,00.00.17.00.04.255,02");
                obisList.Add("71,00.00.17.00.04.255,03");
                obisList.Add("71,00.00.17.00.04.255,04");
                obisList.Add("71,00.00.17.00.04.255,05");
                obisList.Add("71,00.00.17.00.04.255,06");
                obisList.Add("71,00.00.17.00.04.255,07");
                obisList.Add("71,00.00.17.00.04.255,08");
                obisList.Add("71,00.00.17.00.04.255,09");
                obisList.Add("71,00.00.17.00.04.255,10");
                obisList.Add("71,00.00.17.00.04.255,11");

                return obisList;
            }
            // The order of these if blocks does not affect the result, because each name is a
            // different literal and at most one can match.
            if (nameLimiters == "максимальная температура")
            {
                obisList.Add("71,00.00.17.00.05.255,01");
                obisList.Add("71,00.00.17.00.05.255,02");
                obisList.Add("71,00.00.17.00.05.255,03");
                obisList.Add("71,00.00.17.00.05.255,04");
                obisList.Add("71,00.00.17.00.05.255,05");
                obisList.Add("71,00.00.17.00.05.255,06");
                obisList.Add("71,00.00.17.00.05.255,07");
                obisList.Add("71,00.00.17.00.05.255,08");
                obisList.Add("71,00.00.17.00.05.255,09");
                obisList.Add("71,00.00.17.00.05.255,10");
                obisList.Add("71,00.00.17.00.05.255,11");

                return obisList;
            }
            // The name must match the whole phrase, including the conjunction, for this limiter to
            // be found.
            if (nameLimiters == "вскрытие клеммной и приборной крышек")
            {
                obisList.Add("71,00.00.17.00.06.255,01");
                obisList.Add("71,00.00.17.00.06.255,02");
                obisList.Add("71,00.00.17.00.06.255,03");
                obisList.Add("71,00.00.17.00.06.255,04");
                obisList.Add("71,00.00.17.00.06.255,05");
                obisList.Add("71,00.00.17.00.06.255,06");
                obisList.Add("71,00.00.17.00.06.255,07");
                obisList.Add("71,00.00.17.00.06.255,08");
                obisList.Add("71,00.00.17.00.06.255,09");
                obisList.Add("71,00.00.17.00.06.255,10");
                obisList.Add("71,00.00.17.00.06.255,11");

                return obisList;
            }
            // The four tariff limiters continue the fifth-group numbering at 07 through 10, in
            // tariff order 1 to 4.
            if (nameLimiters == "лимит энергии A+ по тарифу 1")
            {
                obisList.Add("71,00.00.17.00.07.255,01");
                obisList.Add("71,00.00.17.00.07.255,02");
                obisList.Add("71,00.00.17.00.07.255,03");
                obisList.Add("71,00.00.17.00.07.255,04");
                obisList.Add("71,00.00.17.00.07.255,05");
                obisList.Add("71,00.00.17.00.07.255,06");
                obisList.Add("71,00.00.17.00.07.255,07");
                obisList.Add("71,00.00.17.00.07.255,08");
                obisList.Add("71,00.00.17.00.07.255,09");
                obisList.Add("71,00.00.17.00.07.255,10");
                obisList.Add("71,00.00.17.00.07.255,11");

                return obisList;
            }

            // This block differs from tariff 1 only in the fifth group, 08 instead of 07.
            if (nameLimiters == "лимит энергии A+ по тарифу 2")
            {
                obisList.Add("71,00.00.17.00.08.255,01");
                obisList.Add("71,00.00.17.00.08.255,02");
                obisList.Add("71,00.00.17.00.08.255,03");
                obisList.Add("71,00.00.17.00.08.255,04");
                obisList.Add("71,00.00.17.00.08.255,05");
                obisList.Add("71,00.00.17.00.08.255,06");
                obisList.Add("71,00.00.17.00.08.255,07");
                obisList.Add("71,00.00.17.00.08.255,08");
                obisList.Add("71,00.00.17.00.08.255,09");
                obisList.Add("71,00.00.17.00.08.255,10");
                obisList.Add("71,00.00.17.00.08.255,11");

                return obisList;
            }

            // This block uses fifth group 09; the extra blank line before its return has no
            // effect.
            if (nameLimiters == "лимит энергии A+ по тарифу 3")
            {
                obisList.Add("71,00.00.17.00.09.255,01");
                obisList.Add("71,00.00.17.00.09.255,02");
                obisList.Add("71,00.00.17.00.09.255,03");
                obisList.Add("71,00.00.17.00.09.255,04");
                obisList.Add("71,00.00.17.00.09.255,05");
                obisList.Add("71,00.00.17.00.09.255,06");
                obisList.Add("71,00.00.17.00.09.255,07");
                obisList.Add("71,00.00.17.00.09.255,08");
                obisList.Add("71,00.00.17.00.09.255,09");
                obisList.Add("71,00.00.17.00.09.255,10");
                obisList.Add("71,00.00.17.00.09.255,11");


                return obisList;
            }

            // The last known limiter uses fifth group 10, which is the highest value any lookup
            // here produces.
            if (nameLimiters == "лимит энергии A+ по тарифу 4")
            {
                obisList.Add("71,00.00.17.00.10.255,01");
                obisList.Add("71,00.00.17.00.10.255,02");
                obisList.Add("71,00.00.17.00.10.255,03");
                obisList.Add("71,00.00.17.00.10.255,04");
                obisList.Add("71,00.00.17.00.10.255,05");
                obisList.Add("71,00.00.17.00.10.255,06");
                obisList.Add("71,00.00.17.00.10.255,07");
                obisList.Add("71,00.00.17.00.10.255,08");
                obisList.Add("71,00.00.17.00.10.255,09");
                obisList.Add("71,00.00.17.00.10.255,10");
                obisList.Add("71,00.00.17.00.10.255,11");

                return obisList;
            }


            // An unknown or null name reaches this line with no entries added, so callers should
            // check Count before indexing.
            return obisList;
        }
        /// <summary>
        /// получить Obis код для имени Лимиттеров (группа класса 71) атр. 03
        /// </summary>
        /// <param name="nameLimiters">string наименование лимитера</param>
        /// <returns> код obis лимитера</returns>
        private List<string> ObisEorLimitersAttribut03(string nameLimiters)
        {
            // The names accepted here are the same eleven as in ObisEorLimiters, but each gives a
            // one-element list holding only the attribute 03 string.
            List<string> obisList = new List<string>();
            if (nameLimiters == "активная мощность прямого направления")
            {
                // This string equals element [2] of the list ObisEorLimiters returns for the same
                // name, so the two methods stay consistent only while both are edited together.
                obisList.Add("71,00.00.17.00.00.255,03");

                return obisList;
            }
            if (nameLimiters == "максимальный ток")
            {
                obisList.Add("71,00.00.17.00.01.255,03");

                return obisList;
            }
            if (nameLimiters == "максимальное напряжение")
            {
                obisList.Add("71,00.00.17.00.02.255,03");

                return obisList;
            }
            if (nameLimiters == "магнитное поле")
            {
                obisList.Add("71,00.00.17.00.03.255,03");

                return obisList;
            }
            if (nameLimiters == "небаланс токов")
            {
                obisList.Add("71,00.00.17.00.04.255,03");

                return obisList;
            }
            if (nameLimiters == "максимальная температура")
            {
                obisList.Add("71,00.00.17.00.05.255,03");

                return obisList;
            }
            if (nameLimiters == "вскрытие клеммной и приборной крышек")
            {
                obisList.Add("71,00.00.17.00.06.255,03");

                return obisList;
            }
            if (nameLimiters == "лимит энергии A+ по тарифу 1")
            {
                obisList.Add("71,00.00.17.00.07.255,03");

                return obisList;
            }

            if (nameLimiters == "лимит энергии A+ по тарифу 2")
            {
                obisList.Add("71,00.00.17.00.08.255,03");

                return obisList;
            }

            if (nameLimiters == "лимит энергии A+ по тарифу 3")
            {
                obisList.Add("71,00.00.17.00.09.255,03");

                return obisList;
            }

            if (nameLimiters == "лимит энергии A+ по тарифу 4")
            {
                obisList.Add("71,00.00.17.00.10.255,03");

                return obisList;
            }
            // An unknown or null name gives an empty list, not a list holding an empty string.
            return obisList;
        }
        /// <summary>
        /// получить  Obis код для Лимиттеров  отсортированны по атрибуту
        /// </summary>
        /// <param name="nameLimiters">string наименование лимитера</param>
        /// <param name="numAttribut"> Номер атрибута</param>
        /// <returns> код obis лимитера</returns>
        public static string ObisEorLimitersAttribut(string nameLimiters, int numAttribut)
        {
            // obis is never given a non-empty value; every valid pair returns its literal directly
            // from a case, so this variable only carries the empty result to the final return.
            string obis = string.Empty;
            if (nameLimiters == "активная мощность прямого направления")
            {
                // numAttribut 1 to 11 maps to a zero-padded two-digit suffix; for example, 7
                // returns "71,00.00.17.00.00.255,07" and 10 returns ",10".
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.00.255,01";
                    case 2:
                        return "71,00.00.17.00.00.255,02";
                    case 3:
                        return "71,00.00.17.00.00.255,03";
                    case 4:
                        return "71,00.00.17.00.00.255,04";
                    case 5:
                        return "71,00.00.17.00.00.255,05";
                    case 6:
                        return "71,00.00.17.00.00.255,06";
                    case 7:
                        return "71,00.00.17.00.00.255,07";
                    case 8:
                        return "71,00.00.17.00.00.255,08";
                    case 9:
                        return "71,00.00.17.00.00.255,09";
                    case 10:
                        return "71,00.00.17.00.00.255,10";
                    case 11:
                        return "71,00.00.17.00.00.255,11";
                    // A number outside 1 to 11, such as 0, 12 or a negative value, sets obis to
                    // empty and leaves the switch instead of returning.
                    default: obis = string.Empty; break;
                }
            }
            // These blocks are separate if statements, not else-if, so after an out-of-range
            // number the later name tests still run; each compares against a different literal, so
            // none match and control reaches the final return.
            if (nameLimiters == "максимальный ток")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.01.255,01";
                    case 2:
                        return "71,00.00.17.00.01.255,02";
                    case 3:
                        return "71,00.00.17.00.01.255,03";
                    case 4:
                        return "71,00.00.17.00.01.255,04";
                    case 5:
                        return "71,00.00.17.00.01.255,05";
                    case 6:
                        return "71,00.00.17.00.01.255,06";
                    case 7:
                        return "71,00.00.17.00.01.255,07";
                    case 8:
                        return "71,00.00.17.00.01.255,08";
                    case 9:
                        return "71,00.00.17.00.01.255,09";
                    case 10:
                        return "71,00.00.17.00.01.255,10";
                    case 11:
                        return "71,00.00.17.00.01.255,11";
                    // The default branch here works the same way as in the first block; the empty
                    // string is the only failure signal, and no exception is thrown.
                    default: obis = string.Empty; break;
                }
            }
            if (nameLimiters == "максимальное напряжение")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.02.255,01";
                    case 2:
                        return "71,00.00.17.00.02.255,02";
                    case 3:
                        return "71,00.00.17.00.02.255,03";
                    case 4:
                        return "71,00.00.17.00.02.255,04";
                    case 5:
                        return "71,00.00.17.00.02.255,05";
                    case 6:
                        return "71,00.00.17.00.02.255,06";
                    case 7:
                        return "71,00.00.17.00.02.255,07";
                    case 8:
                        return "71,00.00.17.00.02.255,08";
                    case 9:
                        return "71,00.00.17.00.02.255,09";
                    case 10:
                        return "71,00.00.17.00.02.255,10";
                    case 11:
                        return "71,00.00.17.00.02.255,11";
                    default: obis = string.Empty; break;
                }
            }
            if (nameLimiters == "магнитное поле")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.03.255,01";
                    case 2:
                        return "71,00.00.17.00.03.255,02";
                    case 3:
                        return "71,00.00.17.00.03.255,03";
                    case 4:
                        return "71,00.00.17.00.03.255,04";
                    case 5:
                        return "71,00.00.17.00.03.255,05";
                    case 6:
                        return "71,00.00.17.00.03.255,06";
                    case 7:
                        return "71,00.00.17.00.03.255,07";
                    case 8:
                        return "71,00.00.17.00.03.255,08";
                    case 9:
                        return "71,00.00.17.00.03.255,09";
                    case 10:
                        return "71,00.00.17.00.03.255,10";
                    case 11:
                        return "71,00.00.17.00.03.255,11";
                    default: obis = string.Empty; break;
                }
            }
            // The fifth group 04 and the attribute number together pick one literal; no string
            // formatting takes place, so a new limiter needs a new block with all eleven cases.
            if (nameLimiters == "небаланс токов")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.04.255,01";
                    case 2:
                        return "71,00.00.17.00.04.255,02";
                    case 3:
                        return "71,00.00.17.00.04.255,03";
                    case 4:
                        return "71,00.00.17.00.04.255,04";
                    case 5:
                        return "71,00.00.17.00.04.255,05";
                    case 6:
                        return "71,00.00.17.00.04.255,06";
                    case 7:
                        return "71,00.00.17.00.04.255,07";
                    case 8:
                        return "71,00.00.17.00.04.255,08";
                    case 9:
                        return "71,00.00.17.00.04.255,09";
                    case 10:
                        return "71,00.00.17.00.04.255,10";
                    case 11:
                        return "71,00.00.17.00.04.255,11";
                    default: obis = string.Empty; break;
                }
            }
            if (nameLimiters == "максимальная температура")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.05.255,01";
                    case 2:
                        return "71,00.00.17.00.05.255,02";
                    case 3:
                        return "71,00.00.17.00.05.255,03";
                    case 4:
                        return "71,00.00.17.00.05.255,04";
                    case 5:
                        return "71,00.00.17.00.05.255,05";
                    case 6:
                        return "71,00.00.17.00.05.255,06";
                    case 7:
                        return "71,00.00.17.00.05.255,07";
                    case 8:
                        return "71,00.00.17.00.05.255,08";
                    case 9:
                        return "71,00.00.17.00.05.255,09";
                    case 10:
                        return "71,00.00.17.00.05.255,10";
                    case 11:
                        return "71,00.00.17.00.05.255,11";
                    default: obis = string.Empty; break;
                }
            }
            if (nameLimiters == "вскрытие клеммной и приборной крышек")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.06.255,01";
                    case 2:
                        return "71,00.00.17.00.06.255,02";
                    case 3:
                        return "71,00.00.17.00.06.255,03";
                    case 4:
                        return "71,00.00.17.00.06.255,04";
                    case 5:
                        return "71,00.00.17.00.06.255,05";
                    case 6:
                        return "71,00.00.17.00.06.255,06";
                    case 7:
                        return "71,00.00.17.00.06.255,07";
                    case 8:
                        return "71,00.00.17.00.06.255,08";
                    case 9:
                        return "71,00.00.17.00.06.255,09";
                    case 10:
                        return "71,00.00.17.00.06.255,10";
                    case 11:
                        return "71,00.00.17.00.06.255,11";
                    default: obis = string.Empty; break;
                }
            }
            // The tariff blocks follow the same pattern, with fifth groups 07 to 10 for tariffs 1
            // to 4.
            if (nameLimiters == "лимит энергии A+ по тарифу 1")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.07.255,01";
                    case 2:
                        return "71,00.00.17.00.07.255,02";
                    case 3:
                        return "71,00.00.17.00.07.255,03";
                    case 4:
                        return "71,00.00.17.00.07.255,04";
                    case 5:
                        return "71,00.00.17.00.07.255,05";
                    case 6:
                        return "71,00.00.17.00.07.255,06";
                    case 7:
                        return "71,00.00.17.00.07.255,07";
                    case 8:
                        return "71,00.00.17.00.07.255,08";
                    case 9:
                        return "71,00.00.17.00.07.255,09";
                    case 10:
                        return "71,00.00.17.00.07.255,10";
                    case 11:
                        return "71,00.00.17.00.07.255,11";
                    default: obis = string.Empty; break;
                }
            }

            if (nameLimiters == "лимит энергии A+ по тарифу 2")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.08.255,01";
                    case 2:
                        return "71,00.00.17.00.08.255,02";
                    case 3:
                        return "71,00.00.17.00.08.255,03";
                    case 4:
                        return "71,00.00.17.00.08.255,04";
                    case 5:
                        return "71,00.00.17.00.08.255,05";
                    case 6:
                        return "71,00.00.17.00.08.255,06";
                    case 7:
                        return "71,00.00.17.00.08.255,07";
                    case 8:
                        return "71,00.00.17.00.08.255,08";
                    case 9:
                        return "71,00.00.17.00.08.255,09";
                    case 10:
                        return "71,00.00.17.00.08.255,10";
                    case 11:
                        return "71,00.00.17.00.08.255,11";
                    default: obis = string.Empty; break;
                }
            }

            // Tariff 3 maps to fifth group 09, the same as in the two list-building methods.
            if (nameLimiters == "лимит энергии A+ по тарифу 3")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.09.255,01";
                    case 2:
                        return "71,00.00.17.00.09.255,02";
                    case 3:
                        return "71,00.00.17.00.09.255,03";
                    case 4:
                        return "71,00.00.17.00.09.255,04";
                    case 5:
                        return "71,00.00.17.00.09.255,05";
                    case 6:
                        return "71,00.00.17.00.09.255,06";
                    case 7:
                        return "71,00.00.17.00.09.255,07";
                    case 8:
                        return "71,00.00.17.00.09.255,08";
                    case 9:
                        return "71,00.00.17.00.09.255,09";
                    case 10:
                        return "71,00.00.17.00.09.255,10";
                    case 11:
                        return "71,00.00.17.00.09.255,11";
                    default: obis = string.Empty; break;
                }
            }

            // This is the last name checked, so an unmatched name has passed all eleven
            // comparisons before it reaches the final return.
            if (nameLimiters == "лимит энергии A+ по тарифу 4")
            {
                switch (numAttribut)
                {
                    case 1:
                        return "71,00.00.17.00.10.255,01";
                    case 2:
                        return "71,00.00.17.00.10.255,02";
                    case 3:
                        return "71,00.00.17.00.10.255,03";
                    case 4:
                        return "71,00.00.17.00.10.255,04";
                    case 5:
                        return "71,00.00.17.00.10.255,05";
                    case 6:
                        return "71,00.00.17.00.10.255,06";
                    case 7:
                        return "71,00.00.17.00.10.255,07";
                    case 8:
                        return "71,00.00.17.00.10.255,08";
                    case 9:
                        return "71,00.00.17.00.10.255,09";
                    case 10:
                        return "71,00.00.17.00.10.255,10";
                    case 11:
                        return "71,00.00.17.00.10.255,11";
                    default: obis = string.Empty; break;
                }
            }
            // This line is reached only when the name is unknown or null, or when the attribute
            // number is outside 1 to 11; in both cases the result is string.Empty.
            return obis;
        }
        /// <summary>
        /// Получить код Obis для имени группы Лимитеров (отсортированный по атрибуту 01)
        /// </summary>
        /// <param name="nameLimiters">название параметра</param>
        /// <returns>код Obis для значения Лимиттеров </returns>
        private string ObisCodLimiters(string nameLimiters)
        {
            // Attribute 1 is requested only to get a string that contains the logical name; every
            // attribute for one name has the same middle part, so any valid number from 1 to 11
            // would give the same result.
            string obisAll = ObisEorLimitersAttribut(nameLimiters, 1);
            if (!string.IsNullOrEmpty(obisAll))
            {
                // Splitting on commas separates class, logical name and attribute; for example,
                // "71,00.00.17.00.00.255,01" becomes ["71", "00.00.17.00.00.255", "01"].
                string[] obisspl = obisAll.Split(',');
                // The length check accepts only the three-part form; the dots inside the logical
                // name are not split, because only commas are used as separators.
                if (obisspl.Length == 3)
                {
                    // The middle part is the dotted logical name without class or attribute, e.g.
                    // "00.00.17.00.03.255" for the magnetic field limiter.
                    return obisspl[1];
                }
            }
            // An unknown or null name, or a string that does not split into three parts, gives an
            // empty string.
            return string.Empty;
        }
        /// <summary>
        /// проверяем активен ли Лимиттер
        /// </summary>
        /// <param name="nameLimiters">название параметра</param>
        /// <returns>1 параметр активен; 0 параметр не активен</returns>
        private int AutoActivationIsOnly(string nameLimiters)
        {
            // The chain goes from display name to the attribute 1 string through
            // ObisEorLimitersAttribut, then to the logical name through ObisCodLimiters, and then
            // to the membership test below.
            string limiter = this.ObisCodLimiters(nameLimiters);
            // Only the logical name is tested, so the class and attribute parts take no part in
            // the check; the result is whatever GetVs.Contains reports for that string.
            if (GetVs.Contains(limiter))
            {
                // The flag is returned as an int, 1 or 0, not as a bool, so callers compare it
                // with these numbers.
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Получить номер атрибута для Лимиттера
        /// </summary>
        /// <param name="nameTbx">название tbx</param>
        /// <returns>всегда -1</returns>
        private int NumberAttributValue(string nameTbx)
        {
            return -1;
        }
        /// <summary>
        /// Passes a fixed hex byte string to DecoderClass71.analysis71_00_00_17_00_00_255_03 and
        /// shows the returned text in a message box.
        /// </summary>
        private void BtnTest_Click(object sender, RoutedEventArgs e)
        {
            // MessageBox.Show is modal and blocks the UI thread until the user closes it; any
            // exception from the decoder call is not caught in this handler.
            MessageBox.Show(DecoderClass71.analysis71_00_00_17_00_00_255_03(" 7E A0 16 61 02 31 B8 CB 5E E6 E7 00 C4 01 C1 00 06 00 00 00 3E D0 4F 7E"));
        }
        #endregion
    }
}
