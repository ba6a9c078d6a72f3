using DefinitionLibrary;
using Microsoft.Office.Interop.Excel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Controls;
using DataTable = System.Data.DataTable;

namespace alsaVia
{
    /// <summary>Таблица отчета, собранная из таблицы экрана.</summary>
    public delegate DataTable dgDataGridToDataTable(DataGrid x);

    /// <summary>Рисование диаграммы в потоке интерфейса.</summary>
    public delegate void dgDrawing();

    /// <summary>Тип счетчика в запросах экрана энергии: 1 — чтение атрибута.</summary>
    public enum TypeMeter { КЕТИ = 1 }

    /// <summary>
    /// Выгрузка таблиц экранов измерений, журналов и профилей: в таблицу данных, в XML-файл и в Excel.
    /// Остальные выгрузки — статические методы DateTimeManagmentPage.
    /// </summary>
    public static class MeasurementUC
    {
        public static ArrayList ConvertListToArray(IEnumerable list)
        {
            ArrayList array = new ArrayList();
            if (list != null)
                foreach (object item in list)
                    array.Add(item);
            return array;
        }

        /// <summary>
        /// Все строки таблицы экрана, в порядке ее столбцов: значение столбца — свойство строки, к которому он
        /// привязан; заголовок — заголовок столбца или, если задан только шаблон заголовка, это свойство.
        /// </summary>
        public static DataTable CopyToDataTableAllRecordCarValue(DataGrid x)
        {
            if (x == null) return null;
            DataTable table = new DataTable(x.Name);
            List<string> paths = new List<string>();
            foreach (DataGridColumn column in x.Columns)
            {
                string header = column.Header?.ToString() ?? column.SortMemberPath;
                while (table.Columns.Contains(header)) header += " ";
                table.Columns.Add(header, typeof(string));
                paths.Add(column.SortMemberPath);
            }
            if (x.ItemsSource != null)
                foreach (object item in x.ItemsSource)
                    table.Rows.Add(paths.Select(p => (object)BasicClass.memberValue(item, p)).ToArray());
            return table;
        }

        public static DataTable CopyToDataTableAllRecordMaxMinPower(DataGrid x) { return CopyToDataTableAllRecordCarValue(x); }
        public static DataTable CopyToDataTableJurnal(DataGrid x) { return CopyToDataTableAllRecordCarValue(x); }
        public static DataTable CopyToDataTableJurnal4(DataGrid x) { return CopyToDataTableAllRecordCarValue(x); }
        public static DataTable CopyToDataTableDayProfil(DataGrid x) { return CopyToDataTableAllRecordCarValue(x); }

        /// <summary>Таблица экрана в XML-файл, выбранный пользователем; name — имя таблицы в файле.</summary>
        public static void DataGridToXmlJournalEvent(DataGrid dataGrid, string name)
        {
            DataTable table = CopyToDataTableAllRecordCarValue(dataGrid);
            if (table == null) return;
            table.TableName = name;
            DateTimeManagmentPage.CopyDataTableToXMLFile(table);
        }

        /// <summary>Таблица экрана на лист Excel; list — строки, показанные в ней.</summary>
        public static void ExportToXLS(DataGrid dataGrid, Worksheet wsWorksheet, IEnumerable list, string name)
        {
            if (wsWorksheet == null) return;
            DataTable table = CopyToDataTableAllRecordCarValue(dataGrid);
            if (table == null) return;
            table.TableName = name;
            DateTimeManagmentPage.ExportDateTableToXLS(table, wsWorksheet);
        }
    }
}
