/*
 * Builds the DataTable for the "DateTime" report. It has four string columns (characteristic,
 * value, fixation time, OBIS code) and one row per resultRead. Unlike the other value reports it
 * has no unit column. Any other name returns a table with that name and nothing in it.
 */
using System;
using System.Collections;
using System.Data;

namespace DefinitionLibrary
{
    public class DataTimeDataGrid : AbstractDataGrid
    {
        private string nameReport = string.Empty;
        private ArrayList arrayList = new ArrayList();

        public DataTimeDataGrid(string nameReport, ArrayList arrayList)
        {
            this.nameReport = nameReport;
            this.arrayList = arrayList;
        }

        public override DataTable CreateDataGrid()
        {
            DataTable dtr = new DataTable(nameReport);
            // This is a case-sensitive match, and it passes when the table is built through
            // FabricaDataGrid.
            if(nameReport == "DateTime")
            {
                dtr.Columns.Add("Характеристика", typeof(string));
                dtr.Columns.Add("Значение", typeof(string));
                dtr.Columns.Add("Время фиксации", typeof(string));
                dtr.Columns.Add("OBIS код", typeof(string));
                for(int i=0; i < arrayList.Count; i++)
                {
                    resultRead rr = (resultRead)arrayList[i];
                    DataRow dr = dtr.NewRow();
                    dr[0] =  rr.nameParameter;
                    dr[1] = rr.valueParameter;
                    // Index 2 takes dateParameters here, because the table has no unit column. The
                    // item's typeParameter is not copied.
                    dr[2] = rr.dateParameters;
                    dr[3] = rr.descriptionParameter;
                    dtr.Rows.Add(dr);
                }
            }

            return dtr;
        }

        
    }
}
