/*
 * Reads current measured values from a meter and turns them into an automatic report. The one
 * static method builds a list of command strings from the BasicClass flags; in telemetry mode it
 * first sends a two-command probe and picks the list from that. It runs the list through
 * ClassTasks and decodes each answer into a resultRead row, using a decoder chosen from the
 * command's first field. The rows then pass through DriverResults, FiltrSmirnov and
 * ReportParametersUC to produce a DataTable wrapped in a ForFinalReport. Cancellation and caught
 * exceptions both end in null.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using TPLLibrary;
using DefinitionLibrary;
using DecoderLibrary;
using System.Collections.Generic;



namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
    {

        #region Automatic

        /// <summary>
        /// Takes its transport, addresses, retry settings and UI callbacks from argument and passes
        /// tq unchanged to the report builders. It returns a ForFinalReport only when every step
        /// finishes without cancellation; it returns null on any of the three cancellation checks
        /// or on a caught SystemException, so callers must handle null.
        /// </summary>
        public static ForFinalReport readCurrentValueAutomatic(ArgumentListProfil argument, ManualSelectedReport tq, CancellationToken token)
        {
            // The list box is cleared before ClassTasks is created, so messages that doingTasks
            // later sends through the same callbacks start on an empty list.
            argument.metodClearListBox();
            int telemetry = -1;
            // ClassTasks receives both the socket and the serial port, together with the client
            // and server addresses, the attempt count, nextReading and both list-box callbacks.
            // The probe and the main read below share this one instance.
            ClassTasks doingTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, 
                argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            // The progress callback is set before any executeFlowCmmand call, so both the probe
            // and the main run can use it. This method itself resets the progress with (0, 1) on
            // each non-exception exit.
            doingTasks.CircularProgress = argument.metosCircularProgressBar;
            List<string> Com = new List<string>();
            // Runs before typeTelemetry and typePhazSmirnov are read below.
            BasicClass.typeCounter(BasicClass.vesionMetrPO);

            // With typeTelemetry 0 there is no probe, and the list depends on typePhazSmirnov
            // alone. A typePhazSmirnov value other than 0 or 1 adds nothing and leaves Com empty.
            if (BasicClass.typeTelemetry == 0)
            {

                if (BasicClass.typePhazSmirnov == 0)
                {

                    // Each quantity is listed as a pair of strings with the same code, ending
                    // first in 03 and then in 02. This block holds 84 strings, which makes 42
                    // pairs. Keep the pairing and order when adding quantities, because the same
                    // layout is repeated in every block.
                    Com.Add("03,01.00.31.07.00.255,03");   // I1
                    Com.Add("03,01.00.31.07.00.255,02");
                    Com.Add("03,01.00.51.07.00.255,03"); // I2
                    Com.Add("03,01.00.51.07.00.255,02");
                    Com.Add("03,01.00.71.07.00.255,03"); // I3
                    Com.Add("03,01.00.71.07.00.255,02");
                    Com.Add("03,01.00.32.07.00.255,03"); // U1
                    Com.Add("03,01.00.32.07.00.255,02");
                    Com.Add("03,01.00.52.07.00.255,03"); // U2
                    Com.Add("03,01.00.52.07.00.255,02");
                    Com.Add("03,01.00.72.07.00.255,03"); // U3
                    Com.Add("03,01.00.72.07.00.255,02");
                    Com.Add("03,01.00.33.07.00.255,03"); // cos F1
                    Com.Add("03,01.00.33.07.00.255,02");
                    Com.Add("03,01.00.53.07.00.255,03"); // cos F2
                    Com.Add("03,01.00.53.07.00.255,02");
                    Com.Add("03,01.00.73.07.00.255,03"); // cos F3
                    Com.Add("03,01.00.73.07.00.255,02");
                    Com.Add("03,01.00.13.07.00.255,03"); // cos общий
                    Com.Add("03,01.00.13.07.00.255,02");
                    Com.Add("03,01.00.14.07.00.255,03"); // f
                    Com.Add("03,01.00.14.07.00.255,02");
                    Com.Add("03,01.00.09.07.00.255,03"); // P1
                    Com.Add("03,01.00.09.07.00.255,02");
                    Com.Add("03,01.00.29.07.00.255,03"); // P2
                    Com.Add("03,01.00.29.07.00.255,02");
                    Com.Add("03,01.00.49.07.00.255,03"); // P3
                    Com.Add("03,01.00.49.07.00.255,02");
                    Com.Add("03,01.00.69.07.00.255,03"); // Рсумм
                    Com.Add("03,01.00.69.07.00.255,02");
                    Com.Add("03,01.00.01.07.00.255,03"); // Q1
                    Com.Add("03,01.00.01.07.00.255,02");
                    Com.Add("03,01.00.21.07.00.255,03"); // Q2
                    Com.Add("03,01.00.21.07.00.255,02");
                    Com.Add("03,01.00.41.07.00.255,03"); // Q3
                    Com.Add("03,01.00.41.07.00.255,02");
                    Com.Add("03,01.00.61.07.00.255,03"); // Qсумм
                    Com.Add("03,01.00.61.07.00.255,02");
                    Com.Add("03,01.00.03.07.00.255,03"); // S1
                    Com.Add("03,01.00.03.07.00.255,02");
                    Com.Add("03,01.00.23.07.00.255,03"); // S2
                    Com.Add("03,01.00.23.07.00.255,02");
                    Com.Add("03,01.00.43.07.00.255,03"); // S3
                    Com.Add("03,01.00.43.07.00.255,02");
                    Com.Add("03,01.00.63.07.00.255,03"); // Sсумм
                    Com.Add("03,01.00.63.07.00.255,02");
                    Com.Add("03,01.00.12.07.01.255,03"); // фи1
                    Com.Add("03,01.00.12.07.01.255,02");
                    Com.Add("03,01.00.12.07.02.255,03"); // фи2
                    Com.Add("03,01.00.12.07.02.255,02");
                    Com.Add("03,01.00.12.07.03.255,03"); // фи3
                    Com.Add("03,01.00.12.07.03.255,02");
                    Com.Add("03,01.00.81.07.01.255,03"); // Uab
                    Com.Add("03,01.00.81.07.01.255,02");
                    Com.Add("03,01.00.81.07.02.255,03"); // Ubc
                    Com.Add("03,01.00.81.07.02.255,02");
                    Com.Add("03,01.00.81.07.12.255,03"); // Uca
                    Com.Add("03,01.00.81.07.12.255,02");
                    Com.Add("03,01.00.91.07.131.255,03"); // I Белое
                    Com.Add("03,01.00.91.07.131.255,02");
                    Com.Add("03,01.00.91.07.132.255,03"); // I Красное
                    Com.Add("03,01.00.91.07.132.255,02");
                    Com.Add("03,01.00.124.07.00.255,03"); // 124
                    Com.Add("03,01.00.124.07.00.255,02");
                    Com.Add("03,01.00.125.07.00.255,03"); // 125
                    Com.Add("03,01.00.125.07.00.255,02");
                    Com.Add("03,01.00.126.07.00.255,03"); // 126
                    Com.Add("03,01.00.126.07.00.255,02");
                    Com.Add("03,01.00.81.07.10.255,03"); // U Синее
                    Com.Add("03,01.00.81.07.10.255,02");
                    Com.Add("03,01.00.81.21.10.255,03"); // U Чёрное
                    Com.Add("03,01.00.81.21.10.255,02");
                    Com.Add("03,01.00.81.07.04.255,03"); // I Синее
                    Com.Add("03,01.00.81.07.04.255,02");
                    Com.Add("03,01.00.81.07.15.255,03"); // I Чёрное
                    Com.Add("03,01.00.81.07.15.255,02");
                    Com.Add("03,01.00.81.07.26.255,03"); // I Магнита
                    Com.Add("03,01.00.81.07.26.255,02");
                    Com.Add("03,01.00.128.07.00.255,03"); // 128
                    Com.Add("03,01.00.128.07.00.255,02");
                    Com.Add("03,01.00.129.07.00.255,03"); // 129
                    Com.Add("03,01.00.129.07.00.255,02");
                    Com.Add("03,01.00.130.07.00.255,03"); // 130
                    Com.Add("03,01.00.130.07.00.255,02");
                }

                // This is the shorter list: 46 strings, which makes 23 pairs. Unlike the other
                // blocks, it includes the energy entries whose codes have 08 in the fourth group.
                if (BasicClass.typePhazSmirnov == 1)
                {
                    Com.Add("03,01.00.11.07.00.255,03"); // Наличие фазного напряжения Сумма
                    Com.Add("03,01.00.11.07.00.255,02");
                    Com.Add("03,01.00.91.07.00.255,03"); // Neutral Current (Нейтральный ток)
                    Com.Add("03,01.00.91.07.00.255,02");
                    Com.Add("03,01.00.12.07.00.255,03"); // cos Сумма
                    Com.Add("03,01.00.12.07.00.255,02");
                    Com.Add("03,01.00.13.07.00.255,03"); // cos общий
                    Com.Add("03,01.00.13.07.00.255,02");
                    Com.Add("03,01.00.14.07.00.255,03"); // f
                    Com.Add("03,01.00.14.07.00.255,02");
                    Com.Add("03,01.00.09.07.00.255,03"); // P
                    Com.Add("03,01.00.09.07.00.255,02");
                    Com.Add("03,01.00.01.07.00.255,03"); // Q
                    Com.Add("03,01.00.01.07.00.255,02");
                    Com.Add("03,01.00.03.07.00.255,03"); // S
                    Com.Add("03,01.00.03.07.00.255,02");
                    Com.Add("03,01.00.01.08.00.255,03"); // Энергия активная импорт
                    Com.Add("03,01.00.01.08.00.255,02");
                    Com.Add("03,01.00.02.08.00.255,03"); // Энергия активная экспорт
                    Com.Add("03,01.00.02.08.00.255,02");
                    Com.Add("03,01.00.03.08.00.255,03"); // Энергия реактивная импорт
                    Com.Add("03,01.00.03.08.00.255,02");
                    Com.Add("03,01.00.04.08.00.255,03"); // Энергия реактивная экспорт
                    Com.Add("03,01.00.04.08.00.255,02");
                    Com.Add("03,01.00.124.07.00.255,03"); // 124
                    Com.Add("03,01.00.124.07.00.255,02");
                    Com.Add("03,01.00.125.07.00.255,03"); // 125
                    Com.Add("03,01.00.125.07.00.255,02");
                    Com.Add("03,01.00.126.07.00.255,03"); // 126
                    Com.Add("03,01.00.126.07.00.255,02");
                    Com.Add("03,01.00.81.07.10.255,03"); // U Синее
                    Com.Add("03,01.00.81.07.10.255,02");
                    Com.Add("03,01.00.81.21.10.255,03"); // U Чёрное
                    Com.Add("03,01.00.81.21.10.255,02");
                    Com.Add("03,01.00.81.07.04.255,03"); // I Синее
                    Com.Add("03,01.00.81.07.04.255,02");
                    Com.Add("03,01.00.81.07.15.255,03"); // I Чёрное
                    Com.Add("03,01.00.81.07.15.255,02");
                    Com.Add("03,01.00.81.07.26.255,03"); // I Магнита
                    Com.Add("03,01.00.81.07.26.255,02");
                    Com.Add("03,01.00.128.07.00.255,03"); // 128
                    Com.Add("03,01.00.128.07.00.255,02");
                    Com.Add("03,01.00.129.07.00.255,03"); // 129
                    Com.Add("03,01.00.129.07.00.255,02");
                    Com.Add("03,01.00.130.07.00.255,03"); // 130
                    Com.Add("03,01.00.130.07.00.255,02");
                }

            }

            // These are the probe commands, the two 02 requests for U2 and U3. They are sent only
            // when typeTelemetry is 1.
            List<string> ScanUM980 = new List<string> { "03,01.00.52.07.00.255,02", "03,01.00.72.07.00.255,02" };

            if (BasicClass.typeTelemetry == 1)
            {
                List<stCommand> TelemetryCommand = new List<stCommand> { };
                foreach (var sss in ScanUM980)
                {
                    stCommand stCommand = stCommand.createStCommand(sss, 1);

                    TelemetryCommand.Add(stCommand);
                }

                // The probe uses the same doingTasks and token as the main run, and it finishes
                // before the main command list is sent.
                var ss = doingTasks.executeFlowCmmand(ScanUM980, token);
                // If the probe does not return exactly two answers, telemetry stays -1. Neither
                // telemetry block below then adds anything, so Com stays empty and maxRecord
                // becomes 0.
                if (ss.Count == 2)
                {
                    // Both answers must be shorter than 21 bytes to select the K1 list. Example:
                    // answers of 10 and 12 bytes give telemetry 1. Answers of 10 and 25 bytes give
                    // telemetry 0, which selects the full three-phase list.
                    if (ss[0].ReadAnswer.Length < 21 && ss[1].ReadAnswer.Length < 21)
                    {
                        telemetry = 1;
                    }
                    else
                    {
                        telemetry = 0;

                    }
                }

            }


            // This is checked separately from the probe block, so a typeTelemetry value other than
            // 0 or 1 leads to neither probing nor any command list.
            if (BasicClass.typeTelemetry == 1)
            {
                if (telemetry == 0)
                {
                    // This list is identical to the typePhazSmirnov 0 list above, so a change to
                    // one has to be repeated in the other to keep both modes reading the same
                    // quantities.
                    Com.Add("03,01.00.31.07.00.255,03");   // I1
                    Com.Add("03,01.00.31.07.00.255,02");
                    Com.Add("03,01.00.51.07.00.255,03"); // I2
                    Com.Add("03,01.00.51.07.00.255,02");
                    Com.Add("03,01.00.71.07.00.255,03"); // I3
                    Com.Add("03,01.00.71.07.00.255,02");
                    Com.Add("03,01.00.32.07.00.255,03"); // U1
                    Com.Add("03,01.00.32.07.00.255,02");
                    Com.Add("03,01.00.52.07.00.255,03"); // U2
                    Com.Add("03,01.00.52.07.00.255,02");
                    Com.Add("03,01.00.72.07.00.255,03"); // U3
                    Com.Add("03,01.00.72.07.00.255,02");
                    Com.Add("03,01.00.33.07.00.255,03"); // cos F1
                    Com.Add("03,01.00.33.07.00.255,02");
                    Com.Add("03,01.00.53.07.00.255,03"); // cos F2
                    Com.Add("03,01.00.53.07.00.255,02");
                    Com.Add("03,01.00.73.07.00.255,03"); // cos F3
                    Com.Add("03,01.00.73.07.00.255,02");
                    Com.Add("03,01.00.13.07.00.255,03"); // cos общий
                    Com.Add("03,01.00.13.07.00.255,02");
                    Com.Add("03,01.00.14.07.00.255,03"); // f
                    Com.Add("03,01.00.14.07.00.255,02");
                    Com.Add("03,01.00.09.07.00.255,03"); // P1
                    Com.Add("03,01.00.09.07.00.255,02");
                    Com.Add("03,01.00.29.07.00.255,03"); // P2
                    Com.Add("03,01.00.29.07.00.255,02");
                    Com.Add("03,01.00.49.07.00.255,03"); // P3
                    Com.Add("03,01.00.49.07.00.255,02");
                    Com.Add("03,01.00.69.07.00.255,03"); // Рсумм
                    Com.Add("03,01.00.69.07.00.255,02");
                    Com.Add("03,01.00.01.07.00.255,03"); // Q1
                    Com.Add("03,01.00.01.07.00.255,02");
                    Com.Add("03,01.00.21.07.00.255,03"); // Q2
                    Com.Add("03,01.00.21.07.00.255,02");
                    Com.Add("03,01.00.41.07.00.255,03"); // Q3
                    Com.Add("03,01.00.41.07.00.255,02");
                    Com.Add("03,01.00.61.07.00.255,03"); // Qсумм
                    Com.Add("03,01.00.61.07.00.255,02");
                    Com.Add("03,01.00.03.07.00.255,03"); // S1
                    Com.Add("03,01.00.03.07.00.255,02");
                    Com.Add("03,01.00.23.07.00.255,03"); // S2
                    Com.Add("03,01.00.23.07.00.255,02");
                    Com.Add("03,01.00.43.07.00.255,03"); // S3
                    Com.Add("03,01.00.43.07.00.255,02");
                    Com.Add("03,01.00.63.07.00.255,03"); // Sсумм
                    Com.Add("03,01.00.63.07.00.255,02");
                    Com.Add("03,01.00.12.07.01.255,03"); // фи1
                    Com.Add("03,01.00.12.07.01.255,02");
                    Com.Add("03,01.00.12.07.02.255,03"); // фи2
                    Com.Add("03,01.00.12.07.02.255,02");
                    Com.Add("03,01.00.12.07.03.255,03"); // фи3
                    Com.Add("03,01.00.12.07.03.255,02");
                    Com.Add("03,01.00.81.07.01.255,03"); // Uab
                    Com.Add("03,01.00.81.07.01.255,02");
                    Com.Add("03,01.00.81.07.02.255,03"); // Ubc
                    Com.Add("03,01.00.81.07.02.255,02");
                    Com.Add("03,01.00.81.07.12.255,03"); // Uca
                    Com.Add("03,01.00.81.07.12.255,02");
                    Com.Add("03,01.00.91.07.131.255,03"); // I Белое
                    Com.Add("03,01.00.91.07.131.255,02");
                    Com.Add("03,01.00.91.07.132.255,03"); // I Красное
                    Com.Add("03,01.00.91.07.132.255,02");
                    Com.Add("03,01.00.124.07.00.255,03"); // 124
                    Com.Add("03,01.00.124.07.00.255,02");
                    Com.Add("03,01.00.125.07.00.255,03"); // 125
                    Com.Add("03,01.00.125.07.00.255,02");
                    Com.Add("03,01.00.126.07.00.255,03"); // 126
                    Com.Add("03,01.00.126.07.00.255,02");
                    Com.Add("03,01.00.81.07.10.255,03"); // U Синее
                    Com.Add("03,01.00.81.07.10.255,02");
                    Com.Add("03,01.00.81.21.10.255,03"); // U Чёрное
                    Com.Add("03,01.00.81.21.10.255,02");
                    Com.Add("03,01.00.81.07.04.255,03"); // I Синее
                    Com.Add("03,01.00.81.07.04.255,02");
                    Com.Add("03,01.00.81.07.15.255,03"); // I Чёрное
                    Com.Add("03,01.00.81.07.15.255,02");
                    Com.Add("03,01.00.81.07.26.255,03"); // I Магнита
                    Com.Add("03,01.00.81.07.26.255,02");
                    Com.Add("03,01.00.128.07.00.255,03"); // 128
                    Com.Add("03,01.00.128.07.00.255,02");
                    Com.Add("03,01.00.129.07.00.255,03"); // 129
                    Com.Add("03,01.00.129.07.00.255,02");
                    Com.Add("03,01.00.130.07.00.255,03"); // 130
                    Com.Add("03,01.00.130.07.00.255,02");
                }

                if (telemetry == 1)
                {
                    // This assigns a new list and does not append to Com, so the K1 set from
                    // CurrentValueCommand is the whole command list in this case.
                    Com = CurrentValueCommand.ListCommandTelemetryK1();
                }

            }
            List<stCommand> TP = new List<stCommand> { };

            foreach (var sss in Com)
            {
                stCommand stCommand = stCommand.createStCommand(sss,1);
                TP.Add(stCommand);
            }
            // maxRecord is set from the number of command strings, not from the number of
            // quantities. For example, the full three-phase list gives 84.
            doingTasks.maxRecord = Com.Count;
            // The try block covers the main read, the decoding and the report building. A
            // FormatException from Convert.ToInt32 or a NullReferenceException is a
            // SystemException, so it ends up in the catch below.
            try
            {

                List<resultRead> tableControl = new List<resultRead>();
                // All commands go out in one flow call; answers are processed afterwards in the
                // order they come back.
                var driverResults = doingTasks.executeFlowCmmand(Com, token);


                foreach (AnswerResult Txt in driverResults)
                {
                    // Leaving the loop early drops the rows gathered so far, because the check
                    // after the loop returns null instead of a partial report.
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    resultRead tableResult = new resultRead { };
                    // The timestamp is taken when the answer is decoded, not when it was read.
                    // DateTime.ToString formats it with the current culture.
                    tableResult.dateParameters = System.DateTime.Now.ToString();
                    var SString = Txt.WtriteCommand.describCommand.Split(',');

                    // An answer whose command string has fewer than three comma-separated fields
                    // produces no row, so the table can have fewer rows than there are answers.
                    if (SString.Length >= 3)
                    {
                        // The first field of the command string selects the decoder, and every
                        // string added literally in this method has 03 there. A non-numeric first
                        // field throws and ends in the catch.
                        var sMetrstatic = Convert.ToInt32(SString[0]);
                        // A new factory and decoder are created for each answer, and
                        // createAllDictionary runs again each time, so the cost grows with the
                        // number of answers.
                        var Decoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, sMetrstatic);
                        Decoder.createAllDictionary();
                        tableResult.nameParameter = Decoder.metodNameParametersToMetod(Txt.WtriteCommand.describCommand, 1);

                        // This exact-string match overrides the name the decoder produced. No
                        // string added literally in this method matches it, since they all start
                        // with 03.
                        if (Txt.WtriteCommand.describCommand == "01,00.00.96.01.00.255,02")
                        {
                            tableResult.nameParameter = "Счетчик пакетов";
                        }

                        tableResult.descriptionParameter = Txt.WtriteCommand.describCommand;
                        // The decoder returns a delegate chosen by the same command string. The
                        // delegate is applied to the raw answer bytes after
                        // BasicClass.massivByteToString turns them into a string.
                        dgDecoderMetod mMetod = Decoder.MetodDecoder(Txt.WtriteCommand.describCommand, 1);
                        tableResult.valueParameter = mMetod(BasicClass.massivByteToString(Txt.ReadAnswer));


                        tableControl.Add(tableResult);
                    }
                }

                // This second check catches cancellation that came during or after the loop. It
                // resets the progress and returns null before any report is built.
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }


                // The steps run in this order: DriverResults processes the rows, FiltrSmirnov
                // filters them, and MeasurementUC converts the result to an ArrayList for the grid
                // export.
                ArrayList mListTable = MeasurementUC.ConvertListToArray(FiltrSmirnov(DriverResults.createDriverResults().riverResults(tableControl)));
                // The export gets tq, an empty string and the shared
                // ReportParametersUC.puthDirectory. The same tq and an empty string are then
                // passed to CreateForFinalReport.
                DataTable mdt = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, mListTable, String.Empty, ReportParametersUC.puthDirectory);
                ForFinalReport final = ForFinalReport.CreateForFinalReport(tq, mdt, String.Empty);



                // This third check discards a report that is already built if cancellation arrived
                // during the export.
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                // On success the progress is reset the same way as on cancellation before the
                // report is returned.
                argument.metosCircularProgressBar(0, 1);

                return final;

            }
            catch (SystemException ex1)
            {
                // Message, source and stack trace are joined without separators into a single box.
                // The method then returns null, the same value as for cancellation, so callers
                // cannot tell the two apart.
                MessageBox.Show(ex1.Message + ex1.Source + ex1.StackTrace.ToString());
                return null;
            }

        }
        #endregion

    }
}
