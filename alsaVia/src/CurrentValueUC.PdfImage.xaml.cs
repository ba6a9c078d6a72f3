using Aspose.Pdf;
using Aspose.Pdf.Text;
using DefinitionLibrary;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using TPLLibrary;

namespace alsaVia
{
    public partial class CurrentValueUC : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds a one-page PDF report in BasicClass.folderMeasurement. The page holds a header
        /// line, a table with every cell of dataTable as text under the nameColumns headers, and a
        /// second table with images of the two canvases. The file name joins the report name, the
        /// meter number and the current local time.
        /// </summary>
        public static void CopyDataGridPdfFile(string name, List<string> nameColumns, DataTable dataTable, Canvas canvasFh, Canvas canvasVd)
        {
            string text = BasicClass.folderMeasurement;
            string text2 = BasicClass.NameRusNamEngl(name);
            Aspose.Pdf.Document document = new Aspose.Pdf.Document();
            // With no target folder the user is told and nothing is written, though the Document
            // above has already been created.
            if (string.IsNullOrEmpty(text))
            {
                MessageBox.Show("Папка для копирования не создана ", "Внимание!!!");
                return;
            }
            DateTime now = DateTime.Now;
            // The current culture's date and time text is flattened so that spaces, colons, dots
            // and slashes all become underscores. Colons and slashes cannot appear in a Windows
            // file name.
            string text3 = now.ToString();
            text3 = text3.Replace(" ", "_");
            text3 = text3.Replace(":", "_");
            text3 = text3.Replace(".", "_");
            text3 = text3.Replace("/", "_");
            string path = name + "_" + BasicClass.workNumberMeter + "___" + text3;
            path = text + "\\" + path + ".pdf";
            // This gives one width of 100 per data column, separated by spaces. For example, three
            // columns give "100 100 100" once the trailing space is trimmed.
            string text5 = "100 ";
            for (int i = 1; i < dataTable.Columns.Count; i++)
            {
                text5 += "100 ";
            }
            text5 = text5.Trim();
            Aspose.Pdf.Text.TextState textState = new Aspose.Pdf.Text.TextState();
            textState.FontSize = 8f;
            textState.Font = Aspose.Pdf.Text.FontRepository.FindFont("Arial");
            textState.Font.IsEmbedded = true;
            string text6 = "СЧЕТЧИК " + BasicClass.workNumberMeter + "  " + text2 + "            Коэффициеты трансформации: Кт= " + BasicClass.currentFactor.ToString() + " Кн= " + BasicClass.voltageFactor.ToString();
            Aspose.Pdf.Page page = document.Pages.Add();
            // This size is kept only for tables with other than four or five columns. Those are
            // resized after the rows are added.
            page.SetPageSize(700.0, 1842.4);
            page.Paragraphs.Add(new Aspose.Pdf.Text.TextFragment(text6));
            Aspose.Pdf.Table table = new Aspose.Pdf.Table();
            table.ColumnWidths = text5;
            table.Border = new Aspose.Pdf.BorderInfo(BorderSide.All, 0.5f, Aspose.Pdf.Color.FromRgb(System.Drawing.Color.LightGray));
            table.Border = new Aspose.Pdf.BorderInfo(BorderSide.All, 1f);
            table.DefaultCellBorder = new Aspose.Pdf.BorderInfo(BorderSide.All, 0.5f, Aspose.Pdf.Color.FromRgb(System.Drawing.Color.LightGray));
            table.DefaultCellTextState = textState;
            Aspose.Pdf.Row row = table.Rows.Add();
            int num = 0;
            foreach (string text7 in nameColumns)
            {
                // num counts the cells added so far, so Cells[num] is the header cell just added.
                // The header count comes from nameColumns and need not equal the data column
                // count.
                row.Cells.Add(text7);
                row.Cells[num].BackgroundColor = Aspose.Pdf.Color.LightGray;
                num++;
            }
            dataTable.Rows[0][2].ToString();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                // Each data row becomes one table row with every column rendered by ToString, so a
                // DBNull cell shows as an empty string.
                Aspose.Pdf.Row row2 = table.Rows.Add();
                for (int k = 0; k < dataTable.Columns.Count; k++)
                {
                    string text8 = dataTable.Rows[j][k].ToString();
                    row2.Cells.Add(text8);
                }
            }
            // Four columns give a 500 by 500 page, and five give 700 by 1200.
            if (dataTable.Columns.Count == 4)
            {
                page.SetPageSize(500.0, 500.0);
            }
            if (dataTable.Columns.Count == 5)
            {
                page.SetPageSize(700.0, 1200.0);
            }
            MarginInfo pageInfo = page.PageInfo.Margin;
            MarginInfo pageInfo2 = page.PageInfo.Margin;
            double num2;
            double num3;
            page.PageInfo.Margin.Bottom = (num3 = (page.PageInfo.Margin.Top = 35.0));
            pageInfo2.Right = (num2 = num3);
            pageInfo.Left = num2;
            page.Paragraphs.Add(table);
            string text9 = "СЧЕТЧИК " + BasicClass.workNumberMeter + "  ВЕКТОРНЫЕ ДИАГРАММЫ            Коэффициеты трансформации: Кт= " + BasicClass.currentFactor.ToString() + " Кн= " + BasicClass.voltageFactor.ToString();
            page.Paragraphs.Add(new Aspose.Pdf.Text.TextFragment(text9));
            Aspose.Pdf.Table table2 = new Aspose.Pdf.Table();
            // The two 300-wide columns match the 300 by 300 images placed in them.
            table2.ColumnWidths = " 300 300 ";
            Aspose.Pdf.Row row3 = table2.Rows.Add();
            List<string> list = new List<string>();
            list.Add("ПОФАЗНАЯ ДИАГРАММА");
            list.Add("ВЕКТОРНАЯ ДИАГРАММА");
            int num4 = 0;
            foreach (string text12 in list)
            {
                row3.Cells.Add(text12);
                row3.Cells[num4].BackgroundColor = Aspose.Pdf.Color.LightGray;
                num4++;
            }
            // The bitmaps go to the SyretecSpodes folder under the user's Documents folder and are
            // named after each canvas's Name. Two canvases with the same Name share one file, and
            // canvasFh, written second, then fills both cells.
            string text13 = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SyretecSpodes";
            string text10 = text13 + "\\" + canvasFh.Name + ".bmp";
            string text11 = text13 + "\\" + canvasVd.Name + ".bmp";
            // The bitmaps must exist at these paths before the document is saved at the end of the
            // method.
            ConvertChartToImage(text11, canvasVd);
            ConvertChartToImage(text10, canvasFh);
            Aspose.Pdf.Image image = new Aspose.Pdf.Image();
            // Unknown leaves the library to tell the image format from the file itself.
            image.FileType = ImageFileType.Unknown;
            image.File = text10;
            image.FixWidth = 300.0;
            image.FixHeight = 300.0;
            Aspose.Pdf.Image image2 = new Aspose.Pdf.Image();
            image2.FileType = ImageFileType.Unknown;
            image2.File = text11;
            image2.FixWidth = 300.0;
            image2.FixHeight = 300.0;
            Aspose.Pdf.Row row4 = table2.Rows.Add();
            // The cell order follows the header row: the per-phase diagram from canvasFh comes
            // first and the vector diagram from canvasVd second.
            row4.Cells.Add().Paragraphs.Add(image);
            row4.Cells.Add().Paragraphs.Add(image2);
            page.Paragraphs.Add(table2);
            document.Save(path);
        }

        private void ImagePdf_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// This reads canProfil.bmp and canVoltage.bmp from the SyretecSpodes folder without
        /// writing them, so they must already exist from an earlier conversion. The document always
        /// goes to the same fixed path.
        /// </summary>
        private void CopyImage_Click(object sender, RoutedEventArgs e)
        {
            Aspose.Pdf.Document document = new Aspose.Pdf.Document();
            Aspose.Pdf.Page page = document.Pages.Add();
            page.SetPageSize(700.0, 800.0);
            string text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SyretecSpodes";
            string path = text + "\\canProfil.bmp";
            string path2 = text + "\\canVoltage.bmp";
            Aspose.Pdf.Image image = new Aspose.Pdf.Image();
            image.FileType = ImageFileType.Unknown;
            image.File = path;
            image.FixWidth = 300.0;
            image.FixHeight = 300.0;
            Aspose.Pdf.Image image2 = new Aspose.Pdf.Image();
            image2.FileType = ImageFileType.Unknown;
            image2.File = path2;
            image2.FixWidth = 300.0;
            image2.FixHeight = 300.0;
            Aspose.Pdf.Text.TextState textState = new Aspose.Pdf.Text.TextState();
            textState.FontSize = 8f;
            textState.Font = Aspose.Pdf.Text.FontRepository.FindFont("Arial");
            textState.Font.IsEmbedded = true;
            string text2 = "СЧЕТЧИК " + BasicClass.workNumberMeter;
            page.Paragraphs.Add(new Aspose.Pdf.Text.TextFragment(text2));
            MarginInfo pageInfo = page.PageInfo.Margin;
            MarginInfo pageInfo2 = page.PageInfo.Margin;
            Aspose.Pdf.Table table = new Aspose.Pdf.Table();
            double num;
            double num2;
            page.PageInfo.Margin.Bottom = (num2 = (page.PageInfo.Margin.Top = 5.0));
            pageInfo2.Right = (num = num2);
            pageInfo.Left = num;
            table.ColumnWidths = "300 300";
            table.Border = new Aspose.Pdf.BorderInfo(BorderSide.All, 0.5f, Aspose.Pdf.Color.FromRgb(System.Drawing.Color.LightGray));
            table.Border = new Aspose.Pdf.BorderInfo(BorderSide.All, 1f);
            table.DefaultCellBorder = new Aspose.Pdf.BorderInfo(BorderSide.All, 0.5f, Aspose.Pdf.Color.FromRgb(System.Drawing.Color.LightGray));
            table.DefaultCellTextState = textState;
            Aspose.Pdf.Row row = table.Rows.Add();
            row.Cells.Add("SSSSSSSSSSS");
            row.Cells.Add("VVVVVVVVVVVVVVVV");
            Aspose.Pdf.Row row2 = table.Rows.Add();
            row2.Cells.Add().Paragraphs.Add(image);
            row2.Cells.Add().Paragraphs.Add(image2);
            page.Paragraphs.Add(table);
            document.Save("D:\\ImageS.pdf");
        }

        /// <summary>
        /// This starts an asynchronous read of three single-command lists for class 07 and fills
        /// the grid when it completes. The grid is cleared first so old rows do not stay visible
        /// while the read runs.
        /// </summary>
        private void btnReadFixed_Click_1(object sender, RoutedEventArgs e)
        {
            this.GridCurrentValue.ItemsSource = null;
            this.argument.metodClearListBox();
            // A new token source replaces the field on every click, and the token taken from it is
            // the one this read watches.
            this.cancelTokenSource = new CancellationTokenSource();
            this.token = this.cancelTokenSource.Token;
            ClassTasks classTasks = new ClassTasks(this.argument.socket, this.argument.serialPort, this.argument.metodAddItemListBox, this.argument.clientAdress, this.argument.serverAdress, this.argument.metodAddAllItemListBox, this.argument.numberOfAttempts, this.argument.nextReading);
            int num = 3;
            if (num < 2)
            {
                num = 2;
            }
            // maxRecord is 3, one step per command list passed below.
            classTasks.maxRecord = num;
            classTasks.CircularProgress = this.argument.metosCircularProgressBar;
            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            List<string> list3 = new List<string>();
            BasicClass.convertToOBIScod("01.00.94.07.00.255", 1);
            list.Add("07,01.00.94.07.00.255,02");
            list2.Add("07,01.00.94.07.00.255,03");
            list3.Add("07,01.00.94.07.03.255,02");
            List<stCommand> list4 = new List<stCommand>();
            foreach (string text in list)
            {
                stCommand item = stCommand.createStCommand(text, 1);
                list4.Add(item);
            }
            TaskAwaiter<List<AnswerResult>> awaiter = classTasks.executeFlowCmmandProfil3ArgumentaAsync(list, list2, list3, this.token).GetAwaiter();
            // The continuation runs on the context captured here, which is the UI thread when the
            // click starts it, so the handlers can fill the grid. GetResult rethrows any exception
            // from the read at this point.
            awaiter.OnCompleted(delegate()
            {
                List<AnswerResult> result = awaiter.GetResult();
                // typeTelemetry picks the table layout. Any value other than 0 or 1 leaves the
                // result undisplayed.
                if (BasicClass.typeTelemetry == 0)
                {
                    ResultProfilToTable(result);
                }
                if (BasicClass.typeTelemetry == 1)
                {
                    ResultProfilToTableSeg(result);
                }
            });
        }
    }
}
