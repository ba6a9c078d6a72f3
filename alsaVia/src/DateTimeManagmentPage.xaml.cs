/*
 * Reads a meter's clock and time settings over the link held in ArgumentListProfil, decodes each
 * answer into resultRead rows for GridDateTime, and writes chosen clock settings back to the
 * meter. Read handlers take command strings from ClassDataString and run them through ClassTasks,
 * either asynchronously with the shared cancellable token or synchronously as frames built by
 * CreateCommnadHDLC. For each answer, a decoder is picked by the class id in the first comma field
 * of its command string. Some decoded values also set radio buttons and checkboxes, and store the
 * appSettings keys Status and disableTransferWinterSummer; the clock answer fills the meter-time,
 * computer-time and difference boxes. Write handlers turn the checked options into set commands
 * and send them in one pass. Static helpers export grid contents to text, XML, Excel, PDF or an
 * HTML fallback, and the read handlers hold MainWindow.endAsyncTask at 1 while an exchange runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using DecoderLibrary;
using DefinitionLibrary;
using alsaVia;
using TPLLibrary;
using Application = System.Windows.Application;
using DataTable = System.Data.DataTable;
using Image = Aspose.Pdf.Image;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Table = Aspose.Pdf.Table;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace alsaVia
{
    /// <summary>
    /// Interaction logic for DateTimeManagmentPage.xaml
    /// </summary>
    public partial class DateTimeManagmentPage : UserControl
    {
        /// <summary>
        /// Токен остановки профиля
        /// </summary>
        private static CancellationTokenSource cancelTokenSourceDateTimeManagmentPage =
            new CancellationTokenSource();

        private int tSelectIndex = -1; //выбронная строка в таблице результата измерений

        /// <summary>
        /// Static, so every page instance shares it; ExportDateTableToXLS puts its text in front of
        /// the error message it shows.
        /// </summary>
        public static object t = null;

        /// <summary>
        /// Connection context for every exchange: socket or serial port, client and server
        /// addresses, retry settings, reconnect delegates, and the callbacks that log to the list
        /// box and move the progress bar. Every read and write handler dereferences it, so it must
        /// come through the one-argument constructor.
        /// </summary>
        public ArgumentListProfil argument;

        /// <summary>
        /// Taken from the static source when the page is built. Each asynchronous read replaces the
        /// source and reassigns this field together with it, so the token handed to that read is
        /// the one BtnStopRead_Click cancels.
        /// </summary>
        private CancellationToken token = cancelTokenSourceDateTimeManagmentPage.Token;

        /// <summary>
        /// Выбранный отчет
        /// </summary>
        public ManualSelectedReport q;
        /// <summary>
        /// Display strings of the system time zones, in the order GetSystemTimeZones returns them;
        /// after its first item, the combo box holds the same strings in the same order.
        /// </summary>
        public List<string> vs = new List<string>();

        /// <summary>
        /// Fills the time-zone combo box and binds the three routed commands to their handlers and
        /// buttons; argument is kept for every later exchange.
        /// </summary>
        public DateTimeManagmentPage(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;

            // TimeZoneInfo.ToString returns the display name, so each item reads like "(UTC+03:00)
            // ..."; SaveDateTime_Execute later takes the hour digits from that text.
            var ts = TimeZoneInfo.GetSystemTimeZones();

            // This first item has no UTC prefix. When the user picks it, SaveDateTime_Execute adds
            // no time-zone command.
            cmbTimeZone.Items.Add("Не использовать");

            foreach (var t in ts) vs.Add(t.ToString());

            foreach (var str in vs) cmbTimeZone.Items.Add(str);

            // Preselects the first zone whose display name contains "Москва". If none does, Text
            // stays empty, and writing the date and time is then refused until the user picks a
            // zone.
            foreach (var str in vs)
                if (str.Contains("Москва"))
                {
                    cmbTimeZone.Text = str;
                    break;
                }

            // Each CommandBinding ties a routed command to an Execute and a CanExecute handler;
            // the three CanExecute handlers here always allow execution.
            var commandBinding = new CommandBinding(
                    CustomCommands.ReadDateTimeParameters,
                ReadDateTimeParameters_Execute,
                ReadDateTimeParameters_CanExecute);
            CommandBindings.Add(commandBinding);
            var commandBinding1 = new CommandBinding(
                CustomCommands.ReadDateTime,
                ReadDateTime_Execute,
                ReadDateTime_CanExecute);
            CommandBindings.Add(commandBinding1);
            var commandBinding2 = new CommandBinding(
                CustomCommands.SaveDateTime,
                ReadDateTime_Execute,
                SaveDateTime_CanExecute);
            CommandBindings.Add(commandBinding2);
            // Setting Command makes each button raise its routed command, which bubbles up to the
            // CommandBindings registered on this control above.
            btnReadTime.Command = CustomCommands.ReadDateTimeParameters;
            btnReadDateTime.Command = CustomCommands.ReadDateTime;
            btnSaveSelectedParameters.Command = CustomCommands.SaveDateTime;
        }

        /// <summary>
        /// Builds only the visual tree. argument stays null, so any handler that talks to the meter
        /// needs the other constructor.
        /// </summary>
        public DateTimeManagmentPage()
        {
            InitializeComponent();
        }

        #region ЧИТАТЬ_ПАРАМЕТРЫ_ВРЕМЕНИ

        private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Exports every row of GridDateTime to a fixed-width text file whose path is picked in
            // a dialog.
            CopyDataTableToTxtFile(CopyToDataTableAllRecord(GridDateTime)); //выгрузка данных в файл txt
        }

        public static DataTable CopyToDataTableAllRecord(DataGrid x)
        {
            // Copies all rows of the grid's ItemsSource into a table from CreateDataTable, filling
            // columns 0 to 3 with name, value, date and description. A null grid gives null, which
            // every export method here treats as nothing to export.
            if (x == null) return null;
            var table = CreateDataTable(x);
            // ItemsSource must be a List<resultRead>: another type fails the cast, and a null
            // source throws at Count. The created table must have at least four columns, or the
            // indexed writes below throw.
            var itemsSource = (List<resultRead>)x.ItemsSource;
            for (var i = 0; i < itemsSource.Count; i++)
            {
                var newRow = table.NewRow();
                newRow[0] = itemsSource[i].nameParameter;
                newRow[1] = itemsSource[i].valueParameter;
                newRow[2] = itemsSource[i].dateParameters;
                newRow[3] = itemsSource[i].descriptionParameter;
                table.Rows.Add(newRow);
            }

            return table;
        }

        public static DataTable CreateDataTable(DataGrid x)
        {
            // Builds an empty table named after the grid. The two calendar grids get fixed column
            // lists; any other grid gets one string column per grid column, titled with that
            // column's header.
            var dataTable = new DataTable(x.Name);
            if (x.Name == "gcSeasonCalendrSave")
            {
                dataTable.Columns.Add("Имя календаря");
                dataTable.Columns.Add("Время активации ");
                dataTable.Columns.Add("Неделя");
                return dataTable;
            }

            if (x.Name == "gcDayCalendrSave")
            {
                dataTable.Columns.Add("Идентификатор");
                dataTable.Columns.Add("Время активации");
                dataTable.Columns.Add("Логическое имя");
                dataTable.Columns.Add("Селектор");
                return dataTable;
            }

            foreach (var column in x.Columns)
                dataTable.Columns.Add(((DataGridTextColumn)column).Header.ToString(), Type.GetType("System.String"));
            return dataTable;
        }

        /// <summary>
        /// копировать таблицу
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="name">имя файла, предлагаемое в диалоге</param>
        public static void CopyDataTableToTxtFile(DataTable dataTable, string name = "")
        {
            // A null or empty table writes nothing and shows no dialog.
            if (dataTable == null) return;
            if (dataTable.Rows.Count == 0) return;
            // An open-file dialog serves as a save picker. CheckFileExists is false, so a new name
            // is accepted, and AddExtension appends .txt when the user types no extension. name
            // prefills the file-name box.
            var dlg = new OpenFileDialog {DefaultExt = "txt", AddExtension = true, CheckFileExists = false, FileName = name};
            dlg.ShowDialog();
            var path = dlg.FileName;
            if (string.IsNullOrEmpty(path))
            {
                MessageBox.Show("Не выбран txt файл для открытия", "ВНИМАНИЕ!!!");
                return;
            }

            var ds = new DataSet();
            // A DataTable can belong to only one DataSet at a time, so a table already held by
            // another DataSet makes this Add throw.
            ds.Tables.Add(dataTable);
            // maxLength[j] is the pad width for column j, so it needs one entry per column.
            var maxLength = ReportParametersUC.ListMaxLengthCount(dataTable);
            // false overwrites an existing file, and Encoding.Default writes in the system's ANSI
            // code page.
            var file = new StreamWriter(path, false, Encoding.Default);
            var columnName = "";
            // Header line: each column name is padded to its column's width and followed by a tab,
            // so header cells line up with the data cells written below.
            for (var j = 0; j < dataTable.Columns.Count; j++)
            {
                columnName += convertToLengthString(dataTable.Columns[j].ColumnName, maxLength[j]);
                var b = convertToLengthString(dataTable.Columns[j].ColumnName, maxLength[j]).Length;
            }

            file.WriteLine(columnName);
            var arr = new int[dataTable.Rows.Count, dataTable.Columns.Count];
            var m = 0;
            // One line per row, built the same way as the header. With widths 4 and 3, the row
            // ("ab", "") becomes "ab  \t   \t": "ab" gets two spaces, and the empty cell becomes
            // three spaces.
            foreach (DataRow row in dataTable.Rows)
            {
                var nameI = "";
                for (var j = 0; j < dataTable.Columns.Count; j++)
                {
                    var a = convertToLengthString(row[j].ToString(), maxLength[j]);
                    nameI += convertToLengthString(row[j].ToString(), maxLength[j]);
                    var b = convertToLengthString(row[j].ToString(), maxLength[j]).Length;
                }

                file.WriteLine(nameI);
                ++m;
            }

            // Close flushes the writer's buffer to disk and releases the file.
            file.Close();
        }

        /// <summary>
        /// Преобразование строки символов к сстроке символо фиксированной длины
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ls"></param>
        /// <returns></returns>
        public static string convertToLengthString(string s, int ls)
        {
            // Null, empty or a single space becomes ls spaces plus a tab; when ls is 0 or less,
            // one space remains. Other text is trimmed at both ends and padded with spaces to ls,
            // then a tab is added: "  7 " with ls 3 gives "7  \t".
            if (string.IsNullOrEmpty(s) || s == " ")
            {
                s = " ";
                while (s.Length < ls) s += " ";
                return s + "\t";
            }

            s = s.TrimEnd(' ');
            s = s.TrimStart(' ');
            if (s.Length == ls) return s + "\t";

            if (s.Length < ls)
            {
                while (s.Length < ls) s += " ";
                return s + "\t";
            }

            return s;
        }

        public static string convertToLengthStringNew(string s, int ls)
        {
            // Pads with PadRight without trimming; null, empty or a single space first becomes one
            // space. "ab" with ls 5 gives "ab   \t", and PadRight leaves a longer string at its
            // own length.
            if (string.IsNullOrEmpty(s) || s == " ") s = " ";
            return s.PadRight(ls) + "\t";
        }

        private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Exports every row of GridDateTime to an XML file picked in a dialog.
            CopyDataTableToXMLFile(CopyToDataTableAllRecord(GridDateTime)); //выгрузка данных в файл xml
        }

        /// <summary>
        /// выгрука таблицы в XML файл
        /// </summary>
        /// <param name="table"></param>
        public static void CopyDataTableToXMLFile(DataTable table)
        {
            // A null or empty table writes nothing; an empty path from the dialog only shows a
            // warning.
            if (table == null) return;
            if (table.Rows.Count == 0) return;
            var dlg = new OpenFileDialog {DefaultExt = "xml", AddExtension = true, CheckFileExists = false};
            dlg.ShowDialog();
            var path = dlg.FileName;
            if (string.IsNullOrEmpty(path))
            {
                MessageBox.Show("Не выбран xml файл для открытия", "ВНИМАНИЕ!!!");
                return;
            }

            // The collection initializer adds the table to the new DataSet's Tables. WriteXml then
            // writes one element per row, with one child per column.
            var ds = new DataSet {Tables = {table}};
            ds.WriteXml(path);
        }

        public static void CopyDataTableToXMLFile(DataTable table, string puthFile)
        {
            // Writes the table to the given path, then stamps the two transformation factors onto
            // the root element. A missing path or a null or empty table shows a warning and writes
            // nothing; a system exception during writing is shown in a message box.
            if (string.IsNullOrEmpty(puthFile))
            {
                MessageBox.Show("Путь к xml файлу для формирования отчета не задан", "Внимание!!!");
                return;
            }

            if (table == null)
            {
                MessageBox.Show("Нет данных в счетчике в выбранном диапазоне для фомирования xml файла ", "Внимание!!!");
                return;
            }

            if (table.Rows.Count == 0)
            {
                MessageBox.Show("Нет данных в счетчике в выбранном диапазоне для фомирования xml файла ", "Внимание!!!");
                return;
            }

            if (string.IsNullOrEmpty(puthFile))
            {
                MessageBox.Show("Не выбран xml файл для открытия", "ВНИМАНИЕ!!!");
                return;
            }

            try
            {
                // Same ownership rule as in CopyDataTableToTxtFile: this fails if another DataSet
                // already holds the table.
                var ds = new DataSet {Tables = {table}};
                ds.WriteXml(puthFile);
                // The file is read back so that attributes can be added to the element WriteXml
                // produced. WriteXml to a file starts with an XML declaration, so ChildNodes[1] is
                // the DataSet's root element.
                var xmlD = new XmlDocument();
                xmlD.Load(puthFile);
                var root = xmlD.ChildNodes[1];
                // The attributes "Kт" and "Kн" take BasicClass.currentFactor and voltageFactor as
                // text in the current culture's number format.
                var attrCT = xmlD.CreateAttribute("Kт");
                attrCT.Value = BasicClass.currentFactor.ToString();
                root.Attributes.Append(attrCT);
                var attrKn = xmlD.CreateAttribute("Kн");
                attrKn.Value = BasicClass.voltageFactor.ToString();
                root.Attributes.Append(attrKn);
                var str = root.Name;
                // Overwrites the file just written, now carrying both attributes.
                xmlD.Save(puthFile);
            }
            catch (SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "CopyDataTableToXMLFile");
            }
        }

        private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens a new Excel sheet through Event3ParamPage and fills it with every row of
            // GridDateTime; when no workbook comes back, nothing happens.
            var fileMicrosoft = Event3ParamPage.CrerateExcelSheet("DataTime");
            if (fileMicrosoft == null) return;
            // The item at index 1 of _Default is cast with as, which yields null rather than
            // throwing when the item is not a Worksheet.
            var worksheet = fileMicrosoft._Default[1] as Worksheet;
            ExportDateTableToXLS(CopyToDataTableAllRecord(GridDateTime), worksheet); //экспортирование данных в Excel
        }

        /// <summary>
        /// выгрузка данных в Excel
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="wsWorksheet"></param>
        public static void ExportDateTableToXLS(DataTable dataTable, Worksheet wsWorksheet)
        {
            // Headers go to row 1 and data start at row 2; column A of the data rows then gets a
            // date format. A null table is ignored, an empty one shows a warning, and system
            // exceptions inside are caught.
            if (dataTable == null) return;
            if (dataTable.Columns.Count == 0 || dataTable.Rows.Count == 0)
            {
                MessageBox.Show("Нет данных для экспорта в Excel", "ВНИМАНИЕ!!!");
                return;
            }

            try
            {
                // Clear removes values and formats alike, so an earlier export leaves nothing
                // outside the new range.
                wsWorksheet.Cells.Clear();
                // Column A takes the first column's name and width 25. The fill color is applied
                // to the entire first row by palette index, so the header row stands apart.
                Microsoft.Office.Interop.Excel.Range range1 = wsWorksheet.Cells[1, 1];
                range1.EntireColumn.ColumnWidth = 25;
                range1.Value = dataTable.Columns[0].ColumnName;
                range1.EntireRow.Interior.ColorIndex = 34;

                var col = new List<string>();

                var typeColomn = new List<string>();

                var row = dataTable.Rows[0];
                for (var i = 0; i < dataTable.Columns.Count; i++) //запись заголовков в excel
                    typeColomn.Add(dataTable.Rows[0][i].ToString());

                // The remaining column names go to columns B onward: name j lands in Excel column
                // j + 1, because Excel columns start at 1 and column A is already written.
                for (var j = 1; j < dataTable.Columns.Count; j++)
                    col.Add(dataTable.Columns[j].ColumnName.ToString());
                for (var i = 0; i < dataTable.Columns.Count - 1; i++)
                {
                    Microsoft.Office.Interop.Excel.Range rangeE = wsWorksheet.Cells[1, i + 2];
                    rangeE.EntireColumn.ColumnWidth = 25;
                    rangeE.Value = col[i];
                }

                // Values are gathered into a rows-by-columns array and written in one assignment,
                // which costs one COM call instead of one per cell.
                var arr = new object[dataTable.Rows.Count, dataTable.Columns.Count]; //запись данных в массив

                var ds = new DataSet();
                // This throws if another DataSet already owns the table. Tables built by
                // CopyToDataTableAllRecord and CopyToDataTable are new, so they pass.
                ds.Tables.Add(dataTable);
                var m = 0;
                foreach (DataRow row1 in ds.Tables[0].Rows)
                {
                    for (var j = 0; j < dataTable.Columns.Count; j++)
                    {
                        if (j == 0)
                            arr[m, j] = row1[j];
                        else
                            arr[m, j] = row1[j];
                    }

                    ++m;
                }

                //запись считанных  данных в Excel
                Microsoft.Office.Interop.Excel.Range range4 = wsWorksheet.Cells[2, 1];
                // The target block runs from A2 to the cell at (row count + 1, column count). With
                // 3 rows and 4 columns that is A2:D4, the same size as the array.
                Microsoft.Office.Interop.Excel.Range range5 =
                    wsWorksheet.Cells[dataTable.Rows.Count + 1, dataTable.Columns.Count];
                wsWorksheet.Range[range4, range5].Value2 = arr;
                // AutoFit runs after the values are in, so it replaces the width of 25 set on the
                // header columns.
                wsWorksheet.Columns.AutoFit();
                Microsoft.Office.Interop.Excel.Range range2 = wsWorksheet.Cells[2, 1];
                Microsoft.Office.Interop.Excel.Range range3 = wsWorksheet.Cells[dataTable.Rows.Count + 1, 1];
                // Only column A of the data rows gets the date format; the other columns keep
                // whatever Excel infers from their values.
                wsWorksheet.Range[range2, range3].Cells.NumberFormat = "yyyy.dd.MM hh:mm:ss";
            }
            catch (SystemException ex)
            {
                MessageBox.Show(t.ToString() + ex.Message);
            }
        }

        private void TXTFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Exports only the selected rows of GridDateTime to a text file.
            CopyDataTableToTxtFile(CopyToDataTable(GridDateTime)); //выгрузка данных в файл
        }

        /// <summary>
        /// Выгрузить выбранные записи таблицы  в  DataTable
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static DataTable CopyToDataTable(DataGrid x)
        {
            // Copies the selected rows, in selection order, into a table from CreateDataTable.
            // With nothing selected the table has columns but no rows, and the text and XML
            // exports then write nothing. Each selected item must be a resultRead, or the cast
            // throws.
            var dataTable = CreateDataTable(x);

            if (x.SelectedIndex >= 0)
                for (var i = 0; i <= x.SelectedItems.Count - 1; i++)
                {
                    var oo = x.SelectedItems[i];

                    var oo1 = (resultRead)x.SelectedItems[i];

                    var newRow = dataTable.NewRow(); //заполнение таблицы данными

                    newRow[0] = oo1.nameParameter;
                    newRow[1] = oo1.valueParameter;
                    newRow[2] = oo1.dateParameters;
                    newRow[3] = oo1.descriptionParameter;
                    dataTable.Rows.Add(newRow);
                }

            return dataTable;
        }

        /// <summary>
        /// Преобразывание всех данных таблицы  в DataTable
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static DataTable CopyToDataTableAll(DataGrid x)
        {
            // The grid's name decides which fields fill which columns. A grid whose name matches
            // none of the cases gets back a table with no columns and no rows. GridDateTime fills
            // four cells per row; the other grids also put typeParameter at index 2, and
            // GridMaxMinValue fills six. Each matched grid's ItemsSource must be a
            // List<resultRead>.
            var dataTable = new DataTable();
            if (x.Name == "GridDateTime")
            {
                dataTable = CreateDataTable(x);
                var listProfil = (List<resultRead>)x.ItemsSource;
                if (listProfil.Count > 0)
                    foreach (var head in listProfil)
                    {
                        var newRow = dataTable.NewRow(); //заполнение таблицы данными
                        newRow[0] = head.nameParameter;
                        newRow[1] = head.valueParameter;
                        newRow[2] = head.dateParameters;
                        newRow[3] = head.descriptionParameter;
                        dataTable.Rows.Add(newRow);
                    }
            }

            if (x.Name == "GridCurrentValue")
            {
                dataTable = CreateDataTable(x);
                var listProfil = (List<resultRead>)x.ItemsSource;
                if (listProfil.Count > 0)
                    foreach (var head in listProfil)
                    {
                        var newRow = dataTable.NewRow(); //заполнение таблицы данными
                        newRow[0] = head.nameParameter;
                        newRow[1] = head.valueParameter;
                        newRow[2] = head.typeParameter;
                        newRow[3] = head.dateParameters;
                        newRow[4] = head.descriptionParameter;
                        dataTable.Rows.Add(newRow);
                    }
            }

            if (x.Name == "GridCurrentEnergy")
            {
                dataTable = CreateDataTable(x);
                var listProfil = (List<resultRead>)x.ItemsSource;
                if (listProfil.Count > 0)
                    foreach (var head in listProfil)
                    {
                        var newRow = dataTable.NewRow(); //заполнение таблицы данными
                        newRow[0] = head.nameParameter;
                        newRow[1] = head.valueParameter;
                        newRow[2] = head.typeParameter;
                        newRow[3] = head.dateParameters;
                        newRow[4] = head.descriptionParameter;
                        dataTable.Rows.Add(newRow);
                    }
            }

            if (x.Name == "GridPassportValue")
            {
                dataTable = CreateDataTable(x);
                var listProfil = (List<resultRead>)x.ItemsSource;
                if (listProfil.Count > 0)
                    foreach (var head in listProfil)
                    {
                        var newRow = dataTable.NewRow(); //заполнение таблицы данными
                        newRow[0] = head.nameParameter;
                        newRow[1] = head.valueParameter;
                        newRow[2] = head.typeParameter;
                        newRow[3] = head.dateParameters;
                        newRow[4] = head.descriptionParameter;
                        dataTable.Rows.Add(newRow);
                    }
            }

            if (x.Name == "GridMaxMinValue")
            {
                dataTable = CreateDataTable(x);
                var listProfil = (List<resultRead>)x.ItemsSource;
                if (listProfil.Count > 0)
                    foreach (var head in listProfil)
                    {
                        var newRow = dataTable.NewRow(); //заполнение таблицы данными
                        newRow[0] = head.nameParameter;
                        newRow[1] = head.valueParameter;
                        newRow[2] = head.typeParameter;
                        newRow[3] = head.dateParameters;
                        newRow[4] = head.dateParameters;
                        newRow[5] = head.descriptionParameter;
                        dataTable.Rows.Add(newRow);
                    }
            }

            if (x.Name == "GridEnergyEndOfPeriod")
            {
                dataTable = CreateDataTable(x);
                var listProfil = (List<resultRead>)x.ItemsSource;
                if (listProfil.Count > 0)
                    foreach (var head in listProfil)
                    {
                        var newRow = dataTable.NewRow(); //заполнение таблицы данными
                        newRow[0] = head.nameParameter;
                        newRow[1] = head.valueParameter;
                        newRow[2] = head.typeParameter;
                        newRow[3] = head.dateParameters;
                        newRow[4] = head.descriptionParameter;
                        dataTable.Rows.Add(newRow);
                    }
            }

            return dataTable;
        }

        private void XMLFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Exports only the selected rows of GridDateTime to XML.
            CopyDataTableToXMLFile(CopyToDataTable(GridDateTime)); //выгрузка данных в файл xml
        }

        private void XLSFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Same Excel export as XLSFile_Executed, but with the selected rows only.
            var fileMicrosoft = Event3ParamPage.CrerateExcelSheet("DataTime");
            if (fileMicrosoft == null) return;
            var worksheet = fileMicrosoft._Default[1] as Worksheet;
            ExportDateTableToXLS(CopyToDataTable(GridDateTime), worksheet); //экспортирование данных в Excel
        }

        #endregion

        private void UIElement_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Событие  кнопки считать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadTime_OnClick(object sender, RoutedEventArgs e)
        {
            // Refuses to start while BasicClass.executionThread is 1, which this page treats as a
            // measurement already running.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            // Resets the progress bar, disables the sending button until the continuation ends,
            // and clears the grid and the log list box. sender must be a Button, because b is used
            // without a check.
            argument.metosCircularProgressBar(0, 1);
            var b = sender as Button;
            b.IsEnabled = false;
            GridDateTime.ItemsSource = null;
            argument.metodClearListBox();
            GridDateTime.ItemsSource = null;
            // A nonzero result from TestConnectProfil counts as a failed connection. The code logs
            // a reconnect message and makes one more attempt; a second failure re-enables the
            // button and stops.
            var rez = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
            if (rez != 0)
            {
                argument.metodAddItemListBox("Восстановление соединения");
                if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    b.IsEnabled = true;
                    return;
                }
            }

            // ClassTasks carries the link, the addresses and the retry settings for the exchange;
            // CircularProgress lets it move the progress bar while commands run.
            var at = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            at.CircularProgress = argument.metosCircularProgressBar;
            // dateTimeCounter supplies the command strings for all clock parameters. Each string
            // is comma-separated, and its first field is the class id used below to pick a
            // decoder.
            var listStringCommand = ClassDataString.dateTimeCounter();
            var report = new List<stCommand>();
            foreach (var st in listStringCommand)
            {
                var stComm = stCommand.createStCommand(st, 1);
                report.Add(stComm);
            }

            // Stays 1 while the exchange runs and is set back to 0 at the end of the continuation.
            MainWindow.endAsyncTask = 1; //открываем поток измерений
            // The static source and the token field are replaced together. BtnStopRead_Click
            // cancels through the static field, so it always reaches whichever read started last.
            token = (cancelTokenSourceDateTimeManagmentPage = new CancellationTokenSource()).Token;
            // The string commands go to the async runner with the token. The handler returns at
            // once, and all decoding happens in the continuation.
            var ww = at.executeFlowCmmandAsync(listStringCommand, token);
            var awaiter = ww.GetAwaiter();
            // TaskAwaiter.OnCompleted resumes on the captured synchronization context, here the UI
            // thread, so the continuation can set the grid, the text boxes and the radio buttons
            // directly.
            awaiter.OnCompleted(() =>
            {
                var result = new List<resultRead>();
                // GetResult returns the answers, each pairing the sent command with the raw reply
                // bytes; it throws if the task faulted or was cancelled.
                var a = awaiter.GetResult();
                var fD = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                // n is never incremented, so every decoder is requested from the factory with
                // index 0.
                var n = 0;
                var decoderClass = new decoderClassid8(argument.metodAddItemListBox);
                try
                {
                    foreach (var answerResult in a)
                    {
                        var readP = new resultRead();
                        readP.dateParameters = DateTime.Now.ToString();
                        // Answers whose command string has fewer than three comma fields produce
                        // no row. "08,00.00.01.00.00.255,02" splits into "08",
                        // "00.00.01.00.00.255" and "02", and Convert.ToInt32("08") gives class id
                        // 8.
                        var des = answerResult.WtriteCommand.describCommand.Split(',');
                        if (des.Length >= 3)
                        {
                            var idClass = Convert.ToInt32(des[0]);
                            var decoderClas1 = fD.createSpecificCDecoder(n, idClass);
                            // A class id the factory does not know is logged and skipped, so that
                            // answer leaves no row.
                            if (decoderClas1 == null)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox("decoderClass == null " + n + " classId =" + idClass);
                                continue;
                            }

                            decoderClas1.createAllDictionary();
                            readP.nameParameter =
                                decoderClas1.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);
                            readP.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            // MetodDecoder returns a delegate that turns the reply, as text from
                            // massivByteToString, into display text. A missing delegate is logged,
                            // and the answer is skipped.
                            var decoderMetod = decoderClas1.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
                            if (decoderMetod == null)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox("decoderMetod == null " +
                                                                 answerResult.WtriteCommand.describCommand);
                                continue;
                            }

                            var s = BasicClass.massivByteToString(answerResult.ReadAnswer);
                            readP.valueParameter = decoderMetod(s);
                            // The two transition parameters always show fixed text in place of
                            // their decoded values.
                            if (readP.nameParameter == "Переход на летнее время")
                                readP.valueParameter = "Последнее воскресенье марта 2 часа";
                            if (readP.nameParameter == "Переход на зимнее время")
                                readP.valueParameter = "Последнее воскресенье октября 3 часа";
                            // For the clock answer, the three time boxes are cleared, and the
                            // meter time is shown when the decoded text is longer than 8
                            // characters. Convert.ToDateTime parses in the current culture; a
                            // parse failure shows a message box without ending the loop.
                            if ("08,00.00.01.00.00.255,02" == answerResult.WtriteCommand.describCommand)
                            {
                                tbxCurrentTime.Text = string.Empty;
                                tbxComputerTime.Text = string.Empty;
                                tbxTimeSpan.Text = string.Empty;
                                try
                                {
                                    if (readP.valueParameter.Length > 8)
                                    {
                                        var ss = Convert.ToDateTime(readP.valueParameter);
                                        tbxCurrentTime.Text = ss.ToString();
                                    }
                                }
                                catch (SystemException ex1)
                                {
                                    MessageBox.Show(ex1.Message + ex1.Source + ex1.StackTrace.ToString());
                                }
                            }

                            if ("08,00.00.01.00.00.255,03" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            // Status goes to appSettings as "80" for summer time, "00" for winter
                            // time and "FF" for any other text. These are the same codes
                            // statusDateTime produces for writing.
                            if ("08,00.00.01.00.00.255,04" == answerResult.WtriteCommand.describCommand)
                            {
                                var status = "FF";
                                if (readP.valueParameter == "Летнее время")
                                    status = "80";
                                if (readP.valueParameter == "Зимнее время")
                                    status = "00";
                                setParamtersToConfigFile("Status", status);
                            }

                            if ("08,00.00.01.00.00.255,05" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,06" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,07" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,09" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            // Only the decoded text "0" counts as off. Any other text, empty
                            // included, becomes "Да", checks rbYesTS and stores "01".
                            if ("08,00.00.01.00.00.255,08" == answerResult.WtriteCommand.describCommand)
                            {
                                var status = "FF";
                                if (readP.valueParameter == "0")
                                {
                                    readP.valueParameter = "Нет";
                                    rbNoyTS.IsChecked = true;
                                    status = "00";
                                }
                                else
                                {
                                    readP.valueParameter = "Да";
                                    rbYesTS.IsChecked = true;
                                    status = "01";
                                }

                                setParamtersToConfigFile("disableTransferWinterSummer", status);
                            }

                            // Decoded "0000" shows as allowed and enables chbWriteDateTime. "0001"
                            // unchecks and disables it. Any other text is shown as "не считана"
                            // and leaves the checkbox as it was.
                            if ("01,00.00.129.01.00.255,02" == answerResult.WtriteCommand.describCommand)
                            {
                                if (readP.valueParameter == "0000")
                                {
                                    readP.valueParameter = "Разрешена";
                                    chbWriteDateTime.IsEnabled = true;
                                }

                                if (readP.valueParameter == "0001")
                                {
                                    readP.valueParameter = "Запрещена";
                                    chbWriteDateTime.IsChecked = false;
                                    chbWriteDateTime.IsEnabled = false;
                                }

                                if (readP.valueParameter != "Разрешена" && readP.valueParameter != "Запрещена")
                                    readP.valueParameter = "не считана";
                            }

                            // Only answers that passed both lookups reach the list, so the grid
                            // can have fewer rows than commands sent.
                            result.Add(readP);
                        }
                    }
                }
                catch (SystemException ex)
                {
                    // An exception ends the loop, but the rows added so far are still shown. The
                    // message is logged only when a logger is set.
                    if (argument.metodAddItemListBox != null)
                        argument.metodAddItemListBox(ex.Message + ex.Source + ex.StackTrace.ToString());
                }

                GridDateTime.ItemsSource = result;


                // With no selected report, the grid is saved under the fixed title "Дата и время".
                // With one, it is saved only when ReportParametersUC.puthDirectory is set;
                // otherwise no file is written.
                if (q == null)
                    ReportParametersUC.Grid_To_File(GridDateTime, "Дата и время",
                        CopyToDataTableAllRecord, string.Empty);
                if (q != null && !string.IsNullOrEmpty(ReportParametersUC.puthDirectory))
                    ReportParametersUC.Grid_To_File(GridDateTime, q, CopyToDataTableAllRecord, string.Empty,
                        ReportParametersUC.puthDirectory);
                // These run after the catch, so the button comes back and endAsyncTask returns to
                // 0 even when decoding threw.
                argument.metosCircularProgressBar(0, 1);
                b.IsEnabled = true;
                MainWindow.endAsyncTask = 0;
            });
        }


        private void setParamters(string timeZone)
        {
            // Opens the executable's own config file; timeZone is stored as the appSettings value
            // Deviation.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The Deviation key must already exist: the Settings indexer yields null for a missing
            // key, and setting Value on null throws. An empty timeZone skips the change but still
            // calls Save.
            if (!string.IsNullOrEmpty(timeZone)) config.AppSettings.Settings["Deviation"].Value = timeZone;
            config.Save(ConfigurationSaveMode.Modified);
            // RefreshSection drops the cached appSettings, so the next
            // ConfigurationManager.AppSettings read sees the saved value.
            ConfigurationManager.RefreshSection("appSettings");
        }

        private void setParamtersToConfigFile(string nameParameters, string valueParameters)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Same rule as in setParamters for any key: the key must already exist in appSettings,
            // and an empty name skips the change but still saves.
            if (!string.IsNullOrEmpty(nameParameters)) config.AppSettings.Settings[nameParameters].Value = valueParameters;
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Блокировка двойного нажатия кнопки считать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadTime_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The second click of a double click is marked handled and never reaches the button,
            // so one double click starts only one read.
            if (e.ClickCount >= 2) e.Handled = true;
        }

        private void BtnTest_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void ChbCorrection15_Checked(object sender, RoutedEventArgs e)
        {
            // Time-shift correction and writing the full date and time exclude each other:
            // checking this box unchecks chbWriteDateTime, and ChbWriteDateTime_Click does the
            // reverse.
            if (((CheckBox)sender).IsChecked == true) chbWriteDateTime.IsChecked = false;
        }

        private void ChbWriteDateTime_Click(object sender, RoutedEventArgs e)
        {
            if (((CheckBox)sender).IsChecked == true) chbCorrection15.IsChecked = false;
        }

        private void CmbTimeZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MessageBox.Show(cmbTimeZone.Items.Count.ToString());
        }

        /// <summary>
        /// Событие  кнопки считать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadDateTime_Click(object sender, RoutedEventArgs e)
        {
            // Synchronous clock read. executeFlowCmmand is called without awaiting, so the handler
            // holds the UI thread until the whole exchange returns.
            argument.metosCircularProgressBar(0, 1);
            var b = sender as Button;
            b.IsEnabled = false;
            GridDateTime.ItemsSource = null;
            argument.metodClearListBox();
            GridDateTime.ItemsSource = null;
            // A return value of 2 from supportCoonection is treated as a failed reconnect; any
            // other value goes on.
            if (argument.supportCoonection() == 2)
            {
                argument.metosCircularProgressBar(0, 1);
                b.IsEnabled = true;
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            var at = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            at.CircularProgress = argument.metosCircularProgressBar;

            // dateTimeCounterOnly gives the clock command strings; createCommandForConnection
            // frames them for the client and server addresses before the synchronous run.
            var listStringCommand = ClassDataString.dateTimeCounterOnly();
            var report = new List<stCommand>();
            foreach (var st in listStringCommand)
            {
                var stComm = stCommand.createStCommand(st, 1);
                report.Add(stComm);
            }

            var listCommand = CreateCommnadHDLC.createCommandForConnection(report, BasicClass.lastByteTypeFrame,
                argument.clientAdress, argument.serverAdress);
            MainWindow.endAsyncTask = 1; //открываем поток измерений
            // The computer time is taken just before the exchange, so the difference is measured
            // against the moment the request went out, not when the answer came back.
            var time = DateTime.Now;
            var result = at.executeFlowCmmand(listCommand);
            var time1 = DateTime.Now - time;
            var decodCl = fabricaDecoderClass.createFabricaDecoderClass(
                argument.metodAddItemListBox); //создаем конкретный класс для декодирования массива байт
            var numbList = 0;
            var decoderClass = new decoderClassid8(argument.metodAddItemListBox);


            // Answers are decoded only to update the time boxes; no rows go into GridDateTime
            // here.
            foreach (var answerResult in result)
            {
                var readP = new resultRead();
                readP.dateParameters = DateTime.Now.ToString();
                var des = answerResult.WtriteCommand.describCommand.Split(',');
                if (des.Length >= 3)
                {
                    var idClass = Convert.ToInt32(des[0]);
                    var decoderClas1 = decodCl.createSpecificCDecoder(numbList, idClass);
                    decoderClas1.createAllDictionary();
                    readP.nameParameter = decoderClas1.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);
                    readP.descriptionParameter = answerResult.WtriteCommand.describCommand;
                    var decoderMetod = decoderClas1.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
                    readP.valueParameter = decoderMetod(BasicClass.massivByteToString(answerResult.ReadAnswer));
                    if ("08,00.00.01.00.00.255,02" == answerResult.WtriteCommand.describCommand)
                    {
                        tbxCurrentTime.Text = string.Empty;
                        tbxComputerTime.Text = string.Empty;
                        tbxTimeSpan.Text = string.Empty;
                        try
                        {
                            if (readP.valueParameter.Length > 8)
                            {
                                var ss = Convert.ToDateTime(readP.valueParameter);
                                tbxCurrentTime.Text = ss.ToString();
                                tbxComputerTime.Text = time.ToString();
                                // spand is the computer time minus the meter time, so a meter
                                // behind the computer gives a positive span. The new TimeSpan
                                // drops milliseconds: 00:00:12.640 becomes 00:00:12. When
                                // auto-calculation is on and the span is under 900 seconds either
                                // way, the whole seconds go to tbxTimeShift: 12 s behind gives
                                // "12", and 5 s ahead gives "-5".
                                var spand = time - ss;
                                var previstSpan =
                                    new TimeSpan(spand.Days, spand.Hours, spand.Minutes, spand.Seconds);
                                tbxTimeSpan.Text = previstSpan.ToString();
                                if (chbAutoCalculate.IsChecked == true)
                                    if (Math.Abs((int)previstSpan.TotalSeconds) < 900)
                                        tbxTimeShift.Text = ((int)previstSpan.TotalSeconds).ToString();
                            }
                        }
                        catch (SystemException ex1)
                        {
                            MessageBox.Show(ex1.Message + ex1.Source + ex1.StackTrace.ToString());
                        }
                    }
                }
            }

            argument.metosCircularProgressBar(0, 1);
            b.IsEnabled = true;
            MainWindow.endAsyncTask = 0;
            MainWindow.endAsyncTask = 0;
        }

        /// <summary>
        /// Builds set commands from the checked options and sends them in one synchronous exchange.
        /// Only a missing zone or an unchosen manual date cancels the whole write. A rejected time
        /// shift only shows a message, and the other commands are still sent.
        /// </summary>
        private void BtnSaveSelectedParameters_OnClick(object sender, RoutedEventArgs e)
        {
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            GridDateTime.ItemsSource = null;
            if (argument.supportCoonection() == 2)
            {
                argument.metosCircularProgressBar(0, 1);
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            var at = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            at.CircularProgress = argument.metosCircularProgressBar;
            at.maxRecord = 5;

            var mySTListStCommand = new List<stCommand>();

            // Writing the date and time needs a chosen zone. Its text goes to
            // ConvertTimeZoneToShort, and the result is packed with the date and the status into
            // the octet string that follows the prefix "090C".
            if (chbWriteDateTime.IsChecked == true)
            {
                if (string.IsNullOrEmpty(cmbTimeZone.Text))
                {
                    MessageBox.Show("Не выбран часовой пояс для установки времени", "Внимание!!!");
                    return;
                }

                var listStrCommands = new List<string> {"08,00.00.01.00.00.255,02"};
                var dateTime = DateTime.Now;
                if (rbSystemDateTime.IsChecked == true) dateTime = DateTime.Now;
                // The system time is the default. Manual mode takes the date from
                // DateTimeManagmentUcN and refuses any date whose year is 2000 or earlier.
                if (rbManualDateTime.IsChecked == true)
                {
                    var dT = DateTimeManagmentUcN.generatedDate();
                    if (dT.Year > 2000)
                        dateTime = DateTimeManagmentUcN.generatedDate();
                    else
                    {
                        MessageBox.Show("Требуется выбрать время для ручной установки", "Внимание!!!");
                        return;
                    }
                }

                // statusDateTime turns the summer and winter radio buttons into "80", "00" or "FF"
                // for the octet string.
                var status = statusDateTime();
                foreach (var strCom in listStrCommands)
                {
                    var stC = stCommand.createStCommand(strCom, 1);
                    stC.signSetParameters = 1;
                    var timeZone = BasicClass.ConvertTimeZoneToShort(cmbTimeZone.Text).ToString();
                    BasicClass.octetStringDateTimeForDateTime(dateTime, timeZone, status);
                    stC.valueUanParameters = "090C" +
                                             BasicClass.octetStringDateTimeForDateTime(dateTime, timeZone, status);
                    mySTListStCommand.Add(stC);
                }
            }

            #region

            // The shift must parse as a short and lie within -900..900 seconds. It is sent as "10"
            // plus the last four hex digits of its X8 form: 30 gives "0000001E", so "10001E"; -5
            // as a short gives "0000FFFB", so "10FFFB".
            if (chbCorrection15.IsChecked == true)
            {
                var listCommands = new List<string>();
                if (!string.IsNullOrEmpty(tbxTimeShift.Text))
                {
                    short nn;
                    // TryParse also rejects values outside the short range, such as 40000; those
                    // get the whole-number message, not the range message.
                    if (short.TryParse(tbxTimeShift.Text, out nn))
                    {
                        if (nn > 900 || nn < -900)
                        {
                            MessageBox.Show("Сдвиг времени должен лежать в пределах -900 сек +900 сек");
                        }
                        else
                        {
                            listCommands.Add("08,00.00.01.00.00.255,06");
                            var as1 = nn.ToString("X8").Substring(4, 4);
                            var wrMatod = "10" + as1;
                            foreach (var strCom in listCommands) //создание всех команд
                            {
                                var htStCommand = stCommand.createStCommand(strCom, 1);
                                htStCommand.typeCommand = 0;
                                htStCommand.signSetParameters = 3;
                                htStCommand.matodParameters = wrMatod;
                                mySTListStCommand.Add(htStCommand);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Сдвиг должен быть целым числом", "ВНИМАНИЕ!!!");
                    }
                }
                else
                {
                    MessageBox.Show("Сдвиг не может быть пустой строкой", "ВНИМАНИЕ!!!");
                }
            }

            #endregion

            #region

            // The direct-setting flag is sent as "12" followed by "0000" when rabSettingTime is
            // checked, and "0001" otherwise.
            if (chbDirectSettingTime.IsChecked == true)
            {
                var stDirectSetTime = "0000";
                if (rabSettingTime.IsChecked == true)
                    stDirectSetTime = "0000";
                else
                    stDirectSetTime = "0001";

                var listStrCommands = new List<string> {"01,00.00.129.01.00.255,02"};
                foreach (var strCom in listStrCommands) //создание всех команд
                {
                    var stC = stCommand.createStCommand(strCom, 1);
                    stC.signSetParameters = 1;
                    stC.valueUanParameters = "12" + stDirectSetTime;
                    mySTListStCommand.Add(stC);
                }
            }

            // The value is "0301" when rabEnable is checked and "0300" otherwise, with no prefix
            // added.
            if (chbEnableBanSW.IsChecked == true)
            {
                var stDirectSetTime = "0300";
                if (rabEnable.IsChecked == true)
                    stDirectSetTime = "0301";
                else
                    stDirectSetTime = "0300";

                var listStrCommands = new List<string> {"08,00.00.01.00.00.255,08"};
                foreach (var strCom in listStrCommands) //создание всех команд
                {
                    var stC = stCommand.createStCommand(strCom, 1);
                    stC.signSetParameters = 1;
                    stC.valueUanParameters = stDirectSetTime;
                    mySTListStCommand.Add(stC);
                }
            }

            #endregion

            // All collected commands are framed and run in one pass. When nothing is checked, the
            // empty list is still handed on, and the final message appears either way.
            var listcommand = CreateCommnadHDLC.createCommandForConnection(mySTListStCommand, BasicClass.lastByteTypeFrame,
                argument.clientAdress, argument.serverAdress);
            at.executeFlowCmmand(listcommand);
            argument.metosCircularProgressBar(0, 1);
            MessageBox.Show("Процесс записи параметров закончен", "Внимание!!!");
        }

        private string statusDateTime()
        {
            // Returns "FF" when raNotUsed is checked, or when the summer and winter buttons are
            // both checked or both unchecked. It returns "80" only for summer alone and "00" only
            // for winter alone.
            if (raNotUsed.IsChecked == true) return "FF";
            if (rabSummer.IsChecked == true && rabWinter.IsChecked == false) return "80";
            if (rabSummer.IsChecked == false && rabWinter.IsChecked == true) return "00";
            return "FF";
        }

        private void ChbTimeShift_Checked(object sender, RoutedEventArgs e)
        {
            var a = (CheckBox)sender;
        }

        private void ReadDateTimeParameters_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Reads all clock parameters like ReadDateTimeParameters_Execute, adds a day-of-week row,
        /// shows the rows in GridDateTime and saves them as a PDF report using puthReports, in
        /// place of the text report.
        /// </summary>
        public void ReadDateTimeParametersReports(string name, string puthReports, Canvas canVoltage, Canvas canVD)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            argument.metosCircularProgressBar(0, 1);
            GridDateTime.ItemsSource = null;
            argument.metodClearListBox();
            GridDateTime.ItemsSource = null;
            // SetReconAssociated runs on a separate started task, but reading Result blocks the UI
            // thread until it returns. A nonzero result stops the read with a warning; with no
            // delegate set, the read goes on without reconnecting.
            if (argument.SetReconAssociated != null)
            {
                var taskConect = new Task<int>(() => argument.SetReconAssociated());
                taskConect.Start();
                if (taskConect.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            var at = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            at.CircularProgress = argument.metosCircularProgressBar;
            var listStringCommand = ClassDataString.dateTimeCounter();
            var report = new List<stCommand>();
            foreach (var st in listStringCommand)
            {
                var stComm = stCommand.createStCommand(st, 1);
                report.Add(stComm);
            }

            MainWindow.endAsyncTask = 1; //открываем поток измерений
            // A fresh token source for each read: the stop button ends this read only.
            token = (cancelTokenSourceDateTimeManagmentPage = new CancellationTokenSource()).Token;
            var ww = at.executeFlowCmmandAsync(listStringCommand, token);
            var awaiter = ww.GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                var result = new List<resultRead>();
                var a = awaiter.GetResult();
                var fD = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                var n = 0;
                var decoderClass = new decoderClassid8(argument.metodAddItemListBox);
                try
                {
                    // d holds the extra day-of-week row built from the clock answer. It is added
                    // right after the next row that reaches the result list, then cleared.
                    resultRead d = null;
                    foreach (var answerResult in a)
                    {
                        var readP = new resultRead();
                        readP.dateParameters = DateTime.Now.ToString();
                        var des = answerResult.WtriteCommand.describCommand.Split(',');
                        if (des.Length >= 3)
                        {
                            var idClass = Convert.ToInt32(des[0]);
                            var decoderClas1 = fD.createSpecificCDecoder(n, idClass);
                            if (decoderClas1 == null)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox("decoderClass == null " + n + " classId =" + idClass);
                                continue;
                            }

                            decoderClas1.createAllDictionary();
                            readP.nameParameter =
                                decoderClas1.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);
                            readP.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            // decoderClassid8 decodes the day of week straight from the reply
                            // text, apart from the decoder chosen for the answer.
                            if ("08,00.00.01.00.00.255,02" == answerResult.WtriteCommand.describCommand)
                            {
                                d = new resultRead();
                                d.nameParameter = "День недели";
                                d.dateParameters = DateTime.Now.ToString();
                                d.valueParameter =
                                    decoderClassid8.analysis08_00_00_01_00_00_255_02DayWeek(
                                        BasicClass.massivByteToString(answerResult.ReadAnswer));
                                d.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            }

                            var decoderMetod = decoderClas1.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
                            if (decoderMetod == null)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox("decoderMetod == null " +
                                                                 answerResult.WtriteCommand.describCommand);
                                continue;
                            }

                            var s = BasicClass.massivByteToString(answerResult.ReadAnswer);
                            readP.valueParameter = decoderMetod(s);
                            if (readP.nameParameter == "Переход на летнее время")
                                readP.valueParameter = "Последнее воскресенье марта 2 часа";
                            if (readP.nameParameter == "Переход на зимнее время")
                                readP.valueParameter = "Последнее воскресенье октября 3 часа";
                            if ("08,00.00.01.00.00.255,02" == answerResult.WtriteCommand.describCommand)
                            {
                                tbxCurrentTime.Text = string.Empty;
                                tbxComputerTime.Text = string.Empty;
                                tbxTimeSpan.Text = string.Empty;
                                try
                                {
                                    if (readP.valueParameter.Length > 8)
                                    {
                                        var ss = Convert.ToDateTime(readP.valueParameter);
                                        tbxCurrentTime.Text = ss.ToString();
                                    }
                                }
                                catch (SystemException ex1)
                                {
                                    MessageBox.Show(ex1.Message + ex1.Source + ex1.StackTrace.ToString());
                                }
                            }

                            if ("08,00.00.01.00.00.255,03" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,04" == answerResult.WtriteCommand.describCommand)
                            {
                                var status = "FF";
                                if (readP.valueParameter == "Летнее время")
                                    status = "80";
                                if (readP.valueParameter == "Зимнее время")
                                    status = "00";
                                setParamtersToConfigFile("Status", status);
                            }

                            if ("08,00.00.01.00.00.255,05" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,06" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,07" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,09" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,08" == answerResult.WtriteCommand.describCommand)
                            {
                                var status = "FF";
                                if (readP.valueParameter == "0")
                                {
                                    readP.valueParameter = "Нет";
                                    rbNoyTS.IsChecked = true;
                                    status = "00";
                                }
                                else
                                {
                                    readP.valueParameter = "Да";
                                    rbYesTS.IsChecked = true;
                                    status = "01";
                                }

                                setParamtersToConfigFile("disableTransferWinterSummer", status);
                            }

                            if ("01,00.00.129.01.00.255,02" == answerResult.WtriteCommand.describCommand)
                            {
                                if (readP.valueParameter == "0000")
                                {
                                    readP.valueParameter = "Разрешена";
                                    chbWriteDateTime.IsEnabled = true;
                                }

                                if (readP.valueParameter == "0001")
                                {
                                    readP.valueParameter = "Запрещена";
                                    chbWriteDateTime.IsChecked = false;
                                    chbWriteDateTime.IsEnabled = false;
                                }

                                if (readP.valueParameter != "Разрешена" && readP.valueParameter != "Запрещена")
                                    readP.valueParameter = "не считана";
                            }

                            result.Add(readP);
                            if (d != null)
                            {
                                result.Add(d);
                                d = null;
                            }
                        }
                    }

                    // The grid update and the PDF both sit inside the try, so after a decoding
                    // exception the grid stays cleared and no PDF is written.
                    GridDateTime.ItemsSource = result;
                    // The report path goes with the grid into the ArgumentPDF. When it arrives as
                    // pathFileForReports, CreatePdfFile saves there without opening a viewer.
                    CreatePdfFile(ArgumentPDF.createArgumentPDFrports("DateTime", puthReports, GridDateTime, null, null));
                }
                catch (SystemException ex)
                {
                    if (argument.metodAddItemListBox != null)
                        argument.metodAddItemListBox(ex.Message + ex.Source + ex.StackTrace.ToString());
                }

                // No button was disabled in this method, so only the progress bar and endAsyncTask
                // are reset here.
                argument.metosCircularProgressBar(0, 1);
                MainWindow.endAsyncTask = 0;
            });
        }

        /// <summary>
        /// Command handler for reading all clock parameters. It runs the same continuation as
        /// BtnReadTime_OnClick with the added day-of-week row, and reconnects through
        /// SetReconAssociated rather than TestConnectProfil.
        /// </summary>
        private void ReadDateTimeParameters_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            argument.metosCircularProgressBar(0, 1);
            GridDateTime.ItemsSource = null;
            argument.metodClearListBox();
            GridDateTime.ItemsSource = null;
            if (argument.SetReconAssociated != null)
            {
                var taskConect = new Task<int>(() => argument.SetReconAssociated());
                taskConect.Start();
                if (taskConect.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            var at = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            at.CircularProgress = argument.metosCircularProgressBar;
            var listStringCommand = ClassDataString.dateTimeCounter();
            var report = new List<stCommand>();
            foreach (var st in listStringCommand)
            {
                var stComm = stCommand.createStCommand(st, 1);
                report.Add(stComm);
            }

            MainWindow.endAsyncTask = 1; //открываем поток измерений
            token = (cancelTokenSourceDateTimeManagmentPage = new CancellationTokenSource()).Token;
            var ww = at.executeFlowCmmandAsync(listStringCommand, token);
            var awaiter = ww.GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                var result = new List<resultRead>();
                var a = awaiter.GetResult();
                var fD = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                var n = 0;
                var decoderClass = new decoderClassid8(argument.metodAddItemListBox);
                try
                {
                    resultRead d = null;
                    foreach (var answerResult in a)
                    {
                        var readP = new resultRead();
                        readP.dateParameters = DateTime.Now.ToString();
                        var des = answerResult.WtriteCommand.describCommand.Split(',');
                        if (des.Length >= 3)
                        {
                            var idClass = Convert.ToInt32(des[0]);
                            var decoderClas1 = fD.createSpecificCDecoder(n, idClass);
                            if (decoderClas1 == null)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox("decoderClass == null " + n + " classId =" + idClass);
                                continue;
                            }

                            decoderClas1.createAllDictionary();
                            readP.nameParameter =
                                decoderClas1.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);
                            readP.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            if ("08,00.00.01.00.00.255,02" == answerResult.WtriteCommand.describCommand)
                            {
                                d = new resultRead();
                                d.nameParameter = "День недели";
                                d.dateParameters = DateTime.Now.ToString();
                                d.valueParameter =
                                    decoderClassid8.analysis08_00_00_01_00_00_255_02DayWeek(
                                        BasicClass.massivByteToString(answerResult.ReadAnswer));
                                d.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            }

                            var decoderMetod = decoderClas1.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
                            if (decoderMetod == null)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox("decoderMetod == null " +
                                                                 answerResult.WtriteCommand.describCommand);
                                continue;
                            }

                            var s = BasicClass.massivByteToString(answerResult.ReadAnswer);
                            readP.valueParameter = decoderMetod(s);
                            if (readP.nameParameter == "Переход на летнее время")
                                readP.valueParameter = "Последнее воскресенье марта 2 часа";
                            if (readP.nameParameter == "Переход на зимнее время")
                                readP.valueParameter = "Последнее воскресенье октября 3 часа";
                            if ("08,00.00.01.00.00.255,02" == answerResult.WtriteCommand.describCommand)
                            {
                                tbxCurrentTime.Text = string.Empty;
                                tbxComputerTime.Text = string.Empty;
                                tbxTimeSpan.Text = string.Empty;
                                try
                                {
                                    if (readP.valueParameter.Length > 8)
                                    {
                                        var ss = Convert.ToDateTime(readP.valueParameter);
                                        tbxCurrentTime.Text = ss.ToString();
                                    }
                                }
                                catch (SystemException ex1)
                                {
                                    MessageBox.Show(ex1.Message + ex1.Source + ex1.StackTrace.ToString());
                                }
                            }

                            if ("08,00.00.01.00.00.255,03" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,04" == answerResult.WtriteCommand.describCommand)
                            {
                                var status = "FF";
                                if (readP.valueParameter == "Летнее время")
                                    status = "80";
                                if (readP.valueParameter == "Зимнее время")
                                    status = "00";
                                setParamtersToConfigFile("Status", status);
                            }

                            if ("08,00.00.01.00.00.255,05" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,06" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,07" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,09" == answerResult.WtriteCommand.describCommand)
                            {
                            }

                            if ("08,00.00.01.00.00.255,08" == answerResult.WtriteCommand.describCommand)
                            {
                                var status = "FF";
                                if (readP.valueParameter == "0")
                                {
                                    readP.valueParameter = "Нет";
                                    rbNoyTS.IsChecked = true;
                                    status = "00";
                                }
                                else
                                {
                                    readP.valueParameter = "Да";
                                    rbYesTS.IsChecked = true;
                                    status = "01";
                                }

                                setParamtersToConfigFile("disableTransferWinterSummer", status);
                            }

                            if ("01,00.00.129.01.00.255,02" == answerResult.WtriteCommand.describCommand)
                            {
                                if (readP.valueParameter == "0000")
                                {
                                    readP.valueParameter = "Разрешена";
                                    chbWriteDateTime.IsEnabled = true;
                                }

                                if (readP.valueParameter == "0001")
                                {
                                    readP.valueParameter = "Запрещена";
                                    chbWriteDateTime.IsChecked = false;
                                    chbWriteDateTime.IsEnabled = false;
                                }

                                if (readP.valueParameter != "Разрешена" && readP.valueParameter != "Запрещена")
                                    readP.valueParameter = "не считана";
                            }

                            result.Add(readP);
                            if (d != null)
                            {
                                result.Add(d);
                                d = null;
                            }
                        }
                    }
                }
                catch (SystemException ex)
                {
                    if (argument.metodAddItemListBox != null)
                        argument.metodAddItemListBox(ex.Message + ex.Source + ex.StackTrace.ToString());
                }

                // The grid and the text report are set after the catch, so rows decoded before an
                // exception are still shown and saved.
                GridDateTime.ItemsSource = result;


                if (q == null)
                    ReportParametersUC.Grid_To_File(GridDateTime, "Дата и время",
                        CopyToDataTableAllRecord, string.Empty);
                if (q != null && !string.IsNullOrEmpty(ReportParametersUC.puthDirectory))
                    ReportParametersUC.Grid_To_File(GridDateTime, q, CopyToDataTableAllRecord, string.Empty,
                        ReportParametersUC.puthDirectory);
                argument.metosCircularProgressBar(0, 1);
                MainWindow.endAsyncTask = 0;
            });
        }

        private void ReadDateTime_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Чтение времени счетчика и сравнение его со временем компьютера
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReadDateTime_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Reads the meter clock synchronously and compares it with the computer clock; the
            // results go to the text boxes only.
            argument.metosCircularProgressBar(0, 1);
            GridDateTime.ItemsSource = null;
            argument.metodClearListBox();
            GridDateTime.ItemsSource = null;
            if (argument.SetReconAssociated != null)
            {
                var taskConnect = new Task<int>(() => argument.SetReconAssociated());
                taskConnect.Start();
                if (taskConnect.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            var tasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            tasks.CircularProgress = argument.metosCircularProgressBar;
            var commandStrings = ClassDataString.dateTimeCounterOnly();
            var stCommands = new List<stCommand>();
            foreach (var commandString in commandStrings)
                stCommands.Add(stCommand.createStCommand(commandString, 1));

            var commands = CreateCommnadHDLC.createCommandForConnection(stCommands, BasicClass.lastByteTypeFrame,
                argument.clientAdress, argument.serverAdress);
            MainWindow.endAsyncTask = 1; //открываем поток измерений
            var requestTime = DateTime.Now;
            var answers = tasks.executeFlowCmmand(commands);
            var factory = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
            var decoderClass = new decoderClassid8(argument.metodAddItemListBox);

            foreach (var answer in answers)
            {
                var readP = new resultRead();
                readP.dateParameters = DateTime.Now.ToString();
                var parts = answer.WtriteCommand.describCommand.Split(',');
                if (parts.Length < 3) continue;

                var idClass = Convert.ToInt32(parts[0]);
                // Every decoder is requested with index 0.
                var decoder = factory.createSpecificCDecoder(0, idClass);
                decoder.createAllDictionary();
                readP.nameParameter = decoder.metodNameParametersToMetod(answer.WtriteCommand.describCommand, 1);
                readP.descriptionParameter = answer.WtriteCommand.describCommand;
                var decoderMetod = decoder.MetodDecoder(answer.WtriteCommand.describCommand, 1);
                readP.valueParameter = decoderMetod(BasicClass.massivByteToString(answer.ReadAnswer));
                // Answers other than the clock attribute end here after decoding and change no
                // control.
                if ("08,00.00.01.00.00.255,02" != answer.WtriteCommand.describCommand) continue;

                tbxCurrentTime.Text = string.Empty;
                tbxComputerTime.Text = string.Empty;
                tbxTimeSpan.Text = string.Empty;
                try
                {
                    if (readP.valueParameter.Length > 8)
                    {
                        var meterTime = Convert.ToDateTime(readP.valueParameter);
                        tbxCurrentTime.Text = meterTime.ToString();
                        tbxComputerTime.Text = requestTime.ToString();
                        // For example, a computer time of 10:00:30.400 and a meter time of
                        // 10:00:00 give 00:00:30.400, kept as 00:00:30. With auto-calculation on,
                        // 30 is under 900, so tbxTimeShift becomes "30". At 900 seconds or more,
                        // the box keeps its old text.
                        var difference = requestTime - meterTime;
                        var span = new TimeSpan(difference.Days, difference.Hours, difference.Minutes,
                            difference.Seconds);
                        tbxTimeSpan.Text = span.ToString();
                        if (chbAutoCalculate.IsChecked == true && Math.Abs((int)span.TotalSeconds) < 900)
                            tbxTimeShift.Text = ((int)span.TotalSeconds).ToString();
                    }
                }
                catch (SystemException ex)
                {
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                }
            }

            argument.metosCircularProgressBar(0, 1);
            MainWindow.endAsyncTask = 0;
        }

        private void SaveDateTime_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Запись выбранных параметров времени в счетчик
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveDateTime_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Write handler behind the save command. It builds set commands for the checked
            // options and the selected zone, then sends them in one synchronous exchange.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            GridDateTime.ItemsSource = null;
            if (argument.SetReconAssociated != null)
            {
                var taskConnect = new Task<int>(() => argument.SetReconAssociated());
                taskConnect.Start();
                if (taskConnect.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            var tasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            tasks.CircularProgress = argument.metosCircularProgressBar;
            tasks.maxRecord = 5;

            var stCommands = new List<stCommand>();

            // A missing zone, or a manual date that is not after year 2000, aborts the whole write
            // before anything is sent.
            if (chbWriteDateTime.IsChecked == true)
            {
                if (string.IsNullOrEmpty(cmbTimeZone.Text))
                {
                    MessageBox.Show("Не выбран часовой пояс для установки времени", "Внимание!!!");
                    return;
                }

                var dateTime = DateTime.Now;
                if (rbSystemDateTime.IsChecked == true) dateTime = DateTime.Now;
                if (rbManualDateTime.IsChecked == true)
                {
                    if (DateTimeManagmentUcN.generatedDate().Year > 2000)
                    {
                        dateTime = DateTimeManagmentUcN.generatedDate();
                    }
                    else
                    {
                        MessageBox.Show("Требуется выбрать время для ручной установки", "Внимание!!!");
                        return;
                    }
                }

                var status = statusDateTime();
                // The value is "090C" followed by the octet string that
                // octetStringDateTimeForDateTime builds from the date, the zone number from
                // ConvertTimeZoneToShort and the status code.
                var stDateTime = stCommand.createStCommand("08,00.00.01.00.00.255,02", 1);
                stDateTime.signSetParameters = 1;
                var timeZone = BasicClass.ConvertTimeZoneToShort(cmbTimeZone.Text).ToString();
                BasicClass.octetStringDateTimeForDateTime(dateTime, timeZone, status);
                stDateTime.valueUanParameters = "090C" +
                                                BasicClass.octetStringDateTimeForDateTime(dateTime, timeZone, status);
                stCommands.Add(stDateTime);
            }

            // The zone command is added on every save whose combo text carries hour digits,
            // whether or not any checkbox is checked. Characters 5 and 6 of "(UTC+03:00) ..." are
            // "03", which parse; those of "Не использовать" are "по", which do not, so that choice
            // sends no zone.
            var timeZoneText = cmbTimeZone.Text;
            // The hour digits are read from fixed positions in the TimeZoneInfo display string, and
            // a string shorter than 7 characters, or one whose digits do not parse, adds no
            // time-zone command.
            if (timeZoneText != null && timeZoneText.Length >= 7 &&
                int.TryParse(timeZoneText.Substring(5, 2), out _))
            {
                // The deviation is sent in minutes after the prefix "10", with its sign: "(UTC+03:00)"
                // is 180, "(UTC-05:00)" is -300 and "(UTC+05:30)" is 330.
                var deviation = "10" + BasicClass.intToHex2byte(BasicClass.ConvertTimeZoneToShort(timeZoneText));
                var stTimeZone = stCommand.createStCommand("08,00.00.01.00.00.255,03", 1);
                stTimeZone.signSetParameters = 1;
                stTimeZone.valueUanParameters = deviation;
                stCommands.Add(stTimeZone);
            }

            // Same shift rules as in the button handler: only values within -900..900 are
            // accepted, a rejection only shows a message, and the other commands are still sent.
            if (chbCorrection15.IsChecked == true)
            {
                if (string.IsNullOrEmpty(tbxTimeShift.Text))
                {
                    MessageBox.Show("Сдвиг не может быть пустой строкой", "ВНИМАНИЕ!!!");
                }
                else
                {
                    short shift;
                    if (!short.TryParse(tbxTimeShift.Text, out shift))
                    {
                        MessageBox.Show("Сдвиг должен быть целым числом", "ВНИМАНИЕ!!!");
                    }
                    else if (shift > 900 || shift < -900)
                    {
                        MessageBox.Show("Сдвиг времени должен лежать в пределах -900 сек +900 сек");
                    }
                    else
                    {
                        var stShift = stCommand.createStCommand("08,00.00.01.00.00.255,06", 1);
                        stShift.typeCommand = 0;
                        stShift.signSetParameters = 3;
                        // The shift 900 formats as "00000384", so the method value becomes
                        // "100384".
                        stShift.matodParameters = "10" + shift.ToString("X8").Substring(4, 4);
                        stCommands.Add(stShift);
                    }
                }
            }

            if (chbDirectSettingTime.IsChecked == true)
            {
                var directSetTime = rabSettingTime.IsChecked == true ? "0000" : "0001";
                var stDirect = stCommand.createStCommand("01,00.00.129.01.00.255,02", 1);
                stDirect.signSetParameters = 1;
                stDirect.valueUanParameters = "12" + directSetTime;
                stCommands.Add(stDirect);
            }

            if (chbEnableBanSW.IsChecked == true)
            {
                var enableBan = rabEnable.IsChecked == true ? "0301" : "0300";
                var stEnableBan = stCommand.createStCommand("08,00.00.01.00.00.255,08", 1);
                stEnableBan.signSetParameters = 1;
                stEnableBan.valueUanParameters = enableBan;
                stCommands.Add(stEnableBan);
            }

            // Commands are framed for the configured addresses and sent in the order they were
            // added: date and time, zone, shift, direct setting, then the enable flag.
            var commands = CreateCommnadHDLC.createCommandForConnection(stCommands, BasicClass.lastByteTypeFrame,
                argument.clientAdress, argument.serverAdress);
            tasks.executeFlowCmmand(commands);
            argument.metosCircularProgressBar(0, 1);
            MessageBox.Show("Процесс записи параметров закончен", "Внимание!!!");
        }

        private void PDFFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Saves GridDateTime through CreatePdfFile with both diagram canvases null, so only
            // the table is written.
            CreatePdfFile(ArgumentPDF.createArgumentPDF("DateTime", GridDateTime, null, null));
        }

        /// <summary>
        /// Сохранение таблицы в pdf файл в папке измерений
        /// </summary>
        /// <param name="name"></param>
        /// <param name="nameColumns"></param>
        /// <param name="dataTable"></param>
        public static void CopyDataGridPdfFile(string name, List<string> nameColumns, DataTable dataTable)
        {
            // Saves a table as a PDF in BasicClass.folderMeasurement. The file name is built from
            // name, the meter's work number and the current time; nothing is saved when that
            // folder is not set.
            var folder = BasicClass.folderMeasurement;
            var nameReport = BasicClass.NameRusNamEngl(name);
            var doc = new Document();
            if (string.IsNullOrEmpty(folder))
            {
                MessageBox.Show("Папка для копирования не создана ", "Внимание!!!");
                return;
            }

            // Every space, colon, dot and slash in the culture's date text becomes an underscore,
            // so the time stamp fits in a file name and adds no path separators.
            var date = DateTime.Now.ToString();
            date = date.Replace(" ", "_");
            date = date.Replace(":", "_");
            date = date.Replace(".", "_");
            date = date.Replace("/", "_");
            var fileName = name + "_" + BasicClass.workNumberMeter + "___" + date;
            fileName = BasicClass.folderMeasurement + @"\" + fileName + ".pdf";
            // Every column gets width 100; four columns give "100 100 100 100".
            var widths = "100 ";
            for (var i = 1; i < dataTable.Columns.Count; i++) widths += "100 ";

            widths = widths.Trim();

            // Every cell uses Arial at 8 points with the font embedded, so the PDF shows the same
            // glyphs on machines without Arial.
            var ts = new TextState();
            ts.FontSize = 8;
            ts.Font = FontRepository.FindFont("Arial");
            ts.Font.IsEmbedded = true;
            var title = "СЧЕТЧИК " + BasicClass.workNumberMeter + "  " + nameReport +
                        "            Коэффициеты трансформации: Кт= " + BasicClass.currentFactor + " Кн= " +
                        BasicClass.voltageFactor;
            var page = doc.Pages.Add();
            page.Paragraphs.Add(new TextFragment(title));
            var table = new Table();
            table.ColumnWidths = widths;
            table.Border = new BorderInfo(BorderSide.All, .5f, Color.FromRgb(System.Drawing.Color.LightGray));
            table.Border = new BorderInfo(BorderSide.All, 1f);
            table.DefaultCellBorder = new BorderInfo(BorderSide.All, .5f, Color.FromRgb(System.Drawing.Color.LightGray));
            table.DefaultCellTextState = ts;

            // Header cells come from nameColumns, not from the table's own column names, and get a
            // light gray background. The rows line up with the header only when nameColumns has
            // one entry per column.
            var header = table.Rows.Add();
            var j = 0;
            foreach (var columnName in nameColumns)
            {
                header.Cells.Add(columnName);
                header.Cells[j].BackgroundColor = Color.LightGray;
                ++j;
            }

            // Reading this cell needs at least one row and three columns; otherwise it throws
            // before any file is made.
            var type = dataTable.Rows[0][2].ToString();

            for (var i = 0; i < dataTable.Rows.Count; i++)
            {
                var row = table.Rows.Add();
                for (var k = 0; k < dataTable.Columns.Count; k++)
                    row.Cells.Add(dataTable.Rows[i][k].ToString());
            }

            // Four columns use a 500×500 page and five a 600×600 page; any other count keeps the
            // default page size.
            if (dataTable.Columns.Count == 4) page.SetPageSize(500, 500);
            if (dataTable.Columns.Count == 5) page.SetPageSize(600, 600);

            page.PageInfo.Margin.Left = page.PageInfo.Margin.Right = page.PageInfo.Margin.Bottom =
                page.PageInfo.Margin.Top = 35;
            page.Paragraphs.Add(table);
            doc.Save(fileName);
        }

        /// <summary>
        /// Событие остановки выполнения потока
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnStopRead_Click(object sender, RoutedEventArgs e)
        {
            // Marked handled so the click does not bubble on to parent handlers.
            e.Handled = true;
            var messageBoxText = "Внимание остановить чтение профиля?";
            var caption = "Внимание данные не будут выведены!!!";
            var button = MessageBoxButton.YesNo;
            var icon = MessageBoxImage.Warning;

            // Only a Yes answer cancels; No leaves the read running.
            if (MessageBox.Show(messageBoxText, caption, button, icon) == MessageBoxResult.Yes)
            {
                // Cancels the running read; the next read takes a fresh source.
                cancelTokenSourceDateTimeManagmentPage.Cancel();
                argument.metosCircularProgressBar(0, 1);
            }
        }

        public static void CreatePdfFile(ArgumentPDF argument)
        {
            // Builds a PDF with a title line, a table of argument.vs under argument.nameColumns
            // and, optionally, a row with two diagram images. It saves to the report path, or to
            // puthFile and opens it. Any exception switches to an HTML file with the same table.
            try
            {
                var doc = new Document();
                var inss = string.Empty;
                // Each column is 120 wide, and ww sums the widths: four columns give "120 120 120
                // 120" and ww 480, so the page becomes 580 wide and 500 high.
                var names = "120 ";
                double ww = 120;
                for (var i = 1; i < argument.nameColumns.Count; i++)
                {
                    names += "120 ";
                    ww += 120;
                }

                names = names.Trim(); //инициализация массива для ширины столбцов

                //создаем свойства вывода текста в таблицу
                var ts = new TextState();
                ts.FontSize = 8;
                ts.Font = FontRepository.FindFont("Arial");
                ts.Font.IsEmbedded = true;
                var count = "СЧЕТЧИК " + BasicClass.workNumberMeter + "  " + argument.nameReport +
                            "            Коэффициеты трансформации: Кт= " + BasicClass.currentFactor + " Кн= " +
                            BasicClass.voltageFactor;
                // создаем страницу
                var page = doc.Pages.Add();
                page.Paragraphs.Add(new TextFragment(count));
                //создаем таблицу
                var table = new Table();
                table.ColumnWidths = names;
                table.Border = new BorderInfo(BorderSide.All, .5f, Color.FromRgb(System.Drawing.Color.LightGray));
                table.Border = new BorderInfo(BorderSide.All, 1f);
                table.DefaultCellBorder = new BorderInfo(BorderSide.All, .5f, Color.FromRgb(System.Drawing.Color.LightGray));
                table.DefaultCellTextState = ts;
                //устанавливаем заголовки

                var row = table.Rows.Add();
                var j = 0;
                foreach (var name in argument.nameColumns)
                {
                    row.Cells.Add(name);
                    row.Cells[j].BackgroundColor = Color.LightGray;
                    ++j;
                }

                // Each inner list of vs becomes one row, in order; a list with more values than
                // headers adds extra cells to its row.
                for (var i = 0; i < argument.vs.Count; i++) //заполнение основного массива результами
                {
                    var row1 = table.Rows.Add();
                    var cnt = table.Rows.Count;

                    for (var j1 = 0; j1 < argument.vs[i].Count; ++j1)
                    {
                        var bb = argument.vs[i][j1].ToString();
                        row1.Cells.Add(bb);
                    }
                }

                page.SetPageSize(ww + 100, 500);

                page.PageInfo.Margin.Left = page.PageInfo.Margin.Right = page.PageInfo.Margin.Bottom =
                    page.PageInfo.Margin.Top = 15;
                page.Paragraphs.Add(table);
                var a = "СЧЕТЧИК " + BasicClass.workNumberMeter +
                        "  ВЕКТОРНЫЕ ДИАГРАММЫ            Коэффициеты трансформации: Кт= " + BasicClass.currentFactor +
                        " Кн= " + BasicClass.voltageFactor;
                // Diagrams are added only when both canvases are given. Each canvas is saved as a
                // bitmap into a fixed subfolder of the user's Personal folder and placed at
                // 300×300 in a two-column table.
                if (argument.canvasPhaze != null && argument.canvasVD != null)
                {
                    page.Paragraphs.Add(new TextFragment(a));
                    var table1 = new Table();
                    table1.ColumnWidths = " 300 300 ";
                    var row11 = table1.Rows.Add();
                    var listah = new List<string> {"ПОФАЗНАЯ ДИАГРАММА", "ВЕКТОРНАЯ ДИАГРАММА"};
                    var e = 0;
                    foreach (var s in listah)
                    {
                        row11.Cells.Add(s);
                        row11.Cells[e].BackgroundColor = Color.LightGray;
                        ++e;
                    }

                    var pathDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                                        @"\SyretecSpodes";
                    // в папку приложения сохраняем  формирующиеся диаграммы
                    var pathF = pathDirectory + @"\" + argument.canvasPhaze.Name + @".bmp";
                    var pathV = pathDirectory + @"\" + argument.canvasVD.Name + @".bmp";
                    // The bitmaps are written to disk first, because the Image objects below refer
                    // to them only by path.
                    CurrentValueUC.ConvertChartToImage(pathV, argument.canvasVD);
                    CurrentValueUC.ConvertChartToImage(pathF, argument.canvasPhaze);
                    var image1 = new Image();
                    image1.FileType = ImageFileType.Unknown;
                    image1.File = pathF;
                    image1.FixWidth = 300;
                    image1.FixHeight = 300;

                    var image2 = new Image();
                    image2.FileType = ImageFileType.Unknown;
                    image2.File = pathV;
                    image2.FixWidth = 300;
                    image2.FixHeight = 300;
                    var row12 = table1.Rows.Add();
                    row12.Cells.Add().Paragraphs.Add(image1);
                    row12.Cells.Add().Paragraphs.Add(image2);
                    page.Paragraphs.Add(table1);
                }

                // A set report path saves silently. Otherwise the file goes to puthFile and opens
                // in the shell's default viewer, which needs UseShellExecute because a PDF is not
                // an executable.
                if (!string.IsNullOrEmpty(argument.pathFileForReports))
                {
                    doc.Save(argument.pathFileForReports);
                }
                else
                {
                    doc.Save(argument.puthFile);
                    Process.Start(new ProcessStartInfo(argument.puthFile) {UseShellExecute = true});
                }
            }
            catch
            {
                // Fallback for any exception: the same headers and rows go into a string DataTable
                // and are converted to HTML. Each list in vs must hold no more values than
                // nameColumns has names, or setting row[n] throws here.
                var dt = new System.Data.DataTable();
                foreach (var s in argument.nameColumns) dt.Columns.Add(s, typeof(string));

                foreach (var list in argument.vs)
                {
                    var n = 0;
                    var row = dt.NewRow();
                    foreach (var s in list)
                    {
                        row[n] = s;
                        n++;
                    }

                    dt.Rows.Add(row);
                }

                var html = UCAccessPArameter.Convert2HtmlEx(dt, argument.nameReport);
                var charsToRemove = 3;
                // The last three characters of puthFile are replaced with "html", so "report.pdf"
                // becomes "report.html"; the page then opens in the shell's default viewer.
                var pathHtml = argument.puthFile.Substring(0, argument.puthFile.Length - charsToRemove) + "html";
                File.WriteAllText(pathHtml, html);
                Process.Start(new ProcessStartInfo(pathHtml) {UseShellExecute = true});
            }
        }
    }
}
