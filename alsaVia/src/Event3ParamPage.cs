using DefinitionLibrary;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Страница журнала событий с тремя параметрами; ее статические методы выгружают таблицы многих
    /// экранов в Excel и XML.
    /// </summary>
    public partial class Event3ParamPage : Page
    {
        /// <summary>Запускает Excel с новой книгой, первый лист которой назван name; null — Excel не запустился.</summary>
        public static Sheets CrerateExcelSheet(string name)
        {
            try
            {
                Application excel = new Application { Visible = true };
                Workbook workbook = excel.Workbooks.Add();
                Worksheet first = workbook.Worksheets.get_Item(1) as Worksheet;
                if (first != null && !string.IsNullOrEmpty(name))
                    first.Name = name.Length > 31 ? name.Substring(0, 31) : name;
                return workbook.Worksheets;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                System.Windows.MessageBox.Show("Не удалось запустить Excel", "ВНИМАНИЕ!!!");
                return null;
            }
        }

        public static void ExportToXLS(DataGrid dataGrid, Worksheet wsWorksheet, List<ResultEvent> listResult)
        {
            MeasurementUC.ExportToXLS(dataGrid, wsWorksheet, listResult, "journalEvent");
        }

        public static void DataGridToXmlJournalEvent(DataGrid dataGrid)
        {
            MeasurementUC.DataGridToXmlJournalEvent(dataGrid, "journalEvent");
        }
    }
}
