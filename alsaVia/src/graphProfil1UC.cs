/*
 * Plots a list of ResultAnswerProfil records as four line series named A+, A-, R+ and R-, each
 * drawn against the record's commitTime. The constructor stores the list and then calls buildChars
 * once. buildChars rejects a null or empty list with a warning box, replaces the designer's
 * placeholder series, sets up the axes of the first chart area, adds the four series and a legend,
 * and then fills in the points. Any SystemException raised while building is shown in a message
 * box rather than thrown to the caller.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace alsaVia
{
    public partial class graphProfil1UC : UserControl
    {
        /// <summary>
        /// InitializeComponent has to run before buildChars, because buildChars uses chart1 and
        /// ChartAreas[0], which the designer code creates. The list is kept by reference rather
        /// than copied, and the chart is built only here, so later changes to the list do not
        /// redraw it.
        /// </summary>
        public graphProfil1UC(List<ResultAnswerProfil> listResultProfil)
        {
            InitializeComponent();
            this.listResultProfil = listResultProfil;
            buildChars();
        }
        /// <summary>
        /// The field initializer runs before the constructor body, so this empty list is always
        /// replaced by the argument, which may be null.
        /// </summary>
        List<ResultAnswerProfil> listResultProfil = new List<ResultAnswerProfil>();

        private void buildChars()
        {
            // On a null or empty list the method shows a warning and returns, so the chart keeps
            // the designer's empty Series1 and has no title.
            if (listResultProfil == null) { System.Windows.Forms.MessageBox.Show("Нет данных для построения =null", "ВНИМАНИЕ!!!"); return; }
            if (listResultProfil.Count == 0) { System.Windows.Forms.MessageBox.Show("Нет данных для построения =0", "ВНИМАНИЕ!!!"); return; }
            try
            {
                //Избавляемся от ошибки "Series chart type is not supported for the Y values only error"
                this.chart1.Series.Clear();

                System.Windows.Forms.DataVisualization.Charting.ChartArea CharArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();

                const string strTitle = "Профиль1";
                this.chart1.BackColor = System.Drawing.Color.White;
                this.chart1.BorderlineColor = System.Drawing.Color.White;
                CharArea.BackColor = System.Drawing.Color.White;

                // Titles.Add appends a new title, so each call to this method would stack one more
                // "Профиль1" title.
                this.chart1.Titles.Add(strTitle);

                // These settings go to ChartAreas[0], the designer's "ChartArea1", which the four
                // series will use since they name no chart area.
                this.chart1.ChartAreas[0].AxisX.Title = "Время";
                // Enabling the cursor and user selection on each axis lets the user drag out a
                // range, and the Zoomable scale view then zooms to that range.
                this.chart1.ChartAreas[0].CursorX.IsUserEnabled = true;
                this.chart1.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
                this.chart1.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
                // Scroll bars appear once the view is zoomed and are drawn inside the plot area
                // instead of taking space beside it.
                this.chart1.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;

                this.chart1.ChartAreas[0].AxisY.Title = "Значения (Вт)";
                this.chart1.ChartAreas[0].CursorY.IsUserEnabled = true;
                this.chart1.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
                this.chart1.ChartAreas[0].AxisY.ScaleView.Zoomable = true;
                this.chart1.ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;



                //Настройка оси X
                CharArea.AxisX.IsLabelAutoFit = false;
                CharArea.AxisX.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 7.25f, System.Drawing.FontStyle.Regular);
                CharArea.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
                CharArea.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
                CharArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
                CharArea.AxisX.IsStartedFromZero = false;
                CharArea.AxisX.RoundAxisValues();  // Округляет минимальное и максимальное  значения оси Х
                CharArea.AxisX.IntervalOffset = 0;
                CharArea.AxisX.Minimum = 0;

                // The four series share line type, diamond markers of size 8 and width 2, and
                // differ only in name and colour; the name is the text shown in the legend.
                System.Windows.Forms.DataVisualization.Charting.Series dsS1 = new System.Windows.Forms.DataVisualization.Charting.Series();
                dsS1.ChartType = SeriesChartType.Line;
                dsS1.BorderDashStyle = ChartDashStyle.Solid;
                dsS1.MarkerStyle = MarkerStyle.Diamond;
                dsS1.MarkerSize = 8;
                dsS1.BorderWidth = 2;
                dsS1.Name = "A+";
                System.Windows.Forms.DataVisualization.Charting.Series dsS2 = new System.Windows.Forms.DataVisualization.Charting.Series();
                dsS2.ChartType = SeriesChartType.Line;
                dsS2.BorderDashStyle = ChartDashStyle.Solid;
                dsS2.MarkerStyle = MarkerStyle.Diamond;
                dsS2.MarkerSize = 8;
                dsS2.BorderWidth = 2;
                dsS2.Name = "A-";
                System.Windows.Forms.DataVisualization.Charting.Series dsS3 = new System.Windows.Forms.DataVisualization.Charting.Series();
                dsS3.ChartType = SeriesChartType.Line;
                dsS3.BorderDashStyle = ChartDashStyle.Solid;
                dsS3.MarkerStyle = MarkerStyle.Diamond;
                dsS3.MarkerSize = 8;
                dsS3.BorderWidth = 2;
                dsS3.Name = "R+";
                System.Windows.Forms.DataVisualization.Charting.Series dsS4 = new System.Windows.Forms.DataVisualization.Charting.Series();
                dsS4.ChartType = SeriesChartType.Line;
                dsS4.BorderDashStyle = ChartDashStyle.Solid;
                dsS4.MarkerStyle = MarkerStyle.Diamond;
                dsS4.MarkerSize = 8;
                dsS4.BorderWidth = 2;
                dsS4.Name = "R-";
                this.chart1.Series.Add(dsS1);
                this.chart1.Series.Add(dsS2);
                this.chart1.Series.Add(dsS3);
                this.chart1.Series.Add(dsS4);
                // Легенда для серий
                if (chart1.Series.Count > 1)
                {
                    // The legend is a single column docked on the left inside the first chart
                    // area, with a transparent background so the plotted lines stay visible behind
                    // it.
                    Legend lengOne = new Legend();
                    lengOne.Font = new System.Drawing.Font("Trebuchet MS", 7f, System.Drawing.FontStyle.Regular);
                    lengOne.BackColor = System.Drawing.Color.Transparent;
                    lengOne.AutoFitMinFontSize = 5;
                    lengOne.LegendStyle = LegendStyle.Column;
                    lengOne.IsDockedInsideChartArea = true;
                    lengOne.Docking = Docking.Left;
                    lengOne.InsideChartArea = this.chart1.ChartAreas[0].Name;

                    this.chart1.Legends.Add(lengOne);
                }
                // Очистка от предыдущих данных
                dsS1.Points.Clear();
                dsS2.Points.Clear();
                dsS3.Points.Clear();
                dsS4.Points.Clear();

                // Присваивание цвета
                dsS1.Color = Color.Red;
                dsS2.Color = Color.Blue;
                dsS3.Color = Color.Green;
                dsS4.Color = Color.Purple;

                foreach (ResultAnswerProfil p in listResultProfil)
                {
                    // Only records whose commitTime is not earlier than the first record's are
                    // plotted. For commit times 10, 8 and 12, the 8 is skipped and the points at
                    // 10 and 12 are kept.
                    if (p.commitTime >= listResultProfil[0].commitTime)
                    {

                        // Each kept record adds one point to every series at the same X, so the
                        // four series always have the same number of points.
                        dsS1.Points.AddXY(p.commitTime, p.param1);
                        dsS2.Points.AddXY(p.commitTime, p.param2);
                        dsS3.Points.AddXY(p.commitTime, p.param3);
                        dsS4.Points.AddXY(p.commitTime, p.param4);
                    }
                }
            }
            catch (System.SystemException systm)
            {
                // The message joins the text, source and stack trace with no separators, and any
                // points or settings added before the exception stay on the chart.
                System.Windows.Forms.MessageBox.Show(systm.Message + systm.Source + systm.StackTrace.ToString());
            }
        }


        /// <summary>
        /// Returns 1 for fewer than 500 profiles and count/500.0 otherwise. Dividing by a double
        /// keeps the fraction, so 1250 gives 2.5 and 500 gives exactly 1.0.
        /// </summary>
        private double multipleWhidth(int countProfil)
        {
            if (countProfil < 500)
            {
                return 1;
            }
            else
                return (countProfil / 500.0);

        }


    }
}
