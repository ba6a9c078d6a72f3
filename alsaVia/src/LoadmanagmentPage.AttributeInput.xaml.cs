/*
 * Validates and mirrors operator input for writing limiter attributes, builds and splits comma-
 * and '$'-separated strings, and interprets hex answer strings. The text selected in
 * cmbTypeLimitersSave picks the rule in every input handler. Leaving the attribute 3 or 4 box
 * checks the value and copies it into the later attribute boxes; attribute 3 also fills the RV
 * boxes through the shared factor multiple. Durations typed into the attribute 6 box are checked
 * against ranges from DiapazonMaxLong, which depend on the shared modeControlRead, so that mode
 * must be read before any duration is accepted. Other shared state read or written here includes
 * Unom, obisCodAction and the static BasicClass.voltageMeter.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для LoadmanagmentPage.xaml
    /// </summary>
    public partial class LoadmanagmentPage : Page
    {
        /// <summary>
        /// Runs the script decoder on a fixed sample frame when the test-save button is clicked.
        /// Nothing on the page is read or written here, and whatever the decoder returns is
        /// discarded.
        /// </summary>
        private void BtnTestSave_Click(object sender, RoutedEventArgs e)
        {
            // The frame is passed as one concatenated string of space-separated two-character hex
            // bytes. Each fragment therefore ends with a space, which keeps the byte boundaries
            // intact where the fragments join.
            DecoderClass9.analysis09_00_00_10_00_106_255_02("7E A0 61 61 02 31 B8 E4 7B E6 E7 00 C4 01 C1 00 01 03 " +
                                                            "02 02 12 00 01 01 01 02 05 16 01 12 00 01 09 06 00 00 60 03 0A FF 0F 03 0F 00 " +
                                                            "02 02 12 00 02 01 01 02 05 16 01 12 00 01 09 06 00 00 60 03 0A FF 0F 03 0F 01 " +
                                                            "02 02 12 00 02 01 01 02 05 16 01 12 00 01 09 06 00 00 60 03 0A FF 0F 03 0F 02 A6 0F 7E");
        }

        /// <summary>
        /// Checks a duration text against the bounds for the parameter selected in
        /// cmbTypeLimitersSave. It returns true only when the text parses as an unsigned integer
        /// strictly between those bounds. Labels are compared one after another, and the first
        /// label that matches and parses decides the result. A negative or non-numeric value fails
        /// TryParse, skips the message and falls through to the final false; so does any label not
        /// listed.
        /// </summary>
        bool signMinMaxLimiters(string t)
        {
            // Both bounds are excluded, so 0 and 65535 fail and the accepted values are 1 through
            // 65534.
            if (cmbTypeLimitersSave.Text == "активная мощность прямого направления")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 0 && result < 65535)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 0...65535");
                    return false;
                }
            }
            // The comparisons are strict, so 5 and 60 are rejected. For example 6 returns true,
            // while 60 shows the message and returns false.
            if (cmbTypeLimitersSave.Text == "максимальный ток")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 5 && result < 60)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 5...60");
                    return false;
                }
            }
            // Accepts 6 through 10799.
            if (cmbTypeLimitersSave.Text == "максимальное напряжение")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 5 && result < 10800)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 5...10800");
                    return false;
                }
            }
            // Accepts 6 through 10799.
            if (cmbTypeLimitersSave.Text == "магнитное поле")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 5 && result < 10800)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 5...10800");
                    return false;
                }
            }
            if (cmbTypeLimitersSave.Text == "магнитное поле")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 1 && result < 65535)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 1...65535");
                    return false;
                }
            }
            // Accepts 6 through 59.
            if (cmbTypeLimitersSave.Text == "небаланс токов")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 5 && result < 60)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 5...60");
                    return false;
                }
            }
            // Accepts 6 through 59.
            if (cmbTypeLimitersSave.Text == "максимальная температура")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 5 && result < 60)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 5...60");
                    return false;
                }
            }

            if (cmbTypeLimitersSave.Text == "максимальная температура")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 5 && result < 60)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 5...60");
                    return false;
                }
            }
            // Accepts 6 through 59 for the cover-opening parameter.
            if (cmbTypeLimitersSave.Text == "вскрытие клеммной и приборной крышек")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result > 5 && result < 60)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 5...60");
                    return false;
                }
            }
            // The four tariff energy limits accept exactly one value, 1. Any other number that
            // parses shows the message and returns false.
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 1")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result == 1)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 1...1");
                    return false;
                }
            }
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 2")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result == 1)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 1...1");
                    return false;
                }
            }
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 3")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result == 1)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 1...1");
                    return false;
                }
            }
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 4")
            {
                if (UInt32.TryParse(t, out uint result))
                {
                    if (result == 1)
                        return true;
                    else
                        MessageBox.Show("Длительность превышения порога должна лежать в пределах 1...1");
                    return false;
                }
            }
            // Reached when no label matched or the text did not parse as an unsigned integer.
            return false;
        }

        /// <summary>
        /// Returns the third field of a comma-separated triple, e.g. "3,X,2" gives "2". A string
        /// with fewer or more than three fields gives an empty string.
        /// </summary>
        string NumberAtribu(string x)
        {
            string[] parsing = x.Split(',');
            if (parsing.Length == 3) return parsing[2];
            return string.Empty;
        }

        /// <summary>
        /// Maps a two-digit attribute number to the text box that shows its read result. Matching
        /// is exact, so "3" without the leading zero, or a number not listed such as "08", returns
        /// null, and callers must check for that.
        /// </summary>
        TextBox TextBoxNumberAttribut(string x)
        {
            if (x == "03") return tbx3ResultRead;
            if (x == "04") return tbx4ResultRead;
            if (x == "05") return tbx5ResultRead;
            if (x == "06") return tbx6ResultRead;
            if (x == "07") return tbx7ResultRead;
            if (x == "11") return tbx11ResultRead;
            return null;
        }
        /// <summary>
        /// Interprets a hex string written without spaces. It locates the "E6E700" marker and reads
        /// the byte that comes a further three bytes after it. Example: in "AAE6E700112233010599"
        /// the marker sits at index 2, and the rest from index 14 is "010599". That begins with
        /// "01" and is longer than 4 characters, so the result is "Код ошибки 05".
        /// </summary>
        string AnalysisAnswer(string x)
        {
            int d = x.IndexOf("E6E700");
            // The test is d > 0, so a marker at index 0 is treated like a missing one. Input
            // written with spaces between bytes never contains the marker as one piece and also
            // ends in "Нет заголовка COSEM".
            if (d > 0)
            {
                // Skipping d + 12 characters passes the six marker characters and six more. The
                // remainder must hold at least two characters, or the Substring calls throw
                // ArgumentOutOfRangeException.
                string y = x.Substring(d + 12, x.Length - d - 12);
                // A first byte of "00" means success. "01" reports the following byte only when y
                // is longer than 4 characters, so "0105" on its own matches no branch. "FA", "03"
                // and "04" report themselves.
                if (y.Substring(0, 2) == "00") return "Выполнена";
                else if (y.Substring(0, 2) == "01" && y.Length > 4) return "Код ошибки " + y.Substring(2, 2);
                else if (y.Substring(0, 2) == "FA") return "Код ошибки " + y.Substring(0, 2);
                else if (y.Substring(0, 2) == "03") return "Код ошибки " + y.Substring(0, 2);
                else if (y.Substring(0, 2) == "04") return "Код ошибки " + y.Substring(0, 2);
            }
            else return "Нет заголовка COSEM";
            // Any other first byte, or "01" with a short tail, gives an empty string instead of a
            // message.
            return string.Empty;
        }
        /// <summary>
        /// Linear search that returns the first entry whose numberAttribut equals na, or null when
        /// none does. Later entries with the same number are never returned.
        /// </summary>
        ResultLimiters ResultLimitersNumberAttribut(List<ResultLimiters> limiters, int na)
        {
            ResultLimiters x = null;
            foreach (var y in limiters)
            {
                if (y.numberAttribut == na) return y;
            }
            return x;
        }
        /// <summary>
        /// Reads the class id from the first field of valueParameter when it holds exactly three
        /// comma-separated fields. Null input and any other shape give 0. A non-numeric first field
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        int IdClassLimiters(ResultLimiters x)
        {
            if (x == null) return 0;
            string[] y = x.valueParameter.Split(',');
            if (y.Length == 3) return Convert.ToInt32(y[0]);
            return 0;
        }
        /// <summary>
        /// Builds a class/name/attribute string from the attribute 2 entry of the list. For class 3
        /// the attribute becomes "03", e.g. "3,X,2" gives "03,X,03". For class 1 the third field is
        /// kept, e.g. "1,X,2" gives "01,X,2". The class prefix is written as a literal, not copied
        /// from the input. A missing entry or any other class gives an empty string.
        /// </summary>
        string Read0003Atribut03(List<ResultLimiters> limiters)
        {
            ResultLimiters x = ResultLimitersNumberAttribut(limiters, 2);
            if (x != null)
            {
                if (IdClassLimiters(x) == 3)
                {
                    // IdClassLimiters has already confirmed three fields, so y[1] and y[2] exist
                    // in both branches.
                    string[] y = x.valueParameter.Split(',');
                    return "03," + y[1] + ",03";
                }
                else
                {
                    if (IdClassLimiters(x) == 1)
                    {
                        string[] y = x.valueParameter.Split(',');
                        return "01," + y[1] + "," + y[2];
                    }
                }

            }
            return string.Empty;
        }
        /// <summary>
        /// Accepts only an attribute 2 entry of class 1 and rewrites it with prefix "03" and
        /// attribute "02", e.g. "1,X,5" gives "03,X,02". Every other case gives an empty string.
        /// </summary>
        string Read0001Atribut02(List<ResultLimiters> limiters)
        {
            ResultLimiters x = ResultLimitersNumberAttribut(limiters, 2);
            if (x != null)
            {
                if (IdClassLimiters(x) == 1)
                {
                    string[] y = x.valueParameter.Split(',');
                    return "03," + y[1] + ",02";
                }
            }
            return string.Empty;

        }
        /// <summary>
        /// This string overload is chosen when the argument is a single triple instead of a list.
        /// It writes the class id as two digits and forces attribute 3, e.g. "3,X,2" gives
        /// "03,X,03" and "15,X,2" gives "15,X,03". Other field counts return an empty string.
        /// </summary>
        string Read0003Atribut03(string t)
        {
            string[] ClassIdObis = t.Split(',');
            if (ClassIdObis.Length == 3)
            {
                // Parsing through int drops leading zeros and surrounding spaces, so "003" and "
                // 3" both become "03". A non-numeric field throws FormatException.
                int classId = Convert.ToInt32(ClassIdObis[0]);
                return classId.ToString("00") + "," + ClassIdObis[1] + ",03";
            }
            return string.Empty;
        }
        /// <summary>
        /// Same two-digit class formatting as the overload above, but it forces attribute 2, e.g.
        /// "3,X,9" gives "03,X,02".
        /// </summary>
        string Read0003Atribut02(string t)
        {
            string[] ClassIdObis = t.Split(',');
            if (ClassIdObis.Length == 3)
            {
                int classId = Convert.ToInt32(ClassIdObis[0]);
                return classId.ToString("00") + "," + ClassIdObis[1] + ",02";
            }
            return string.Empty;
        }
        /// <summary>
        /// Empty handler: a change to the enabled state of the attribute 3 box triggers nothing
        /// here.
        /// </summary>
        private void TbxAttribut3_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }
        /// <summary>
        /// Checks an attribute value as a 64-bit integer. On failure it shows a message, clears
        /// tbxAttribut3, 4 and 5, and returns false. The upper bound depends on
        /// BasicClass.voltageMeter: 429496729 when it equals 5770, otherwise 100000000000. Both
        /// bounds are inclusive, so 429496729 passes and 429496730 fails. The RV boxes are left as
        /// they are.
        /// </summary>
        bool CheckinInt(string tbxValue)
        {
            if (!Int64.TryParse(tbxValue, out long result))
            {
                MessageBox.Show("Введено не числовое значение", "Внимание");
                tbxAttribut3.Text = string.Empty;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut5.Text = string.Empty;
                return false;
            }
            // voltageMeter is a static, so the bound follows whatever value that shared state
            // holds at the moment of the check.
            if (BasicClass.voltageMeter == 5770)
            {
                if (result < 0 || result > (429496729))
                {
                    MessageBox.Show("Значение  должно быть в интервале (0 -  429496729) ", "Внимание!!!");
                    tbxAttribut3.Text = string.Empty;
                    tbxAttribut4.Text = string.Empty;
                    tbxAttribut5.Text = string.Empty;
                    return false;
                }

            }
            else
            {
                if (result < 0 || result > 100000000000)
                {
                    MessageBox.Show("Значение  должно быть в интервале (0 -  100000000000) ", "Внимание!!!");
                    tbxAttribut3.Text = string.Empty;
                    tbxAttribut4.Text = string.Empty;
                    tbxAttribut5.Text = string.Empty;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks an already parsed int against the same voltage-dependent bounds as CheckinInt. On
        /// failure it also clears the three RV boxes. The message shows the upper bound multiplied
        /// by multiple, not the raw bound.
        /// </summary>
        bool NewCheckinInt(int x)
        {
            if (BasicClass.voltageMeter == 5770)
            {
                if (x < 0 || x > (429496729))
                {
                    MessageBox.Show("Значение  должно быть в интервале (0 -" + (429496729 * multiple).ToString() + " )", "Внимание!!!");
                    tbxAttribut3.Text = string.Empty;
                    tbxAttribut4.Text = string.Empty;
                    tbxAttribut5.Text = string.Empty;
                    tbxAttribut3RV.Text = string.Empty;
                    tbxAttribut4RV.Text = string.Empty;
                    tbxAttribut5RV.Text = string.Empty;
                    return false;
                }
            }
            else
            {
                if (x < 0 || x > 10000000000)
                {
                    MessageBox.Show("Значение  должно быть в интервале (0 -" + ((10000000000) * multiple).ToString() + " )", "Внимание!!!");
                    tbxAttribut3.Text = string.Empty;
                    tbxAttribut4.Text = string.Empty;
                    tbxAttribut5.Text = string.Empty;
                    tbxAttribut3RV.Text = string.Empty;
                    tbxAttribut4RV.Text = string.Empty;
                    tbxAttribut5RV.Text = string.Empty;
                    return false;
                }
            }
            return true;
        }

        private void TbxAttribut3_TextChanged(object sender, TextChangedEventArgs e)
        {


        }
        /// <summary>
        /// Handles leaving the attribute 3 box; with no parameter chosen it only warns. For the two
        /// on/off parameters it accepts "0" or "1", copies it into attributes 4 and 5, and sets the
        /// three RV boxes to "false" or "true". Any other text for those two, empty included,
        /// clears all six boxes. Every other parameter goes through CheckinInt. The raw text then
        /// goes into attributes 4 and 5, and the value times multiple goes into the RV boxes.
        /// </summary>
        private void TbxAttribut3_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(cmbTypeLimitersSave.Text))
            {
                MessageBox.Show("Не выбран параметр для записи лимитов", "Внимание!!!");
                return;
            }

            // The cast assumes the handler is attached only to TextBox controls; any other sender
            // throws InvalidCastException.
            TextBox textBox = (TextBox)sender;
            // These two parameters read tbxAttribut3 directly rather than the sender.
            if (cmbTypeLimitersSave.Text == "магнитное поле" || cmbTypeLimitersSave.Text == "вскрытие клеммной и приборной крышек")
            {

                if (tbxAttribut3.Text == string.Empty)
                {
                    tbxAttribut3.Text = string.Empty;
                    tbxAttribut4.Text = string.Empty;
                    tbxAttribut5.Text = string.Empty;
                    tbxAttribut3RV.Text = string.Empty;
                    tbxAttribut4RV.Text = string.Empty;
                    tbxAttribut5RV.Text = string.Empty;

                    return;
                }
                if (tbxAttribut3.Text == "0" || tbxAttribut3.Text == "1")
                {
                    if (tbxAttribut3.Text == "0")
                    {
                        tbxAttribut4.Text = "0";
                        tbxAttribut5.Text = "0";
                        tbxAttribut3RV.Text = "false";
                        tbxAttribut4RV.Text = "false";
                        tbxAttribut5RV.Text = "false";
                    }
                    if (tbxAttribut3.Text == "1")
                    {
                        tbxAttribut4.Text = "1";
                        tbxAttribut5.Text = "1";
                        tbxAttribut3RV.Text = "true";
                        tbxAttribut4RV.Text = "true";
                        tbxAttribut5RV.Text = "true";
                    }
                    return;
                }
                else
                {

                    tbxAttribut3.Text = string.Empty;
                    tbxAttribut4.Text = string.Empty;
                    tbxAttribut5.Text = string.Empty;
                    tbxAttribut3RV.Text = string.Empty;
                    tbxAttribut4RV.Text = string.Empty;
                    tbxAttribut5RV.Text = string.Empty;
                    return;
                }
            }
            // A zero multiple clears the box, so the empty-text return below ends the handler. No
            // value can be entered until multiple is non-zero.
            if (multiple == 0)
            {
                textBox.Text = string.Empty;
            }
            if (string.IsNullOrEmpty(textBox.Text)) return;
            // Example: with multiple 2, the text "1500" leaves "1500" in attributes 4 and 5 and
            // "3000" in each RV box.
            if (CheckinInt(textBox.Text))
            {
                tbxAttribut4.Text = textBox.Text.ToString();
                tbxAttribut5.Text = textBox.Text.ToString();
                tbxAttribut3RV.Text = (Convert.ToDouble(textBox.Text) * multiple).ToString();
                tbxAttribut4RV.Text = (Convert.ToDouble(textBox.Text) * multiple).ToString();
                tbxAttribut5RV.Text = (Convert.ToDouble(textBox.Text) * multiple).ToString();

            }
        }
        /// <summary>
        /// Handles leaving the attribute 4 box. Each parameter has its own rule, and only the
        /// branch whose label matches cmbTypeLimitersSave runs. Accepted values are usually copied
        /// into attribute 5, and rejected ones clear the boxes named in that branch. Several
        /// branches parse tbxAttribut4.Text rather than the sender's text.
        /// </summary>
        private void TbxAttribut4_LostFocus(object sender, RoutedEventArgs e)
        {

            if (string.IsNullOrEmpty(cmbTypeLimitersSave.Text))
            {
                MessageBox.Show("Не выбран параметр для записи лимитов", "Внимание!!!");
                return;
            }
            TextBox textBox = (TextBox)sender;
            // The power threshold must parse as a double within 0..167772.15 inclusive.
            // Out-of-range input shows the message and clears the box. The copy below then copies
            // that emptied text, so attribute 5 ends up empty as well.
            if (cmbTypeLimitersSave.Text == "активная мощность прямого направления")
            {
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                if (!string.IsNullOrEmpty(textBox.Text))
                {
                    if (!double.TryParse(tbxAttribut4.Text, out double result))
                    {
                        MessageBox.Show("активная мощность должна быть числом ", "Внимание!!!");
                        textBox.Text = string.Empty;
                        tbxAttribut5.Text = string.Empty;
                        return;
                    }
                    if (result > 167772.15 || result < 0)
                    {
                        MessageBox.Show("активная мощность в в пределах 0..167772,15", "Внимание!!!");
                        textBox.Text = string.Empty;
                        tbxAttribut5.Text = string.Empty;
                    }
                    tbxAttribut5.Text = textBox.Text;
                }
            }

            // For maximum current, the three attribute boxes are emptied and disabled and
            // read-result boxes 3 to 7 are cleared. The boxes stay disabled until a branch for
            // another parameter enables them again.
            if (cmbTypeLimitersSave.Text == "максимальный ток")
            {
                tbxAttribut3.Text = string.Empty;
                tbxAttribut3.IsEnabled = false;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut5.IsEnabled = false;
                tbx3ResultRead.Text = string.Empty;
                tbx4ResultRead.Text = string.Empty;
                tbx5ResultRead.Text = string.Empty;
                tbx6ResultRead.Text = string.Empty;
                tbx7ResultRead.Text = string.Empty;
            }
            // After the warning, this branch empties and disables the same boxes as the
            // maximum-current branch.
            if (cmbTypeLimitersSave.Text == "магнитное поле")
            {
                MessageBox.Show("магнитное поле неизменяемый параметр (только для чтения) 150 мТл.", "Внимание!!!");
                tbxAttribut3.Text = string.Empty;
                tbxAttribut3.IsEnabled = false;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut5.IsEnabled = false;
                tbxAttribut3.Text = string.Empty;
                tbx3ResultRead.Text = string.Empty;
                tbx4ResultRead.Text = string.Empty;
                tbx5ResultRead.Text = string.Empty;
                tbx6ResultRead.Text = string.Empty;
                tbx7ResultRead.Text = string.Empty;
            }
            // The current-imbalance value must lie in 0..42949672.95 inclusive. The "must be a
            // number" message is tied to an empty box. Text that fails to parse produces no
            // message and leaves attribute 5 as it was. The read-result boxes are cleared in every
            // case.
            if (cmbTypeLimitersSave.Text == "небаланс токов")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                if (!string.IsNullOrEmpty(textBox.Text))
                {
                    if (double.TryParse(textBox.Text, out double result))
                    {
                        if (result < 0 || result > 42949672.95)
                        {
                            MessageBox.Show("небаланс токов должен быть в пределах 0..42949672,95", "Внимание!!!");
                            textBox.Text = string.Empty;
                            tbxAttribut5.Text = textBox.Text;
                        }
                        else tbxAttribut5.Text = textBox.Text;
                    }
                }
                else
                {
                    MessageBox.Show("Небаланс токов должнен быть числом ", "Внимание!!!");
                }
                tbx3ResultRead.Text = string.Empty;
                tbx4ResultRead.Text = string.Empty;
                tbx5ResultRead.Text = string.Empty;
                tbx6ResultRead.Text = string.Empty;
                tbx7ResultRead.Text = string.Empty;
            }
            // The temperature threshold is parsed from tbxAttribut4 and accepted in 0..150
            // inclusive. A rejection clears the sender and attribute 5 and returns early.
            if (cmbTypeLimitersSave.Text == "максимальная температура")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                if (!string.IsNullOrEmpty(textBox.Text))
                {
                    if (!double.TryParse(tbxAttribut4.Text, out double result))
                    {
                        MessageBox.Show("Значение порога должно быть числом в пределах от 0 до 150", "Внимание!!!");
                        textBox.Text = string.Empty;
                        tbxAttribut5.Text = string.Empty;
                        return;
                    }
                    else
                    {
                        if (result < 0 || result > 150)
                        {
                            MessageBox.Show("Значение порога должно быть числом в пределах от 0 до 150", "Внимание!!!");
                            textBox.Text = string.Empty;
                            tbxAttribut5.Text = string.Empty;
                            return;
                        }
                        tbxAttribut5.Text = textBox.Text;
                    }
                }
            }
            // Cover opening accepts only 0 or 1 as an unsigned integer. An accepted value is not
            // copied into attribute 5 here, while a rejected one clears attributes 4 and 5.
            if (cmbTypeLimitersSave.Text == "вскрытие клеммной и приборной крышек")
            {
                tbxAttribut3.IsEnabled = true;
                textBox.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                if (!string.IsNullOrEmpty(textBox.Text))
                {
                    if (uint.TryParse(tbxAttribut4.Text, out uint result))
                    {
                        if ((result == 1) || (result == 0))
                        {

                        }
                        else
                        {
                            MessageBox.Show("Значение должно быть числом 0 (нет) или 1 (да)", "Внимание!!!");
                            tbxAttribut4.Text = string.Empty;
                            tbxAttribut5.Text = string.Empty;
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Значение должно быть числом 0 (нет) или 1 (да)", "Внимание!!!");
                        tbxAttribut4.Text = string.Empty;
                        tbxAttribut5.Text = string.Empty;
                        return;
                    }
                }
            }
            // The four tariff energy limits share one rule, and its range depends on the Unom
            // text. If Unom contains "57", the value must lie in 20..429496729. If it contains
            // "230", the value must lie in 20..10000000000. Both ranges are inclusive. If Unom
            // contains neither, any number that parses is accepted.
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 1" || cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 2" || cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 3"
                || cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 4")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                if (!string.IsNullOrEmpty(tbxAttribut4.Text))
                {
                    if (!double.TryParse(tbxAttribut4.Text, out double result))
                    {
                        MessageBox.Show(cmbTypeLimitersSave.Text + " должен числом ", "Внимание!!!");
                        textBox.Text = string.Empty;
                        tbxAttribut5.Text = string.Empty;
                        return;
                    }
                    // signRv gathers the outcome of both range checks, so a single clearing step
                    // handles a rejection from either one.
                    bool signRv = true;
                    if (Unom.Contains("57"))
                    {
                        if (result > 429496729 || result < 20)
                        {
                            MessageBox.Show("лимит энергии A + по тарифу ( 20..19999999 ) Вт*ч", "Внимание!!!");
                            signRv = false;
                        }
                    }
                    if (Unom.Contains("230"))
                    {
                        if (result > 10000000000 || result < 20)
                        {
                            MessageBox.Show("лимит энергии A + по тарифу ( 20..10000000000 ) Вт*ч", "Внимание!!!");
                            signRv = false;
                        }
                    }
                    if (!signRv)
                    {
                        tbxAttribut4.Text = string.Empty;
                        tbxAttribut5.Text = string.Empty;
                        return;
                    }
                    tbxAttribut5.Text = textBox.Text;
                }
            }


        }
        /// <summary>
        /// Returns the allowed range {min, max} in seconds for one of a parameter's two duration
        /// attributes, chosen by the parameter label and the duration label. Modes 0 to 4 and modes
        /// 5 to 6 use separate tables. In modes 5 and 6 the снижения minimum rises to 60, and
        /// tariff снижения durations are capped at 10800. Example for "максимальный ток": mode 2
        /// gives {5, 60} for превышения and {5, 10800} for снижения, and mode 5 gives {60, 10800}
        /// for снижения.
        /// </summary>
        private uint[] DiapazonMaxLong(string nameValue, string tbxText)
        {
            // The array starts as {0, 0} and is returned that way for an unknown label or a mode
            // outside 0..6, so the result is never null.
            uint[] ret = new uint[2];
            // Modes 0 through 4 share this table.
            if (modeControlRead < 5 && modeControlRead >= 0)
            {
                if (nameValue == "активная мощность прямого направления")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }

                }
                if (nameValue == "максимальный ток")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 60;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "максимальное напряжение")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 10800;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "магнитное поле")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "небаланс токов")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "максимальная температура")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 60;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "вскрытие клеммной и приборной крышек")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 60;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 60;
                    }
                }
                if (nameValue == "лимит энергии A+ по тарифу 1")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                }
                if (nameValue == "лимит энергии A+ по тарифу 2")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {

                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                }
                if (nameValue == "лимит энергии A+ по тарифу 3")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {

                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                }
                if (nameValue == "лимит энергии A+ по тарифу 4")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {

                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                }

            }
            // Modes 5 and 6 share this table.
            if (modeControlRead == 5 || modeControlRead == 6)
            {
                if (nameValue == "активная мощность прямого направления")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 60;
                        ret[1] = 10800;
                    }

                }
                if (nameValue == "максимальный ток")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 60;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "максимальное напряжение")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 10800;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "магнитное поле")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "небаланс токов")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 10800;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "максимальная температура")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 5;
                        ret[1] = 60;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "вскрытие клеммной и приборной крышек")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = 60;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "лимит энергии A+ по тарифу 1")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {
                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "лимит энергии A+ по тарифу 2")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {

                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "лимит энергии A+ по тарифу 3")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {

                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
                if (nameValue == "лимит энергии A+ по тарифу 4")
                {
                    if (tbxText == "Минимальная длительность превышения порога")
                    {
                        ret[0] = 1;
                        ret[1] = UInt32.MaxValue;
                    }
                    if (tbxText == "Минимальная длительность снижения порога")
                    {

                        ret[0] = 60;
                        ret[1] = 10800;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Handles leaving the attribute 6 box, which holds the минимальная длительность превышения
        /// порога. It refuses input until modeControlRead is non-negative and a parameter is
        /// chosen, clearing the box in either case. An integer is then checked against the range
        /// from DiapazonMaxLong, with both ends inclusive. Example: for "максимальная температура"
        /// in mode 1 the range is 5..60, so "3" is cleared with a message and "30" stays.
        /// </summary>
        private void TbxAttribut6_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (modeControlRead < 0)
            {
                MessageBox.Show("Не считан режим контроля.Запись атрибутов невозможна", "Внимание!!!");
                textBox.Text = "";
                return;
            }
            // Once the mode has been read, leaving an empty box does nothing, so an empty field is
            // allowed.
            if (string.IsNullOrEmpty(textBox.Text)) return;
            if (string.IsNullOrEmpty(cmbTypeLimitersSave.Text))
            {
                MessageBox.Show("Не выбран параметр для записи атрибутов", "Внимание!!!");
                textBox.Text = "";
                return;
            }
            // The range check runs only when the sender's Name is tbxAttribut6. For any other
            // sender the handler ends after the common checks.
            if (textBox.Name == "tbxAttribut6")
            {
                if (Int32.TryParse(textBox.Text, out int result))
                {
                    uint[] range = DiapazonMaxLong(cmbTypeLimitersSave.Text, "Минимальная длительность превышения порога");
                    if (range == null)
                    {
                        MessageBox.Show("Для Минимальная длительность превышения порога не определены значения порогов величины", "Внимание!!!");
                        textBox.Text = "";
                        return;
                    }
                    // A {0, 0} range from an unmatched label lets only 0 through.
                    if (range.Length == 2)
                    {
                        // Comparing the int with uint bounds promotes both to long. A negative
                        // entry therefore falls below range[0] instead of wrapping to a large
                        // unsigned value.
                        if ((result < range[0]) || (result > range[1]))
                        {
                            MessageBox.Show("Для " + cmbTypeLimitersSave.Text + "  Минимальная длительность превышения порога должна быть в интервале (" +
                                range[0].ToString() + " - " + range[1].ToString() + ") с", "Внимание!!!");
                            textBox.Text = "";
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Для Минимальная длительность превышения порога должна быть целым числом", "Внимание!!!");
                    textBox.Text = "";
                    return;
                }
            }
        }

        /// <summary>
        /// Empty handler: leaving the attribute 7 box performs no check here.
        /// </summary>
        private void TbxAttribut7_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Empty handler: changing the selected tab triggers nothing here.
        /// </summary>
        private void TbcMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Decodes the same fixed sample frame as BtnTestSave_Click and discards the result, so the
        /// two handlers do identical work.
        /// </summary>
        private void BtnDecodeScriptSample_Click(object sender, RoutedEventArgs e)
        {
            DecoderClass9.analysis09_00_00_10_00_106_255_02("7E A0 61 61 02 31 B8 E4 7B E6 E7 00 C4 01 C1 00 01 03 " +
                                                            "02 02 12 00 01 01 01 02 05 16 01 12 00 01 09 06 00 00 60 03 0A FF 0F 03 0F 00 " +
                                                            "02 02 12 00 02 01 01 02 05 16 01 12 00 01 09 06 00 00 60 03 0A FF 0F 03 0F 01 " +
                                                            "02 02 12 00 02 01 01 02 05 16 01 12 00 01 09 06 00 00 60 03 0A FF 0F 03 0F 02 A6 0F 7E");
        }
        /// <summary>
        /// Splits a '$'-separated record of exactly six fields into a labelled one-line
        /// description. As a side effect it stores the fourth field in obisCodAction. Example:
        /// "s$1$9$A B$0$p" returns "script_identifier: s service_id:1 class_id:9 logical_name:A B
        /// index: 0 parameter:p" and sets obisCodAction to "AB". Any other field count returns an
        /// empty string and leaves obisCodAction unchanged.
        /// </summary>
        string SeparationStructure(string t)
        {
            string answer = string.Empty;
            string[] par = t.Split('$');
            if (par.Length == 6)
            {
                string ret = "script_identifier: "+par[0] +  " service_id:" + par[1] + " class_id:" + par[2] + " logical_name:" 
                    + par[3] + " index: " + par[4] + " parameter:" + par[5];
                // The shared field gets the logical name with every space removed, while the
                // returned text keeps the spaces as they were.
                obisCodAction = par[3]; obisCodAction = obisCodAction.Replace(" ", "");
                return ret;
            }
            return string.Empty;
        }

        /// <summary>
        /// Empty handler: loading the tab control triggers nothing here.
        /// </summary>
        private void TbcMain_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Empty handler: a left mouse press on the tab control is not intercepted here.
        /// </summary>
        private void TbcMain_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }
    }
}
