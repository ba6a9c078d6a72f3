using DefinitionLibrary;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace alsaVia
{
    /// <summary>
    /// График профиля: по линии на каждый столбец таблицы после времени фиксации (names[0] — время),
    /// подписанной именем столбца.
    /// </summary>
    public class graphDayProfilUC1 : UserControl
    {
        public graphDayProfilUC1(List<ResultAnswerProfil> listResultProfil, List<string> names, string title)
        {
            Chart chart = new Chart { Dock = DockStyle.Fill, BackColor = System.Drawing.Color.White };
            ChartArea area = new ChartArea();
            area.AxisX.Title = "Время";
            area.AxisX.LabelStyle.Format = "dd.MM HH:mm";
            area.CursorX.IsUserSelectionEnabled = true;
            area.AxisX.ScaleView.Zoomable = true;
            chart.ChartAreas.Add(area);
            chart.Titles.Add(title);
            chart.Legends.Add(new Legend { Docking = Docking.Top });
            // At most eight series are drawn. With ten names, columns 1 to 8 get lines and the
            // last name gets none. names[0] is skipped because it is the time column.
            for (int column = 1; column < names.Count && column <= 8; column++)
            {
                Series series = new Series(names[column]) { ChartType = SeriesChartType.Line, XValueType = ChartValueType.DateTime, BorderWidth = 2 };
                foreach (ResultAnswerProfil row in listResultProfil)
                {
                    double value;
                    // Values that do not parse under the current culture are skipped, so a series
                    // can have fewer points than there are rows.
                    if (double.TryParse(row.IndexatorAnswerResult(column), out value))
                        series.Points.AddXY(row.commitTime, value);
                }
                chart.Series.Add(series);
            }
            Controls.Add(chart);
        }
    }
}
