/*
 * Polls a meter for its current telemetry values and shows them as a power-vector diagram and as a
 * grid that can be exported. ReadCurrentValueDataTable chooses the list of read commands from the
 * BasicClass telemetry flags, and may first probe the meter to pick a list. It runs the commands
 * through a ClassTasks dispatcher and decodes each answer into a resultRead row. The rows then
 * pass through DriverResults and FiltrSmirnov, which uses NumberElemntCollection to find rows by
 * name, before they become a DataTable. The two DrawingPowerDiagramm overloads read values back by
 * name with ValueForName and draw a vector whose angle comes from active and reactive power.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DecoderLibrary;
using DefinitionLibrary;
using Microsoft.Office.Interop.Excel;
using TPLLibrary;
using Border = System.Windows.Controls.Border;
using Color = System.Windows.Media.Color;
using Excel = Microsoft.Office.Interop.Excel;
using Line = System.Windows.Shapes.Line;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;


namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Опрос текущих значений телеметрии
        /// </summary>
        public static System.Data.DataTable ReadCurrentValueDataTable(ArgumentListProfil argument, ManualSelectedReport tq,
            CancellationToken token)
        {
            // The list box is cleared before the dispatcher is created, so the log shows only this
            // poll.
            argument.metodClearListBox();
            // Has three states: -1 means the probe did not run or did not return exactly two
            // answers, 0 selects the full command list, and 1 selects the K1 list.
            int isK1 = -1;
            // создаем диспечертаск
            ClassTasks crutask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            // The dispatcher reports poll progress through this callback; the same callback is
            // called with 0 and 1 at every exit that returns a table or a cancellation null.
            crutask.CircularProgress =
                argument.metosCircularProgressBar; // указатель на метод отображения прогресса опроса
            // Filled by at most one of the branches below. When typeTelemetry or typePhazSmirnov
            // has a value that no branch tests, the list stays empty and the dispatcher gets no
            // commands.
            List<string> readCommand = new List<string>();
            BasicClass.typeCounter(BasicClass.vesionMetrPO);
            // Если телемерия начатна, адреса телеметрии другие:
            if (BasicClass.typeTelemetry == 0)
            {
                // Adds 42 addresses, each twice with only the last comma-separated field different
                // (03, then 02), for 84 commands in all. The pairs stay adjacent, so each
                // address's two answers come back next to each other.
                if (BasicClass.typePhazSmirnov == 0)
                {
                    // Each entry is one describCommand string with three comma-separated fields.
                    // The decode loop splits it and uses the first field, here "03", as the
                    // decoder class number.
                    readCommand.Add("03,01.00.31.07.00.255,03");
                    readCommand.Add("03,01.00.31.07.00.255,02");

                    readCommand.Add("03,01.00.51.07.00.255,03");
                    readCommand.Add("03,01.00.51.07.00.255,02");

                    readCommand.Add("03,01.00.71.07.00.255,03");
                    readCommand.Add("03,01.00.71.07.00.255,02");

                    readCommand.Add("03,01.00.32.07.00.255,03");
                    readCommand.Add("03,01.00.32.07.00.255,02");

                    readCommand.Add("03,01.00.52.07.00.255,03");
                    readCommand.Add("03,01.00.52.07.00.255,02");

                    readCommand.Add("03,01.00.72.07.00.255,03");
                    readCommand.Add("03,01.00.72.07.00.255,02");

                    readCommand.Add("03,01.00.33.07.00.255,03");
                    readCommand.Add("03,01.00.33.07.00.255,02");

                    readCommand.Add("03,01.00.53.07.00.255,03");
                    readCommand.Add("03,01.00.53.07.00.255,02");

                    readCommand.Add("03,01.00.73.07.00.255,03");
                    readCommand.Add("03,01.00.73.07.00.255,02");

                    readCommand.Add("03,01.00.13.07.00.255,03");
                    readCommand.Add("03,01.00.13.07.00.255,02");

                    readCommand.Add("03,01.00.14.07.00.255,03");
                    readCommand.Add("03,01.00.14.07.00.255,02");

                    readCommand.Add("03,01.00.09.07.00.255,03");
                    readCommand.Add("03,01.00.09.07.00.255,02");

                    readCommand.Add("03,01.00.29.07.00.255,03");
                    readCommand.Add("03,01.00.29.07.00.255,02");

                    readCommand.Add("03,01.00.49.07.00.255,03");
                    readCommand.Add("03,01.00.49.07.00.255,02");

                    readCommand.Add("03,01.00.69.07.00.255,03");
                    readCommand.Add("03,01.00.69.07.00.255,02");

                    readCommand.Add("03,01.00.01.07.00.255,03");
                    readCommand.Add("03,01.00.01.07.00.255,02");

                    readCommand.Add("03,01.00.21.07.00.255,03");
                    readCommand.Add("03,01.00.21.07.00.255,02");

                    readCommand.Add("03,01.00.41.07.00.255,03");
                    readCommand.Add("03,01.00.41.07.00.255,02");

                    readCommand.Add("03,01.00.61.07.00.255,03");
                    readCommand.Add("03,01.00.61.07.00.255,02");

                    readCommand.Add("03,01.00.03.07.00.255,03");
                    readCommand.Add("03,01.00.03.07.00.255,02");

                    readCommand.Add("03,01.00.23.07.00.255,03");
                    readCommand.Add("03,01.00.23.07.00.255,02");

                    readCommand.Add("03,01.00.43.07.00.255,03");
                    readCommand.Add("03,01.00.43.07.00.255,02");

                    readCommand.Add("03,01.00.63.07.00.255,03");
                    readCommand.Add("03,01.00.63.07.00.255,02");
                    // Наборы смещённой и действуюшей мощности
                    readCommand.Add("03,01.00.12.07.01.255,03");
                    readCommand.Add("03,01.00.12.07.01.255,02");

                    readCommand.Add("03,01.00.12.07.02.255,03");
                    readCommand.Add("03,01.00.12.07.02.255,02");

                    readCommand.Add("03,01.00.12.07.03.255,03");
                    readCommand.Add("03,01.00.12.07.03.255,02");

                    readCommand.Add("03,01.00.81.07.01.255,03");
                    readCommand.Add("03,01.00.81.07.01.255,02");

                    readCommand.Add("03,01.00.81.07.02.255,03");
                    readCommand.Add("03,01.00.81.07.02.255,02");

                    readCommand.Add("03,01.00.81.07.12.255,03");
                    readCommand.Add("03,01.00.81.07.12.255,02");

                    readCommand.Add("03,01.00.91.07.131.255,03");
                    readCommand.Add("03,01.00.91.07.131.255,02");

                    readCommand.Add("03,01.00.91.07.132.255,03");
                    readCommand.Add("03,01.00.91.07.132.255,02");


                    readCommand.Add("03,01.00.124.07.00.255,03");
                    readCommand.Add("03,01.00.124.07.00.255,02");

                    readCommand.Add("03,01.00.125.07.00.255,03");
                    readCommand.Add("03,01.00.125.07.00.255,02");

                    readCommand.Add("03,01.00.126.07.00.255,03");
                    readCommand.Add("03,01.00.126.07.00.255,02");

                    readCommand.Add("03,01.00.81.07.10.255,03");
                    readCommand.Add("03,01.00.81.07.10.255,02");

                    readCommand.Add("03,01.00.81.21.10.255,03");
                    readCommand.Add("03,01.00.81.21.10.255,02");

                    readCommand.Add("03,01.00.81.07.04.255,03");
                    readCommand.Add("03,01.00.81.07.04.255,02");

                    readCommand.Add("03,01.00.81.07.15.255,03");
                    readCommand.Add("03,01.00.81.07.15.255,02");

                    readCommand.Add("03,01.00.81.07.26.255,03");
                    readCommand.Add("03,01.00.81.07.26.255,02");

                    readCommand.Add("03,01.00.128.07.00.255,03");
                    readCommand.Add("03,01.00.128.07.00.255,02");

                    readCommand.Add("03,01.00.129.07.00.255,03");
                    readCommand.Add("03,01.00.129.07.00.255,02");

                    readCommand.Add("03,01.00.130.07.00.255,03");
                    readCommand.Add("03,01.00.130.07.00.255,02");
                }

                // A shorter set of 23 addresses, again in 03/02 pairs, for 46 commands. Eleven of
                // the addresses also appear at the end of the 84-command list.
                if (BasicClass.typePhazSmirnov == 1)
                {
                    readCommand.Add("03,01.00.11.07.00.255,03");
                    readCommand.Add("03,01.00.11.07.00.255,02");

                    readCommand.Add("03,01.00.91.07.00.255,03");
                    readCommand.Add("03,01.00.91.07.00.255,02");

                    readCommand.Add("03,01.00.12.07.00.255,03");
                    readCommand.Add("03,01.00.12.07.00.255,02");

                    readCommand.Add("03,01.00.13.07.00.255,03");
                    readCommand.Add("03,01.00.13.07.00.255,02");

                    readCommand.Add("03,01.00.14.07.00.255,03");
                    readCommand.Add("03,01.00.14.07.00.255,02");

                    readCommand.Add("03,01.00.09.07.00.255,03");
                    readCommand.Add("03,01.00.09.07.00.255,02");

                    readCommand.Add("03,01.00.01.07.00.255,03");
                    readCommand.Add("03,01.00.01.07.00.255,02");

                    readCommand.Add("03,01.00.03.07.00.255,03");
                    readCommand.Add("03,01.00.03.07.00.255,02");

                    readCommand.Add("03,01.00.01.08.00.255,03");
                    readCommand.Add("03,01.00.01.08.00.255,02");

                    readCommand.Add("03,01.00.02.08.00.255,03");
                    readCommand.Add("03,01.00.02.08.00.255,02");

                    readCommand.Add("03,01.00.03.08.00.255,03");
                    readCommand.Add("03,01.00.03.08.00.255,02");

                    readCommand.Add("03,01.00.04.08.00.255,03");
                    readCommand.Add("03,01.00.04.08.00.255,02");


                    readCommand.Add("03,01.00.124.07.00.255,03");
                    readCommand.Add("03,01.00.124.07.00.255,02");

                    readCommand.Add("03,01.00.125.07.00.255,03");
                    readCommand.Add("03,01.00.125.07.00.255,02");

                    readCommand.Add("03,01.00.126.07.00.255,03");
                    readCommand.Add("03,01.00.126.07.00.255,02");

                    readCommand.Add("03,01.00.81.07.10.255,03");
                    readCommand.Add("03,01.00.81.07.10.255,02");

                    readCommand.Add("03,01.00.81.21.10.255,03");
                    readCommand.Add("03,01.00.81.21.10.255,02");

                    readCommand.Add("03,01.00.81.07.04.255,03");
                    readCommand.Add("03,01.00.81.07.04.255,02");

                    readCommand.Add("03,01.00.81.07.15.255,03");
                    readCommand.Add("03,01.00.81.07.15.255,02");

                    readCommand.Add("03,01.00.81.07.26.255,03");
                    readCommand.Add("03,01.00.81.07.26.255,02");


                    readCommand.Add("03,01.00.128.07.00.255,03");
                    readCommand.Add("03,01.00.128.07.00.255,02");

                    readCommand.Add("03,01.00.129.07.00.255,03");
                    readCommand.Add("03,01.00.129.07.00.255,02");

                    readCommand.Add("03,01.00.130.07.00.255,03");
                    readCommand.Add("03,01.00.130.07.00.255,02");
                }
            }

            // Проверка наличия параметров телеметрии для К1
            List<string> checkK1 = new List<string>();

            // Both probe addresses also appear in the full list. Only the length of each answer is
            // used, not the decoded value.
            checkK1.Add("03,01.00.52.07.00.255,02");
            checkK1.Add("03,01.00.72.07.00.255,02");
            // The probe runs only for typeTelemetry 1. For typeTelemetry 0, isK1 stays -1, which
            // has no effect because the lists above are already filled.
            if (BasicClass.typeTelemetry == 1)
            {
                List<stCommand> checlstCommands0 = new List<stCommand>();
                foreach (string itemcheck in checkK1)
                {
                    stCommand stCommand0 = stCommand.createStCommand(itemcheck, 1);
                    checlstCommands0.Add(stCommand0);
                }

                System.Collections.Generic.List<AnswerResult> listAnswerResult0 = new List<AnswerResult>();
                // The probe goes through the same dispatcher, connection and cancellation token as
                // the main poll, so it costs one extra round trip of two commands.
                listAnswerResult0 = crutask.executeFlowCmmand(checkK1, token);
                // Any answer count other than two leaves isK1 at -1. Neither list below is then
                // added, and the main run gets an empty command list.
                if (listAnswerResult0.Count == 2)
                {
                    // The K1 list is chosen only when both answers are shorter than 21. For
                    // example, lengths 10 and 15 give isK1 = 1, while 10 and 30 give isK1 = 0.
                    if (listAnswerResult0[0].ReadAnswer.Length < 21 && listAnswerResult0[1].ReadAnswer.Length < 21)
                    {
                        isK1 = 1;
                    }
                    else
                    {
                        isK1 = 0;
                    }
                }
            }

            if (BasicClass.typeTelemetry == 1)
            {
                // Same 84 commands in the same order as the typePhazSmirnov 0 list above.
                if (isK1 == 0)
                {
                    readCommand.Add("03,01.00.31.07.00.255,03");
                    readCommand.Add("03,01.00.31.07.00.255,02");

                    readCommand.Add("03,01.00.51.07.00.255,03");
                    readCommand.Add("03,01.00.51.07.00.255,02");

                    readCommand.Add("03,01.00.71.07.00.255,03");
                    readCommand.Add("03,01.00.71.07.00.255,02");

                    readCommand.Add("03,01.00.32.07.00.255,03");
                    readCommand.Add("03,01.00.32.07.00.255,02");

                    readCommand.Add("03,01.00.52.07.00.255,03");
                    readCommand.Add("03,01.00.52.07.00.255,02");

                    readCommand.Add("03,01.00.72.07.00.255,03");
                    readCommand.Add("03,01.00.72.07.00.255,02");

                    readCommand.Add("03,01.00.33.07.00.255,03");
                    readCommand.Add("03,01.00.33.07.00.255,02");

                    readCommand.Add("03,01.00.53.07.00.255,03");
                    readCommand.Add("03,01.00.53.07.00.255,02");

                    readCommand.Add("03,01.00.73.07.00.255,03");
                    readCommand.Add("03,01.00.73.07.00.255,02");

                    readCommand.Add("03,01.00.13.07.00.255,03");
                    readCommand.Add("03,01.00.13.07.00.255,02");

                    readCommand.Add("03,01.00.14.07.00.255,03");
                    readCommand.Add("03,01.00.14.07.00.255,02");

                    readCommand.Add("03,01.00.09.07.00.255,03");
                    readCommand.Add("03,01.00.09.07.00.255,02");

                    readCommand.Add("03,01.00.29.07.00.255,03");
                    readCommand.Add("03,01.00.29.07.00.255,02");

                    readCommand.Add("03,01.00.49.07.00.255,03");
                    readCommand.Add("03,01.00.49.07.00.255,02");

                    readCommand.Add("03,01.00.69.07.00.255,03");
                    readCommand.Add("03,01.00.69.07.00.255,02");

                    readCommand.Add("03,01.00.01.07.00.255,03");
                    readCommand.Add("03,01.00.01.07.00.255,02");

                    readCommand.Add("03,01.00.21.07.00.255,03");
                    readCommand.Add("03,01.00.21.07.00.255,02");

                    readCommand.Add("03,01.00.41.07.00.255,03");
                    readCommand.Add("03,01.00.41.07.00.255,02");

                    readCommand.Add("03,01.00.61.07.00.255,03");
                    readCommand.Add("03,01.00.61.07.00.255,02");

                    readCommand.Add("03,01.00.03.07.00.255,03");
                    readCommand.Add("03,01.00.03.07.00.255,02");

                    readCommand.Add("03,01.00.23.07.00.255,03");
                    readCommand.Add("03,01.00.23.07.00.255,02");

                    readCommand.Add("03,01.00.43.07.00.255,03");
                    readCommand.Add("03,01.00.43.07.00.255,02");

                    readCommand.Add("03,01.00.63.07.00.255,03");
                    readCommand.Add("03,01.00.63.07.00.255,02");
                    // Наборы смещённой и действуюшей мощности
                    readCommand.Add("03,01.00.12.07.01.255,03");
                    readCommand.Add("03,01.00.12.07.01.255,02");

                    readCommand.Add("03,01.00.12.07.02.255,03");
                    readCommand.Add("03,01.00.12.07.02.255,02");

                    readCommand.Add("03,01.00.12.07.03.255,03");
                    readCommand.Add("03,01.00.12.07.03.255,02");

                    readCommand.Add("03,01.00.81.07.01.255,03");
                    readCommand.Add("03,01.00.81.07.01.255,02");

                    readCommand.Add("03,01.00.81.07.02.255,03");
                    readCommand.Add("03,01.00.81.07.02.255,02");

                    readCommand.Add("03,01.00.81.07.12.255,03");
                    readCommand.Add("03,01.00.81.07.12.255,02");

                    readCommand.Add("03,01.00.91.07.131.255,03");
                    readCommand.Add("03,01.00.91.07.131.255,02");

                    readCommand.Add("03,01.00.91.07.132.255,03");
                    readCommand.Add("03,01.00.91.07.132.255,02");


                    readCommand.Add("03,01.00.124.07.00.255,03");
                    readCommand.Add("03,01.00.124.07.00.255,02");

                    readCommand.Add("03,01.00.125.07.00.255,03");
                    readCommand.Add("03,01.00.125.07.00.255,02");

                    readCommand.Add("03,01.00.126.07.00.255,03");
                    readCommand.Add("03,01.00.126.07.00.255,02");

                    readCommand.Add("03,01.00.81.07.10.255,03");
                    readCommand.Add("03,01.00.81.07.10.255,02");

                    readCommand.Add("03,01.00.81.21.10.255,03");
                    readCommand.Add("03,01.00.81.21.10.255,02");

                    readCommand.Add("03,01.00.81.07.04.255,03");
                    readCommand.Add("03,01.00.81.07.04.255,02");

                    readCommand.Add("03,01.00.81.07.15.255,03");
                    readCommand.Add("03,01.00.81.07.15.255,02");

                    readCommand.Add("03,01.00.81.07.26.255,03");
                    readCommand.Add("03,01.00.81.07.26.255,02");

                    readCommand.Add("03,01.00.128.07.00.255,03");
                    readCommand.Add("03,01.00.128.07.00.255,02");

                    readCommand.Add("03,01.00.129.07.00.255,03");
                    readCommand.Add("03,01.00.129.07.00.255,02");

                    readCommand.Add("03,01.00.130.07.00.255,03");
                    readCommand.Add("03,01.00.130.07.00.255,02");
                }

                if (isK1 == 1)
                {
                    // Replaces the list with a new object instead of appending to it; the empty
                    // list built earlier is discarded.
                    readCommand = CurrentValueCommand.ListCommandTelemetryK1();
                }
            }

            List<stCommand> lstCommands = new List<stCommand>();
            foreach (string itemStp in readCommand)
            {
                stCommand stCommand = stCommand.createStCommand(itemStp, 1);
                lstCommands.Add(stCommand);
            }


            // Set to the final command count before the run starts, for example 84 for the full
            // list or 46 for the short one.
            crutask.maxRecord = readCommand.Count;
            try
            {
                // Commands are sent in list order. The answers are then walked below, each
                // carrying the command it answers in WtriteCommand.
                List<AnswerResult> listAnswerResult = crutask.executeFlowCmmand(readCommand, token);
                List<resultRead> listResultRead = new List<resultRead>();
                foreach (AnswerResult itemAnswerResult in listAnswerResult)
                {
                    // Cancellation stops decoding at once; the rows decoded so far are thrown away
                    // by the check after the loop.
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    // The timestamp is the local time at decoding, not the time the meter
                    // answered, so every row gets nearly the same value.
                    resultRead cruRR = new resultRead();
                    cruRR.dateParameters = DateTime.Now.ToString();
                    // For "03,01.00.31.07.00.255,03" the split gives three parts. Answers whose
                    // command has fewer than three parts are skipped and produce no row.
                    string[] adressIn = itemAnswerResult.WtriteCommand.describCommand.Split(',');
                    if (adressIn.Length >= 3)
                    {
                        // Convert.ToInt32("03") gives 3. A non-numeric first field throws
                        // FormatException, which the SystemException handler below turns into a
                        // message and a null result.
                        int classNumber = Convert.ToInt32(adressIn[0]);
                        AbstraсtDecoderClass decoderClass =
                            fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox)
                                .createSpecificCDecoder(0, classNumber);
                        // A new decoder is made for every answer, and its dictionaries are built
                        // before the name and decoder lookups, which both use the full command
                        // string.
                        decoderClass.createAllDictionary();
                        cruRR.nameParameter = decoderClass.metodNameParametersToMetod(
                            itemAnswerResult.WtriteCommand.describCommand, 1);
                        // The name for this one address is replaced after the lookup, so it wins
                        // over whatever the decoder returned.
                        if (itemAnswerResult.WtriteCommand.describCommand == "01,00.00.96.01.00.255,02")
                        {
                            cruRR.nameParameter = "Счетчик пакетов";
                        }

                        cruRR.descriptionParameter = itemAnswerResult.WtriteCommand.describCommand;
                        dgDecoderMetod realMetodDecoder =
                            decoderClass.MetodDecoder(itemAnswerResult.WtriteCommand.describCommand, 1);
                        // The raw answer is first turned into a string by massivByteToString. The
                        // decoder delegate chosen for this exact command then turns that string
                        // into the displayed value.
                        cruRR.valueParameter = realMetodDecoder(BasicClass.massivByteToString(itemAnswerResult.ReadAnswer));
                        listResultRead.Add(cruRR);
                    }
                }

                // A cancellation during decoding returns null instead of a partial table, after
                // the progress callback is called with 0 and 1.
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }

                // Rows go through DriverResults before filtering. FiltrSmirnov finds rows by their
                // nameParameter text, so the names must match the ones it searches for at that
                // point.
                List<resultRead> listResultReadAfter = DriverResults.createDriverResults()
                    .riverResults(listResultRead);

                // If the filter throws internally it returns an empty list, and the table below is
                // then built from no rows rather than failing.
                List<resultRead> listResultReadAFiltr = FiltrSmirnov(listResultReadAfter);

                System.Collections.ArrayList AllFillElementCollection =
                    MeasurementUC.ConvertListToArray(listResultReadAFiltr);


                // "CurrentValue" picks the grid layout that the factory builds from the array of
                // rows.
                System.Data.DataTable result =
                    FabricaDataGrid.CreateFabricaDataGrid().createDataGrid("CurrentValue", AllFillElementCollection)
                        .CreateDataGrid();

                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }

                // The progress callback is called with 0 and 1 on success as well as on
                // cancellation.
                argument.metosCircularProgressBar(0, 1);
                return result;
            }
            catch (SystemException exp)
            {
                // SystemException covers the format, index and cast errors above. They end in a
                // message box and a null result, and the progress callback is not called on this
                // path.
                MessageBox.Show(exp.Message + exp.Source + exp.StackTrace.ToString());
                return null;
            }
        }


        public static int NumberElemntCollection(List<resultRead> listResultReadAfter, string nameParameter)
        {
            // A linear search by exact, case-sensitive string equality. It returns the index of
            // the first match, or -1 when no row has the name. For names ["X", "Y", "Y"] and "Y"
            // it returns 1.
            int result = -1;
            int num = 0;
            foreach (var item in listResultReadAfter)
            {
                if (nameParameter == item.nameParameter)
                {
                    return num;
                }

                num++;
            }

            return result;
        }

        //Для фильтра-биаса прибора 143А
        public static List<resultRead> FiltrSmirnov(List<resultRead> listResultReadAfter)
        {
            // temp refers to the same list object as the argument, so every change below also
            // changes the caller's list and the rows in it.
            var temp = listResultReadAfter;
            try
            {
                // typeCounter is called again for each branch. When it returns 1, only the total
                // power factor is corrected; any value other than 0 or 1 returns the list
                // unchanged.
                if (1 == BasicClass.typeCounter(BasicClass.vesionMetrPO))
                {
                    int p4 = NumberElemntCollection(temp, "Общий коэффициент мощности");
                    if (p4 >= 0 && p4 < temp.Count &&
                        Math.Abs(Convert.ToDouble(listResultReadAfter[p4].valueParameter)) > 1)
                    {
                        // If the active or apparent power row is missing, the index is -1 and
                        // indexing throws; the handler at the end then returns an empty list.
                        int p3 = NumberElemntCollection(temp, "Активная мощность");
                        double potok3 = Convert.ToDouble(temp[p3].valueParameter);

                        int p5 = NumberElemntCollection(temp, "Полная мощность");
                        double potok5 = Convert.ToDouble(listResultReadAfter[p5].valueParameter);

                        if (potok5 != 0)
                        {
                            // The factor is recomputed as active over apparent power. For example,
                            // 900 and 1000 turn a stored 1.2 into "0.900". A zero apparent power
                            // leaves the stored value untouched.
                            temp[p4].valueParameter = (potok3 / potok5).ToString("F3");
                        }

                        // Whatever value remains is clamped to ±1. With an apparent power of 0, a
                        // stored 1.2 becomes "1.000" and -1.5 becomes "-1.000".
                        double potok = Convert.ToDouble(temp[p4].valueParameter);
                        if (Math.Abs(potok) > 1)
                        {
                            if (potok > 0)
                            {
                                potok = +1;
                            }
                            else
                            {
                                potok = -1;
                            }

                            temp[p4].valueParameter = potok.ToString("F3");
                        }
                    }
                }

                // For counter type 0, the total factor gets the same fix as above, and then each
                // of the three phase factors is corrected against its own phase powers.
                if (0 == BasicClass.typeCounter(BasicClass.vesionMetrPO))
                {
                    int p4 = NumberElemntCollection(temp, "Общий коэффициент мощности");
                    if (p4 >= 0 && p4 < temp.Count &&
                        Math.Abs(Convert.ToDouble(listResultReadAfter[p4].valueParameter)) > 1)
                    {
                        int p3 = NumberElemntCollection(temp, "Активная мощность");
                        double potok3 = Convert.ToDouble(temp[p3].valueParameter);

                        int p5 = NumberElemntCollection(temp, "Полная мощность");
                        double potok5 = Convert.ToDouble(listResultReadAfter[p5].valueParameter);

                        if (potok5 != 0)
                        {
                            temp[p4].valueParameter = (potok3 / potok5).ToString("F3");
                        }

                        double potok = Convert.ToDouble(temp[p4].valueParameter);
                        if (Math.Abs(potok) > 1)
                        {
                            if (potok > 0)
                            {
                                potok = +1;
                            }
                            else
                            {
                                potok = -1;
                            }

                            temp[p4].valueParameter = potok.ToString("F3");
                        }
                    }

                    //Фаза А
                    int p4a = NumberElemntCollection(listResultReadAfter, "Коэффициент мощности фазы A");
                    // Phase A follows the same steps as the total factor: recompute from its
                    // active and apparent power when the absolute value is above 1, then clamp to
                    // ±1.
                    if (p4a >= 0 && p4a < listResultReadAfter.Count &&
                        Math.Abs(Convert.ToDouble(listResultReadAfter[p4a].valueParameter)) > 1)
                    {
                        int p3 = NumberElemntCollection(listResultReadAfter, "Активная мощность фазы А");
                        double potok3 = Convert.ToDouble(listResultReadAfter[p3].valueParameter);

                        int p5 = NumberElemntCollection(listResultReadAfter, "Полная мощность фазы А");
                        double potok5 = Convert.ToDouble(listResultReadAfter[p5].valueParameter);

                        if (potok5 != 0)
                        {
                            temp[p4a].valueParameter = (potok3 / potok5).ToString("F3");
                        }

                        double potok = Convert.ToDouble(temp[p4a].valueParameter);
                        if (Math.Abs(potok) > 1)
                        {
                            if (potok > 0)
                            {
                                potok = +1;
                            }
                            else
                            {
                                potok = -1;
                            }

                            temp[p4a].valueParameter = potok.ToString("F3");
                        }
                    }

                    //Фаза В
                    int p4b = NumberElemntCollection(listResultReadAfter, "Коэффициент мощности фазы B");
                    // Phase B follows the same recompute-then-clamp steps as phase A.
                    if (p4b >= 0 && p4b < listResultReadAfter.Count &&
                        Math.Abs(Convert.ToDouble(listResultReadAfter[p4b].valueParameter)) > 1)
                    {
                        int p3 = NumberElemntCollection(listResultReadAfter, "Активная мощность фазы В");
                        double potok3 = Convert.ToDouble(listResultReadAfter[p3].valueParameter);

                        int p5 = NumberElemntCollection(listResultReadAfter, "Полная мощность фазы В");
                        double potok5 = Convert.ToDouble(listResultReadAfter[p5].valueParameter);

                        if (potok5 != 0)
                        {
                            temp[p4b].valueParameter = (potok3 / potok5).ToString("F3");
                        }

                        double potok = Convert.ToDouble(temp[p4b].valueParameter);
                        if (Math.Abs(potok) > 1)
                        {
                            if (potok > 0)
                            {
                                potok = +1;
                            }
                            else
                            {
                                potok = -1;
                            }

                            temp[p4b].valueParameter = potok.ToString("F3");
                        }
                    }

                    //Фаза С
                    int p4c = NumberElemntCollection(listResultReadAfter, "Коэффициент мощности фазы C");
                    // Phase C clamps first and then tests the original value saved in potokIn, so
                    // the recompute still runs even though the stored text was already clamped.
                    // The final result matches the other phases: 1.2 with powers 900 and 1000 ends
                    // as "0.900".
                    if (p4c >= 0 && p4c < listResultReadAfter.Count)
                    {
                        double potok = Convert.ToDouble(listResultReadAfter[p4c].valueParameter);
                        double potokIn = potok;
                        if (Math.Abs(potok) > 1)
                        {
                            if (potok > 0)
                            {
                                potok = +1;
                            }
                            else
                            {
                                potok = -1;
                            }

                            temp[p4c].valueParameter = potok.ToString("F3");
                        }

                        if (Math.Abs(potokIn) > 1)
                        {
                            int p3 = NumberElemntCollection(listResultReadAfter, "Активная мощность фазы С");
                            double potok3 = Convert.ToDouble(listResultReadAfter[p3].valueParameter);

                            int p5 = NumberElemntCollection(listResultReadAfter, "Полная мощность фазы С");
                            double potok5 = Convert.ToDouble(listResultReadAfter[p5].valueParameter);

                            if (potok5 != 0)
                            {
                                temp[p4c].valueParameter = (potok3 / potok5).ToString("F3");
                            }

                            // The recomputed ratio is read back and clamped again. For example,
                            // powers 1100 and 1000 give 1.1, which is stored as "1.000".
                            potok = Convert.ToDouble(temp[p4c].valueParameter);
                            if (Math.Abs(potok) > 1)
                            {
                                if (potok > 0)
                                {
                                    potok = +1;
                                }
                                else
                                {
                                    potok = -1;
                                }

                                temp[p4c].valueParameter = potok.ToString("F3");
                            }
                        }
                    }
                }

                // Returns the same list object that was passed in, now holding the corrected
                // values.
                return temp;
            }
            catch (SystemException exp)
            {
                MessageBox.Show(exp.Message + exp.Source + exp.StackTrace.ToString());
                // Any failure in the filter is reported and replaced by an empty list, so the
                // caller builds a table with no rows.
                return new List<resultRead>();
            }
        }

        /// <summary>
        /// Рисует диаграмму мощности в энегрокиациской схеме
        /// </summary>
        public void DrawingPowerDiagramm()
        {
            // Old shapes are removed first, because every call adds a new set to the canvas.
            canProfil.Children.Clear();
            this.DrawingPower();
            // Two black lines at angles 0 and 1.57, close to π/2, form the axes. Their first
            // argument is half the canvas's laid-out width.
            DrawingBranch(canProfil.ActualWidth / 2, 0, Brushes.Black, canProfil, 0.3);
            DrawingBranch(canProfil.ActualWidth / 2, 1.57, Brushes.Black, canProfil, 0.3);
            //угол вектора зависит от Реакивной мощности и Активной

            string nameP = "Общий коэффициент мощности";
            string cosfi = ValueForName(nameP);
            // The total power factor must parse as a number even though only the powers set the
            // angle. Any value that does not parse ends the drawing with a message, leaving only
            // the axes.
            if (!double.TryParse(cosfi, out double cosfid))
            {
                MessageBox.Show("Нет значения Общий коэффициент мощности");
                return;
            }

            string qp = ValueForName("Реактивная мощность");
            string ap = ValueForName("Активная мощность");
            string spp = ValueForName("Полная мощность");
            if (string.IsNullOrEmpty(cosfi))
            {
                MessageBox.Show("Общий коэффициент мощности не определен");
                return;
            }

            if (!double.TryParse(qp, out double qpd))
            {
                MessageBox.Show("Нет значения Реактивная мощность");
                return;
            }

            if (!double.TryParse(ap, out double apd))
            {
                MessageBox.Show("Нет значения Активная мощность");
                return;
            }

            if (!double.TryParse(spp, out double sppiid))
            {
                MessageBox.Show("Нет значения Полная мощность");
                return;
            }

            try
            {
                // The four conditions on active power (apd) and reactive power (qpd) do not
                // overlap and together cover every pair of non-NaN values, so exactly one of them
                // sets the angle in radians.
                double angle = 0;
                if (apd > 0 && qpd >= 0)
                {
                    // First quadrant: apd 100 and qpd 100 give Atan(1), about 0.785.
                    angle = Math.Atan(qpd / apd);
                }

                if (apd <= 0 && qpd > 0)
                {
                    // Pure positive reactive power points straight up at 1.57, close to π/2; this
                    // also avoids dividing by zero.
                    if (apd == 0) { angle = 1.57; }
                    else
                    {
                        double tan = qpd / apd;
                        // Second quadrant: apd -100 and qpd 100 give 3.14 + Atan(-1), about 2.355.
                        angle = 3.14 + Math.Atan(tan);
                    }
                }

                if (apd <= 0 && qpd <= 0)
                {
                    // Zero active power with zero or negative reactive power points down at 4.71,
                    // close to 3π/2, so both powers at 0 draw the vector downward.
                    if (apd == 0) { angle = 4.71; }
                    else
                    {
                        double tan = qpd / apd;
                        // Third quadrant: apd -100 and qpd -100 give 3.14 + Atan(1), about 3.925.
                        angle = 3.14 + Math.Atan(tan);
                    }
                }

                if (apd > 0 && qpd < 0)
                {
                    // Fourth quadrant: apd 100 and qpd -100 give Atan(-1), about -0.785, a
                    // negative angle below the horizontal axis.
                    angle = Math.Atan(qpd / apd);
                }

                // A NaN angle is logged to the list box when the callback is set, and the vector
                // is still drawn with it.
                if (double.IsNaN(angle))
                {
                    if (argument.metodAddItemListBox != null) argument.metodAddItemListBox("IsNaN(angle)");
                }

                // The power vector is drawn in red and thicker than the axes, with a fixed first
                // argument of 130 instead of one based on the canvas size.
                DrawingBranch(130, angle, Brushes.Red, canProfil, 2);
            }
            catch (SystemException exp)
            {
                MessageBox.Show(exp.Message + exp.Source + exp.StackTrace.ToString(),
                    "Общий коэффициент мощности не определен");
            }
        }

        /// <summary>
        /// The same drawing on a canvas that is passed in, using the DrawingBranchAutomaticReport
        /// helper, and with no NaN log.
        /// </summary>
        public void DrawingPowerDiagramm(Canvas powerCanvas)
        {
            powerCanvas.Children.Clear();
            DrawingPower(powerCanvas);
            // Uses the declared Width rather than ActualWidth, so the canvas needs an explicit
            // Width. An unset Width is NaN, which would make this argument NaN.
            DrawingBranchAutomaticReport(powerCanvas.Width / 2, 0, Brushes.Black, powerCanvas, 0.3);
            DrawingBranchAutomaticReport(powerCanvas.Width / 2, 1.57, Brushes.Black, powerCanvas, 0.3);
            //угол вектора зависит от Реакивной мощности и Активной

            string nameP = "Общий коэффициент мощности";
            string cosfi = ValueForName(nameP);
            if (!double.TryParse(cosfi, out double cosfid))
            {
                MessageBox.Show("Нет значения Общий коэффициент мощности");
                return;
            }
            string qp = ValueForName("Реактивная мощность");
            string ap = ValueForName("Активная мощность");
            string spp = ValueForName("Полная мощность");
            if (string.IsNullOrEmpty(cosfi))
            {
                MessageBox.Show("Общий коэффициент мощности не определен");
                return;
            }

            if (!double.TryParse(qp, out double qpd))
            {
                MessageBox.Show("Нет значения Реактивная мощность");
                return;
            }

            if (!double.TryParse(ap, out double apd))
            {
                MessageBox.Show("Нет значения Активная мощность");
                return;
            }

            if (!double.TryParse(spp, out double sppiid))
            {
                MessageBox.Show("Нет значения Полная мощность");
                return;
            }

            try
            {
                double angle = 0;
                if (apd > 0 && qpd >= 0)
                {
                    angle = Math.Atan(qpd / apd);
                }

                if (apd <= 0 && qpd > 0)
                {
                    if (apd == 0) { angle = 1.57; }
                    else
                    {
                        double tan = qpd / apd;
                        angle = 3.14 + Math.Atan(tan);
                    }
                }

                if (apd <= 0 && qpd <= 0)
                {
                    if (apd == 0) { angle = 4.71; }
                    else
                    {
                        double tan = qpd / apd;
                        angle = 3.14 + Math.Atan(tan);
                    }
                }

                if (apd > 0 && qpd < 0)
                {
                    angle = Math.Atan(qpd / apd);
                }

                // The power vector gets the same angle rules as the on-screen version, but is
                // drawn with the report helper.
                DrawingBranchAutomaticReport(130, angle, Brushes.Red, powerCanvas, 2);
            }
            catch (SystemException exp)
            {
                MessageBox.Show(exp.Message + exp.Source + exp.StackTrace.ToString(),
                    "Общий коэффициент мощности не определен");
            }
        }

        private void GridCurrentValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the tunnelling preview event handled stops the grid from handling any mouse
            // button press it would otherwise get.
            e.Handled = true;
        }

        private void GridCurrentValue_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void GridCurrentValue_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void GridCurrentValue_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
        }

        private void GridCurrentValue_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void GridCurrentValue_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void BtnExportExcel_OnClick(object sender, RoutedEventArgs e)
        {
            // A null result means no sheet was made, and the export stops without touching the
            // grid.
            var worksheets = Event3ParamPage.CrerateExcelSheet("Значения энергии");
            if (worksheets == null) return;
            // Excel worksheet collections start at 1, so index 1 is the first sheet.
            var workSheet = worksheets[1] as Worksheet;
            // The direct cast needs the grid's ItemsSource to be a List<resultRead>; any other
            // source type throws InvalidCastException here.
            var temp = (List<resultRead>)this.GridCurrentValue.Items.SourceCollection;
            MeasurementUC.ExportToXLS(this.GridCurrentValue, workSheet, temp, "energyValue");
        }

        private void UIElement_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void BtnExcel_OnClick(object sender, RoutedEventArgs e)
        {
            // Same export as BtnExportExcel_OnClick, with the same sheet title and the same
            // requirement that the grid be bound to a List<resultRead>.
            var worksheets = Event3ParamPage.CrerateExcelSheet("Значения энергии");
            if (worksheets == null) return;
            var workSheet = worksheets[1] as Worksheet;
            var temp = (List<resultRead>)this.GridCurrentValue.Items.SourceCollection;
            MeasurementUC.ExportToXLS(this.GridCurrentValue, workSheet, temp, "energyValue");
        }


        private void BtnTxtFile_OnClick(object sender, RoutedEventArgs e)
        {
            // The grid's contents are written to a text file through the shared helper.
            SeasonCalendarPage.copyDataGridToFile(this.GridCurrentValue);
        }

        private void BtnXmlFile_OnClick(object sender, RoutedEventArgs e)
        {
            // "currentValue" is passed to the XML export helper together with the grid.
            MeasurementUC.DataGridToXmlJournalEvent(this.GridCurrentValue, "currentValue");
        }

        private void btnLine_Click(object sender, RoutedEventArgs e)
        {
            // Draws the vector diagram, which is separate from the power diagram drawn by
            // DrawingPowerDiagramm.
            DrawingVectorDiagramm();
        }
    }
}
