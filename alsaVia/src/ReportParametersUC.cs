using DefinitionLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Автоматические отчеты: папка отчетов, настройки отчета по имени и запись таблиц отчета в XML-файлы.
    /// Пока папка не задана, автоматические отчеты не создаются.
    /// </summary>
    public static class ReportParametersUC
    {
        public static string puthDirectory = string.Empty;

        /// <summary>Настройка отчета name: создается, если задана папка отчетов.</summary>
        public static ParametersReport ResultReadParameters(string name)
        {
            return new ParametersReport { nameReport = name, puthReport = puthDirectory, creaetRepot = !string.IsNullOrEmpty(puthDirectory) };
        }

        /// <summary>Вид чтения отчета: 2 — по номерам записей, 3 — по датам, 1 — все записи.</summary>
        public static int SignReadProfil(ManualSelectedReport tq)
        {
            if (!string.IsNullOrEmpty(tq.startNumberRecord) && !string.IsNullOrEmpty(tq.endNumberRecord)) return 2;
            if (!string.IsNullOrEmpty(tq.startDtpj) && !string.IsNullOrEmpty(tq.endtDtpj)) return 3;
            return 1;
        }

        /// <summary>Наибольшая длина текста в каждом столбце, заголовок включая.</summary>
        public static int[] ListMaxLengthCount(DataTable dataTable)
        {
            int[] lengths = new int[dataTable.Columns.Count];
            for (int j = 0; j < dataTable.Columns.Count; j++)
            {
                lengths[j] = dataTable.Columns[j].ColumnName.Length;
                foreach (DataRow row in dataTable.Rows)
                    lengths[j] = Math.Max(lengths[j], row[j].ToString().Length);
            }
            return lengths;
        }

        /// <summary>
        /// Строки автоматического отчета tq в таблицу (столбцы — свойства строк, с заголовками headers, если они даны);
        /// при заданной папке — и в XML-файл.
        /// </summary>
        public static DataTable Grid_To_FileSelReportAutomatic(ManualSelectedReport tq, ArrayList rows, string nameFile, string directory,
            List<string> headers = null)
        {
            DataTable table = new DataTable(string.IsNullOrEmpty(tq.nameReport) ? "Report" : tq.nameReport);
            var properties = rows.Count > 0 ? rows[0].GetType().GetProperties() : new System.Reflection.PropertyInfo[0];
            for (int i = 0; i < properties.Length; i++)
                table.Columns.Add(headers != null && i < headers.Count && !table.Columns.Contains(headers[i]) ? headers[i] : properties[i].Name, typeof(string));
            foreach (object row in rows)
                table.Rows.Add(properties.Select(p => (object)(p.GetValue(row)?.ToString() ?? string.Empty)).ToArray());
            WriteTable(table, table.TableName + nameFile, directory);
            return table;
        }

        /// <summary>Таблица экрана в XML-файл отчета nameReport, если этот отчет создается.</summary>
        public static void Grid_To_File(DataGrid dataGrid, string nameReport, dgDataGridToDataTable toTable, string nameFile = "")
        {
            ParametersReport report = ResultReadParameters(nameReport);
            if (report.creaetRepot)
                WriteTable(toTable(dataGrid), nameReport + nameFile, report.puthReport);
        }

        /// <summary>Таблица экрана в XML-файл автоматического отчета q в папке directory.</summary>
        public static void Grid_To_File(DataGrid dataGrid, ManualSelectedReport q, dgDataGridToDataTable toTable, string nameFile, string directory)
        {
            WriteTable(toTable(dataGrid), q.nameReport + nameFile, directory);
        }

        private static void WriteTable(DataTable table, string name, string directory)
        {
            if (table == null || string.IsNullOrEmpty(directory))
                return;
            Directory.CreateDirectory(directory);
            string time = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            table.WriteXml(Path.Combine(directory, name + "_" + BasicClass.workNumberMeter + "___" + time + ".xml"), XmlWriteMode.WriteSchema);
        }
    }
}
