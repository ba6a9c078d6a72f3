/*
 * Validates the limiter form, turns each filled attribute box for the selected limiter into a
 * parameter-write stCommand, and sends the whole list to the meter in one asynchronous batch. The
 * handler depends on page state read earlier: multiple scales thresholds, modeControlRead selects
 * duration ranges and labels, typeValue and typeValueDuration choose the payload encoding, and
 * Unom picks the energy limits. Commands go from the matching limiter block into
 * CreateCommnadHDLC, which frames them with the addresses held in argument, and ClassTasks runs
 * the frames after an association test. A continuation then decodes every answer with
 * AnalysisAnswer and uses the attribute number of each written command to choose the result box.
 */
using DecoderLibrary;
using DefinitionLibrary;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;  //DataTable
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TPLLibrary;

namespace alsaVia
{
    public partial class LoadmanagmentPage : Page
    {
        /// <summary>
        /// Handler for the save-limiters button. It checks the form state, builds one write command
        /// per filled attribute box for the chosen limiter, sends them all in one batch over the
        /// meter connection, and then writes each reply into the result box for its attribute.
        /// </summary>
        private void BtnSaveLimiters_Click(object sender, RoutedEventArgs e)
        {
            // Thresholds in attributes 4 and 5 are divided by this multiplier before encoding, so
            // a zero multiplier would give an infinite or NaN value. Saving is refused until the
            // multiplier is known.
            if (multiple == 0.0)
            {
                // The multiplier check comes before the result boxes are cleared, so when it fails
                // the replies from an earlier save stay on screen and nothing else on the form
                // changes.
                MessageBox.Show("Не определен множитель для вычисление 3,4,5 аттрибутов ", "Внимание!!!");
                return;
            }
            // The result boxes are cleared before anything else so that replies from an earlier
            // save are not mixed with this one. This runs even if a later check aborts the save.
            tbx4ResultRead.Text = string.Empty;
            // Only the result boxes for attributes 4 to 7 and for the action attribute 11 are
            // cleared here. The attribute 3 result box keeps its old text, except when the
            // magnetic field block clears it further down.
            tbx5ResultRead.Text = string.Empty;
            tbx6ResultRead.Text = string.Empty;
            tbx7ResultRead.Text = string.Empty;
            tbx11ResultRead.Text = string.Empty;
            // A value of 1 means another meter exchange is already in progress. Starting a second
            // batch on the same connection is refused.
            if (BasicClass.executionThread == 1)
            {
                // Nothing in this handler sets BasicClass.executionThread; the value is only read
                // here. A save refused at this point has already emptied the result boxes above.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // The duration ranges from GetDiapason and the label from GetName7Attribut both depend
            // on the control mode read from the meter. A negative value means it has not been read
            // yet, so no range could be checked.
            if (modeControlRead < 0)
            {
                // Every later GetDiapason and GetName7Attribut call receives modeControlRead
                // unchanged, so this single mode value decides all duration ranges and attribute 7
                // labels used in this click. Zero and positive values pass this check.
                MessageBox.Show("Предварительно требуется считать Режим управления", "Внимание!!!");
                return;
            }
            // typeValue is the type tag that is put in front of every threshold value. With no
            // tag, none of the encoding branches below would set a value.
            if (string.IsNullOrEmpty(typeValue))
            {
                // Each encoding branch compares typeValue with an exact two-character string such
                // as "06" or "14", so a tag with different case, extra spaces or an unlisted code
                // passes this check but matches no branch later.
                MessageBox.Show("Не определен тип величины для записи ", "Внимание!!!");
                return;
            }
            // An empty combo text would match none of the limiter blocks below and nothing would
            // be built, so the check stops the save with a message instead.
            if (string.IsNullOrEmpty(cmbTypeLimitersSave.Text))
            {
                MessageBox.Show("Не выбран параметр для записи атрибутов", "Внимание!!!");
                return;
            }
            // The save is refused only when every attribute box, both action boxes and
            // obisCodAction are all empty. One filled box is enough to continue.
            if (string.IsNullOrEmpty(tbxAttribut3.Text) && string.IsNullOrEmpty(tbxAttribut4.Text) && string.IsNullOrEmpty(tbxAttribut5.Text) && string.IsNullOrEmpty(tbxAttribut6.Text) && string.IsNullOrEmpty(tbxAttribut7.Text) && string.IsNullOrEmpty(typeAction.Text) && string.IsNullOrEmpty(typeAction1.Text) && string.IsNullOrEmpty(obisCodAction))
            {
                // The emptiness test does not look at which limiter is selected, so a filled box
                // that the chosen limiter never reads, such as attribute 3 for active power, is
                // enough to get past it, and the batch that follows can then hold no commands.
                MessageBox.Show("Не выбраны атрибуты для записи ", "Внимание!!!");
                return;
            }
            // Commands are collected here and sent together after validation. A box that fails its
            // range check and only shows a message without returning is simply left out, so the
            // batch can hold fewer commands than there are filled boxes.
            List<stCommand> commands = new List<stCommand>();
            // Each limiter block is chosen by an exact match on the combo box text, so these
            // strings must stay identical to the combo items. At most one block matches per click.
            if (cmbTypeLimitersSave.Text == "активная мощность прямого направления")
            {
                // Within each block the attributes are handled in a fixed order, the threshold
                // attributes first, then 6, 7 and the action attribute 11, so commands enter the
                // list, and reach the frame builder, in that order.
                if (!string.IsNullOrEmpty(tbxAttribut4.Text))
                {
                    // float.TryParse follows the current culture, so whether a comma or a point is
                    // accepted as the decimal separator depends on system settings. Returning here
                    // discards every command already built, because the list is only sent at the
                    // end of the handler.
                    if (!float.TryParse(tbxAttribut4.Text, out var value))
                    {
                        MessageBox.Show("активная мощность должна быть числом ", "Внимание!!!");
                        return;
                    }
                    // Both bounds are inclusive, so 0 and 167772.15 are accepted. An out-of-range
                    // power threshold returns and abandons the whole save, not just this one
                    // attribute.
                    if (value > 167772.15 || value < 0)
                    {
                        MessageBox.Show("активная мощность в в пределах 0..167772,15", "Внимание!!!");
                        return;
                    }
                    // The entered value is in display units and is divided by the multiplier to
                    // get the raw meter value. The cast to int below drops the fraction. For
                    // example, 1234 with a multiplier of 10 gives 123.4, which is sent as 123.
                    value = (float)(value / multiple);
                    // The second argument of ObisEorLimitersAttribut is the attribute number being
                    // written: 3 to 7 for the values, 11 for the action pair. The same number
                    // comes back later through NumberAtribu to pick the result box.
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 4), 1);
                    // This flag marks the command as a parameter write rather than a read.
                    command.signSetParameters = 1;
                    // The value string is the type tag followed by the hex payload, and the tag
                    // decides the payload width. Tag 06 gets 4 bytes, 14 and 15 get 8 bytes, 03
                    // gets 1 byte, and 10 gets 2 bytes. A tag with no branch leaves the value
                    // unset.
                    if (typeValue == "06")
                    {
                        // The tag checks are separate if statements rather than else-if, but
                        // typeValue holds one string, so at most one branch assigns the payload.
                        // The int cast truncates toward zero, for example 99.9 after scaling
                        // becomes 99.
                        command.valueUanParameters = "06" + BasicClass.intToHex4byte((int)value);
                    }
                    if (typeValue == "14")
                    {
                        // Tags 14 and 15 share the 8-byte encoder and receive the same truncated
                        // int; only the leading tag text differs between them.
                        command.valueUanParameters = "14" + BasicClass.intToHex8byte((int)value);
                    }
                    if (typeValue == "15")
                    {
                        command.valueUanParameters = "15" + BasicClass.intToHex8byte((int)value);
                    }
                    if (typeValue == "03")
                    {
                        // Tag 03 carries a single yes/no byte, so only 0 and 1 are accepted. The
                        // check is made on the value already divided by the multiplier.
                        if ((int)value != 0 && (int)value != 1)
                        {
                            // For example, 10 typed with a multiplier of 10 becomes 1 and passes,
                            // and 5 typed with a multiplier of 10 becomes 0.5, which the cast
                            // turns into 0, so it also passes and is sent as 0.
                            MessageBox.Show("Для типа переменной 03 значение может быть 1(да) или 0(нет) ", "Внимание!!!");
                            // This return abandons the whole save, including commands already in
                            // the list, whereas range failures on the duration attributes only
                            // drop their own command.
                            return;
                        }
                        // After the test above, the truncated int handed to the 1-byte encoder is
                        // 0 or 1.
                        command.valueUanParameters = "03" + BasicClass.intToHex1byte((int)value);
                    }
                    if (typeValue == "17")
                    {
                        // Tag 17 is encoded from the float itself without converting it to int, so
                        // the fraction left after dividing by the multiplier is kept.
                        command.valueUanParameters = "17" + BasicClass.intToHexT17byte(value);
                    }
                    commands.Add(command);
                }
                // Attribute 5 repeats the attribute 4 rules: the same float parse, the same
                // inclusive 0..167772.15 range with an aborting return, the same scaling and the
                // same tag branches, including the float-based tag 17.
                if (!string.IsNullOrEmpty(tbxAttribut5.Text))
                {
                    if (!float.TryParse(tbxAttribut5.Text, out var value))
                    {
                        MessageBox.Show("активная мощность должна быть числом ", "Внимание!!!");
                        return;
                    }
                    if (value > 167772.15 || value < 0)
                    {
                        MessageBox.Show("активная мощность в в пределах 0..167772,15", "Внимание!!!");
                        return;
                    }
                    // Example: 500 typed with a multiplier of 0.5 gives 1000 and is sent as 1000,
                    // while 500 with a multiplier of 1000 gives 0.5, which the int cast below
                    // sends as 0.
                    value = (float)(value / multiple);
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 5), 1);
                    command.signSetParameters = 1;
                    if (typeValue == "06")
                    {
                        command.valueUanParameters = "06" + BasicClass.intToHex4byte((int)value);
                    }
                    if (typeValue == "14")
                    {
                        command.valueUanParameters = "14" + BasicClass.intToHex8byte((int)value);
                    }
                    if (typeValue == "15")
                    {
                        command.valueUanParameters = "15" + BasicClass.intToHex8byte((int)value);
                    }
                    if (typeValue == "03")
                    {
                        if ((int)value != 0 && (int)value != 1)
                        {
                            MessageBox.Show("Для типа переменной 03 значение может быть 1(да) или 0(нет) ", "Внимание!!!");
                            return;
                        }
                        command.valueUanParameters = "03" + BasicClass.intToHex1byte((int)value);
                    }
                    if (typeValue == "17")
                    {
                        command.valueUanParameters = "17" + BasicClass.intToHexT17byte(value);
                    }
                    commands.Add(command);
                }
                if (!string.IsNullOrEmpty(tbxAttribut6.Text))
                {
                    // GetDiapason returns the allowed minimum and maximum for this limiter,
                    // control mode and attribute number, as range[0] and range[1]. Both ends are
                    // inclusive here.
                    int[] range = GetDiapason("активная мощность прямого направления", modeControlRead, 6);
                    // Durations are parsed as uint, so negative or fractional input fails the
                    // parse and shows the "not a positive integer" message instead of being
                    // rounded.
                    if (uint.TryParse(tbxAttribut6.Text, out var value))
                    {
                        // range holds ints and value is a uint, so C# compares them as long
                        // values; a lower bound of 0 or less therefore admits 0, and the
                        // comparison never wraps around.
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 6), 1);
                            command.signSetParameters = 1;
                            // Durations use typeValueDuration rather than typeValue, because the
                            // duration attributes can have a different type tag from the threshold
                            // attributes.
                            if (typeValueDuration == "06")
                            {
                                // Convert.ToUInt32 parses the box text again instead of reusing
                                // value. Because uint.TryParse has already accepted the same text,
                                // this second parse yields the same number.
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                // Tag 14 converts the text through Convert.ToInt64 and tag 15
                                // through Convert.ToUInt64, so the encoder receives a signed or an
                                // unsigned 64-bit number; for text that already parsed as a uint
                                // both give the same value.
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                // Here the 0-or-1 test is made on the number as typed, since
                                // durations are never divided by the multiplier.
                                if (value != 0 && value != 1)
                                {
                                    MessageBox.Show("Для типа переменной 03 значение может быть 1(да) или 0(нет) ", "Внимание!!!");
                                    return;
                                }
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut6.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            // This message does not return, so an out-of-range duration only drops
                            // the attribute 6 command, and attribute 7, the action attribute and
                            // the send still go ahead.
                            MessageBox.Show("Минимальная длительность превышения порога для активной мощности в  должна лежать в пределах " + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        // Negative numbers, decimals, text with spaces between digits and values
                        // above 4294967295 all fail uint.TryParse and end up here; the save then
                        // continues without attribute 6.
                        MessageBox.Show("Минимальная длительность превышения порога.Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut7.Text))
                {
                    // Attribute 7 has a different meaning and label depending on the control mode.
                    // The returned text is used as the start of the range and parse messages.
                    string name7Attribut = GetName7Attribut(modeControlRead);
                    bool parsed = uint.TryParse(tbxAttribut7.Text, out var value);
                    // Attribute 7 is parsed first and its range is looked up afterwards; the
                    // limiter name passed to GetDiapason is the same text this block matched in
                    // the combo.
                    int[] range = GetDiapason("активная мощность прямого направления", modeControlRead, 7);
                    if (parsed)
                    {
                        // Both ends of the attribute 7 range are inclusive for active power.
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 7), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                if (value != 0 && value != 1)
                                {
                                    MessageBox.Show("Для типа переменной 03 значение может быть 1(да) или 0(нет) ", "Внимание!!!");
                                    return;
                                }
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut7.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            // The label from GetName7Attribut is followed directly by the two
                            // bounds with nothing added between them, so the wording of this
                            // message depends entirely on that label.
                            MessageBox.Show(name7Attribut + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        // Text that is not a whole non-negative number shows the label followed by
                        // this note and drops only attribute 7.
                        MessageBox.Show(name7Attribut + "Введено не целое положительное число", "Внимание!!!");
                    }
                }
                // The action attribute is written only when both action boxes are filled. Filling
                // just one of them writes nothing and shows no message.
                if (!string.IsNullOrEmpty(typeAction.Text) && !string.IsNullOrEmpty(typeAction1.Text))
                {
                    // Each action box is expected to hold a code followed by a comma and a
                    // description. Only the part before the first comma goes into the frame. Text
                    // without a comma is used whole.
                    string[] actionParts = typeAction.Text.Split(',');
                    // string.Split always returns at least one element, so index 0 exists even
                    // when the text has no comma. Spaces next to the comma are not trimmed and
                    // stay part of the code placed in the frame.
                    string[] action1Parts = typeAction1.Text.Split(',');
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 11), 1);
                    command.signSetParameters = 1;
                    // Attribute 11 is written as a structure that holds two entries. Each entry is
                    // a fixed prefix followed by the selected action code. The first code comes
                    // from typeAction and the second from typeAction1, and that order is kept in
                    // the frame.
                    command.valueUanParameters = "02 02 02 02 09 06 00 00 0A 00 6A FF 12 00" + actionParts[0] + "02 02 09 06 00 00 0A 00 6A FF 12 00" + action1Parts[0];
                    // One attribute 11 command carries both entries, so the two actions are
                    // written together rather than as two separate writes.
                    commands.Add(command);
                }
            }
            // Maximum current differs from active power in three ways: thresholds are parsed as
            // double, 0 and 167772.15 are themselves rejected, and a threshold out of range only
            // shows a message while the rest of the block still runs.
            if (cmbTypeLimitersSave.Text == "максимальный ток")
            {
                if (!string.IsNullOrEmpty(tbxAttribut4.Text))
                {
                    // For maximum current the threshold is parsed as double, so the division by
                    // the multiplier and the cast to int happen in double precision.
                    if (!double.TryParse(tbxAttribut4.Text, out var value))
                    {
                        // A threshold that is not a number still aborts the whole save here, even
                        // though an out-of-range one does not.
                        MessageBox.Show("максимальный ток должен быть числом", "Внимание!!!");
                        return;
                    }
                    // Both ends are exclusive here, so 0 and 167772.15 themselves are rejected.
                    if (value > 0.0 && value < 167772.15)
                    {
                        // Example: 25.5 typed with a multiplier of 0.5 gives 51, which every
                        // int-based branch below sends as 51.
                        value /= multiple;
                        stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 4), 1);
                        command.signSetParameters = 1;
                        // This block has no tag 17 branch, so with tag 17 the command reaches the
                        // list without a payload assigned here.
                        if (typeValue == "06")
                        {
                            command.valueUanParameters = "06" + BasicClass.intToHex4byte((int)value);
                        }
                        if (typeValue == "14")
                        {
                            command.valueUanParameters = "14" + BasicClass.intToHex8byte((int)value);
                        }
                        if (typeValue == "15")
                        {
                            command.valueUanParameters = "15" + BasicClass.intToHex8byte((int)value);
                        }
                        if (typeValue == "03")
                        {
                            // The 0-or-1 test uses the scaled value, in the same way as for active
                            // power.
                            if ((int)value != 0 && (int)value != 1)
                            {
                                MessageBox.Show("Для типа переменной 03 значение может быть 1(да) или 0(нет) ", "Внимание!!!");
                                return;
                            }
                            // The byte itself is converted from the original box text through
                            // Convert.ToInt32, not from the scaled value tested just above.
                            command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut4.Text));
                        }
                        commands.Add(command);
                    }
                    else
                    {
                        // Because this branch only shows a message, an out-of-range maximum
                        // current skips attribute 4 alone and the remaining attributes are still
                        // processed.
                        MessageBox.Show("максимальный ток в пределах 0..167772,15", "Внимание!!!");
                    }
                }
                // Attribute 5 follows the attribute 4 rules of this block: a double parse that
                // aborts on non-numeric text, exclusive 0..167772.15 bounds, scaling by the
                // multiplier and an int payload.
                if (!string.IsNullOrEmpty(tbxAttribut5.Text))
                {
                    if (!double.TryParse(tbxAttribut5.Text, out var value))
                    {
                        MessageBox.Show("небаланс токов в пределах должен быть числом", "Внимание!!!");
                        return;
                    }
                    if (value > 0.0 && value < 167772.15)
                    {
                        value /= multiple;
                        stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 5), 1);
                        command.signSetParameters = 1;
                        if (typeValue == "06")
                        {
                            command.valueUanParameters = "06" + BasicClass.intToHex4byte((int)value);
                        }
                        if (typeValue == "14")
                        {
                            command.valueUanParameters = "14" + BasicClass.intToHex8byte((int)value);
                        }
                        if (typeValue == "15")
                        {
                            command.valueUanParameters = "15" + BasicClass.intToHex8byte((int)value);
                        }
                        if (typeValue == "03")
                        {
                            if ((int)value != 0 && (int)value != 1)
                            {
                                MessageBox.Show("Для типа переменной 03 значение может быть 1(да) или 0(нет) ", "Внимание!!!");
                                return;
                            }
                            command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut5.Text));
                        }
                        commands.Add(command);
                    }
                    else
                    {
                        MessageBox.Show("небаланс токов в пределах 0..167772,15", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut6.Text))
                {
                    // For maximum current the upper end of the attribute 6 range is exclusive,
                    // unlike the other limiters.
                    int[] range = GetDiapason("максимальный ток", modeControlRead, 6);
                    // Example: if GetDiapason returned 1 and 60 for this mode, values 1 to 59
                    // would be written and 60 would get the range message.
                    if (uint.TryParse(tbxAttribut6.Text, out var value))
                    {
                        if (value >= range[0] && value < range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 6), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                if (value != 0 && value != 1)
                                {
                                    MessageBox.Show("Для типа переменной 03 значение может быть 1(да) или 0(нет) ", "Внимание!!!");
                                    return;
                                }
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut6.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            // The message does not return, so attribute 7 and the action attribute
                            // are still processed.
                            MessageBox.Show("Минимальная длительность превышения порога должна лежать в пределах " + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Минимальная длительность превышения порога.Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut7.Text))
                {
                    // Here the label and the range are both obtained before the parse, and the
                    // range check below is inclusive at both ends.
                    string name7Attribut = GetName7Attribut(modeControlRead);
                    int[] range = GetDiapason("максимальный ток", modeControlRead, 7);
                    if (uint.TryParse(tbxAttribut7.Text, out var value))
                    {
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 7), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                if (value != 0 && value != 1)
                                {
                                    MessageBox.Show("Для типа переменной 03 значение может быть 1(да) или 0(нет) ", "Внимание!!!");
                                    return;
                                }
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut7.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show(name7Attribut + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        // A parse failure shows the label and the note and drops only attribute 7;
                        // the batch is still sent.
                        MessageBox.Show(name7Attribut + " Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(typeAction.Text) && !string.IsNullOrEmpty(typeAction1.Text))
                {
                    string[] actionParts = typeAction.Text.Split(',');
                    string[] action1Parts = typeAction1.Text.Split(',');
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 11), 1);
                    command.signSetParameters = 1;
                    command.valueUanParameters = "02 02 02 02 09 06 00 00 0A 00 6A FF 12 00" + actionParts[0] + "02 02 09 06 00 00 0A 00 6A FF 12 00" + action1Parts[0];
                    commands.Add(command);
                }
            }
            if (cmbTypeLimitersSave.Text == "максимальное напряжение")
            {
                // Maximum voltage has no threshold attributes 3, 4 or 5. Their boxes are cleared
                // and disabled, so only the duration and action attributes can be written for this
                // limiter.
                tbxAttribut3.Text = string.Empty;
                // Text typed into attributes 3 to 5 before clicking is discarded when this block
                // runs. In this handler only the temperature, cover opening and energy blocks set
                // these boxes enabled again.
                tbxAttribut3.IsEnabled = false;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut5.IsEnabled = false;
                if (!string.IsNullOrEmpty(tbxAttribut6.Text))
                {
                    // GetDiapason is called with a literal limiter name rather than the combo
                    // text, so the literal must match the names that GetDiapason knows.
                    int[] range = GetDiapason("максимальное напряжение", modeControlRead, 6);
                    GetName7Attribut(modeControlRead);
                    if (uint.TryParse(tbxAttribut6.Text, out var value))
                    {
                        // The duration range for maximum voltage is inclusive at both ends.
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 6), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut6.Text));
                            }
                            // This block encodes tag 03 without a 0-or-1 test; the typed number
                            // goes through Convert.ToInt32 straight to the 1-byte encoder.
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut6.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            // An out-of-range value here only drops attribute 6, while a value
                            // that fails to parse aborts the whole save just below.
                            MessageBox.Show("Минимальная длительность превышения порога должна лежать в пределах " + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Минимальная длительность превышения порога.Введено не целое положительное число", "Внимание!!!");
                        // An unparsable attribute 6 duration for maximum voltage aborts the whole
                        // save, so nothing in the batch is sent. The other limiters only show the
                        // message and continue.
                        return;
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut7.Text))
                {
                    // Attribute 7 for maximum voltage looks up its range before the label, and
                    // both are obtained before the parse.
                    int[] range = GetDiapason("максимальное напряжение", modeControlRead, 7);
                    string name7Attribut = GetName7Attribut(modeControlRead);
                    if (uint.TryParse(tbxAttribut7.Text, out var value))
                    {
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 7), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut7.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show(name7Attribut + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        // Unlike the other limiters, this parse message does not start with the
                        // attribute 7 label, and it does not abort the save.
                        MessageBox.Show(" Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(typeAction.Text) && !string.IsNullOrEmpty(typeAction1.Text))
                {
                    string[] actionParts = typeAction.Text.Split(',');
                    string[] action1Parts = typeAction1.Text.Split(',');
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 11), 1);
                    command.signSetParameters = 1;
                    command.valueUanParameters = "02 02 02 02 09 06 00 00 0A 00 6A FF 12 00" + actionParts[0] + "02 02 09 06 00 00 0A 00 6A FF 12 00" + action1Parts[0];
                    commands.Add(command);
                }
            }
            // The threshold boxes are cleared and disabled exactly as for maximum voltage.
            if (cmbTypeLimitersSave.Text == "магнитное поле")
            {
                // Magnetic field also has no threshold attributes. Its stale read results are
                // cleared too, so old values do not sit next to the boxes that are now disabled.
                tbxAttribut3.Text = string.Empty;
                tbxAttribut3.IsEnabled = false;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut5.IsEnabled = false;
                tbxAttribut3.Text = string.Empty;
                // The attribute 3 result box, which the start of the handler leaves alone, is
                // cleared here together with the others.
                tbx3ResultRead.Text = string.Empty;
                tbx4ResultRead.Text = string.Empty;
                tbx5ResultRead.Text = string.Empty;
                tbx6ResultRead.Text = string.Empty;
                tbx7ResultRead.Text = string.Empty;
                if (!string.IsNullOrEmpty(tbxAttribut6.Text))
                {
                    // Attribute 6 for magnetic field is checked against an inclusive range, and
                    // both parse and range failures only drop this attribute.
                    int[] range = GetDiapason("магнитное поле", modeControlRead, 6);
                    if (uint.TryParse(tbxAttribut6.Text, out var value))
                    {
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 6), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                // As for maximum voltage, tag 03 is encoded from the typed number
                                // without a 0-or-1 test.
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut6.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Минимальная длительность превышения порога должна лежать в пределах " + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Минимальная длительность превышения порога.Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut7.Text))
                {
                    bool parsed = uint.TryParse(tbxAttribut7.Text, out var value);
                    string name7Attribut = GetName7Attribut(modeControlRead);
                    int[] range = GetDiapason("магнитное поле", modeControlRead, 7);
                    // Example for the check below: with 0 and 255 from GetDiapason, a typed 0 is
                    // refused with the range message and 1 to 255 are written.
                    if (parsed)
                    {
                        // Here the lower end of the attribute 7 range is exclusive, so range[0]
                        // itself is rejected.
                        if (value > range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 7), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut7.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show(name7Attribut + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show(name7Attribut + " Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(typeAction.Text) && !string.IsNullOrEmpty(typeAction1.Text))
                {
                    string[] actionParts = typeAction.Text.Split(',');
                    string[] action1Parts = typeAction1.Text.Split(',');
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 11), 1);
                    command.signSetParameters = 1;
                    command.valueUanParameters = "02 02 02 02 09 06 00 00 0A 00 6A FF 12 00" + actionParts[0] + "02 02 09 06 00 00 0A 00 6A FF 12 00" + action1Parts[0];
                    commands.Add(command);
                }
            }
            // Current imbalance is the only block that writes attribute 3, and its threshold range
            // of 0..42949673 differs from the power and current limits.
            if (cmbTypeLimitersSave.Text == "небаланс токов")
            {
                // For current imbalance, attribute 3 is taken as an integer without scaling.
                if (!string.IsNullOrEmpty(tbxAttribut3.Text) && !uint.TryParse(tbxAttribut3.Text, out _))
                {
                    // The message does not return, so attributes 4 to 7 and the action attribute
                    // of this block are still processed.
                    MessageBox.Show("Небаланс токов.Введено не целое положительное число", "Внимание!!!");
                }
                else if (!string.IsNullOrEmpty(tbxAttribut3.Text))
                {
                    // The else-if runs only when the text parsed as a uint, and the value is
                    // encoded from the typed text with no multiplier and no range check.
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 3), 1);
                    command.signSetParameters = 1;
                    if (typeValue == "06")
                    {
                        command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut3.Text));
                    }
                    if (typeValue == "14")
                    {
                        command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut3.Text));
                    }
                    if (typeValue == "15")
                    {
                        command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut3.Text));
                    }
                    if (typeValue == "03")
                    {
                        command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut3.Text));
                    }
                    commands.Add(command);
                }
                if (!string.IsNullOrEmpty(tbxAttribut4.Text))
                {
                    // Unlike the power and current blocks, a threshold that is not a number only
                    // shows a message below and the save continues.
                    if (double.TryParse(tbxAttribut4.Text, out var value))
                    {
                        // The imbalance threshold must lie between 0 and 42949673 inclusive before
                        // scaling. The cast to uint below then drops the fraction of the scaled
                        // value.
                        if (value >= 0.0 && value <= 42949673.0)
                        {
                            // Example: 1234.5 with a multiplier of 10 gives 123.45, which the uint
                            // cast sends as 123.
                            value /= multiple;
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 4), 1);
                            command.signSetParameters = 1;
                            if (typeValue == "06")
                            {
                                // The uint cast lets a scaled value above the int range still be
                                // encoded for tags 06, 14 and 15; tag 03 below casts to int
                                // instead.
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte((uint)value);
                            }
                            if (typeValue == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte((uint)value);
                            }
                            if (typeValue == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte((uint)value);
                            }
                            if (typeValue == "03")
                            {
                                // Tag 03 in this block takes the scaled value cast to int, with no
                                // 0-or-1 test.
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte((int)value);
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Значение порога небаланса токов должно быть числом в пределах 0....42949673", "Внимание!!!");
                        }
                    }
                    else
                    {
                        // This branch covers text that double.TryParse rejects; attribute 4 is
                        // then left out and the block continues.
                        MessageBox.Show("Значение порога должно быть числом", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut5.Text))
                {
                    if (double.TryParse(tbxAttribut5.Text, out var value))
                    {
                        // Attribute 5 uses the same inclusive 0..42949673 range, scaling and uint
                        // cast as attribute 4, and also only shows messages on failure.
                        if (value >= 0.0 && value <= 42949673.0)
                        {
                            value /= multiple;
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 5), 1);
                            command.signSetParameters = 1;
                            if (typeValue == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte((uint)value);
                            }
                            if (typeValue == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte((uint)value);
                            }
                            if (typeValue == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte((uint)value);
                            }
                            if (typeValue == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte((int)value);
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Значение порога небаланса токов должно быть числом в пределах 0....42949673", "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Значение порога должно быть числом", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut6.Text))
                {
                    int[] range = GetDiapason("небаланс токов", modeControlRead, 6);
                    if (uint.TryParse(tbxAttribut6.Text, out var value))
                    {
                        // Both ends of the attribute 6 range are inclusive for current imbalance.
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 6), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut6.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Минимальная длительность превышения порога должна лежать в пределах " + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Минимальная длительность превышения порога.Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut7.Text))
                {
                    string name7Attribut = GetName7Attribut(modeControlRead);
                    bool parsed = uint.TryParse(tbxAttribut7.Text, out var value);
                    int[] range = GetDiapason("небаланс токов", modeControlRead, 7);
                    // The parse result is stored first, and the label and range are obtained
                    // before it is tested.
                    if (parsed)
                    {
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 7), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut7.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show(name7Attribut + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show(name7Attribut + " Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(typeAction.Text) && !string.IsNullOrEmpty(typeAction1.Text))
                {
                    string[] actionParts = typeAction.Text.Split(',');
                    string[] action1Parts = typeAction1.Text.Split(',');
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 11), 1);
                    command.signSetParameters = 1;
                    command.valueUanParameters = "02 02 02 02 09 06 00 00 0A 00 6A FF 12 00" + actionParts[0] + "02 02 09 06 00 00 0A 00 6A FF 12 00" + action1Parts[0];
                    commands.Add(command);
                }
            }
            // Temperature thresholds are limited to at most 150 before scaling, and this is the
            // only block with branches for tags 10 and 0F.
            if (cmbTypeLimitersSave.Text == "максимальная температура")
            {
                // Temperature re-enables the threshold boxes that the voltage and magnetic field
                // limiters may have disabled. Attribute 3 is still cleared and is not written.
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut3.Text = string.Empty;
                if (!string.IsNullOrEmpty(tbxAttribut4.Text))
                {
                    if (double.TryParse(tbxAttribut4.Text, out var value))
                    {
                        // The upper threshold of attribute 4 must be above 0 and at most 150. The
                        // lower threshold of attribute 5 also accepts 0.
                        if (value <= 150.0 && value > 0.0)
                        {
                            // Example: 75 typed with a multiplier of 0.5 gives 150, sent as 150;
                            // 75 with a multiplier of 1 is sent as 75.
                            value /= multiple;
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 4), 1);
                            command.signSetParameters = 1;
                            // Tag 10 is a 2-byte value and appears only for temperature.
                            if (typeValue == "10")
                            {
                                command.valueUanParameters = "10" + BasicClass.intToHex2byte((int)value);
                            }
                            if (typeValue == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte((int)value);
                            }
                            if (typeValue == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte((int)value);
                            }
                            if (typeValue == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte((int)value);
                            }
                            if (typeValue == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte((int)value);
                            }
                            if (typeValue == "0F")
                            {
                                // Tag 0F is a signed byte. It is taken from the raw text, not from
                                // the scaled value. If the text does not fit -128..127, a message
                                // is shown, but the command is still added with whatever value it
                                // already had.
                                if (sbyte.TryParse(tbxAttribut4.Text, out var temperature))
                                {
                                    // The text must already be above 0 and at most 150, so only
                                    // whole numbers from 1 to 127 reach this encoder; 130 passes
                                    // the range check but fails the sbyte parse, and 25.5 fails it
                                    // as well.
                                    string hex = BasicClass.intToHex1byte(temperature);
                                    command.valueUanParameters = "0F" + hex;
                                }
                                else
                                {
                                    MessageBox.Show("Значение температуры должно быть в пределах -128 127");
                                }
                            }
                            // With tag 0F the payload comes from the text, so the multiplier
                            // applied above has no effect on what is sent.
                            commands.Add(command);
                        }
                        else
                        {
                            // An out-of-range temperature threshold only drops attribute 4; the
                            // remaining attributes are still processed.
                            MessageBox.Show("Значение порога должно быть числом в пределах от 0 до 150", "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Значение порога должно быть числом в пределах от 0 до 150", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut5.Text))
                {
                    if (double.TryParse(tbxAttribut5.Text, out var value))
                    {
                        if (value <= 150.0 && value >= 0.0)
                        {
                            value /= multiple;
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 5), 1);
                            command.signSetParameters = 1;
                            // Attribute 5 has a tag 10 branch but no tag 0F branch, so with tag 0F
                            // no payload is assigned here before the command is added.
                            if (typeValue == "10")
                            {
                                command.valueUanParameters = "10" + BasicClass.intToHex2byte((int)value);
                            }
                            if (typeValue == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte((int)value);
                            }
                            if (typeValue == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte((int)value);
                            }
                            if (typeValue == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte((int)value);
                            }
                            if (typeValue == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte((int)value);
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Значение порога должно быть числом в пределах от 0 до 150", "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Значение порога должно быть числом в пределах от 0 до 150", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut6.Text))
                {
                    // Both ends of the attribute 6 range are inclusive for temperature.
                    int[] range = GetDiapason("максимальная температура", modeControlRead, 6);
                    if (uint.TryParse(tbxAttribut6.Text, out var value))
                    {
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 6), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut6.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Минимальная длительность превышения порога должна лежать в пределах " + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Минимальная длительность превышения порога.Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut7.Text))
                {
                    string name7Attribut = GetName7Attribut(modeControlRead);
                    // Here the range is looked up only after the parse has succeeded, so a
                    // non-numeric box never calls GetDiapason.
                    if (uint.TryParse(tbxAttribut7.Text, out var value))
                    {
                        int[] range = GetDiapason("максимальная температура", modeControlRead, 7);
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 7), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut7.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show(name7Attribut + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        // The parse message for temperature attribute 7 does not include the
                        // label, and it does not stop the save.
                        MessageBox.Show("Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(typeAction.Text) && !string.IsNullOrEmpty(typeAction1.Text))
                {
                    string[] actionParts = typeAction.Text.Split(',');
                    string[] action1Parts = typeAction1.Text.Split(',');
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 11), 1);
                    command.signSetParameters = 1;
                    command.valueUanParameters = "02 02 02 02 09 06 00 00 0A 00 6A FF 12 00" + actionParts[0] + "02 02 09 06 00 00 0A 00 6A FF 12 00" + action1Parts[0];
                    commands.Add(command);
                }
            }
            if (cmbTypeLimitersSave.Text == "вскрытие клеммной и приборной крышек")
            {
                // The threshold boxes are re-enabled and attribute 3 is cleared, as in the
                // temperature block; the multiplier is not used anywhere in this block.
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut3.Text = string.Empty;
                // Cover opening attributes 4 and 5 are yes/no flags. Only 0 and 1 are sent, and
                // they are not scaled by the multiplier.
                if (!string.IsNullOrEmpty(tbxAttribut4.Text) && uint.TryParse(tbxAttribut4.Text, out var flagValue))
                {
                    // Reaching this test needs both a filled box and a successful parse in the
                    // same condition, so a non-numeric attribute 4 is skipped with no message,
                    // while attribute 5 below reports the same case.
                    if (flagValue == 1 || flagValue == 0)
                    {
                        stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 4), 1);
                        command.signSetParameters = 1;
                        if (typeValue == "06")
                        {
                            command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut4.Text));
                        }
                        if (typeValue == "14")
                        {
                            command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut4.Text));
                        }
                        if (typeValue == "15")
                        {
                            command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut4.Text));
                        }
                        if (typeValue == "03")
                        {
                            command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut4.Text));
                        }
                        commands.Add(command);
                    }
                    else
                    {
                        MessageBox.Show("Значение должно быть числом 0 (нет) или 1 (да)", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut5.Text))
                {
                    // Attribute 5 also accepts only 0 or 1, and both a failed parse and any other
                    // number show the same message without stopping the save.
                    if (uint.TryParse(tbxAttribut5.Text, out var value))
                    {
                        if (value == 1 || value == 0)
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 5), 1);
                            command.signSetParameters = 1;
                            if (typeValue == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut5.Text));
                            }
                            if (typeValue == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut5.Text));
                            }
                            if (typeValue == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut5.Text));
                            }
                            if (typeValue == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut5.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Значение должно быть числом 0 (нет) или 1 (да)", "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Значение должно быть числом 0 (нет) или 1 (да)", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut6.Text))
                {
                    int[] range = GetDiapason("вскрытие клеммной и приборной крышек", modeControlRead, 6);
                    if (uint.TryParse(tbxAttribut6.Text, out var value))
                    {
                        // Both ends of the attribute 6 range are inclusive for cover opening.
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 6), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut6.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Минимальная длительность превышения порога должна лежать в пределах " + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Минимальная длительность превышения порога.Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut7.Text))
                {
                    bool parsed = uint.TryParse(tbxAttribut7.Text, out var value);
                    string name7Attribut = GetName7Attribut(modeControlRead);
                    int[] range = GetDiapason("вскрытие клеммной и приборной крышек", modeControlRead, 7);
                    if (parsed)
                    {
                        if (value >= range[0] && value <= range[1])
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 7), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut7.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut7.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            // This block adds its own connecting words between the label and the
                            // bounds, which the other limiter blocks leave out.
                            MessageBox.Show(name7Attribut + " должна лежать в пределах " + range[0].ToString() + "..." + range[1].ToString(), "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show(name7Attribut + "Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(typeAction.Text) && !string.IsNullOrEmpty(typeAction1.Text))
                {
                    string[] actionParts = typeAction.Text.Split(',');
                    string[] action1Parts = typeAction1.Text.Split(',');
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 11), 1);
                    command.signSetParameters = 1;
                    command.valueUanParameters = "02 02 02 02 09 06 00 00 0A 00 6A FF 12 00" + actionParts[0] + "02 02 09 06 00 00 0A 00 6A FF 12 00" + action1Parts[0];
                    commands.Add(command);
                }
            }
            // Four tariff entries share one block. The tariff itself is carried only by the combo
            // text passed to ObisEorLimitersAttribut.
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 1" || cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 2" || cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 3" || cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 4")
            {
                // The threshold boxes are re-enabled and attribute 3 is cleared, as in the
                // temperature block.
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut3.Text = string.Empty;
                if (!string.IsNullOrEmpty(tbxAttribut4.Text))
                {
                    if (double.TryParse(tbxAttribut4.Text, out var value))
                    {
                        // inRange starts true and can only be cleared, so when Unom holds both
                        // substrings a value must meet both limits. Example: 500000000 is accepted
                        // when Unom contains only "230" and refused when it contains "57".
                        bool inRange = true;
                        // The allowed energy range depends on the nominal voltage text. Both
                        // checks are substring tests, so when Unom contains both "57" and "230",
                        // both limits apply. When it contains neither, no range check is made.
                        if (Unom.Contains("57"))
                        {
                            if (value > 429496729.0 || value < 20.0)
                            {
                                MessageBox.Show("лимит энергии A + по тарифу ( 20..429496729 ) Вт*ч", "Внимание!!!");
                                inRange = false;
                            }
                        }
                        if (Unom.Contains("230"))
                        {
                            if (value > 10000000000.0 || value < 20.0)
                            {
                                MessageBox.Show("лимит энергии A + по тарифу ( 20..10000000000) Вт*ч", "Внимание!!!");
                                inRange = false;
                            }
                        }
                        // The command for attribute 4 is built whether or not the value is in
                        // range, but it is added to the batch only when inRange is still true.
                        value /= multiple;
                        stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 4), 1);
                        command.signSetParameters = 1;
                        if (typeValue == "06")
                        {
                            // The cast to uint drops the fraction of the scaled value. For
                            // example, 1500.7 Wh with a multiplier of 1 is sent as 1500.
                            command.valueUanParameters = "06" + BasicClass.intToHex4byte((uint)value);
                        }
                        if (typeValue == "14")
                        {
                            command.valueUanParameters = "14" + BasicClass.intToHex8byte((uint)value);
                        }
                        if (typeValue == "15")
                        {
                            command.valueUanParameters = "15" + BasicClass.intToHex8byte((uint)value);
                        }
                        if (typeValue == "03")
                        {
                            command.valueUanParameters = "03" + BasicClass.intToHex1byte((int)value);
                        }
                        // An out-of-range value has already shown its message, so leaving the
                        // command out only means attribute 4 is not written; the save goes on.
                        if (inRange)
                        {
                            commands.Add(command);
                        }
                    }
                    else
                    {
                        // A non-numeric attribute 4 shows this message and the block continues
                        // with attribute 5.
                        MessageBox.Show("лимит энергии A + по тарифу  должен числом ", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut5.Text))
                {
                    if (double.TryParse(tbxAttribut5.Text, out var value))
                    {
                        bool inRange = true;
                        // For attribute 5 the "57" limit is 20..19999999, far tighter than the
                        // attribute 4 limit, while "230" keeps the same upper bound as attribute
                        // 4.
                        if (Unom.Contains("57"))
                        {
                            if (value > 19999999.0 || value < 20.0)
                            {
                                MessageBox.Show("лимит энергии A + по тарифу ( 20..19999999 ) Вт*ч", "Внимание!!!");
                                inRange = false;
                            }
                        }
                        if (Unom.Contains("230"))
                        {
                            if (value > 10000000000.0 || value < 20.0)
                            {
                                MessageBox.Show("лимит энергии A + по тарифу ( 20..100000000 ) Вт*ч", "Внимание!!!");
                                inRange = false;
                            }
                        }
                        // For attribute 5, the scaling and the command are skipped entirely when
                        // the value is out of range.
                        if (inRange)
                        {
                            // Example: 1500 with a multiplier of 1 is sent as 1500, and 1500 with
                            // a multiplier of 10 gives 150.
                            value /= multiple;
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 5), 1);
                            command.signSetParameters = 1;
                            if (typeValue == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte((uint)value);
                            }
                            if (typeValue == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte((uint)value);
                            }
                            if (typeValue == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte((uint)value);
                            }
                            if (typeValue == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte((int)value);
                            }
                            commands.Add(command);
                        }
                    }
                    else
                    {
                        MessageBox.Show("лимит энергии A + по тарифу вне дипазона ", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut6.Text))
                {
                    // The attribute 6 box for energy limits is overwritten with "1" before it is
                    // parsed, so what the user typed there is replaced.
                    uint value = 1u;
                    tbxAttribut6.Text = "1";
                    // The text was just set to "1", so the parse yields 1 and the equality test
                    // passes; a filled attribute 6 box therefore always produces a write of the
                    // value 1.
                    if (uint.TryParse(tbxAttribut6.Text, out value))
                    {
                        if (value == 1)
                        {
                            stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 6), 1);
                            command.signSetParameters = 1;
                            if (typeValueDuration == "06")
                            {
                                command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "14")
                            {
                                command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "15")
                            {
                                command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut6.Text));
                            }
                            if (typeValueDuration == "03")
                            {
                                command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut6.Text));
                            }
                            commands.Add(command);
                        }
                        else
                        {
                            MessageBox.Show("Минимальная длительность превышения порога для имит энергии A + по тарифу 1 в  должна быть 1 сек", "Внимание!!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Минимальная длительность превышения порога.Введено не целое положительное число", "Внимание!!!");
                    }
                }
                if (!string.IsNullOrEmpty(tbxAttribut7.Text))
                {
                    // The attribute 7 box is also forced to "1" before it is encoded.
                    tbxAttribut7.Text = "1";
                    // No parse or range check is made for attribute 7 here; a non-empty box is all
                    // that is needed, and the written value is 1.
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 7), 1);
                    command.signSetParameters = 1;
                    if (typeValueDuration == "06")
                    {
                        command.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(tbxAttribut7.Text));
                    }
                    if (typeValueDuration == "14")
                    {
                        command.valueUanParameters = "14" + BasicClass.intToHex8byte(Convert.ToInt64(tbxAttribut7.Text));
                    }
                    if (typeValueDuration == "15")
                    {
                        command.valueUanParameters = "15" + BasicClass.intToHex8byte(Convert.ToUInt64(tbxAttribut7.Text));
                    }
                    if (typeValueDuration == "03")
                    {
                        command.valueUanParameters = "03" + BasicClass.intToHex1byte(Convert.ToInt32(tbxAttribut7.Text));
                    }
                    commands.Add(command);
                }
                if (!string.IsNullOrEmpty(typeAction.Text) && !string.IsNullOrEmpty(typeAction1.Text))
                {
                    string[] actionParts = typeAction.Text.Split(',');
                    string[] action1Parts = typeAction1.Text.Split(',');
                    stCommand command = stCommand.createStCommand(ObisEorLimitersAttribut(cmbTypeLimitersSave.Text, 11), 1);
                    command.signSetParameters = 1;
                    command.valueUanParameters = "02 02 02 02 09 06 00 00 0A 00 6A FF 12 00" + actionParts[0] + "02 02 09 06 00 00 0A 00 6A FF 12 00" + action1Parts[0];
                    commands.Add(command);
                }
            }
            // -1 stands for "not tested", so if there is no test delegate, the reconnect step
            // below is attempted.
            int connectResult = -1;
            // The test delegate receives both logging callbacks, and its integer result is also
            // written to the list box as plain text.
            if (argument.TestConnectProfil != null)
            {
                // A result of 0 counts as a working association; any other value leads to the
                // check below.
                connectResult = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                // The raw result code is logged before it is checked.
                argument.metodAddItemListBox(connectResult.ToString());
            }
            // When the association test did not return 0, the association is tested once more. If
            // that also fails, the save stops before anything is sent.
            if (connectResult != 0 && argument.ReconnectProfil != null)
            {
                int reconnectResult = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(reconnectResult.ToString());
                if (reconnectResult != 0)
                {
                    // The message box is the only report: no command is sent, and the result boxes
                    // stay as they were cleared at the start.
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }
            }
            // The task runner takes the socket, the serial port, the HDLC addresses, the retry
            // count and the logging callbacks from the shared argument object.
            ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            // The progress callback is handed to the runner before the batch starts.
            classTasks.CircularProgress = argument.metosCircularProgressBar;
            // The collected commands are wrapped into HDLC frames with the current frame-type byte
            // and the client and server addresses. An empty list still goes through this call.
            List<Command> commandList = CreateCommnadHDLC.createCommandForConnection(commands, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            // The batch runs asynchronously so the UI is not blocked. The continuation registered
            // on the awaiter resumes on the captured UI context, which is why it can update the
            // text boxes directly.
            var awaiter = classTasks.executeFlowCmmandAsync(commandList).GetAwaiter();
            // If the batch faults, GetResult throws inside this delegate, so the progress reset
            // and the button line after the loop are not reached.
            awaiter.OnCompleted(delegate
            {
                // GetResult rethrows any exception from the batch inside this continuation. There
                // is one answer per command sent.
                foreach (AnswerResult readAnswerResult in awaiter.GetResult())
                {
                    // The reply bytes are turned into text before decoding.
                    string answer = BasicClass.massivByteToString(readAnswerResult.ReadAnswer);
                    // Spaces are removed so that AnalysisAnswer receives a continuous hex string.
                    answer = answer.Replace(" ", "");
                    string analysed = AnalysisAnswer(answer);
                    // The attribute number is recovered from the description of the command that
                    // was written, and it selects which result box shows the decoded answer.
                    string attributNumber = NumberAtribu(readAnswerResult.WtriteCommand.describCommand);
                    // Each block adds at most one command per attribute number, so every result
                    // box receives at most one reply per click and the replies do not overwrite
                    // each other.
                    TextBoxNumberAttribut(attributNumber).Text = analysed;
                }
                // Resetting the progress indicator and re-enabling the button mark the end of the
                // batch for the user.
                argument.metosCircularProgressBar(0, 1);
                ((Button)sender).IsEnabled = true;
            });
        }
    }
}
