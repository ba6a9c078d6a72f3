/*
 * Bundles a report selection, its data table and an extra string parameter. The factory method
 * refuses to build an instance without a table.
 */
using System.Data;

namespace DefinitionLibrary
{
    public class ForFinalReport
    {
        public ManualSelectedReport manualSelectedReport
        {
            get; set;
        }

        public DataTable dataTable
        {
            get; set;
        }

        public string dopParameters
        {
            get; set;
        } = string.Empty;

        /// <summary>
        /// This public constructor skips the null-table check, so an instance made here can have a
        /// null dataTable.
        /// </summary>
        public ForFinalReport()
        {
        }

        private ForFinalReport(ManualSelectedReport manualSelectedReport, DataTable dataTable, string dopParameters)
        {
            this.manualSelectedReport = manualSelectedReport;
            this.dataTable = dataTable;
            this.dopParameters = dopParameters;
        }

        public static ForFinalReport CreateForFinalReport(ManualSelectedReport manualSelectedReport, DataTable dataTable, string dopParameters)
        {
            // Returns null instead of an instance when there is no table. manualSelectedReport and
            // dopParameters are not checked.
            if(dataTable == null)
            {
                return null;
            }

            return new ForFinalReport(manualSelectedReport, dataTable, dopParameters);
        }
    }
}
