using DefinitionLibrary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace alsaVia
{
    /// <summary>
    /// Состояние самодиагностики (0.0.97.97.0.255): по строке на каждый установленный бит слова
    /// состояния, нумерация битов с младшего бита последнего байта.
    /// </summary>
    public class SelfDiagnosticPage : ManagmentReadPage
    {
        public SelfDiagnosticPage(ArgumentListProfil argument)
            : base(argument, CustomCommands.ReadSelfDiagnostic, "Прочитать состояние самодиагностики", null, null)
        {
        }

        protected override List<string> ReadCommands()
        {
            return new List<string> { "01,00.00.97.97.00.255,02" };
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            List<SelfDiagnosticResult> errors = new List<SelfDiagnosticResult>();
            // Слово состояния берется числом, как его дал декодер (DriverResults прочел бы его как текст).
            foreach (resultRead row in DriverResults.decodeAnswers(answers, argument.metodAddItemListBox))
            {
                string hex = row.valueParameter ?? string.Empty;
                // Text of odd length or with non-hex characters becomes one row with code "-" and
                // the raw text. An empty or null value passes this check and adds no rows.
                if (hex.Length % 2 != 0 || hex.Any(c => !System.Uri.IsHexDigit(c)))
                {
                    errors.Add(new SelfDiagnosticResult { kodError = "-", description = hex });
                    continue;
                }
                List<byte> bytes = BasicClass.str_To_Byte(hex);
                // Bit n is bit n % 8 of byte n / 8, counted from the end. For "0104", bit 2 comes
                // from 04 and bit 8 from 01.
                for (int bit = 0; bit < bytes.Count * 8; bit++)
                    if ((bytes[bytes.Count - 1 - bit / 8] & (1 << (bit % 8))) != 0)
                        errors.Add(new SelfDiagnosticResult { kodError = bit.ToString(), description = "Ошибка самодиагностики, бит " + bit });
            }
            // Also reached when no answer was decoded at all.
            if (errors.Count == 0)
                errors.Add(new SelfDiagnosticResult { kodError = "0", description = "Ошибок нет" });
            return errors;
        }
    }
}
