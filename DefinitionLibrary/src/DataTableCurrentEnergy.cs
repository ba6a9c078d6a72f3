/*
 * Turns a list of read results into a DataTable for the "CurrentEnergy" report: five string
 * columns and one row per item, with the item's fields copied in column order. The table always
 * takes nameReport as its name. For any other name it comes back with that name but no columns or
 * rows.
 */
using System.Data;
using System.Collections;

namespace DefinitionLibrary
{
    class DataTableCurrentEnergy : AbstractDataGrid
    {
        private string nameReport = string.Empty;
        private ArrayList arrayList = new ArrayList();
        

        public DataTableCurrentEnergy(string nameReport, ArrayList arrayList)
        {
            this.nameReport = nameReport;
            this.arrayList = arrayList;
        }

        public override DataTable CreateDataGrid()
        {
            DataTable dtr = new DataTable(nameReport);
            // This is an exact, case-sensitive comparison. FabricaDataGrid passes this same name,
            // so a table built through the factory always passes it.
            if(nameReport == "CurrentEnergy")
            {
                string value = "Характеристика";
                dtr.Columns.Add(value, typeof(string));
                dtr.Columns.Add("Значение", typeof(string));
                dtr.Columns.Add("Ед. измерения", typeof(string));
                dtr.Columns.Add("Время фиксации", typeof(string));
                dtr.Columns.Add("OBIS код", typeof(string));
                for (int i = 0; i < arrayList.Count; i++)
                {
                    // Every element must be a resultRead. Otherwise the cast throws
                    // InvalidCastException and no table is returned.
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
