using System.Collections.Generic;
using System.Collections;
using System.Data;
using NLog;

namespace DefinitionLibrary
{
    /// <summary>
    /// Unlike the other tables, the columns here come from the caller rather than being fixed.
    /// </summary>
    public class DataTableProfil : AbstractDataGrid
    {
        private string nameReport = string.Empty;
        private ArrayList arrayList = new ArrayList();
        private List<string> nameColumns = new List<string>();

        public DataTableProfil(string nameReport, ArrayList arrayList, List<string> nameColumns)
        {
            this.nameReport = nameReport;
            this.arrayList = arrayList;
            this.nameColumns = nameColumns;
        }

        /// <summary>
        /// Создание таблицы данных для формирования отчета получасового профиля мощности
        /// </summary>
        /// <returns></returns>
        public override DataTable CreateDataGrid()
        {
            DataTable dtr = new DataTable(nameReport);

            // Columns are added in list order. A repeated name makes DataTable throw
            // DuplicateNameException.
            foreach(string value in nameColumns)
            {
                dtr.Columns.Add(value, typeof(string));
            }

            // Adds one row per item, so the row count equals arrayList.Count. Every element must
            // be a ResultAnswerProfil or the cast throws.
            for(int i=0; i < arrayList.Count; i++)
            {
                ResultAnswerProfil arp = (ResultAnswerProfil)arrayList[i];
                DataRow dr = dtr.NewRow();
                dtr.Rows.Add(dr);
            }

            return dtr;
        }
    }
}
