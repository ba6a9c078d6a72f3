/*
 * Picks the report grid class for a report name and passes that same name on, so the created
 * class's own name check always passes. Instances come only from CreateFabricaDataGrid, because
 * the constructor is private.
 */
using System;
using System.Collections;

namespace DefinitionLibrary
{
    public class FabricaDataGrid
    {
        private FabricaDataGrid() { }
        /// <summary>
        /// Создание объекта для формирвания отчета
        /// </summary>
        /// <returns></returns>
        public static FabricaDataGrid CreateFabricaDataGrid()
        {
            return new FabricaDataGrid();
        }

        public AbstractDataGrid createDataGrid(string nameFileReport, ArrayList ar)
        {

            // Names are compared exactly and case-sensitively, so "datetime" matches nothing.
            if (nameFileReport == "DateTime")
            {
                return new DataTimeDataGrid(nameFileReport, ar);
            }
            else if (nameFileReport == "CurrentValue")
            {
                return new DataTableCurrentValue(nameFileReport, ar);
            }
            else if (nameFileReport == "CurrentEnergy")
            {
                return new DataTableCurrentEnergy(nameFileReport, ar);
            }
            else if (nameFileReport == "PassportData")
            {
                return new DataTablePassportData(nameFileReport, ar);
            }
            else if (nameFileReport == "MaxPower")
            {
                return new DataTableMaxPower(nameFileReport, ar);
            }
            else if (nameFileReport == "EnergyEndPeriod")
            {
                return new DataTableEnergyEndPeriod(nameFileReport, ar);
            }
            // A null or unrecognised name returns null, so callers must check before calling
            // CreateDataGrid.
            return null;
        }
    }
}
