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
        public static void CopyDataGridPdfFile(string name, List<string> nameColumns, DataTable dataTable, Canvas canvasFh, Canvas canvasVd)
        {
            string text = BasicClass.folderMeasurement;
            string text2 = BasicClass.NameRusNamEngl(name);
            Aspose.Pdf.Document document = new Aspose.Pdf.Document();
            if (string.IsNullOrEmpty(text))
            {
                MessageBox.Show("Папка для копирования не создана ", "Внимание!!!");
                return;
            }
            DateTime now = DateTime.Now;
            string text3 = now.ToString();
            text3 = text3.Replace(" ", "_");
            text3 = text3.Replace(":", "_");
            text3 = text3.Replace(".", "_");
            text3 = text3.Replace("/", "_");
            string path = name + "_" + BasicClass.workNumberMeter + "___" + text3;
            path = text + "\\" + path + ".pdf";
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
                row.Cells.Add(text7);
                row.Cells[num].BackgroundColor = Aspose.Pdf.Color.LightGray;
                num++;
            }
            dataTable.Rows[0][2].ToString();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                Aspose.Pdf.Row row2 = table.Rows.Add();
                for (int k = 0; k < dataTable.Columns.Count; k++)
                {
                    string text8 = dataTable.Rows[j][k].ToString();
                    row2.Cells.Add(text8);
                }
            }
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
            string text13 = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SyretecSpodes";
            string text10 = text13 + "\\" + canvasFh.Name + ".bmp";
            string text11 = text13 + "\\" + canvasVd.Name + ".bmp";
            ConvertChartToImage(text11, canvasVd);
            ConvertChartToImage(text10, canvasFh);
            Aspose.Pdf.Image image = new Aspose.Pdf.Image();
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
            row4.Cells.Add().Paragraphs.Add(image);
            row4.Cells.Add().Paragraphs.Add(image2);
            page.Paragraphs.Add(table2);
            document.Save(path);
        }

        private void ImagePdf_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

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

        private void btnReadFixed_Click_1(object sender, RoutedEventArgs e)
        {
            this.GridCurrentValue.ItemsSource = null;
            this.argument.metodClearListBox();
            this.cancelTokenSource = new CancellationTokenSource();
            this.token = this.cancelTokenSource.Token;
            ClassTasks classTasks = new ClassTasks(this.argument.socket, this.argument.serialPort, this.argument.metodAddItemListBox, this.argument.clientAdress, this.argument.serverAdress, this.argument.metodAddAllItemListBox, this.argument.numberOfAttempts, this.argument.nextReading);
            int num = 3;
            if (num < 2)
            {
                num = 2;
            }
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
            awaiter.OnCompleted(delegate()
            {
                List<AnswerResult> result = awaiter.GetResult();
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

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Uri resourceLocator = new Uri("/alsaVia;component/currentvalueuc.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.TXTFile = (CommandBinding)target;
                    this.TXTFile.Executed += this.TXTFile_Executed;
                    return;
                case 2:
                    this.XMLFile = (CommandBinding)target;
                    this.XMLFile.Executed += this.XMLFile_Executed;
                    return;
                case 3:
                    this.XLSFile = (CommandBinding)target;
                    this.XLSFile.Executed += this.XLSFile_Executed;
                    return;
                case 4:
                    this.PDFFile = (CommandBinding)target;
                    this.PDFFile.Executed += this.PDFFile_Executed;
                    return;
                case 5:
                    this.TXTFileSelRow = (CommandBinding)target;
                    this.TXTFileSelRow.Executed += this.TXTFileSelRow_Executed;
                    return;
                case 6:
                    this.XMLFileSelRow = (CommandBinding)target;
                    this.XMLFileSelRow.Executed += this.XMLFileSelRow_Executed;
                    return;
                case 7:
                    this.XLSFileSelRow = (CommandBinding)target;
                    this.XLSFileSelRow.Executed += this.XLSFileSelRow_Executed;
                    return;
                case 8:
                    ((CommandBinding)target).CanExecute += this.ReadCurrentValue_CanExecute;
                    ((CommandBinding)target).Executed += this.ReadCurrentValue_CanExecuted;
                    return;
                case 9:
                    ((CommandBinding)target).CanExecute += this.FixingCurrentValue_CanExecute;
                    ((CommandBinding)target).Executed += this.FixingCurrentValue_Executed;
                    return;
                case 10:
                    ((CommandBinding)target).CanExecute += this.ReadCurrentValue_CanExecute;
                    ((CommandBinding)target).Executed += this.ReadFixingValue_Executed;
                    return;
                case 11:
                    this.GridInstvalue = (Grid)target;
                    return;
                case 12:
                    this.btnCurrentValue = (Button)target;
                    this.btnCurrentValue.PreviewMouseDown += this.BtnCurrentValue_PreviewMouseDown;
                    return;
                case 13:
                    this.btnStopRead = (Button)target;
                    this.btnStopRead.Click += this.BtnStopRead_Click;
                    this.btnStopRead.PreviewMouseDown += this.BtnCurrentValue_PreviewMouseDown;
                    return;
                case 14:
                    this.btnFixValue = (Button)target;
                    this.btnFixValue.PreviewMouseDown += this.BtnFixValue_PreviewMouseDown;
                    return;
                case 15:
                    this.chkBox = (CheckBox)target;
                    this.chkBox.Checked += this.chkBox_Checked;
                    return;
                case 16:
                    this.btnReadFixed = (Button)target;
                    this.btnReadFixed.Click += this.btnReadFixed_Click_1;
                    return;
                case 17:
                    ((TextBlock)target).ContextMenuClosing += this.TextBlock_ContextMenuClosing;
                    return;
                case 18:
                    this.workNumber = (Label)target;
                    return;
                case 19:
                    this.tbxInform = (TextBox)target;
                    return;
                case 20:
                    this.GridCurrentValue = (System.Windows.Controls.DataGrid)target;
                    this.GridCurrentValue.PreviewMouseRightButtonDown += this.GridCurrentValue_PreviewMouseRightButtonDown_1;
                    this.GridCurrentValue.PreviewMouseRightButtonUp += this.GridCurrentValue_PreviewMouseRightButtonUp;
                    this.GridCurrentValue.PreviewMouseLeftButtonUp += this.GridCurrentValue_PreviewMouseLeftButtonUp;
                    this.GridCurrentValue.PreviewMouseLeftButtonDown += this.GridCurrentValue_PreviewMouseLeftButtonDown;
                    this.GridCurrentValue.MouseDown += this.GridCurrentValue_MouseDown;
                    return;
                case 21:
                    this.qwerty = (ContextMenu)target;
                    return;
                case 22:
                    this.copyToXMLFile = (MenuItem)target;
                    return;
                case 23:
                    this.copyToXLSFile = (MenuItem)target;
                    return;
                case 24:
                    this.copyToTXTFile = (MenuItem)target;
                    return;
                case 25:
                    this.copyToPDFFile = (MenuItem)target;
                    return;
                case 26:
                    this.copyToXMLFileSelRow = (MenuItem)target;
                    return;
                case 27:
                    this.copyToXLSFileSelRow = (MenuItem)target;
                    return;
                case 28:
                    this.copyToTXTFileSelRow = (MenuItem)target;
                    return;
                case 29:
                    this.stpVD = (StackPanel)target;
                    return;
                case 30:
                    this.grdVd = (Grid)target;
                    return;
                case 31:
                    this.canProfil = (Canvas)target;
                    return;
                case 32:
                    this.stpVoltage = (StackPanel)target;
                    return;
                case 33:
                    this.canVoltage = (Canvas)target;
                    return;
                case 34:
                    this.wrpVoltage = (WrapPanel)target;
                    return;
                case 35:
                    this.cnVoltage = (Canvas)target;
                    return;
                case 36:
                    this.wrpCurrent = (WrapPanel)target;
                    return;
                case 37:
                    this.cnCurrent = (Canvas)target;
                    return;
                case 38:
                    this.btnLine = (Button)target;
                    this.btnLine.Click += this.btnLine_Click;
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }
    }
}
