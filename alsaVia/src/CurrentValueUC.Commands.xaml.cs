/*
 * Handles the commands and mouse events of the current-value control. Grid rows, either all of
 * them or only the selected ones, are copied into a DataTable and handed to DateTimeManagmentPage
 * for text, XML or Excel export. The PDF paths first render the two canvases to image files and
 * then place those files under a table of the rows. The current-value read and value fixing are
 * refused while BasicClass.executionThread is 1, and BasicClass.typeTelemetry picks which read or
 * table-filling routine runs. ReadFixingValue_Executed stores a fresh CancellationTokenSource in a
 * field that BtnStopRead_Click cancels, and DrawingVectorDiagramm looks up phase values by their
 * display names to draw voltage and current lines on canVoltage.
 */
using DefinitionLibrary;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TPLLibrary;
using Path = System.IO.Path;
using Size=System.Windows.Size;
using System.Diagnostics;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
    {
        /// <summary>
        /// запись в текстовый файл
        /// </summary>
        private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Exports every row bound to the grid, not just the selection;
            // CopyToDataTableAllRecord yields null when the grid has no ItemsSource.
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTableAllRecord(GridCurrentValue));
        }

        /// <summary>
        /// запись в XML формат
        /// </summary>
        private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {

            DateTimeManagmentPage.CopyDataTableToXMLFile( CopyToDataTableAllRecord(GridCurrentValue));
        }

        /// <summary>
        /// запись в формат Excel
        /// </summary>
        private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Excel export needs a sheet collection from Event3ParamPage; when none is created,
            // the handler stops before any rows are copied.
            Sheets excelsheets = Event3ParamPage.CrerateExcelSheet("CurrentValue");

            if (excelsheets == null)
            {
                return;
            }
            // Excel collections are 1-based, so Item[1] is the first worksheet; the as-cast leaves
            // null if that item is not a Worksheet.
            Worksheet worksheet = excelsheets.Item[1] as Worksheet;
            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTableAllRecord(GridCurrentValue), worksheet);

        }

        /// <summary>
        /// запись в текстовый файл
        /// </summary>
        private void TXTFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Same text export as TXTFile_Executed, but fed only the rows the user has selected.
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTable(GridCurrentValue));
        }

        /// <summary>
        /// запись в XML формат
        /// </summary>
        private void XMLFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            
            DateTimeManagmentPage.CopyDataTableToXMLFile( CopyToDataTable(GridCurrentValue));
        }

        /// <summary>
        /// запись в формат Excel
        /// </summary>
        private void XLSFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Same flow as XLSFile_Executed, with CopyToDataTable limiting the export to the
            // selected rows.
            Sheets excelsheets = Event3ParamPage.CrerateExcelSheet("CurrentValue");

            if (excelsheets == null)
            {
                return;
            }

            Worksheet worksheet = excelsheets.Item[1] as Worksheet;

            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTable(GridCurrentValue), worksheet);
        }


        /// <summary>
        /// Builds a DataTable of only the selected grid rows. The column layout comes from
        /// DateTimeManagmentPage.CreateDataTable, and each selected item fills one row in the same
        /// five-field order. With no selection the table still has its columns but no rows, so
        /// exporters receive a header-only table rather than null.
        /// </summary>
        public System.Data.DataTable CopyToDataTable(DataGrid gridCurrentValue)
        {
            System.Data.DataTable dataTable = DateTimeManagmentPage.CreateDataTable(gridCurrentValue);

            // SelectedIndex is -1 when nothing is selected, which skips the loop and leaves the
            // table empty.
            if (gridCurrentValue.SelectedIndex >= 0)
            {
                // Column order 0..4 must match the columns built by DateTimeManagmentPage.CreateDataTable.
                for (int i = 0; i <= gridCurrentValue.SelectedItems.Count- 1; i++)
                {
                    // The cast requires every selected item to be a resultRead; any other item
                    // type throws InvalidCastException here.
                    resultRead result = (resultRead)gridCurrentValue.SelectedItems[i];
                    DataRow dataRow = dataTable.NewRow();
                    dataRow[0] = result.nameParameter;
                    dataRow[1] = result.valueParameter;
                    dataRow[2] = result.typeParameter;
                    dataRow[3] = result.dateParameters;
                    dataRow[4] = result.descriptionParameter;
                    dataTable.Rows.Add(dataRow);
                }

                
            }
            return dataTable;
        }

        /// <summary>
        /// Builds a DataTable of every item bound to the grid, with the same columns and field
        /// order as CopyToDataTable. Unlike that method it returns null when ItemsSource is null,
        /// so callers can receive either an empty table or no table at all.
        /// </summary>
        public System.Data.DataTable CopyToDataTableAllRecord(DataGrid gridCurrentValue)
        {

            System.Data.DataTable dataTable = DateTimeManagmentPage.CreateDataTable(gridCurrentValue);

            if (gridCurrentValue.ItemsSource == null)
            {
                return null;
            }

            // ItemsSource must be exactly a List<resultRead>; a different collection type makes
            // this cast throw.
            List<resultRead> currentValue = (List<resultRead>)gridCurrentValue.ItemsSource;
            for (int i = 0; i < currentValue.Count; i++)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow[0] = currentValue[i].nameParameter;
                dataRow[1] = currentValue[i].valueParameter;
                dataRow[2] = currentValue[i].typeParameter;
                dataRow[3] = currentValue[i].dateParameters;
                dataRow[4] = currentValue[i].descriptionParameter;
                dataTable.Rows.Add(dataRow);
            }


            return dataTable;
        }


        
        /// <summary>
        /// Marking the preview right-button press as handled stops it from routing further toward
        /// the grid's rows and cells.
        /// </summary>
        private void GridCurrentValue_PreviewMouseRightButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Leaving Handled false lets the right-button release continue along its route as usual.
        /// </summary>
        private void GridCurrentValue_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
           e.Handled = false;
        }

        private void GridCurrentValue_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
           e.Handled = false;
        }

        private void GridCurrentValue_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

        private void GridCurrentValue_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handling MouseDown here stops the bubbling event from reaching the control's
            // ancestors.
            e.Handled = true;
        }

        private void createPdf_Click(object sender, RoutedEventArgs e)
        {
            
        }
        /// <summary>
        /// Writes a PDF report to puthFileCurrentValue: a title row, a grey header row, one row per
        /// grid record, then two captioned diagram images. The images are rendered from the
        /// canVoltage and canProfil fields into the SyretecSpodes folder under Documents. Their
        /// file names, however, come from the Name of the canvas and canvas1 parameters. The first
        /// caption therefore shows the file named after canvas, which receives canProfil's image,
        /// and the second shows the file named after canvas1, which receives canVoltage's image.
        /// </summary>
        public void createPdfFile(Canvas canvas, Canvas canvas1, string puthFileCurrentValue, string workNumber)
        {
            // The parameter is overwritten with the report caption: the current time, the given
            // number, and the current and voltage factors from BasicClass, all appended to the
            // title cell below.
            workNumber = "Время созд. отчета " + DateTime.Now.ToString() + " № сч." + workNumber +" Кт= "+ DefinitionLibrary.BasicClass.currentFactor + " Kн= "+ DefinitionLibrary.BasicClass.voltageFactor;

            // An empty path stops the report before any image is rendered or any file is touched.
            if (string.IsNullOrEmpty(puthFileCurrentValue))
            {
                MessageBox.Show("Не указан путь формирования файла текущих значений");
                return;
            }
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SyretecSpodes";
            string puthFile = folder + "\\" + canvas.Name + ".bmp";
            string puthFile1 = folder + "\\" + canvas1.Name + ".bmp";

            ConvertChartToImage(puthFile1, canVoltage);
            ConvertChartToImage(puthFile, canProfil);
            // Rows come from MeasurementUC's helper rather than this class's
            // CopyToDataTableAllRecord; its column count sets the width of the PDF table.
            System.Data.DataTable currentValueDataTable = MeasurementUC.CopyToDataTableAllRecordCarValue(GridCurrentValue);

            int number = currentValueDataTable.Rows.Count;

            Document document = new Document(new iTextSharp.text.Rectangle(1500f, 1500f));
            // FileMode.Create replaces any existing file at the chosen path; the page above is a
            // 1500 by 1500 point square.
            PdfWriter.GetInstance(document, new FileStream(puthFileCurrentValue, FileMode.Create));
            document.Open();
            // The font is loaded from arial.ttf beside the executing assembly with Identity-H
            // encoding, which lets the Cyrillic captions and values render; the file has to exist
            // in that folder.
            iTextSharp.text.Font fontText = new iTextSharp.text.Font(BaseFont.CreateFont(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\arial.ttf", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED), 10, iTextSharp.text.Font.NORMAL);
            PdfPTable table = new PdfPTable(currentValueDataTable.Columns.Count);
            table.HorizontalAlignment = 0;
            table.TotalWidth = 500;
            table.LockedWidth = true;
            // SetWidths expects one entry per column, so these five relative widths assume a
            // five-column table. They are scaled to the locked 500-point total: the sum is 1750,
            // so the first column gets 450 / 1750 × 500 ≈ 128.6 points and the third about 42.9.
            float[] widths = new float[] { 450,250, 150, 450, 450 };
            table.SetWidths(widths);
            PdfPCell cell1 = new PdfPCell(new Phrase("Текущие значения.  "+workNumber, fontText));
            // Spanning every column makes the title one borderless, centred, full-width row above
            // the header.
            cell1.Colspan = currentValueDataTable.Columns.Count;
            cell1.HorizontalAlignment = 1;
            cell1.Border = 0;
            table.AddCell(cell1);


            
         
            for (int j = 0; j < currentValueDataTable.Columns.Count; j++)
            {
                PdfPCell cell = new PdfPCell(new Phrase(new Phrase(currentValueDataTable.Columns[j].ColumnName, fontText)));
                cell.BackgroundColor = iTextSharp.text.BaseColor.LightGray;
                table.AddCell(cell);
            }
            // Each cell is written through ToString, so numbers and dates appear in their default
            // string form with no extra formatting.
            for (int i = 0; i < currentValueDataTable.Rows.Count; i++)
            {
                for (int j = 0; j < currentValueDataTable.Columns.Count; j++)
                {
                    table.AddCell(new Phrase(currentValueDataTable.Rows[i][j].ToString(), fontText));
                }
            }
         
            PdfPCell cell2 = new PdfPCell(new Phrase("Пофазная вектроная диаграмма", fontText));
            // Captions and images span five columns, matching the five widths set above, so each
            // takes a whole row.
            cell2.Colspan = 5;
          
            table.AddCell(cell2);

            // GetInstance reads the file written by ConvertChartToImage earlier in this method, so
            // rendering must finish before this point.
            PdfPCell cell3 = new PdfPCell(iTextSharp.text.Image.GetInstance(puthFile));
            cell3.Colspan = 5;
            cell3.VerticalAlignment = -10;
            table.AddCell(cell3);
            PdfPCell cell4 = new PdfPCell(new Phrase("Вектроная диаграмма", fontText));
            cell4.Colspan = 5;

            table.AddCell(cell4);

            PdfPCell cell5 = new PdfPCell(iTextSharp.text.Image.GetInstance(puthFile1));
            cell5.Colspan = 5;

            table.AddCell(cell5);


            // The table reaches the document only here, after every row is added; Close then
            // finishes the PDF.
            document.Add(table);

            

            document.Close();
        }


        /// <summary>
        /// Renders both canvases into the SyretecSpodes folder under Documents, each file named
        /// after its canvas's Name.
        /// </summary>
        public void createBmpChart(Canvas canVoltage, Canvas canProfil, string puthFileCurrentValue, string workNumber)
        {
            workNumber = DateTime.Now.ToString() + "  " + workNumber;
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SyretecSpodes";
            string puthFile = folder + "\\" + canProfil.Name + ".bmp";
            ConvertChartToImage(folder + "\\" + canVoltage.Name + ".bmp", canVoltage);
            ConvertChartToImage(puthFile, canProfil);
        }
        /// <summary>
        /// Builds the full-grid table through DateTimeManagmentPage's version of
        /// CopyToDataTableAllRecord and counts its rows.
        /// </summary>
        private void createPdfFile(string nameReport, string puthFile)
        {
            System.Data.DataTable currentValueDataTable = DateTimeManagmentPage.CopyToDataTableAllRecord(GridCurrentValue);

            int number = currentValueDataTable.Rows.Count;

        }


        /// <summary>
        /// Renders a canvas into a fixed 300 by 300 pixel image at 96 DPI and saves it to puthFile
        /// with a PNG encoder, whatever the file's extension. Measure and Arrange use the canvas's
        /// own Width and Height so it has a layout before it is rendered. Any SystemException is
        /// shown in a message box instead of being thrown, and an empty string is returned on both
        /// paths.
        /// </summary>
        public static string ConvertChartToImage(string puthFile, Canvas canvas)
        {

            try
            {
                int count = canvas.Children.Count;

                double i = canvas.RenderSize.Width;
                double i2 = canvas.RenderSize.Height;
                double i3 = canvas.RenderSize.Width;
                double i5 = canvas.RenderSize.Height;

                RenderTargetBitmap bmpCopied = new RenderTargetBitmap(300, 300, 96, 96, PixelFormats.Default);
                canvas.Measure(new Size((int)canvas.Width, (int)canvas.Height));
                canvas.Arrange(new Rect(new Size((int)canvas.Width, (int)canvas.Height)));

                bmpCopied.Render(canvas);
                double a =  canvas.ActualWidth;
                double a1 = canvas.ActualHeight;
                // The crop covers the whole 300 by 300 bitmap, so anything drawn beyond that area
                // of the canvas is left out.
                CroppedBitmap xBmp = new CroppedBitmap(bmpCopied, new Int32Rect(0, 0, 300, 300));

                BitmapEncoder pngEncoder = new PngBitmapEncoder();
                pngEncoder.Frames.Add(BitmapFrame.Create(xBmp));

                using (Stream fs = File.OpenWrite(puthFile))
                {
                    pngEncoder.Save(fs);
                }

                return string.Empty;
            }
            catch(System.SystemException e1)
            {
                MessageBox.Show(e1.Message +e1.Source + e1.StackTrace.ToString(), " ConvertChartToImage");
                return string.Empty;
            }
        }

        /// <summary>
        /// функция формирует график напряжения фаз в графическом формате
        /// </summary>
        private string ConvertCanVoltageToImage(string puthFile, Canvas canvas)
        {

            double i4 = canvas.RenderSize.Width;
            double i5 = canvas.RenderSize.Height;

            // Unlike ConvertChartToImage, the bitmap takes the canvas's current rendered size and
            // no Measure or Arrange pass runs, so the canvas must already be laid out. The crop
            // then keeps its top-left 300 by 300 pixels, and errors are not caught here.
            RenderTargetBitmap bmpCopied = new RenderTargetBitmap((int)canvas.RenderSize.Width, (int)canvas.RenderSize.Height, 96, 96, PixelFormats.Default);

            bmpCopied.Render(canvas);
            double a = canvas.ActualWidth;
            double a1 = canvas.ActualHeight;
            CroppedBitmap xBmp = new CroppedBitmap(bmpCopied, new Int32Rect(0, 0, 300, 300));

            BitmapEncoder pngEncoder = new PngBitmapEncoder();
            pngEncoder.Frames.Add(BitmapFrame.Create(xBmp));

            using (Stream fs = File.OpenWrite(puthFile))
            {
                pngEncoder.Save(fs);
            }

            return string.Empty;
        }


        public static void CreateBmpChartN()
        {
        }

        /// <summary>
        /// Blocks fixing values while BasicClass.executionThread is 1, which the message treats as
        /// a measurement already running.
        /// </summary>
        private void BtnFixValue_Click(object sender, RoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;     // тут завершает прерывается обработчик события
            }

         
            this.FixedValue();
        }


        private void TextBlock_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {

        }

        private void BtnCurrentValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A ClickCount of 2 or more means the press is part of a double-click; handling it
            // lets only the first press of a double-click reach the button.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnFixValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnReadFixed_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void ReadCurrentValue_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled; the running-measurement check happens in the Executed
            // handler instead.
            e.CanExecute = true;
        }

        /// <summary>
        /// Refuses to start while a measurement runs, then clears both diagram canvases and resets
        /// the progress indicator before reading. Single telemetry always uses readCurrentValue;
        /// segment telemetry uses readCurrentValue01 only when BasicClass.Sign0019 is 1. Any other
        /// typeTelemetry value clears the canvases but starts no read.
        /// </summary>
        private void ReadCurrentValue_CanExecuted(object sender, ExecutedRoutedEventArgs e)
        {


            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;     // тут завершает прерывается обработчик события
            }

            canVoltage.Children.Clear();
            canProfil.Children.Clear();
          
            argument.metosCircularProgressBar(0, 1);

            // определяем цель запроса
            if (BasicClass.typeTelemetry == (int)DefinitionLibrary.typeAccounting.Single)
            {
                readCurrentValue();
            }

            if (BasicClass.typeTelemetry == (int)DefinitionLibrary.typeAccounting.Segment)
            {
                if (BasicClass.Sign0019 == 1)
                {
                    readCurrentValue01();
                }
                else
                {
                    readCurrentValue();
                }

            }
           

        }


        private void FixingCurrentValue_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void FixingCurrentValue_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Same guard as BtnFixValue_Click, so the menu command and the button fix values under
            // one rule.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;     // тут завершает прерывается обработчик события
            }


            this.FixedValue();
        }

        private void ReadFixingValue_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Reads a profile asynchronously through TPLLibrary and fills the grid when the task ends.
        /// The grid and list box are emptied first, and a new CancellationTokenSource replaces the
        /// field so BtnStopRead_Click cancels this read. Unlike the current-value read, there is no
        /// executionThread check here.
        /// </summary>
        private void ReadFixingValue_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            GridCurrentValue.ItemsSource = null;

            argument.metodClearListBox();


            cancelTokenSource = new CancellationTokenSource();
      
            token = cancelTokenSource.Token;

            // ClassTasks receives the socket, serial port, addresses, retry settings and list-box
            // callbacks from argument, so its log lines and progress go back to this control's UI.
            ClassTasks tPLLibrary = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,argument.numberOfAttempts,argument.nextReading);
            int d;
            // d is set to 3, so the lower bound of 2 on the next line does not change it, and
            // maxRecord is 3.
            d = 3;
            if (d < 2) d = 2;
            tPLLibrary.maxRecord = d;
          
            tPLLibrary.CircularProgress = argument.metosCircularProgressBar;

            List<string> listAdress = new List<string>();
            List<string> listAdress1 = new List<string>();
            List<string> listAdress2 = new List<string>();
                // Each list holds one address string in the same comma-separated form; they differ
                // only in the last field or in the fifth group of the code, and each list is
                // passed to the task as its own argument.
                BasicClass.convertToOBIScod("01.00.94.07.00.255",1);
                listAdress.Add("07,01.00.94.07.00.255,02");
                listAdress1.Add("07,01.00.94.07.00.255,03");
                listAdress2.Add("07,01.00.94.07.03.255,02");
           
            
           



            List<stCommand> listCommand = new List<stCommand>();

            foreach (string adress in listAdress)
            {
                stCommand stCommand = stCommand.createStCommand(adress, 1);
                listCommand.Add(stCommand);
            }




            Task<List<AnswerResult>> task = tPLLibrary.executeFlowCmmandProfil3ArgumentaAsync(listAdress, listAdress1,listAdress2, token);
           
      
            // TaskAwaiter.OnCompleted resumes on the captured synchronization context. When it is
            // started from this UI handler, the callback runs on the WPF dispatcher and may touch
            // the grid and show message boxes.
            task.GetAwaiter().OnCompleted(() =>
            {

                List<AnswerResult> result;
                try
                {
                    // GetResult rethrows the task's exception. A cancellation from
                    // BtnStopRead_Click returns quietly, and any other failure is shown while the
                    // grid stays empty.
                    result = task.GetAwaiter().GetResult();
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }

                // Segment telemetry fills the grid with the segment layout and single telemetry
                // with the plain one; any other type leaves the grid empty after it was cleared
                // above.
                if (DefinitionLibrary.BasicClass.typeTelemetry == (int)DefinitionLibrary.typeAccounting.Segment)
                {
                    ResultProfilToTableSeg(result);
                }
                if (BasicClass.typeTelemetry == (int)DefinitionLibrary.typeAccounting.Single)
                {
                    ResultProfilToTable(result);
                }
                
               

            });
        }
        /// <summary>
        /// функция формирует векторную диаграмму на основании измеренных значений
        /// </summary>
        public void DrawingVectorDiagramm()
        {
            canVoltage.Children.Clear();

            // These two calls draw on cnVoltage and cnCurrent, which this method does not clear;
            // only canVoltage is cleared.
            DrawingBranchPresent(cnVoltage.ActualWidth, 0, Brushes.Blue, cnVoltage,1);
            DrawingBranchPresent(cnCurrent.ActualWidth/2, 0, Brushes.Blue, cnCurrent,1);

            
            string nameParameterA = "Напряжение фазы А";
            string nameParameterB = "Напряжение фазы В";
            string nameParameterC = "Напряжение фазы С";
            string UA = string.Empty;
            string UB = string.Empty;
            string UC = string.Empty;


            UA = ValueForName(nameParameterA);
            UB = ValueForName(nameParameterB);
            UC = ValueForName(nameParameterC);

            // Only a fully missing group stops the drawing; one or two empty phases pass and are
            // handled phase by phase below.
            if (string.IsNullOrEmpty(UA) && string.IsNullOrEmpty( UC) && string.IsNullOrEmpty(UB) )
            {
                MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }

            string nameParameterIA = "Ток фазы А";
            string nameParameterIB = "Ток фазы В";
            string nameParameterIC = "Ток фазы С";
            string IA = string.Empty;
            string IB = string.Empty;
            string IC = string.Empty;


            IA = ValueForName(nameParameterIA);
            IB = ValueForName(nameParameterIB);
            IC = ValueForName(nameParameterIC);

            if (string.IsNullOrEmpty(IA) && string.IsNullOrEmpty(IB) && string.IsNullOrEmpty(IC))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }

            string nameParameterСosphiA = "Коэффициент мощности фазы A";
            string nameParameterСosphiB = "Коэффициент мощности фазы B";
            string nameParameterСosphiC = "Коэффициент мощности фазы C";
            string cosphiA = string.Empty;
            string cosphiB = string.Empty;
            string cosphiC = string.Empty;


            cosphiA = ValueForName(nameParameterСosphiA);
            cosphiB = ValueForName(nameParameterСosphiB);
            cosphiC = ValueForName(nameParameterСosphiC);


            if (string.IsNullOrEmpty(cosphiA) && string.IsNullOrEmpty(cosphiB) && string.IsNullOrEmpty(cosphiC))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }


           
            string angelUbUa = ValueForName("Угол между напряжениями Фазы B и Фазы A ");
            string angelUcUa = ValueForName("Угол между напряжениями Фазы C и Фазы A ");
            string angelUcUb = ValueForName("Угол между напряжениями Фазы C и Фазы B ");

            double iia;
            // TryParse leaves 0 when the text does not parse, so an unread current counts as zero
            // and that phase gets no current line.
            double.TryParse(IA, out iia);
            double iib;
            double.TryParse(IB, out iib);
            double iic;
            double.TryParse(IC, out iic);
            double icosphiA = Convert.ToDouble(cosphiA);
            double icosphiB = Convert.ToDouble(cosphiB);
            double icosphiC = Convert.ToDouble(cosphiC);

            // angelUcUbd receives the C–A angle, angelAbUad the B–A angle and angelAcUbd the C–B
            // angle; each one stays 0 degrees when its text does not parse.
            double angelUcUbd;
            bool value =  double.TryParse(angelUcUa, out angelUcUbd);
            if(value == false)
            {
                angelUcUbd = 0;
            }

            double angelAbUad;
            bool value1 = double.TryParse(angelUbUa, out angelAbUad);
            if (value1 == false)
            {
                angelAbUad = 0;
            }

            double angelAcUbd;
            bool value2 = double.TryParse(angelUcUb, out angelAcUbd);
            if (value2 == false)
            {
                angelAcUbd = 0;
            }




            string Reactive = ValueForName("Реактивная мощность");
            string Active = ValueForName("Активная мощность");

            double ireactive;
            bool value3 = double.TryParse(Reactive, out ireactive);

            // Of the totals, failing to parse either the reactive or the active power ends the
            // drawing with a message.
            if (value3 == false)
            {
                MessageBox.Show("Не определена реактивная мощность");
                return;
            }

            double iActive;
            bool value4 = double.TryParse(Active,out iActive);
            if (value4 == false)
            {
                MessageBox.Show("Не определена активная мощность");
                return;
            }




            double iuaExtracted;
            double.TryParse(UA, out iuaExtracted);
            double iubExtracted;
            double.TryParse(UB, out iubExtracted);
            double iucExtracted;
            double.TryParse(UC, out iucExtracted);
            // A phase voltage below 5 in magnitude replaces the measured angles with fixed 120 and
            // 240 degree values. The checks run for A, then B, then C, so a later one wins: with
            // UB and UC both near zero, angelAcUbd ends at 240 from the C check.
            if (Math.Abs(iuaExtracted) < 5)
            {
                angelUcUbd = 240;
                angelAbUad = 120;
            }


            if (Math.Abs(iubExtracted) < 5)
            {
                angelUcUbd = 240;
                angelAcUbd = 120;
                angelAbUad = 120;
            }


            if (Math.Abs(iucExtracted) < 5)
            {
                angelUcUbd = 240;
                angelAbUad = 120;
                angelAcUbd = 240;
            }
          
            // получаем значение напряжения по фазе А
            double iUaExtracted;
            bool Value5 = double.TryParse((UA), out iUaExtracted);
            if (Value5 && iUaExtracted > 0)
            {
                // sdds is 1.57, about π/2; UA is drawn at this angle and phase A's current angles
                // are offsets from it.
                double sdds = 1.57;

                double iActivePhaseA = Convert.ToDouble(ValueForName("Активная мощность фазы А"));
                double ireactivePphaseA = Convert.ToDouble(ValueForName("Реактивная мощность фазы А"));

                DrawingBranchText(130, 1.57, Brushes.Yellow, canVoltage,"UA");
                DrawingBranch(130, 1.57, Brushes.Yellow, canVoltage,2);


                if (Math.Abs(iia) > 0)
                {
                    // Positive active power with non-negative reactive power draws the current at
                    // π/2 − arccos(|cos φ|). For cos φ = 0.8 the arccos is 0.6435, so the line
                    // lands at 1.57 − 0.6435 = 0.9265 rad.
                    if (ireactivePphaseA >= 0 && iActivePhaseA > 0 &&  Math.Abs(iia)>0)
                    {
                        // Clamping keeps the power factor inside [−1, 1], where Math.Acos is
                        // defined; outside that range it returns NaN.
                        if (Math.Abs(icosphiA) > 1)
                        {
                            if (icosphiA < 0)
                            {
                                icosphiA = -1;
                            }
                            else
                            {
                                icosphiA = 1;
                            }
                        }
                        if (Math.Abs(icosphiA) <= 1)
                        {
                            double torad = Math.Abs(icosphiA);
                            double phi = Math.Acos(torad);

                            DrawingBranch(65, sdds - phi, Brushes.Yellow, canVoltage, 2);

                        }


                    }
                    // Negative reactive power with positive active power adds the arccos instead:
                    // cos φ = 0.8 gives 1.57 + 0.6435 = 2.2135 rad.
                    if (ireactivePphaseA < 0 && iActivePhaseA > 0 &&  Math.Abs(iia) > 0)
                    {
                        if (Math.Abs(icosphiA) > 1)
                        {
                            if (icosphiA < 0)
                            {
                                icosphiA = -1;
                            }
                            else
                            {
                                icosphiA = 1;
                            }
                        }
                        if (Math.Abs(icosphiA) <= 1)
                        {
                            double torad = Math.Abs(icosphiA);
                            double phi = Math.Acos(torad);

                            DrawingBranch(65, sdds + phi, Brushes.Yellow, canVoltage, 2);
                        }

                    }
                    // Positive reactive with negative active power starts at π/2 + π − φ. A factor
                    // of exactly 0 gives π/2 − φ instead, and a negative factor gives −π/2 + φ:
                    // for cos φ = −0.5, φ = 1.0472 and the line is at −1.57 + 1.0472 = −0.5228
                    // rad. Zero active power matches none of the four cases, so no current line is
                    // drawn.
                    if (ireactivePphaseA > 0 && iActivePhaseA < 0 &&  Math.Abs(iia) > 0)
                    {
                        if (Math.Abs(icosphiA) > 1)
                        {
                            if (icosphiA < 0)
                            {
                                icosphiA = -1;
                            }
                            else
                            {
                                icosphiA = 1;
                            }
                        }
                        if (Math.Abs(icosphiA) <= 1)
                        {
                            double torad = Math.Abs(icosphiA);
                            double phi = Math.Acos(torad);

                            double value11 = sdds + 3.14 - phi;

                            if (icosphiA ==0)
                            {
                               value11 = sdds - phi;
                            }
                            if (icosphiA != 0)
                            {
                               
                                if (icosphiA < 0)
                                {
                                  value11 = -sdds + phi;
                                }

                            }

                               DrawingBranch(65, value11, Brushes.Yellow, canVoltage, 5);

                        }
                    }
                    // With both powers negative, phase A's current is drawn only for a negative
                    // factor, at π/2 + π − arccos(|cos φ|); cos φ = −0.9 gives 1.57 + 3.14 −
                    // 0.4510 = 4.2590 rad.
                    if (ireactivePphaseA < 0 && iActivePhaseA < 0 && Math.Abs(iia) > 0)
                    {
                        if (Math.Abs(icosphiA) > 1)
                        {
                            if (icosphiA < 0)
                            {
                                icosphiA = -1;
                            }
                            else
                            {
                                icosphiA = 1;
                            }
                        }
                        if (Math.Abs(icosphiA) <= 1)
                        {
                            if (icosphiA < 0)
                            {

                            DrawingBranch(65, sdds + (3.14 - Math.Acos(Math.Abs(icosphiA)) ),   Brushes.Yellow, canVoltage, 2);
                            }

                        }
                    }
                }
            }


            // The B-C angle is turned into radians once, since UC below uses angelUcUbd as radians.
            angelUcUbd = 3.14 * angelUcUbd / 180;

            double iUbExtracted;
            bool ValueIUb = double.TryParse((UB), out iUbExtracted);
            // A UB that does not parse shows a message, but drawing goes on with phase C; a parsed
            // value of 0 or below skips phase B without a message.
            if (ValueIUb)
            {
                double iIbactive = Convert.ToDouble(ValueForName("Активная мощность фазы В"));
                double iIbreactive = Convert.ToDouble(ValueForName("Реактивная мощность фазы В"));

                if (iUbExtracted > 0)
                {

                    // The B-A angle is turned into radians here, inside the UB branch.
                    double angelAbUadRad = 3.14 * angelAbUad / 180;
                    // UB's angle is UA's 1.57 minus the B–A angle in radians: at 120 degrees, 3.14
                    // × 120 / 180 = 2.0933, so valueA = 1.57 − 2.0933 = −0.5233 rad.
                    double valueA = 1.57 - angelAbUadRad;

                    DrawingBranchText(130, valueA, Brushes.Green, canVoltage, "UB");
                    DrawingBranch(130, valueA, Brushes.Green, canVoltage,2);

                    if (Math.Abs(iib) > 0)
                    {
                        // Phase B repeats phase A's four power-sign cases, measured from valueA
                        // instead of π/2.
                        if (iIbreactive >= 0 && iIbactive > 0 && Math.Abs(iib) > 0)
                        {
                            if (Math.Abs(icosphiB) > 1)
                            {
                                if (icosphiB < 0)
                                {
                                    icosphiB = -1;
                                }
                                else
                                {
                                    icosphiB = 1;
                                }
                            }
                            if (Math.Abs(icosphiB) <= 1)
                            {
                                double sdd = Math.Acos(icosphiB);

                                DrawingBranch(65, valueA - sdd, Brushes.Green, canVoltage,2);
                            }


                        }
                        if (iIbreactive < 0 && iIbactive > 0 && Math.Abs(iib) > 0)
                        {
                            if (Math.Abs(icosphiB) > 1)
                            {
                                if (icosphiB < 0)
                                {
                                    icosphiB = -1;
                                }
                                else
                                {
                                    icosphiB = 1;
                                }
                            }
                            if (Math.Abs(icosphiB) <= 1)
                            {
                                double sdd3 = Math.Abs(icosphiB);
                                double sdd = Math.Acos(sdd3);

                                DrawingBranch(65, valueA + sdd, Brushes.Green, canVoltage,2);
                            }

                        }
                        if (iIbreactive > 0 && iIbactive < 0 && Math.Abs(iib) > 0)
                        {
                            if (Math.Abs(icosphiB) > 1)
                            {
                                if (icosphiB < 0)
                                {
                                    icosphiB = -1;
                                }
                                else
                                {
                                    icosphiB = 1;
                                }
                            }
                            if (Math.Abs(icosphiB) <= 1)
                            {
                                double sdd = Math.Acos(Math.Abs(icosphiB));

                                // The current is placed at valueA + π + φ; for cos φ = −0.5 with
                                // valueA = −0.5233, that is −0.5233 + 3.14 + 1.0472 = 3.6639 rad.
                                double valued = valueA + (3.14 + sdd);

                                DrawingBranch(65, valued, Brushes.Green, canVoltage,2);
                            }

                        }
                        if (iIbreactive < 0 && iIbactive < 0 && Math.Abs(iib) > 0)
                        {
                            if (Math.Abs(icosphiB) > 1)
                            {
                                if (icosphiB < 0)
                                {
                                    icosphiB = -1;
                                }
                                else
                                {
                                    icosphiB = 1;
                                }
                            }
                            if (Math.Abs(icosphiB) <= 1)
                            {
                                double sdd = Math.Acos(Math.Abs(icosphiB));

                                  DrawingBranch(65,valueA+((3.14 - sdd)), Brushes.Green, canVoltage, 2);
                            }

                        }
                    }


                }
            }
            else
            {
                MessageBox.Show("Не определено напряжение по фазе B");
            }

            double iUсExtracted;
            bool ValueIUс = double.TryParse((UC), out iUсExtracted);
            if (ValueIUс)
            {
                if (iUсExtracted > 0)
                {
                    // UC's angle is 2π minus the C–A angle in radians plus π/2; with 240 degrees,
                    // or 4.1867 rad, it is 6.28 − 4.1867 + 1.57 = 3.6633 rad.
                    double valueC = 6.28 - angelUcUbd + 1.57;

                    DrawingBranchText(130, valueC, Brushes.Red, canVoltage, "UC");
                    DrawingBranch(130, valueC, Brushes.Red, canVoltage,2);

                    double valueIcreactive = Convert.ToDouble(ValueForName("Реактивная мощность фазы С"));
                    double valueIcActive = Convert.ToDouble(ValueForName("Активная мощность фазы С"));





                    // Phase C uses the same four cases measured from valueC; in the first, cos φ =
                    // 0.8 gives 3.6633 − 0.6435 = 3.0198 rad.
                    if (Math.Abs(iic) > 0)
                    {
                        if (valueIcreactive >= 0 && valueIcActive > 0 && Math.Abs(iic) > 0)
                        {
                            if (Math.Abs(icosphiC) > 1)
                            {
                                if (icosphiC < 0)
                                {
                                    icosphiC = -1;
                                }
                                else
                                {
                                    icosphiC = 1;
                                }
                            }
                            if (Math.Abs(icosphiC) <= 1)
                            {
                                double sdd = Math.Acos(icosphiC);

                                DrawingBranch(65, valueC - sdd, Brushes.Red,  canVoltage,2);
                            }


                        }
                        if (valueIcreactive < 0 && valueIcActive > 0 && Math.Abs(iic) > 0)
                        {
                            if (Math.Abs(icosphiC) > 1)
                            {
                                if (icosphiC < 0)
                                {
                                    icosphiC = -1;
                                }
                                else
                                {
                                    icosphiC = -1;
                                }
                            }
                            if (Math.Abs(icosphiC) <= 1)
                            {
                                double sdd2 = Math.Abs(icosphiC);
                                double sdd = Math.Acos(sdd2);

                                DrawingBranch(65, valueC + sdd, Brushes.Red,  canVoltage, 2);
                            }


                        }
                        if (valueIcreactive > 0 && valueIcActive < 0 && Math.Abs(iic) > 0)
                        {
                            if (Math.Abs(icosphiC) > 1)
                            {
                                if (icosphiC < 0)
                                {
                                    icosphiC = -1;
                                }
                                else
                                {
                                    icosphiC = 1;
                                }
                            }
                            if (Math.Abs(icosphiC) <= 1)
                            {
                                double sdd = Math.Acos(Math.Abs(icosphiC));

                                DrawingBranch(65, valueC + (3.14 + sdd), Brushes.Red,  canVoltage, 2);
                            }

                        }
                        if (valueIcreactive < 0 && valueIcActive < 0 && Math.Abs(iic) > 0)
                        {
                            if (Math.Abs(icosphiC) > 1)
                            {
                                if (icosphiC < 0)
                                {
                                    icosphiC = -1;
                                }
                                else
                                {
                                    icosphiC = 1;
                                }
                            }
                            // With both powers negative, phase C draws only for a negative factor,
                            // at valueC + arccos(cos φ), and then returns; cos φ = −0.9 gives
                            // 3.6633 + 2.6906 = 6.3539 rad.
                            if (Math.Abs(icosphiC) <= 1)
                            {
                                double sdd = Math.Acos(icosphiC);

                                if (icosphiC < 0)
                                {

                                 DrawingBranch(65, valueC + sdd, Brushes.Red,  canVoltage, 2);
                               
                                    return;
                                }

                            }

                        }
                    }
                }
            }
            else
            {
                // As with phase B, a UC that does not parse only shows a message, and the method
                // then ends.
                MessageBox.Show("Не определено напряжение по фазе C");
            }
            
           
        }

        /// <summary>
        /// Asks for confirmation, since a cancelled profile read puts nothing in the grid. On Yes
        /// it cancels the stored source, whose read then ends through the
        /// OperationCanceledException branch once the task observes the token, and it resets the
        /// progress indicator.
        /// </summary>
        private void BtnStopRead_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            string messageBoxText = "Внимание остановить чтение профиля?";
            string caption = "Внимание данные не будут выведены!!!";
          MessageBoxButton button = MessageBoxButton.YesNo;
            MessageBoxImage icon = MessageBoxImage.Exclamation;
            if (MessageBox.Show(messageBoxText, caption, button, icon) == MessageBoxResult.Yes)
            {
                this.cancelTokenSource.Cancel();
                
              argument.metosCircularProgressBar(0, 1); // обнуляем индикатор выполнения операции
          }

        }
            private void PDFFile_Executed(object sender, ExecutedRoutedEventArgs e)
            {
            // Packs the grid and both canvases under the "CurrentValue" label into one
            // ArgumentPDF, and DateTimeManagmentPage builds the PDF from it without going through
            // this class's createPdfFile methods.
            ArgumentPDF currentValueArgument = ArgumentPDF.createArgumentPDF("CurrentValue", GridCurrentValue, canProfil, canVoltage);

            DateTimeManagmentPage.CreatePdfFile(currentValueArgument);
            }
    }
}
