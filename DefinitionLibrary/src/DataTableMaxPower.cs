/*
 * Builds the DataTable for the "MaxPower" report: five string columns and one row per resultRead,
 * with fields copied in column order. Any other name leaves the returned table with no columns or
 * rows.
 */
using System.Collections;
using System.Data;

namespace DefinitionLibrary
{
    public class DataTableMaxPower : AbstractDataGrid
    {
        private string nameReport = string.Empty;
        private ArrayList arrayList = new ArrayList();

        public DataTableMaxPower(string nameReport, ArrayList arrayList)
        {
            this.nameReport = nameReport;
            this.arrayList = arrayList;

        }

        public override DataTable CreateDataGrid()
        {
            DataTable dtr = new DataTable(nameReport);
            // This is a case-sensitive match against the name the factory supplies for this class.
            if (nameReport == "MaxPower")
            {
                dtr.Columns.Add("Характеристика", typeof(string));
                dtr.Columns.Add("Значение", typeof(string));
                dtr.Columns.Add("Ед. измерения", typeof(string));
                dtr.Columns.Add("Время фиксации", typeof(string));
                dtr.Columns.Add("OBIS код", typeof(string));
                for (int i = 0; i < arrayList.Count; i++)
                {
                    // Each element must be a resultRead, or the cast throws and the method returns
                    // nothing.
                    resultRead rr = (resultRead)arrayList[i];
                    DataRow dr = dtr.NewRow();
                    dr[0] = rr.nameParameter;
                    dr[1] = rr.valueParameter;
                    dr[2] = rr.typeParameter;
                    dr[3] = rr.dateParameters;
                    dr[4] = rr.descriptionParameter;
                    dtr.Rows.Add(dr);
                }
            }

            return dtr;
        }
    }
}
