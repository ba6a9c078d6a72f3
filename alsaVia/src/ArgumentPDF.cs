/*
 * Gathers what a PDF report is built from: column headers, rows of cell text in vs, two canvases,
 * a report name and a timestamped output path under BasicClass.folderMeasurement. The three
 * constructors are private and reached through three static factories. One takes a DataTable and
 * copies the first three cells of each row. The other two take a DataGrid, use each column's
 * SortMemberPath as the key for a BasicClass getter, and pick the getter from the item type of the
 * grid's ItemsSource. All three build puthFile the same way from name, the working meter number
 * and the current time.
 */
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Plain data holder; each constructor fills nameColumns, vs and puthFile once and later code
    /// reads the properties.
    /// </summary>
    public class ArgumentPDF
    {
        /// <summary>
        /// Set only by the two DataGrid constructors; stays null when the report is built from a
        /// DataTable.
        /// </summary>
        public DataGrid dataGrid { get; set; }

        public Canvas canvasPhaze { get; set; }

        public Canvas canvasVD { get; set; }

        public string name { get; set; } = String.Empty;

        /// <summary>
        /// Header text per column, in the same order as the cells of each inner list in vs.
        /// </summary>
        public List<string> nameColumns { get; set; } = new List<string>();

        /// <summary>
        /// Private, so only the DataTable constructor can set it.
        /// </summary>
        private DataTable dataTable { get; set; }
        /// <summary>
        /// Full output path of the PDF: folderMeasurement, a backslash, then the timestamped file
        /// name with ".pdf".
        /// </summary>
        public string puthFile { get; set; } = String.Empty;

        public string nameTitle { get; set; } = String.Empty;

        public string nameReport { get; set; } = String.Empty;

        // для заполнения отчетов
        public List<List<string>> vs { get; set; } = new List<List<string>>() { };

        // путь к файлу для отчета
        public string pathFileForReports { get; set; } = String.Empty;

        /// <summary>
        /// Table variant: column names come from the DataColumns, and each row contributes its
        /// first three cells as strings.
        /// </summary>
        private ArgumentPDF(string name, DataTable dataTable, Canvas canvasPhaze, Canvas canvasVD)
        {
            this.name = name;
            // The table name is read into a local but not stored.
            string nameDataTable = dataTable.TableName;
            this.canvasPhaze = canvasPhaze;
            this.canvasVD = canvasVD;

            // The output folder is a shared static setting, so every report built at one time
            // lands in the same folder.
            string catalogTest = BasicClass.folderMeasurement;
            // nameReport is a name derived from name by BasicClass.NameRusNamEngl and is kept
            // apart from name, which stays in the file name.
            nameReport = DefinitionLibrary.BasicClass.NameRusNamEngl(name);

            DateTime dateTime = DateTime.Now;
            // DateTime.ToString uses the current culture, so the separators in the text depend on
            // the machine's settings.
            string templateTime = dateTime.ToString();

            // Spaces, colons, dots and slashes become underscores, so a time such as 14:05:09
            // becomes 14_05_09 and a culture date separator cannot create a folder or an invalid
            // file name.
            templateTime = templateTime.Replace(" ", "_");
            templateTime = templateTime.Replace(":", "_");
            templateTime = templateTime.Replace(".", "_");
            templateTime = templateTime.Replace("/", "_");
            // Parts are joined as name, "_", meter number, "___", time stamp; name "Profil", meter
            // number 42 and stamp S give "Profil_42___S".
            string nameFultTemplateTime = name + "_" + DefinitionLibrary.BasicClass.workNumberMeter + "___" + templateTime;

            puthFile = catalogTest + "\\" + nameFultTemplateTime + ".pdf";
            this.dataTable = dataTable;

            // Column names are added only when a table is given; the row loop below reads
            // dataTable.Rows as well.
            if (dataTable != null)
            {
                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    nameColumns.Add(dataColumn.ColumnName.ToString());
                }
            }

            // Cells 0, 1 and 2 are read by index, so the table needs at least three columns;
            // further columns are listed in nameColumns but give no cells.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                List<string> massivstroka = new List<string>();
                massivstroka.Add(dataRow[0].ToString());
                massivstroka.Add(dataRow[1].ToString());
                massivstroka.Add(dataRow[2].ToString());

                vs.Add(massivstroka);
            }
        }

        /// <summary>
        /// Grid variant: headers and SortMemberPaths are read in column order, then every non-null
        /// item of ItemsSource becomes one row of cell texts.
        /// </summary>
        private ArgumentPDF(string name, DataGrid dataGrid, Canvas canvasPhaze, Canvas canvasVD)
        {
            this.name = name;
            this.dataGrid = dataGrid;
            string nameDataTable = dataGrid.Name;
            this.canvasPhaze = canvasPhaze;
            this.canvasVD = canvasVD;

            List<string> sortMemberPaths = new List<string>();
            // Header.ToString is called on each column, so every column needs a header; its
            // SortMemberPath is the key handed to the getter for that cell.
            foreach (DataGridColumn dataGridColumn in dataGrid.Columns)
            {
                nameColumns.Add(dataGridColumn.Header.ToString());
                sortMemberPaths.Add(dataGridColumn.SortMemberPath.ToString());
            }

            // ItemsSource may be null, in which case no branch below runs and vs stays empty.
            var ItemsSource = dataGrid.ItemsSource;
            // The first generic argument of the source collection names the item type; a List of
            // resultRead yields resultRead, and a non-generic source has no argument to take.
            var TypeDataGrid = ItemsSource?.GetType().GetGenericArguments()[0];

            // Branches compare the full type name as text, so at most one of them matches; a
            // source of any other item type leaves vs empty while headers are still listed.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.resultRead")
            {
                // foreach over the non-generic source casts each element to the branch's type;
                // null elements pass the cast and are skipped by the check below.
                foreach (resultRead resultRead in ItemsSource)
                {
                    if (resultRead != null)
                    {
                        resultRead results = (resultRead)resultRead;
                        List<string> massivstroka = new List<string>();
                        // One cell per column, in header order, so every inner list has as many
                        // entries as nameColumns.
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            // GetParameters reads the resultRead member named by the column's
                            // SortMemberPath and returns it as text.
                            string name1 = DefinitionLibrary.BasicClass.GetParameters(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Profile answers, with cells taken from BasicClass.GetAnswerResultParameters.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ResultAnswerProfil")
            {
                foreach (ResultAnswerProfil resultAnswerProfil in ItemsSource)
                {
                    if (resultAnswerProfil != null)
                    {
                        ResultAnswerProfil results = (ResultAnswerProfil)resultAnswerProfil;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetAnswerResultParameters(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Event rows, with cells taken from BasicClass.GetEventParam.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ResultEvent")
            {
                foreach (ResultEvent resultEvent in ItemsSource)
                {
                    if (resultEvent != null)
                    {
                        ResultEvent results = (ResultEvent)resultEvent;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetEventParam(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Special-day table rows, with cells taken from BasicClass.GetTableSpecialDay.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ResultAnswerTableSpecialDay")
            {
                foreach (ResultAnswerTableSpecialDay resultAnswerTableSpecialDay in ItemsSource)
                {
                    if (resultAnswerTableSpecialDay != null)
                    {
                        ResultAnswerTableSpecialDay results = (ResultAnswerTableSpecialDay)resultAnswerTableSpecialDay;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetTableSpecialDay(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Season calendar rows; cells come from BasicClass.GetTableSeasonCalendar by the same
            // column keys.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ClassActivCalendar")
            {
                foreach (ClassActivCalendar temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        ClassActivCalendar results = (ClassActivCalendar)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetTableSeasonCalendar(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Week calendar rows, read through BasicClass.GetTableWeeklendar.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ClassWeekCalendar")
            {
                foreach (ClassWeekCalendar temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        ClassWeekCalendar results = (ClassWeekCalendar)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetTableWeeklendar(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Day calendar rows, read through BasicClass.GetTableDaylendar.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ClassDayCalendar")
            {
                foreach (ClassDayCalendar temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        ClassDayCalendar results = (ClassDayCalendar)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetTableDaylendar(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Limiter rows, handled in this constructor but not in the one that takes a report
            // path.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ResultLimiters")
            {
                foreach (ResultLimiters temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        ResultLimiters results = (ResultLimiters)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetResultLimiters(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // HDLC result rows, also present only in this constructor, with cells from
            // BasicClass.GetResultHDLCresult.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ResultHDLC")
            {
                foreach (ResultHDLC temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        ResultHDLC results = (ResultHDLC)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetResultHDLCresult(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // IndicationX rows are matched by their full name and read through
            // BasicClass.GetResultIndicacionX.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.IndicationX")
            {
                foreach (DefinitionLibrary.IndicationX temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        DefinitionLibrary.IndicationX results = (DefinitionLibrary.IndicationX)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetResultIndicacionX(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }
            // The output path is built only after the rows, in the same way as in the table
            // constructor, so name and the meter number must already be set.
            string catalogTest = BasicClass.folderMeasurement;
            nameReport = DefinitionLibrary.BasicClass.NameRusNamEngl(name);

            DateTime dateTime = DateTime.Now;
            string templateTime = dateTime.ToString();

            templateTime = templateTime.Replace(" ", "_");
            templateTime = templateTime.Replace(":", "_");
            templateTime = templateTime.Replace(".", "_");
            templateTime = templateTime.Replace("/", "_");
            string nameFultTemplateTime = name + "_" + DefinitionLibrary.BasicClass.workNumberMeter + "___" + templateTime;

            puthFile = catalogTest + "\\" + nameFultTemplateTime + ".pdf";
        }

        /// <summary>
        /// Report variant: same column and row handling as the grid constructor for seven item
        /// types, plus the pathFileForReports it is given.
        /// </summary>
        private ArgumentPDF(string name, string pathFileForReports, DataGrid dataGrid, Canvas canvasPhaze, Canvas canvasVD)
        {
            // The report path is only stored; puthFile below is still built from
            // folderMeasurement, not from this path.
            this.pathFileForReports = pathFileForReports;
            this.name = name;
            this.dataGrid = dataGrid;

            this.canvasPhaze = canvasPhaze;
            this.canvasVD = canvasVD;

            List<string> sortMemberPaths = new List<string>();
            // Headers and keys pair up by index, as in the grid constructor.
            foreach (DataGridColumn dataGridColumn in dataGrid.Columns)
            {
                nameColumns.Add(dataGridColumn.Header.ToString());
                sortMemberPaths.Add(dataGridColumn.SortMemberPath.ToString());
            }

            var ItemsSource = dataGrid.ItemsSource;
            // As above, the item type comes from the first generic argument of ItemsSource.
            var TypeDataGrid = ItemsSource?.GetType().GetGenericArguments()[0];

            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.resultRead")
            {
                foreach (resultRead resultRead in ItemsSource)
                {
                    if (resultRead != null)
                    {
                        resultRead results = (resultRead)resultRead;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetParameters(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Profile answers are handled as in the grid constructor.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ResultAnswerProfil")
            {
                foreach (ResultAnswerProfil resultAnswerProfil in ItemsSource)
                {
                    if (resultAnswerProfil != null)
                    {
                        ResultAnswerProfil results = (ResultAnswerProfil)resultAnswerProfil;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetAnswerResultParameters(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ResultEvent")
            {
                foreach (ResultEvent resultEvent in ItemsSource)
                {
                    if (resultEvent != null)
                    {
                        ResultEvent results = (ResultEvent)resultEvent;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetEventParam(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ResultAnswerTableSpecialDay")
            {
                foreach (ResultAnswerTableSpecialDay resultAnswerTableSpecialDay in ItemsSource)
                {
                    if (resultAnswerTableSpecialDay != null)
                    {
                        ResultAnswerTableSpecialDay results = (ResultAnswerTableSpecialDay)resultAnswerTableSpecialDay;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetTableSpecialDay(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // The three calendar branches follow the same pattern and getters as in the grid
            // constructor.
            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ClassActivCalendar")
            {
                foreach (ClassActivCalendar temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        ClassActivCalendar results = (ClassActivCalendar)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetTableSeasonCalendar(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ClassWeekCalendar")
            {
                foreach (ClassWeekCalendar temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        ClassWeekCalendar results = (ClassWeekCalendar)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetTableWeeklendar(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            if (ItemsSource != null && TypeDataGrid.FullName == "DefinitionLibrary.ClassDayCalendar")
            {
                foreach (ClassDayCalendar temp in ItemsSource)
                {
                    if (temp != null)
                    {
                        ClassDayCalendar results = (ClassDayCalendar)temp;
                        List<string> massivstroka = new List<string>();
                        foreach (string sortMemberPath1 in sortMemberPaths)
                        {
                            string name1 = DefinitionLibrary.BasicClass.GetTableDaylendar(results, sortMemberPath1);
                            massivstroka.Add(name1);
                        }
                        vs.Add(massivstroka);
                    }
                }
            }

            // Rows of ResultLimiters, ResultHDLC or IndicationX match no branch here, so for such
            // grids vs stays empty while the file name is still built.
            string catalogTest = BasicClass.folderMeasurement;
            nameReport = DefinitionLibrary.BasicClass.NameRusNamEngl(name);

            DateTime dateTime = DateTime.Now;
            string templateTime = dateTime.ToString();

            templateTime = templateTime.Replace(" ", "_");
            templateTime = templateTime.Replace(":", "_");
            templateTime = templateTime.Replace(".", "_");
            templateTime = templateTime.Replace("/", "_");
            string nameFultTemplateTime = name + "_" + DefinitionLibrary.BasicClass.workNumberMeter + "___" + templateTime;

            puthFile = catalogTest + "\\" + nameFultTemplateTime + ".pdf";
        }

        /// <summary>
        /// Builds from a displayed grid; used when no separate report path is needed.
        /// </summary>
        public static ArgumentPDF createArgumentPDF(string name, DataGrid dataGrid, Canvas canvasPhaze, Canvas canvasVD)
        {
            return new ArgumentPDF(name, dataGrid, canvasPhaze, canvasVD);
        }

        /// <summary>
        /// Builds from a grid and also keeps a report path, with the shorter list of item types.
        /// </summary>
        public static ArgumentPDF createArgumentPDFrports(string name, string pathFileForReports, DataGrid dataGrid, Canvas canvasPhaze, Canvas canvasVD)
        {
            return new ArgumentPDF(name, pathFileForReports, dataGrid, canvasPhaze, canvasVD);
        }

        /// <summary>
        /// Builds from a DataTable, whose rows give three cells each, despite the grid-like name of
        /// the other factories.
        /// </summary>
        public static ArgumentPDF createArgumentPDFrportsHDLC(string name, DataTable dataTable, Canvas canvasPhaze, Canvas canvasVD)
        {
            return new ArgumentPDF(name, dataTable, canvasPhaze, canvasVD);
        }
    }
}
