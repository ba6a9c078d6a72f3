using DefinitionLibrary;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TPLLibrary;
using Excel = Microsoft.Office.Interop.Excel;

namespace alsaVia
{
    /// <summary>
    /// Страница профиля нагрузки (коммерческий, профили 1 и 2, суточные и месячные срезы): страница
    /// DayProfilPage с заголовком, числом записей профиля и общими для страниц профиля выгрузками.
    /// </summary>
    public class CommercialProfilPage : DayProfilPage
    {
        public CommercialProfilPage(ArgumentListProfil argument, string title) : base(argument)
        {
            Title = title;
        }

        /// <summary>Панель чтения профиля страницы.</summary>
        public BasisProfilUC BasisProfilUc => BasisProfilUcD;

        /// <summary>Размер профиля (атрибут 8), прочитанный при открытии страницы: число в скобках надписи записей.</summary>
        public string numberAllRecord
        {
            get
            {
                string text = BasisProfilUcD.labelNumberRecordProfil.Content?.ToString() ?? string.Empty;
                int open = text.IndexOf('('), close = text.IndexOf(')');
                return open >= 0 && close > open ? text.Substring(open + 1, close - open - 1).Trim() : string.Empty;
            }
        }

        public static Excel.Sheets CrerateExcelSheet()
        {
            return Event3ParamPage.CrerateExcelSheet("Профиль");
        }

        public static void DataGridToXml(DataGrid dataGrid)
        {
            MeasurementUC.DataGridToXmlJournalEvent(dataGrid, "profil");
        }

        /// <summary>Заголовок столбца с переносом длинного текста; null для пустого заголовка.</summary>
        public static DataTemplate DataTemplateCH(string header)
        {
            if (string.IsNullOrEmpty(header))
                return null;
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetValue(TextBlock.TextProperty, header);
            text.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
            text.SetValue(FrameworkElement.MaxWidthProperty, 150.0);
            return new DataTemplate { VisualTree = text };
        }

        /// <summary>Число столбцов записи (два знака hex) из буфера профиля масштабов profilScale ("07,OBIS,02").</summary>
        public static string NumberElementProfilScale(ArgumentListProfil argument, string profilScale)
        {
            ClassTasks tasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tasks.CircularProgress = argument.metosCircularProgressBar;
            foreach (AnswerResult answer in tasks.executeFlowCmmandProfil(new List<string> { profilScale }, CancellationToken.None))
            {
                ColumnAnalusis columns = BasicClass.ColumnAnalusis02ScP(BasicClass.massivByteToString(answer.ReadAnswer));
                if (columns != null)
                    return columns.numberColumns;
            }
            return string.Empty;
        }
    }
}
