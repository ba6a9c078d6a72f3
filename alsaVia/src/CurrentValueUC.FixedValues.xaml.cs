/*
 * Requests three attribute reads from the connected meter and turns the hex answers into a table
 * of named, scaled values with units. The table is shown in GridCurrentValue, exported, and used
 * to draw the power and vector diagrams. btnReadFixed_Click starts the asynchronous read; when it
 * completes, the answers go to ResultProfilToTable, after ConvertStm32ToParticular reshapes them
 * when BasicClass.vesionMetrPO is 53 or more. The answers are grouped by command string into
 * column descriptors, raw values and scale/unit entries, which readFixedValue or readFixedValueSeg
 * join position by position. ResultProfilToTable decodes answers through a decoder delegate;
 * ResultProfilToTableSeg and its helpers cut raw frames apart by marker strings and fixed offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;

using DecoderLibrary;
using TPLLibrary;
using DefinitionLibrary;
using System.Windows.Xps;
using System.Printing;
using Microsoft.Win32;
using iTextSharp.text.pdf;
using iTextSharp.text;
using iTextSharp.text.pdf.draw;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
    {
        #region Методы класса "CurrentValueUC"

        private void ResultProfilToTableSeg(List<AnswerResult> listAnswerResultEx)
        {
            List<string> lOBIScod = new List<string>();
            List<string> lRespondObisKod = new List<string>();
            List<AnswerResult> listAnswerResult = listAnswerResultEx;
            // Декодируем массив считанных параметров
            decoderClassid7.classid7(listAnswerResult);
            string command = string.Empty;

            string commandfast = string.Empty;

            try
            {
                // This value only chooses the diagrams drawn at the end: 0 selects
                // DrawingPowerDiagramm and DrawingVectorDiagramm, 1 selects the 1Phaze pair, and
                // any other value draws none.
                int VesionProfilPOIndex = BasicClass.typeCounter(BasicClass.vesionMetrPO);
                command = "07,01.00.94.07.00.255,03";

                List<AnswerResult> listObisKodseg = BasicClass.listAnswerResultObisKod(listAnswerResult, command);
                List<string> columnsSeg1 = new List<string>();
                // ColumnsSegFixed reads item 0 without a check, so when no answer matched the
                // command it throws and control passes to the catch below.
                columnsSeg1 = ColumnsSegFixed(listObisKodseg);

                List<string> rl = new List<string>();


                foreach (string colAnsver in columnsSeg1)
                {
                    // Each piece becomes a descriptor string and pieces that give null or empty
                    // are left out. The positions in rl are what readFixedValueSeg pairs with the
                    // value and scale lists.
                    string val1 = ClassFunctionDecoder.obisCodColumnsProfilFixedValue(colAnsver);
                    if (!string.IsNullOrEmpty(val1))
                    {
                        rl.Add(val1);
                        if (val1 == "03,01.00.00.81.07.01.255,02") MessageBox.Show("03,01.00.00.81.07.01.255,02");
                    }
                }
                string obisScale = "07,01.00.94.07.03.255,02";
                // Each scale entry carries a signed exponent at character offset 2 and a unit code
                // at offset 6, which is how readFixedValueSeg reads them.
                List<string> listAnswerResultScale = ListScaleProfile(BasicClass.listAnswerResultObisKod(listAnswerResult, obisScale));

                commandfast = "07,01.00.94.07.00.255,02";
                // ValueColumnSeg joins the value bytes of all frames into one hex string, and
                // valueFixeds then parses it field by field; a date-time field is expected first.
                List<ValueFixed> rl1 = valueFixeds(ValueColumnSeg(BasicClass.listAnswerResultObisKod(listAnswerResult, commandfast)));
                commandfast = "07,01.00.94.07.00.255,02";
                List<resultRead> gridMeasP1 = FiltrSmirnov(readFixedValueSeg(rl, rl1, listAnswerResultScale));
                GridCurrentValue.ItemsSource = gridMeasP1;

                // An empty result stops here, so nothing is exported and no diagram is drawn.
                if (gridMeasP1.Count < 1)
                {

                    MessageBox.Show("Длина считанного массива =0", "Внимание!!!");
                    return;
                }
                // Grid_To_File receives the grid control itself rather than the row list, so this
                // call comes after the ItemsSource assignment.
                ReportParametersUC.Grid_To_File(GridCurrentValue, "Текущие значения",
                    new dgDataGridToDataTable(MeasurementUC.CopyToDataTableAllRecordCarValue), "ЗафиксированныеЗнаения");

                // Resets the progress indicator once the table has been built.
                argument.metosCircularProgressBar(0, 1);
                if (VesionProfilPOIndex == 0)
                {
                    DrawingPowerDiagramm();
                    DrawingVectorDiagramm();
                }
                if (VesionProfilPOIndex == 1)
                {
                    DrawingPowerDiagramm1Phaze();
                    DrawingVectorDiagramm1Phaze();
                }
            }
            catch (SystemException se)
            {
                // Index, argument and format exceptions raised by the cutting helpers on short or
                // malformed frames all derive from SystemException and end here. The grid may
                // already have been rebound by then.
                MessageBox.Show(se.Message + se.Source + se.StackTrace.ToString()
                 + "ResultProfilToTable");
            }
        }
        /// <summary>
        /// Расшифровка массива приходящего в ответ на 2 команды обиск кодов(200 и 201 или 203 и 204)
        /// значение"шкалы"
        /// </summary>
        /// <param name="listScaleProfile">торой массив</param>

        public static List<string> ListScaleProfile(List<AnswerResult> listScaleProfile)
        {
            List<string> result = new List<string>();
            int index = 0;
            // The first frame fixes the layout: it must contain "0202", whose position starts the
            // payload. Its marker position (index) is reused as the cut point for later frames
            // that lack the marker. An empty list throws ArgumentOutOfRangeException here.
            string stringForSeparation = BasicClass.massivByteToString(listScaleProfile[0].ReadAnswer);
            stringForSeparation = stringForSeparation.Replace(" ", "");

            index = stringForSeparation.IndexOf("E6E700");
            int indexStartPun = stringForSeparation.IndexOf("0202");
            // Later frames that carry the marker are cut 26 hex characters past the first frame's
            // marker position.
            int indexStartPun1 = index + 26;

            string command = string.Empty;
            int skip = 0;
            // skip is set only when the marker lies past position 0 and characters 2–3 read "A8";
            // it lets the loop accept a following frame that has no marker.
            if (index > 0)
            {
                if (
                        stringForSeparation.Substring(2, 2) == "A8"
                        ) skip = 1;
            }
            // Keeps the text from the first "0202" up to the frame's last six hex characters;
            // every frame loses the same six characters at its end.
            command += stringForSeparation.Substring(indexStartPun, stringForSeparation.Length - indexStartPun - 6);
            // Each frame is removed from the caller's list once it is appended, so that list is
            // empty on return.
            listScaleProfile.RemoveAt(0);
            while (listScaleProfile.Count > 0)
            {
                stringForSeparation = BasicClass.massivByteToString(listScaleProfile[0].ReadAnswer);
                stringForSeparation = stringForSeparation.Replace(" ", "");
                // A frame without the marker is accepted only while skip is set, and is cut at the
                // first frame's marker offset.
                if (stringForSeparation.IndexOf("E6E700") < 0 && skip > 0)
                {
                    if (skip > 0) stringForSeparation = stringForSeparation.Substring(index, stringForSeparation.Length - index - 6);
                    command += stringForSeparation;
                    listScaleProfile.RemoveAt(0);
                }

                if (stringForSeparation.IndexOf("E6E700") >= 0)
                {
                    // Re-reading the list head yields the untrimmed text of the same frame,
                    // because this branch runs only when the branch above removed nothing. The
                    // frame's own "A8" test then sets skip for the next frame.
                    stringForSeparation = BasicClass.massivByteToString(listScaleProfile[0].ReadAnswer);
                    stringForSeparation = stringForSeparation.Replace(" ", "");
                    if (
                        stringForSeparation.Substring(2, 2) == "A8"
                        ) skip = 1;
                    else skip = 0;
                    listScaleProfile.RemoveAt(0);
                    stringForSeparation = stringForSeparation.Substring(indexStartPun1, stringForSeparation.Length - indexStartPun1 - 6);
                    command += stringForSeparation;
                }
            }
            // Splitting on "0202" and dropping empty pieces gives one entry per scale/unit item.
            // For example, "0202AB0202CD" splits into "", "AB" and "CD" and returns ["AB", "CD"].
            string[] s1 = Regex.Split(command, "0202");
            foreach (string r in s1)
            {
                if (!String.IsNullOrEmpty(r))
                {
                    result.Add(r);
                }
            }

            return result;
        }

        private void ResultProfilToTable(List<AnswerResult> listAnswerResultEx)
        {
            List<string> lOBIScod = new List<string>();
            List<string> lRespondObisKod = new List<string>();

            List<AnswerResult> listAnswerResult = listAnswerResultEx;
            // Декодируем массив считанных параметров
            decoderClassid7.classid7(listAnswerResult);
            string command = string.Empty;
            string commandScale = string.Empty;

            try
            {
                int VesionProfilPOIndex = BasicClass.typeCounter(BasicClass.vesionMetrPO);
                // When TypeCounter is 1, ConvertListSegment reshapes the answers first.
                // VesionProfilPOIndex above is a separate value that only chooses the diagrams.
                if (BasicClass.TypeCounter == 1)
                {
                    listAnswerResult = BasicClass.ConvertListSegment(listAnswerResultEx);
                }

                command = "07,01.00.94.07.00.255,03";
                commandScale = "07,01.00.94.07.00.255,02";

                List<AnswerResult> pr = BasicClass.listAnswerResultObisKod(listAnswerResult, command);
                // One decoder instance serves all three command groups; its dictionaries are
                // filled once by createAllDictionary before any delegate is requested.
                AbstraсtDecoderClass fob = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox)
                    .createSpecificCDecoder(0, 7);
                fob.createAllDictionary();

                string fixedColumnString = string.Empty;

                foreach (var el in pr)
                {
                    // Decoded fragments are appended in answer order, so the frames are joined
                    // into one string before it is split.
                    dgDecoderMetod dg = fob.MetodDecoder(command, 1);
                    string fog = BasicClass.massivByteToString(el.ReadAnswer);
                    string fo = dg(fog);
                    fixedColumnString += fo;
                }
                // Regex.Split keeps the text before the first separator as s3[0]; that piece
                // survives only if obisCodColumnsProfilFixedValue returns something for it.
                string[] s3 = Regex.Split(fixedColumnString, "02041200");
                string[] copyS3 = new string[s3.Length];
                for (int i = 0; i < s3.Length; i++)
                {
                    copyS3[i] = s3[i];
                }

                List<string> rl = new List<string>();


                foreach (string colAnsver in s3)
                {
                    string val1 = ClassFunctionDecoder.obisCodColumnsProfilFixedValue(colAnsver);
                    if (!string.IsNullOrEmpty(val1))
                    {
                        rl.Add(val1);
                        if (val1 == "03,01.00.00.81.07.01.255,02") MessageBox.Show("03,01.00.00.81.07.01.255,02");
                    }
                }

                List<string> listAnswerResultScale = new List<string>();

                List<AnswerResult> listObisKodScale1 = BasicClass.listAnswerResultObisKod(listAnswerResult, commandScale);

                string respondScaleString = string.Empty;
                listAnswerResultScale = new List<string>();

                foreach (var el in listObisKodScale1)
                {
                    string fog = BasicClass.massivByteToString(el.ReadAnswer);
                    dgDecoderMetod dg2 = fob.MetodDecoder(commandScale, 1);
                    string respondFaze = dg2(fog);
                    respondScaleString += respondFaze;
                    listAnswerResultScale.Add(respondFaze);
                }


                // A second pass appends AnalysisItogProfil's output for the same answers after the
                // decoded text. CreateListPresentValue reads the decoded items first and stops at
                // the first zero type byte.
                foreach (var el in listObisKodScale1)
                {
                    var respondScaleAnswerString = BasicClass.AnalysisItogProfil(BasicClass.massivByteToString(el.ReadAnswer));
                    respondScaleString += respondScaleAnswerString;
                }
                // rl1[0] is the entry readFixedValue turns into the row date; the remaining
                // entries pair with rl by position.
                List<PresentValue> rl1 = CreateListPresentValue(respondScaleString);
                command = "07,01.00.94.07.03.255,02";
                List<AnswerResult> pr2 = BasicClass.listAnswerResultObisKod(listAnswerResult, "07,01.00.94.07.03.255,02");
                List<string> answerResultScale = new List<string>();
                string fixedColumnStringScale = string.Empty;
                int k = 0;
                foreach (var el in pr2)
                {
                    dgDecoderMetod dg = fob.MetodDecoder(command, 1);
                    string fog = BasicClass.massivByteToString(el.ReadAnswer);
                    string fo = dg(fog);
                    fixedColumnStringScale += fo;

                    answerResultScale.Add(fo);
                    k++;
                }
                // s2 drops s[0], the text before the first "0202", so that s2[i] pairs with rl[i]
                // and rl1[i]. For example, "xx0202AB0202CD" gives s = ["xx", "AB", "CD"] and s2 =
                // ["AB", "CD"].
                string[] s = Regex.Split(fixedColumnStringScale, "0202");
                string[] s2 = new string[s.Length - 1];
                for (int i = 1; i < s.Length; i++)
                {
                    s2[i - 1] = s[i];
                }


                // readFixedValue skips index 0 of all three lists and treats it as the date slot.
                List<resultRead> gridMeasP1 = readFixedValue(rl, rl1, s2);
                // On this path the progress indicator is reset before the early return.
                if (gridMeasP1.Count == 0)
                {

                    MessageBox.Show("Нет декодированнных значений", "Внимание!!!");
                    argument.metosCircularProgressBar(0, 1);
                    return;
                }
                // Filtering happens after the emptiness check, so the check uses the unfiltered
                // row count.
                List<resultRead> rl3 = FiltrSmirnov(gridMeasP1);
                GridCurrentValue.ItemsSource = rl3;

                ReportParametersUC.Grid_To_File(GridCurrentValue, "Текущие значения",
                    new dgDataGridToDataTable(MeasurementUC.CopyToDataTableAllRecordCarValue), "ЗафиксированныеЗнаения");

                argument.metosCircularProgressBar(0, 1);
                if (VesionProfilPOIndex == 0)
                {
                    DrawingPowerDiagramm();
                    DrawingVectorDiagramm();
                }
                if (VesionProfilPOIndex == 1)
                {
                    DrawingPowerDiagramm1Phaze();
                    DrawingVectorDiagramm1Phaze();
                }
            }
            catch (SystemException se)
            {
                MessageBox.Show(se.Message + se.Source + se.StackTrace.ToString()
                 + "ResultProfilToTable");
            }
        }


        /// <summary>
        /// Joins frames the same way as ColumnsSegFixed, but every marker-carrying continuation
        /// frame is cut identically, including the last one. Pieces are separated by "02041200",
        /// and the caller's list is emptied.
        /// </summary>
        public static List<string> ColumnsSegOld(List<AnswerResult> listAnswerResult)
        {
            List<string> rl = new List<string>();
            int index = 0;
            string stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
            stringForSeparation = stringForSeparation.Replace(" ", "");

            index = stringForSeparation.IndexOf("E6E700");
            // The position of "02041200" in the first frame sets the payload start; four
            // characters before it is the cut point for later marker-carrying frames.
            int indexStartPun = stringForSeparation.IndexOf("02041200");
            int indexStartOldStap = indexStartPun - 4;

            string command = string.Empty;
            int skip = 0;
            if (index > 0)
            {
                if (
                        stringForSeparation.Substring(2, 2) == "A8"
                        ) skip = 1;
            }
            command += stringForSeparation.Substring(indexStartPun, stringForSeparation.Length - indexStartPun - 6);
            listAnswerResult.RemoveAt(0);
            while (listAnswerResult.Count > 0)
            {
                stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                stringForSeparation = stringForSeparation.Replace(" ", "");
                if (stringForSeparation.IndexOf("E6E700") < 0 && skip > 0)
                {
                    if (skip > 0) stringForSeparation = stringForSeparation.Substring(index, stringForSeparation.Length - index - 6);
                    command += stringForSeparation;
                    listAnswerResult.RemoveAt(0);
                }

                if (stringForSeparation.IndexOf("E6E700") >= 0)
                {
                    stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                    stringForSeparation = stringForSeparation.Replace(" ", "");
                    if (
                        stringForSeparation.Substring(2, 2) == "A8"
                        ) skip = 1;
                    else skip = 0;
                    listAnswerResult.RemoveAt(0);
                    stringForSeparation = stringForSeparation.Substring(indexStartOldStap, stringForSeparation.Length - indexStartOldStap - 6);
                    command += stringForSeparation;
                }
            }
            string[] s = Regex.Split(command, "02041200");
            foreach (string r in s)
            {
                if (!String.IsNullOrEmpty(r))
                {
                    rl.Add(r);
                }
            }

            return rl;
        }
        /// <summary>
        /// Колонки данных в seg
        /// </summary>
        /// <param name="listAnswerResult"></param>
        /// <returns></returns>
        public static List<string> ColumnsSegFixed(List<AnswerResult> listAnswerResult)
        {
            // Joins the column frames of one read into a single hex string and splits it on
            // "02041200" into descriptor pieces, dropping empty ones. If the first frame lacks
            // "02041200", Substring receives -1 and throws. The caller's list is emptied as frames
            // are consumed.
            List<string> rl = new List<string>();
            int index = 0;
            string stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
            stringForSeparation = stringForSeparation.Replace(" ", "");

            index = stringForSeparation.IndexOf("E6E700");
            int indexStartPun = stringForSeparation.IndexOf("02041200");
            // Later marker-carrying frames are cut four characters before the offset where
            // "02041200" sat in the first frame.
            int indexStartOldStap = indexStartPun - 4;

            string command = string.Empty;
            int skip = 0;
            if (index > 0)
            {
                if (
                        stringForSeparation.Substring(2, 2) == "A8"
                        ) skip = 1;
            }
            command += stringForSeparation.Substring(indexStartPun, stringForSeparation.Length - indexStartPun - 6);
            listAnswerResult.RemoveAt(0);
            while (listAnswerResult.Count > 0)
            {
                stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                stringForSeparation = stringForSeparation.Replace(" ", "");
                if (stringForSeparation.IndexOf("E6E700") < 0 && skip > 0)
                {
                    if (skip > 0) stringForSeparation = stringForSeparation.Substring(index, stringForSeparation.Length - index - 6);
                    command += stringForSeparation;
                    listAnswerResult.RemoveAt(0);
                }

                if (stringForSeparation.IndexOf("E6E700") >= 0)
                {
                    stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                    stringForSeparation = stringForSeparation.Replace(" ", "");
                    if (
                        stringForSeparation.Substring(2, 2) == "A8"
                        ) skip = 1;
                    else skip = 0;
                    listAnswerResult.RemoveAt(0);
                    // Only a final frame that ends a chain (list now empty and skip 0) is cut
                    // differently: it starts four characters earlier and loses four trailing
                    // characters instead of six. Example: with "02041200" at 44 in the first frame
                    // and a 100-character last frame, indexStartOldStap is 40 and characters 36–95
                    // are kept instead of 40–93.
                    if (listAnswerResult.Count == 0 && skip == 0) stringForSeparation = stringForSeparation.Substring(indexStartOldStap - 4, stringForSeparation.Length - indexStartOldStap);
                    else stringForSeparation = stringForSeparation.Substring(indexStartOldStap, stringForSeparation.Length - indexStartOldStap - 6);
                    command += stringForSeparation;
                }
            }
            string[] s = Regex.Split(command, "02041200");
            foreach (string r in s)
            {
                if (!String.IsNullOrEmpty(r))
                {
                    rl.Add(r);
                }
            }

            return rl;
        }
        /// <summary>
        /// Функция разделения массива в seg
        /// значений профиля
        /// </summary>
        /// <param name="listAnswerResult"></param>
        /// <returns></returns>
        public static string ValueColumnSeg(List<AnswerResult> listAnswerResult)
        {
            // Joins the value bytes of a multi-frame answer into one hex string without splitting
            // it. The caller's list is emptied.
            string command = string.Empty;
            int index = 0;
            string stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
            stringForSeparation = stringForSeparation.Replace(" ", "");

            index = stringForSeparation.IndexOf("E6E700");
            // The first frame's payload starts 36 characters past its marker; later
            // marker-carrying frames start 26 past the first frame's marker position. With the
            // marker at 10, the first frame is read from 46 and later ones from 36. If the marker
            // is missing, index is -1, reading starts at 35 and skip stays 0.
            int indexStartPun = index + 36;
            int indexStartOldStap = indexStartPun - 10;
            int skip = 0;
            if (index > 0)
            {
                if (
                        stringForSeparation.Substring(2, 2) == "A8"
                        ) skip = 1;
            }
            // A first frame too short to reach the payload returns an empty string. valueFixeds
            // turns that into an empty list, and readFixedValueSeg into no rows.
            if (indexStartPun >= stringForSeparation.Length) return string.Empty;
            command += stringForSeparation.Substring(indexStartPun, stringForSeparation.Length - indexStartPun - 6);
            listAnswerResult.RemoveAt(0);
            while (listAnswerResult.Count > 0)
            {
                stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                stringForSeparation = stringForSeparation.Replace(" ", "");
                if (stringForSeparation.IndexOf("E6E700") < 0 && skip > 0)
                {
                    if (skip > 0) stringForSeparation = stringForSeparation.Substring(index, stringForSeparation.Length - index - 6);
                    command += stringForSeparation;
                    listAnswerResult.RemoveAt(0);
                }

                if (stringForSeparation.IndexOf("E6E700") >= 0)
                {
                    stringForSeparation = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                    stringForSeparation = stringForSeparation.Replace(" ", "");
                    if (
                        stringForSeparation.Substring(2, 2) == "A8"
                        ) skip = 1;
                    else skip = 0;
                    listAnswerResult.RemoveAt(0);
                    stringForSeparation = stringForSeparation.Substring(indexStartOldStap, stringForSeparation.Length - indexStartOldStap - 6);
                    command += stringForSeparation;
                }
            }
            return command;
        }

        public static string StringForSeparationCurrentValue(string t)
        {
            // Returns the part of one frame that starts at the first "0202" after a "C402C1"
            // match, minus its last six characters. Returns empty when either the marker or
            // "C402C1" is missing.
            string result = string.Empty;
            t = t.Replace(" ", "");
            int index = -1;
            index = t.IndexOf("E6E700");
            if (index < 0) return result;

            // Drops everything up to and including the six-character marker.
            t = t.Substring(index + 6, t.Length - index - 6);
            int index2 = -1;
            index2 = t.IndexOf("C402C1");
            if (index2 >= 0)
            {
                // Skips 18 characters (2 + 8 + 8) from the start of the "C402C1" match; with the
                // match at 4, the remainder begins at 22.
                t = t.Substring(index2 + 2 + 8 + 8, t.Length - index2 - 2 - 8 - 8);
                int index3 = t.IndexOf("0202");
                // If no "0202" follows, IndexOf returns -1 and Substring throws to the caller.
                t = t.Substring(index3, t.Length - index3 - 6);
                return t;

            }

            return result;
        }

        public static List<ValueFixed> valueFixeds(string t)
        {
            // Parses the joined value string into ValueFixed items, one per type-tagged field; the
            // first two characters of each field are its type byte.
            List<ValueFixed> vr = new List<ValueFixed>();

            #region расшифровка
            t = t.Replace(" ", "");
            try
            {
                // Runs while at least two characters remain; a single trailing character is
                // ignored.
                while (t.Length > 1)
                {

                    // A "090C" header is followed by a 24-character date-time body, stored as
                    // formatted by analysis08_00_00_01_00_00_255_02 (empty if that fails). The
                    // cursor then advances 28 characters.
                    if (t.Substring(0, 4) == "090C")
                    {
                        string d = t.Substring(4, 24);
                        ValueFixed vf = new ValueFixed();
                        vf.typeValue = (int)DataTypes.DateTimeAlt;
                        string df = analysis08_00_00_01_00_00_255_02(d);
                        vf.valueParam = df;
                        vr.Add(vf);
                        t = t.Substring(28, t.Length - 24 - 4);
                    }
                    else
                    {
                        byte typeValue = (byte)BasicClass.HexToInt(t.Substring(0, 2));
                        // A zero type byte is skipped as one two-character step, with no item
                        // added.
                        if (typeValue != 0)
                        {
                            int lenValue = BasicClass.LenValueToStringPresent(typeValue);
                            string dl = t.Substring(2, lenValue);

                            double dh = resultReadToDouble(typeValue, dl);
                            ValueFixed vf = new ValueFixed();
                            vf.typeValue = typeValue;
                            vf.valueParam = dh.ToString();
                            vr.Add(vf);
                            if (t.Length - lenValue - 2 >= 0) t = t.Substring(lenValue + 2, t.Length - lenValue - 2);

                        }
                        else t = t.Substring(2, t.Length - 2);
                    }

                }
            }
            catch (SystemException se)
            {
                // A field that runs past the end of the text discards every item parsed so far;
                // the method shows the message and returns an empty list.
                MessageBox.Show(se.Message + se.Source + se.StackTrace.ToString(), "List<DefinitionLibrary.ValueFixed> valueFixeds(string t)");

                return new List<ValueFixed>();
            }
            #endregion
            return vr;
        }
        /// <summary>
        /// Формирование списка значений
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        List<PresentValue> CreateListPresentValue(string x)
        {
            // Splits the value text into PresentValue items until the text is used up or a zero
            // type byte is met. The method has no catch, so a field longer than the remaining text
            // throws to ResultProfilToTable.
            List<PresentValue> measValues = new List<PresentValue>();
            int lenSintaxis = 2;
            // When BasicClass.vesionMetrPO is 53 or more, the first two characters are dropped; an
            // input shorter than two characters then throws.
            if (BasicClass.vesionMetrPO >= 53)
            {
                x = x.Substring(lenSintaxis, x.Length - lenSintaxis);
            }
            while (x.Length > 0)
            {
                int dataType = (int)BasicClass.HexToInt(x.Substring(0, 2));

                if (dataType == 0)
                {
                    break;
                }

                // Each item is two type characters followed by len value characters, and type 9
                // has two extra characters between type and value. With len 8, an ordinary item
                // advances 10 characters and a type-9 item advances 12.
                int len = BasicClass.LenValueToStringPresent(dataType);
                if (dataType == 9)
                {
                    PresentValue val = PresentValue.CreatePresentValue(dataType, len, x.Substring(4, len));
                    x = x.Substring(len + 4, x.Length - len - 4);
                    measValues.Add(val);
                }
                else
                {
                    PresentValue val = PresentValue.CreatePresentValue(dataType, len, x.Substring(2, len));
                    x = x.Substring(len + 2, x.Length - len - 2);
                    measValues.Add(val);
                }

            }
            return measValues;
        }



        private List<AnswerResult> listAnswerResultObisKodFixdedValue(List<AnswerResult> list, string obisKod)
        {
            // Keeps, in original order, the answers whose WtriteCommand.describCommand equals
            // obisKod by exact ordinal comparison; returns an empty list when none match.
            List<AnswerResult> lr = new List<AnswerResult>();
            foreach (AnswerResult answerResult in list)
            {
                if (obisKod == answerResult.WtriteCommand.describCommand) lr.Add(answerResult);
            }
            return lr;
        }

        /// <summary>
        /// ф-ия формирования списка результатов измерения текущего значения
        /// </summary>
        /// <param name="columnName">список колонок</param>
        /// <param name="rl">список значений</param>
        /// <param name="scaleN">значения шкалы</param>
        private List<resultRead> readFixedValue(List<string> columnName, List<PresentValue> rl, string[] scaleN)
        {
            List<resultRead> result = new List<resultRead>();

            // rl[0] supplies the date shared by every row, so an empty value list yields no rows.
            // The date string is empty if rl[0].Value is not a valid date.
            if (rl.Count == 0) return result;
            string dataFixedValue = analysis08_00_00_01_00_00_255_02(rl[0].Value);

            string onotation = string.Empty;

            string fff = string.Empty;

            int sizeMass = 0;
            // Rows are built for the shorter of the column and value lists, starting at index 1;
            // two columns and two values give one row. scaleN is indexed the same way without a
            // bound here, so a missing scale entry fails only that row.
            if (columnName.Count <= rl.Count) sizeMass = columnName.Count;
            else sizeMass = rl.Count;
            for (int i = 1; i < sizeMass; i++)
            {

                try
                {
                    resultRead res = new resultRead();
                    res.dateParameters = dataFixedValue;
                    res.descriptionParameter = columnName[i];
                    string[] codObisColumn = columnName[i].Split(',');
                    // The name lookup uses the column's first two fields with "03" as the third.
                    // The first field, parsed as an integer, also selects which decoder is built
                    // for the row.
                    string codObisNag = codObisColumn[0] + "," + codObisColumn[1] + "," + "03";

                    Int32 i1 = Convert.ToInt32(codObisColumn[0]);
                    // A new decoder is created, and its dictionaries filled, for every row.
                    AbstraсtDecoderClass fob = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox)
                        .createSpecificCDecoder(0, i1);
                    fob.createAllDictionary();

                    res.nameParameter = fob.metodNameParametersToMetod(codObisNag, 1);


                    double d = resultReadToDouble(rl[i].typeValue, rl[i].Value);
                    // The two characters at offset 2 of the scale entry are read as a signed power
                    // of ten; for example, an exponent of -2 turns a raw 23045 into 230.45.
                    sbyte scale = (sbyte)BasicClass.HexToInt(scaleN[i].Substring(2, 2));
                    double drr = 1.00 * Math.Pow(10, scale);
                    d = d * drr;
                    res.valueParameter = (d).ToString();

                    // The two characters at offset 6 are a unit code; only the text before the
                    // first comma of typeValuesForPhysicalUnits' result is kept.
                    onotation = decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(scaleN[i].Substring(6, 2)));
                    string[] os = onotation.Split(',');

                    fff = os[0];
                    res.typeParameter = fff;
                    result.Add(res);
                }
                catch (SystemException se)
                {
                    // A failing row is reported with its index and unit characters, then skipped.
                    // The loop continues, so the rows can have gaps compared with the columns.
                    MessageBox.Show(se.Message + se.Source + se.StackTrace.ToString() + "n= " + i.ToString()
                        + "   scaleN[n].Substring(6, 2)=" + (i < scaleN.Length && scaleN[i].Length >= 8 ? scaleN[i].Substring(6, 2) : string.Empty) + " w=" + onotation + "  t=" + fff);

                }
            }
            return result;
        }
        public List<resultRead> readFixedValueSeg(List<string> columnName, List<ValueFixed> rl, List<string> scaleN)
        {
            // Unlike readFixedValue, every column from index 0 is paired with rl[t] and scaleN[t].
            // There is no bounds check and no catch, so a column list longer than either one
            // throws to the caller.
            List<resultRead> result = new List<resultRead>();
            if (rl.Count == 0) return result;
            string dataFixedValue = string.Empty;
            // The date comes from rl[0] only when that item is DateTimeAlt; otherwise
            // dataFixedValue stays empty.
            if (rl[0].typeValue == (int)DataTypes.DateTimeAlt)
            {
                dataFixedValue = rl[0].valueParam;
            }
            int t = 0;
            foreach (string s in columnName)
            {

                resultRead res = resultRead.createresultRead();
                // A date-time item becomes a row whose value is the date itself. It is looked up
                // with "02" as the third field, given type "25", and not scaled.
                if (rl[t].typeValue == (int)DataTypes.DateTimeAlt)
                {
                    res.dateParameters = dataFixedValue;

                    res.valueParameter = dataFixedValue;
                    res.descriptionParameter = columnName[t];
                    string[] codObisColumn = columnName[t].Split(',');
                    string codObisNag = codObisColumn[0] + "," + codObisColumn[1] + "," + "02";

                    Int32 curObisN = Convert.ToInt32(codObisColumn[0]);
                    AbstraсtDecoderClass fob = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox)
                        .createSpecificCDecoder(0, curObisN);
                    fob.createAllDictionary();
                    res.nameParameter = fob.metodNameParametersToMetod(codObisNag, 1);

                    res.typeParameter = "25";
                    result.Add(res);
                }
                else
                {

                    resultRead res1 = new resultRead();
                    // Non-date rows take rl[0].valueParam as their date, whatever type rl[0] has.
                    res1.dateParameters = rl[0].valueParam;

                    res1.descriptionParameter = columnName[t];
                    string[] codObisColumn = columnName[t].Split(',');
                    string codObisNag = codObisColumn[0] + "," + codObisColumn[1] + "," + "03";

                    Int32 curObisN = Convert.ToInt32(codObisColumn[0]);
                    AbstraсtDecoderClass fob = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox)
                        .createSpecificCDecoder(0, curObisN);
                    fob.createAllDictionary();
                    res1.nameParameter = fob.metodNameParametersToMetod(codObisNag, 1);

                    // The scale exponent and unit code come from offsets 2 and 6 of scaleN[t], as
                    // in readFixedValue.
                    double d1 = Convert.ToDouble(rl[t].valueParam);
                    sbyte scale = (sbyte)BasicClass.HexToInt(scaleN[t].Substring(2, 2));
                    double drr = 1.00 * Math.Pow(10, scale);
                    d1 = d1 * drr;
                    res1.valueParameter = (d1).ToString();

                    string t3 = string.Empty;

                    t3 = decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(scaleN[t].Substring(6, 2)));

                    string[] os = t3.Split(',');

                    res1.typeParameter = os[0];
                    result.Add(res1);

                }
                t++;
            }
            return result;
        }


        /// <summary>
        /// Функция перевод полученых результатов из резалт ридж в строку текущих значений фиксированного значения
        /// приходящих из прибора 
        /// </summary>
        /// <param name="answer"></param>

        public static string analysis08_00_00_01_00_00_255_02(string answer)
        {
            // Reads a packed date-time from hex text: 4 characters of year, then 2 each for month,
            // day, day of week, hour, minute and second, plus one more pair. The day-of-week and
            // the last pair are read but not used. At least 18 characters are needed.
            answer = answer.Replace(" ", "");


            string year = string.Empty;
            string month = string.Empty;
            string day = string.Empty;
            string dayWeek = string.Empty;
            string hour = string.Empty;
            string min = string.Empty;
            string sec = string.Empty;
            string crc = string.Empty;
            int intyear = 0;
            int intmonth = 0;
            int intday = 0;
            int indayWeek = 0;
            int inthour = 0;
            int intmin = 0;
            int intsec = 0;
            try
            {
                string r = answer;
                year = r.Substring(0, 4);
                month = r.Substring(4, 2);
                day = r.Substring(6, 2);
                dayWeek = r.Substring(8, 2);
                hour = r.Substring(10, 2);
                min = r.Substring(12, 2);
                sec = r.Substring(14, 2);
                crc = r.Substring(16, 2);

                intyear = (int)BasicClass.HexToInt(year);
                intmonth = (int)BasicClass.HexToInt(month);
                intday = (int)BasicClass.HexToInt(day);
                indayWeek = (int)BasicClass.HexToInt(dayWeek);
                inthour = (int)BasicClass.HexToInt(hour);
                intmin = (int)BasicClass.HexToInt(min);
                intsec = (int)BasicClass.HexToInt(sec);

                // Out-of-range fields, such as month 0, make the DateTime constructor throw; like
                // a too-short input, this returns an empty string.
                DateTime dt = new DateTime(intyear, intmonth, intday, inthour, intmin, intsec);



                // Formatted with the current culture's default DateTime pattern.
                return dt.ToString();


            }
            catch
            {
                return string.Empty;
            }
        }
        private double resultReadToDouble(int typeValue, string sValue)
        {
            // Converts hex text to double according to the type code; the cast in each branch
            // decides whether the field is read as signed or unsigned. Types not listed, Float
            // included, give 0. As an instance method it cannot be called from the static parsers.
            double result = 0;

            if (typeValue == (int)DataTypes.UnsignedLong)
            {
                uint ff = (uint)BasicClass.HexToInt(sValue);
                return ff;
            }
            if (typeValue == (int)DataTypes.Integer)
            {
                return ((int)BasicClass.HexToInt(sValue));
            }

            if (typeValue == (int)DataTypes.Long16)
            {
                return (Int16)BasicClass.HexToInt(sValue);
            }
            if (typeValue == (int)DataTypes.UnsignedLong16)
            {
                ushort ff = (ushort)BasicClass.HexToInt(sValue);
                return ff;
            }

            if (typeValue == (int)DataTypes.Long64)
            {
                return (Int64)BasicClass.HexToInt(sValue);
            }
            if (typeValue == (int)DataTypes.UnsignedInt64)
            {
                return (UInt64)BasicClass.HexToInt(sValue);
            }
            return result;
        }
        public static double resultReadToDouble(Byte typeValue, string sValue)
        {
            // Same conversions as the int overload plus Float; it is static so that valueFixeds
            // can call it, and overload resolution picks it for byte arguments.
            double result = 0;

            if (typeValue == (int)DataTypes.UnsignedLong)
            {
                UInt32 d = (uint)BasicClass.HexToInt(sValue);
                return d;
            }
            if (typeValue == (int)DataTypes.Integer)
            {
                return ((int)BasicClass.HexToInt(sValue));
            }

            if (typeValue == (int)DataTypes.Long16)
            {
                return (Int16)BasicClass.HexToInt(sValue);
            }
            if (typeValue == (int)DataTypes.UnsignedLong16)
            {
                ushort ff = (ushort)BasicClass.HexToInt(sValue);
                return ff;
            }
            if (typeValue == (int)DataTypes.Long64)
            {
                return (Int64)BasicClass.HexToInt(sValue);
            }
            if (typeValue == (int)DataTypes.UnsignedInt64)
            {
                UInt64 d = (UInt64)BasicClass.HexToInt(sValue);
                return d;
            }
            if (typeValue == (int)DataTypes.Float)
            {
                // The four bytes from str_To_Byte reach BitConverter in reverse order, so the
                // first hex pair becomes the highest byte on a little-endian host. At least four
                // bytes are needed.
                List<byte> ld = BasicClass.str_To_Byte(sValue);

                return BitConverter.ToSingle(new byte[] { ld[3], ld[2], ld[1], ld[0] }, 0);
            }

            return result;
        }



        private void btnReadFixed_Click(object sender, RoutedEventArgs e)
        {

            // Clears the grid and the log first, so stale rows do not remain if the read fails.
            GridCurrentValue.ItemsSource = null;
            argument.metodClearListBox();

            // Each click creates a new cancellation source and token, which are passed to the read
            // below.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
            // Контроль наличия связи с прибором контрол



            if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != DlmsErrors.noError)
            {

                // The connection test is retried once. If the second test also fails, the three
                // controls are re-enabled and the read is abandoned.
                argument.metodAddItemListBox("Восстановление соединения");
                if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != DlmsErrors.noError)
                {

                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    btnCurrentValue.IsEnabled = true;
                    btnReadFixed.IsEnabled = true;
                    chkBox.IsEnabled = true;

                    return;
                }
            }
            // ClassTasks receives the transport objects, addresses, log callbacks and retry
            // settings held by argument.
            ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox
                , argument.numberOfAttempts, argument.nextReading);


            int count = 3;
            if (count < 2) count = 2;
            classTasks.maxRecord = count;
            // Read progress goes through the same callback that the table builders reset when they
            // finish.
            classTasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> OBIScod = new List<string>();
            List<string> OBIScod1 = new List<string>();
            List<string> OBIScod2 = new List<string>();
            BasicClass.convertToOBIScod("01.00.94.07.00.255", 1);
            // OBIScod carries the value command, OBIScod1 the column-descriptor command and
            // OBIScod2 the scale/unit command; they are passed to the read in that order.
            OBIScod1.Add("07,01.00.94.07.00.255,03");
            OBIScod2.Add("07,01.00.94.07.03.255,02");
            OBIScod.Add("07,01.00.94.07.00.255,02");


            List<stCommand> pr = new List<stCommand>();
            foreach (string oBIScod in OBIScod)
            {
                stCommand a = stCommand.createStCommand(oBIScod, 1);


                pr.Add(a);
            }

            // TaskAwaiter.OnCompleted captures the current synchronization context, so a
            // continuation registered from this click handler runs on the UI thread and can touch
            // the grid and buttons. GetResult rethrows any exception from the read task.
            var awaiter3 = classTasks.executeFlowCmmandProfil3ArgumentaAsync(OBIScod, OBIScod1, OBIScod2, token).GetAwaiter();
            awaiter3.OnCompleted(() =>
            {
                List<AnswerResult> listAnswerResult = awaiter3.GetResult();
                // Below version 53 the answers go straight to ResultProfilToTable; otherwise
                // ConvertStm32ToParticular first reshapes them using the three command strings.
                if (BasicClass.vesionMetrPO < 53)
                {
                    ResultProfilToTable(listAnswerResult);
                }
                else
                {
                    List<AnswerResult> listAnswerResult3Arguments =
                        BasicClass.ConvertStm32ToParticular(listAnswerResult, "07,01.00.94.07.00.255,02",
                        "07,01.00.94.07.00.255,03", "07,01.00.94.07.03.255,02");

                    ResultProfilToTable(listAnswerResult3Arguments);
                }


                // Reached whenever ResultProfilToTable returns, including after its own error
                // messages. An exception from GetResult skips it.
                btnCurrentValue.IsEnabled = true;
                btnReadFixed.IsEnabled = true;
                chkBox.IsEnabled = true;
                return;

            });
        }

        private void chkBox_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing it with true excludes both the unchecked
            // and the indeterminate states; FixedValue runs only when the box is checked.
            if (((CheckBox)sender).IsChecked == true)
            {

                FixedValue();
            }
        }
        #endregion

    }
}
