using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Страница сезонного календаря; ее статический copyDataGridToFile выгружает таблицы экранов в TXT-файл.
    /// </summary>
    public partial class SeasonCalendarPage : Page
    {
        public static void copyDataGridToFile(DataGrid dataGrid)
        {
            DateTimeManagmentPage.CopyDataTableToTxtFile(MeasurementUC.CopyToDataTableAllRecordCarValue(dataGrid));
        }
    }
}
