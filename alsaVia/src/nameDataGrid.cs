/*
 * Pairs a WPF DataGrid with a parameter name, and finds the grid stored under a given name in a
 * list of these pairs.
 */
using System.Collections.Generic;

namespace alsaVia
{
    public class nameDataGrid
    {
        public System.Windows.Controls.DataGrid DataGrid { get; set; }
        public string nameParameter { get; set; } = string.Empty;
        public nameDataGrid() { }

        public static System.Windows.Controls.DataGrid DataGridNameParameters(string nameParamers, List<nameDataGrid> list)
        {
            // Exact, case-sensitive match; the first matching entry wins when names repeat, and
            // null is returned if none match.
            foreach(nameDataGrid item in list)
            {
                if (item.nameParameter == nameParamers)
                {
                    return item.DataGrid;
                }
            }
            return null;
        }
    }
}
