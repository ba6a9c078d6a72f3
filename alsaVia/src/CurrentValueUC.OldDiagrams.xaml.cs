/*
 * Draws phasor diagrams onto WPF canvases from measured values that ValueForName looks up by their
 * Russian display names. The two power-diagram overloads turn total active and reactive power into
 * one red arrow whose angle is picked quadrant by quadrant. One overload draws on the control's
 * canProfil; the other draws on a canvas the caller passes in, through the report drawing helpers.
 * The two three-phase routines read phase voltages, currents, power factors, inter-phase angles
 * and per-phase powers. For each phase they draw a labelled voltage arrow of length 130 and a
 * current arrow of length 65, turned away from it by the arccosine of the power factor. The sign
 * of the active and reactive power picks which way the current arrow turns. Angles are radians,
 * with 3.14 standing for π and 1.57 for π/2, and degrees are converted by multiplying by 3.14/180.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;    
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Timers;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для currentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
    {

        /// <summary>
        /// Построение векторной диаграммы мощности
        /// </summary>
        public void DrawingPowerDiagramm1Phaze() //МГНОВЕННАЯ МОЩНОСТЬ
        {
            // All children are removed before drawing, so each call rebuilds the diagram from
            // scratch instead of adding arrows on top of the previous ones.
            canProfil.Children.Clear();
            DrawingPower();
            // Two thin black lines, each half the rendered canvas width long, are drawn at 0 and
            // 1.570 rad (about π/2) before any value is read, so they stay on the canvas even when
            // a check below returns early.
            DrawingBranch(canProfil.ActualWidth / 2, 0, Brushes.Black, canProfil, 0.3);
            DrawingBranch(canProfil.ActualWidth / 2, 1.570, Brushes.Black, canProfil, 0.3);
            String _CosAll = "Общий коэффициент мощности";
            string cos_p1 = ValueForName(_CosAll);
            double cos_p1s1; double.TryParse(cos_p1, out cos_p1s1); // Конверт из строки в дабл
            String _S1_1 = "Реактивная мощность";
            string V1 = ValueForName(_S1_1); //метод который подтягивает выбранное значение
            String _S1_2 = "Активная мощность";
            string V2 = ValueForName(_S1_2); //метод который подтягивает выбранное значение
            String _S1_3 = "Полная мощность";
            string V3 = ValueForName(_S1_3); //метод который подтягивает выбранное значение
            // Only the presence of the total power factor is checked here. A null or empty string
            // shows a message and stops.
            if (String.IsNullOrEmpty(cos_p1))
            {
                System.Windows.MessageBox.Show("Общий коэффициент мощности не определен");
                return;
            }
            // Each of the three powers must parse as a double, or a message names the one that is
            // missing and the method returns. Full power has to parse too, but the angle below is
            // built from reactive (d_V1) and active (d_V2) power alone.
            double d_V1 = 0, d_V2 = 0, d_V3 = 0;
            bool res1 = double.TryParse(V1, out d_V1); //конверт из строки в дабл
            if (!res1)
            {
                System.Windows.MessageBox.Show("Нет значения Реактивная мощность");
                return;
            }
            bool res2 = double.TryParse(V2, out d_V2);
            if (!res2)
            {
                System.Windows.MessageBox.Show("Нет значения Активная мощность");
                return;
            }
            bool res3 = double.TryParse(V3, out d_V3);
            if (!res3)
            {
                System.Windows.MessageBox.Show("Нет значения Полная мощность");
                return;
            }
            try
            {
                // The four if blocks split on the signs of active power P (d_V2) and reactive
                // power Q (d_V1). Between them they cover every sign combination exactly once, so
                // Fi becomes the direction of the point (P, Q) in radians.
                double Fi = 0;
                if (d_V2 > 0 && d_V1 >= 0)  //это УГЛЫ ПОВОРОТА СТРЕЛОК
                {
                    // First quadrant: P = 100 and Q = 100 give atan(1) ≈ 0.785.
                    Fi = Math.Atan(d_V1 / d_V2);
                }
                if (d_V2 <= 0 && d_V1 > 0)
                {
                    // When P is exactly 0, the division is skipped and the arrow points at 1.570
                    // (about π/2).
                    if (d_V2 == 0)
                    {
                        Fi = 1.570;
                    }
                    else
                    {
                        double Atn = (d_V1 / d_V2);
                        // Here Q/P is negative, so adding 3.14 lands in the second quadrant. For
                        // example, P = −100 and Q = 100 give 3.14 − 0.785 = 2.355.
                        Fi = 3.14 + Math.Atan(Atn);
                    }
                }
                if (d_V2 <= 0 && d_V1 <= 0)
                {
                    if (d_V2 == 0)
                    {
                        // P = 0 with Q ≤ 0, including both values being zero, gives 4.710 (about
                        // 3π/2).
                        Fi = 4.710;
                    }
                    else
                    {
                        double Atn = (d_V1 / d_V2);
                        // Both values are negative, so Q/P is positive. For example, P = −100 and
                        // Q = −50 give 3.14 + 0.464 = 3.604.
                        Fi = 3.14 + Math.Atan(Atn);
                    }
                }
                if (d_V2 > 0 && d_V1 < 0)
                {
                    // The fourth quadrant comes out as a negative angle. For example, P = 100 and
                    // Q = −100 give −0.785.
                    Fi = Math.Atan(d_V1 / d_V2);
                }
                // The red arrow has a fixed length of 130 and a thickness of 2, whatever the
                // magnitude of the powers.
                DrawingBranch(130, Fi, Brushes.Red, canProfil, 2);
            }
            catch (System.SystemException ex)
            { System.Windows.MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "Общий коэффициент мощности не определен"); }
        }

        /// <summary>
        /// Построение диаграммы мощности для автоматического создания протокола
        /// </summary>

        public void DrawingPowerDiagramm1Phaze(Canvas powerCanvas) //МГНОВЕННАЯ МОЩНОСТЬ
        {
            // This follows the same steps as the parameterless overload, but all drawing goes to
            // the caller's canvas. The axis length comes from powerCanvas.Width rather than
            // ActualWidth. In WPF an unset Width is NaN, so the caller must give the canvas an
            // explicit width.
            powerCanvas.Children.Clear();
            DrawingPower(powerCanvas);
            DrawingBranchAutomaticReport(powerCanvas.Width / 2, 0, Brushes.Black, powerCanvas, 0.3);
            DrawingBranchAutomaticReport(powerCanvas.Width / 2, 1.570, Brushes.Black, powerCanvas, 0.3);
            String _CosAll = "Общий коэффициент мощности";
            string cos_p1 = ValueForName(_CosAll);
            double cos_p1s1; double.TryParse(cos_p1, out cos_p1s1); // Конверт из строки в дабл
            String _S1_1 = "Реактивная мощность";
            string V1 = ValueForName(_S1_1); //метод который подтягивает выбранное значение
            String _S1_2 = "Активная мощность";
            string V2 = ValueForName(_S1_2); //метод который подтягивает выбранное значение
            String _S1_3 = "Полная мощность";
            string V3 = ValueForName(_S1_3); //метод который подтягивает выбранное значение
            if (String.IsNullOrEmpty(cos_p1))
            {
                System.Windows.MessageBox.Show("Общий коэффициент мощности не определен");
                return;
            }
            double d_V1 = 0, d_V2 = 0, d_V3 = 0;
            bool res1 = double.TryParse(V1, out d_V1); //конверт из строки в дабл
            if (!res1)
            {
                System.Windows.MessageBox.Show("Нет значения Реактивная мощность");
                return;
            }
            bool res2 = double.TryParse(V2, out d_V2);
            if (!res2)
            {
                System.Windows.MessageBox.Show("Нет значения Активная мощность");
                return;
            }
            bool res3 = double.TryParse(V3, out d_V3);
            if (!res3)
            {
                System.Windows.MessageBox.Show("Нет значения Полная мощность");
                return;
            }
            try
            {
                // This is the same quadrant split as in the overload above. For example, P = −100
                // and Q = 100 again give 2.355.
                double Fi = 0;
                if (d_V2 > 0 && d_V1 >= 0)  //это УГЛЫ ПОВОРОТА СТРЕЛОК
                {
                    Fi = Math.Atan(d_V1 / d_V2);
                }
                if (d_V2 <= 0 && d_V1 > 0)
                {
                    if (d_V2 == 0)
                    {
                        Fi = 1.570;
                    }
                    else
                    {
                        double Atn = (d_V1 / d_V2);
                        Fi = 3.14 + Math.Atan(Atn);
                    }
                }
                if (d_V2 <= 0 && d_V1 <= 0)
                {
                    if (d_V2 == 0)
                    {
                        Fi = 4.710;
                    }
                    else
                    {
                        double Atn = (d_V1 / d_V2);
                        Fi = 3.14 + Math.Atan(Atn);
                    }
                }
                if (d_V2 > 0 && d_V1 < 0)
                {
                    Fi = Math.Atan(d_V1 / d_V2);
                }
                DrawingBranchAutomaticReport(130, Fi, Brushes.Red, powerCanvas, 2);
            }
            catch (System.SystemException ex)
            { System.Windows.MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "Общий коэффициент мощности не определен"); }
        }

        /// <summary>
        /// Диаграмма векторная
        /// </summary>
        public void DrawingVectorDiagrammOLD()
        {
            // Only canVoltage is cleared. The two blue DrawingBranchPresent lines go to cnVoltage
            // (full width) and cnCurrent (half width), and every phase vector below goes to
            // canVoltage.
            canVoltage.Children.Clear();
            DrawingBranchPresent(cnVoltage.ActualWidth, 0, Brushes.Blue, cnVoltage, 1);
            DrawingBranchPresent(cnCurrent.ActualWidth / 2, 0, Brushes.Blue, cnCurrent, 1);
            String _UA = "Напряжение фазы А"; //ТОЧКИ НАПРЯЖЕНИЙ A,B,C
            String _UB = "Напряжение фазы В";
            String _UC = "Напряжение фазы фазы С";
            string V0A = String.Empty;
            string V0B = String.Empty;
            string V0C = String.Empty;
            V0A = ValueForName(_UA);
            V0B = ValueForName(_UB);
            V0C = ValueForName(_UC);
            // The method stops only when all three voltages are empty. If one or two are present,
            // drawing goes on, and a phase whose text does not parse is skipped later by its
            // TryParse.
            if ((String.IsNullOrEmpty(V0A)) && (String.IsNullOrEmpty(V0C)) && (String.IsNullOrEmpty(V0B))) //если нет никаких значений вообще
            {
                System.Windows.MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }
            String _IA = "Ток фазы А";
            String _IB = "Ток фазы В";
            String _IC = "Ток фазы С";
            string I0A = String.Empty;
            string I0B = String.Empty;
            string I0C = String.Empty;
            I0A = ValueForName(_IA);
            I0B = ValueForName(_IB);
            I0C = ValueForName(_IC);
            if ((String.IsNullOrEmpty(I0A)) && (String.IsNullOrEmpty(I0B)) && (String.IsNullOrEmpty(I0C))) //если нет никаких значений вообще
            {
                System.Windows.MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            String _P1A = "Коэффициент мощности фазы A"; //коэффициент мощности
            String _P2A = "Коэффициент мощности фазы B";
            String _P3A = "Коэффициент мощности фазы C";
            string P1A = String.Empty;
            string P2A = String.Empty;
            string P3A = String.Empty;
            P1A = ValueForName(_P1A);
            P2A = ValueForName(_P2A);
            P3A = ValueForName(_P3A);
            if ((String.IsNullOrEmpty(P1A)) && (String.IsNullOrEmpty(P2A)) && (String.IsNullOrEmpty(P3A))) //если нет никаких значений вообще
            {
                System.Windows.MessageBox.Show("Не считаны  фазные токи");
                return;
            }

            // US_1 (phase 2 against phase 1) places the phase B voltage, and US_2 (phase 3 against
            // phase 1) places phase C. Both values are in degrees.
            string US_1 = ValueForName("Угол между напряжениями Фазы 2 и Фазы 1 ");
            string US_2 = ValueForName("Угол между напряжениями Фазы 3 и Фазы 1 ");

            string US_3 = ValueForName("Угол между напряжениями Фазы 3 и Фазы 2 ");

            // ParseOrNaN turns an unreadable current or power factor into NaN. NaN fails every
            // comparison in the guards below, so that phase's current arrow is skipped and no
            // exception is thrown.
            double I0B_1 = ParseOrNaN(I0A);

            double I0B_2 = ParseOrNaN(I0B);

            double I0B_3 = ParseOrNaN(I0C);

            double IG_Pn1 = ParseOrNaN(P1A);
            double IG_Pn2 = ParseOrNaN(P2A);
            double IG_Pn3 = ParseOrNaN(P3A);

            // An angle that does not parse becomes 0. In this method the phase B and phase C
            // voltages are drawn only when their angle is non-zero, so a missing angle hides that
            // phase entirely.
            double US_1_value;
            bool res3_1 = double.TryParse(US_1, out US_1_value);
            if (!res3_1)
            {
                US_1_value = 0;
            }
            double US_2_value;
            bool res3_2 = double.TryParse(US_2, out US_2_value);
            if (!res3_2)
            {
                US_2_value = 0;
            }

            double US_3_value;
            bool res3_3 = double.TryParse(US_3, out US_3_value);
            if (!res3_3)
            {
                US_3_value = 0;
            }

            int type_Case_1A = 0;

            // Both totals must parse, or the method returns before any phase vector is drawn.
            string WrAll = ValueForName("Реактивная мощность");
            string WaAll = ValueForName("Активная мощность");
            double WrAll_value;
            if (!double.TryParse(WrAll, out WrAll_value))
            {
                System.Windows.MessageBox.Show("Не определена реактивная мощность");
                return;
            }
            double WaAll_value;
            if (!double.TryParse(WaAll, out WaAll_value))
            {
                System.Windows.MessageBox.Show("Не определена активная мощность");
                return;
            }

            double Wa1 = Convert.ToDouble(ValueForName("Активная мощность фазы А"));
            double Wr1 = Convert.ToDouble(ValueForName("Реактивная мощность фазы А"));
            double Wa2 = Convert.ToDouble(ValueForName("Активная мощность фазы С"));
            double Wr2 = Convert.ToDouble(ValueForName("Реактивная мощность фазы С"));

            ///  рисуем векторы

            // Напряжение A + ток А
            double V0A_value;
            if (double.TryParse(V0A, out V0A_value))
            {
                if ((V0A_value > 0))
                {
                    // The phase A voltage is placed at 1.57 rad (about 90°) with length 130, and
                    // its label UA sits at the same angle.
                    double TeStA = 1.57;
                    DrawingBranchText(130, 1.57, Brushes.Yellow, canVoltage, "UA");
                    DrawingBranch(130, 1.57, Brushes.Yellow, canVoltage, 2);
                    // The current arrow is half the voltage length. Its angle is 1.57 minus
                    // arccos(PF) when active power is non-negative, and 1.57 plus arccos(PF) when
                    // it is negative. For example, PF 0.5 gives arccos 1.047, so the arrow sits at
                    // 0.523 or 2.617. Reactive power of exactly 0, or active power of 0 with
                    // negative reactive power, matches none of the four cases, so no current arrow
                    // is drawn.
                    if ((Wa1 >= 0) && (Wr1 > 0) && Math.Abs(I0B_1) > 0 && Math.Abs(IG_Pn1) <= 1)
                    {
                        double FiA = Math.Acos(IG_Pn1);
                        DrawingBranch(65, TeStA - FiA, Brushes.Yellow, canVoltage, 2);
                    }
                    if ((Wa1 < 0) && (Wr1 > 0) && Math.Abs(I0B_1) > 0 && Math.Abs(IG_Pn1) <= 1)
                    {
                        double FiA = Math.Acos(IG_Pn1);
                        DrawingBranch(65, TeStA + FiA, Brushes.Yellow, canVoltage, 2);
                    }
                    if ((Wa1 > 0) && (Wr1 < 0) && Math.Abs(I0B_1) > 0 && IG_Pn1 <= 1)
                    {
                        double FiA = Math.Acos(IG_Pn1);
                        DrawingBranch(65, TeStA - FiA, Brushes.Yellow, canVoltage, 2);
                    }
                    if ((Wa1 < 0) && (Wr1 < 0) && Math.Abs(I0B_1) > 0 && IG_Pn1 <= 1)
                    {
                        double FiA = Math.Acos(IG_Pn1);
                        DrawingBranch(65, TeStA + FiA, Brushes.Yellow, canVoltage, 2);
                    }
                }
            }

            // Напряжение Ф2, ток В
            double V0B_value;
            if (double.TryParse(V0B, out V0B_value))
            {
                // The phase B powers are read only when the B voltage text parses. A null value
                // here reads as 0, which matches none of the cases below.
                double Wa3 = Convert.ToDouble(ValueForName("Активная мощность фазы В"));
                double Wr3 = Convert.ToDouble(ValueForName("Реактивная мощность фазы В"));


                // Phase B is drawn only when its voltage is positive and the angle against phase A
                // is non-zero.
                if ((type_Case_1A == 0) && (V0B_value > 0) && (US_1_value != 0))
                {
                    // The angle is converted to radians and negated, so the voltage sits at 1.57
                    // minus the angle. For example, 120° gives 2.093, so TeStB = 1.57 − 2.093 =
                    // −0.523.
                    US_1_value = 3.14 * US_1_value / 180;
                    US_1_value = -US_1_value;
                    var TeStB = 1.57 + US_1_value;
                    // AngA is TeStB turned back into degrees with its sign flipped. So
                    // (AngA·3.14)/180 equals −TeStB, and the first case below draws at TeStB +
                    // FiB.
                    double AngA = (TeStB) * 180 / 3.14;
                    AngA = -AngA;
                    DrawingBranchText(130, 1.57 + US_1_value, Brushes.Green, canVoltage, "UB");
                    DrawingBranch(130, 1.57 + US_1_value, Brushes.Green, canVoltage, 2);
                    // The current angle is TeStB + FiB for (Wr3 > 0, Wa3 > 0), (Wr3 < 0, Wa3 > 0)
                    // and (both negative), and TeStB − FiB for (Wr3 > 0, Wa3 < 0). For example,
                    // TeStB = −0.523 with PF 0.5 gives −0.523 + 1.047 = 0.524. A power of exactly
                    // zero matches none of these.
                    if (Wr3 > 0 && Wa3 > 0 && Math.Abs(I0B_2) > 0 && Math.Abs(IG_Pn2) <= 1)
                    {
                        double FiB = Math.Acos(IG_Pn2);
                        double t2Fi = (FiB * 180 / 3.14);
                        DrawingBranch(65, FiB - (AngA * 3.14) / 180, Brushes.Green, canVoltage, 2);
                    }
                    if ((Wr3 < 0) && (Wa3 > 0) && Math.Abs(I0B_2) > 0 && IG_Pn2 <= 1)
                    {
                        double FiB = Math.Acos(IG_Pn2);
                        DrawingBranch(65, 1.57 + US_1_value + FiB, Brushes.Green, canVoltage, 2);
                    }
                    if ((Wr3 < 0) && (Wa3 < 0) && Math.Abs(I0B_2) > 0 && IG_Pn2 <= 1)
                    {
                        double FiB = Math.Acos(IG_Pn2);
                        DrawingBranch(65, 1.57 + US_1_value + FiB, Brushes.Green, canVoltage, 2);
                    }
                    if ((Wr3 > 0) && (Wa3 < 0) && Math.Abs(I0B_2) > 0 && IG_Pn2 <= 1)
                    {
                        double FiB = Math.Acos(IG_Pn2);
                        if (type_Case_1A == 0)
                        {
                            DrawingBranch(65, 1.57 + US_1_value - FiB, Brushes.Green, canVoltage, 2);
                        }
                        if (type_Case_1A == 1)
                        {
                            DrawingBranch(65, 1.57 + US_1_value + FiB, Brushes.Green, canVoltage, 2);
                        }

                    }

                }

            }

            double V0C_value; //ток С
            if (double.TryParse(V0C, out V0C_value))
            {
                // Phase C sits at 1.57 minus the C-to-A angle in radians, so it needs a non-zero
                // US_2. For example, 240° gives 4.187 and a voltage angle of −2.617.
                if (type_Case_1A == 0 && V0C_value > 0)
                {
                    if (US_2_value != 0)
                    {
                        US_2_value = ((3.14 * US_2_value) / 180);
                        DrawingBranchText(130, 1.57 - US_2_value, Brushes.Red, canVoltage, "UC");
                        DrawingBranch(130, 1.57 - US_2_value, Brushes.Red, canVoltage, 2);
                        // As for phase A, arccos(PF) is subtracted when active power is
                        // non-negative and added when it is negative. All four guards require |PF|
                        // ≤ 1, so a factor outside [−1, 1], or NaN, draws no current arrow.
                        if ((Wa2 >= 0) && (Wr2 > 0) && Math.Abs(I0B_3) > 0 && Math.Abs(IG_Pn3) <= 1)
                        {
                            double FiC = Math.Acos(IG_Pn3);
                            DrawingBranch(65, 1.57 - US_2_value - FiC, Brushes.Red, canVoltage, 2);
                        }
                        if ((Wa2 < 0) && (Wr2 > 0) && Math.Abs(I0B_3) > 0 && Math.Abs(IG_Pn3) <= 1)
                        {
                            double FiC = Math.Acos(IG_Pn3);
                            DrawingBranch(65, 1.57 - US_2_value + FiC, Brushes.Red, canVoltage, 2);
                        }
                        if ((Wa2 < 0) && (Wr2 < 0) && Math.Abs(I0B_3) > 0 && Math.Abs(IG_Pn3) <= 1)
                        {
                            double FiC = Math.Acos(IG_Pn3);
                            DrawingBranch(65, 1.57 - US_2_value + FiC, Brushes.Red, canVoltage, 2);
                        }
                        if ((Wa2 > 0) && (Wr2 < 0) && Math.Abs(I0B_3) > 0 && Math.Abs(IG_Pn3) <= 1)
                        {
                            double FiC = Math.Acos(IG_Pn3);
                            DrawingBranch(65, 1.57 - US_2_value - FiC, Brushes.Red, canVoltage, 2);
                        }

                    }
                }
            }

        }


        /// <summary>
        /// Returns the parsed value, or NaN when the text is null or not a number. Callers rely on
        /// NaN failing every &gt;, &lt; and &lt;= test.
        /// </summary>
        private static double ParseOrNaN(string s)
        {
            double v;
            return double.TryParse(s, out v) ? v : double.NaN;
        }

        public void DrawingVectorDiagrammOld1502()
        {
            canVoltage.Children.Clear();
            DrawingBranchPresent(cnVoltage.ActualWidth, 0, Brushes.Blue, cnVoltage, 1);
            DrawingBranchPresent(cnCurrent.ActualWidth / 2, 0, Brushes.Blue, cnCurrent, 1);
            String _UA = "Напряжение фазы А"; //ТОЧКИ НАПРЯЖЕНИЙ A,B,C
            String _UB = "Напряжение фазы В";
            String _UC = "Напряжение фазы С";
            string V0A = string.Empty;
            string V0B = string.Empty;
            string V0C = string.Empty;
            V0A = ValueForName(_UA);
            V0B = ValueForName(_UB);
            V0C = ValueForName(_UC);
            if ((String.IsNullOrEmpty(V0A)) && (String.IsNullOrEmpty(V0C)) && (String.IsNullOrEmpty(V0B))) //если нет никаких значений вообще
            {
                System.Windows.MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }
            String _IA = "Ток фазы А";
            String _IB = "Ток фазы В";
            String _IC = "Ток фазы С";
            string I0A = string.Empty;
            string I0B = string.Empty;
            string I0C = string.Empty;
            I0A = ValueForName(_IA);
            I0B = ValueForName(_IB);
            I0C = ValueForName(_IC);
            if ((String.IsNullOrEmpty(I0A)) && (String.IsNullOrEmpty(I0B)) && (String.IsNullOrEmpty(I0C))) //если нет никаких значений вообще
            {
                System.Windows.MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            String _P1A = "Коэффициент мощности фазы A"; //коэффициент мощности
            String _P2A = "Коэффициент мощности фазы B";
            String _P3A = "Коэффициент мощности фазы C";
            string P1A = string.Empty;
            string P2A = string.Empty;
            string P3A = string.Empty;
            P1A = ValueForName(_P1A);
            P2A = ValueForName(_P2A);
            P3A = ValueForName(_P3A);
            if ((String.IsNullOrEmpty(P1A)) && (String.IsNullOrEmpty(P2A)) && (String.IsNullOrEmpty(P3A))) //если нет никаких значений вообще
            {
                System.Windows.MessageBox.Show("Не считаны  фазные токи");
                return;
            }

            // US_1 places phase B and US_2 places phase C. Both values are in degrees.
            string US_1 = ValueForName("Угол между напряжениями Фазы B и Фазы A ");
            string US_2 = ValueForName("Угол между напряжениями Фазы C и Фазы A ");

            string US_3 = ValueForName("Угол между напряжениями Фазы C и Фазы B ");

            double I0B_1 = Convert.ToDouble(I0A);

            double I0B_2 = Convert.ToDouble(I0B);

            double I0B_3 = Convert.ToDouble(I0C);

            double IG_Pn1 = Convert.ToDouble(P1A);
            double IG_Pn2 = Convert.ToDouble(P2A);
            double IG_Pn3 = Convert.ToDouble(P3A);

            // An angle that does not parse becomes 0. For phase B that means 1.57 − 0, so UB is
            // drawn on top of UA.
            double US_1_value;
            bool res3_1 = double.TryParse(US_1, out US_1_value);
            if (!res3_1)
            {
                US_1_value = 0;
            }
            double US_2_value;
            bool res3_2 = double.TryParse(US_2, out US_2_value);
            if (!res3_2)
            {
                US_2_value = 0;
            }
            double US_3_value;
            bool res3_3 = double.TryParse(US_3, out US_3_value);
            if (!res3_3)
            {
                US_3_value = 0;
            }
            double BB_W = US_1_value; //ПЕРВЫЙ УГОЛ

            // Both totals must parse, or the method returns before any vector is drawn.
            string WrAll = ValueForName("Реактивная мощность");
            string WaAll = ValueForName("Активная мощность");
            double WrAll_value;
            if (!double.TryParse(WrAll, out WrAll_value))
            {
                System.Windows.MessageBox.Show("Не определена реактивная мощность");
                return;
            }
            double WaAll_value;
            if (!double.TryParse(WaAll, out WaAll_value))
            {
                System.Windows.MessageBox.Show("Не определена активная мощность");
                return;
            }

            ///  рисуем векторы

            // Напряжение A + ток А
            double V0A_value;
            if (double.TryParse(V0A, out V0A_value))
            {
                if ((V0A_value > 0))
                {
                    // Phase A's powers are read only when its voltage is positive.
                    double TeStA = 1.57; // Т/S 90 градусов
                    double Wa1 = Convert.ToDouble(ValueForName("Активная мощность фазы А"));
                    double Wr1 = Convert.ToDouble(ValueForName("Реактивная мощность фазы А"));
                    DrawingBranchText(130, 1.57, Brushes.Yellow, canVoltage, "UA");
                    DrawingBranch(130, 1.57, Brushes.Yellow, canVoltage, 2);

                    // The four cases are chosen by the signs of reactive and active power. Active
                    // power of exactly 0 matches none of them, so only the voltage arrow appears.
                    if (Math.Abs(I0B_1) > 0) //если ток фазы А не равен 0
                    {
                        if (Wr1 >= 0 && Wa1 > 0 && Math.Abs(I0B_1) > 0)
                        {
                            // A power factor beyond ±1 is set to ±1 so that Math.Acos stays inside
                            // its domain. For example, 1.02 becomes 1 and gives angle 0. The
                            // clamped value is kept for any later case.
                            if (Math.Abs(IG_Pn1) > 1)
                            {
                                if (IG_Pn1 < 0) { IG_Pn1 = -1; }
                                else { IG_Pn1 = 1; }
                            }
                            if (Math.Abs(IG_Pn1) <= 1)
                            {
                                // FiA uses |PF|, so it lies in [0, π/2]. For example, PF 0.8 gives
                                // 0.644 and an arrow at 1.57 − 0.644 = 0.926.
                                double FiA = Math.Acos(Math.Abs(IG_Pn1));
                                double t1Fi = Math.Acos(IG_Pn1);
                                DrawingBranch(65, (TeStA - FiA), Brushes.Yellow, canVoltage, 2);
                            }
                        }
                        if ((Wr1 < 0) && (Wa1 > 0) && Math.Abs(I0B_1) > 0)
                        {
                            if (Math.Abs(IG_Pn1) > 1)
                            {
                                if (IG_Pn1 < 0) { IG_Pn1 = -1; }
                                else { IG_Pn1 = 1; }
                            }
                            if (Math.Abs(IG_Pn1) <= 1)
                            {
                                double FiA = Math.Acos(Math.Abs(IG_Pn1));
                                double t1Fi = Math.Acos(IG_Pn1);
                                // Negative reactive power with positive active power turns the
                                // arrow the other way: PF 0.8 gives 1.57 + 0.644 = 2.214.
                                DrawingBranch(65, TeStA + FiA, Brushes.Yellow, canVoltage, 2);
                            }
                        }
                        if ((Wr1 > 0) && (Wa1 < 0) && Math.Abs(I0B_1) > 0)
                        {
                            if (Math.Abs(IG_Pn1) > 1)
                            {
                                if (IG_Pn1 < 0) { IG_Pn1 = -1; }
                                else { IG_Pn1 = 1; }
                            }
                            if (Math.Abs(IG_Pn1) <= 1)
                            {
                                double FiA = Math.Acos(Math.Abs(IG_Pn1));
                                double MmGr = 180 - ((FiA * 180 / 3.14));
                                // With positive reactive and negative active power, the default
                                // angle is 1.57 + 3.14 − FiA; PF 0.5 gives 3.663. PF exactly 0
                                // gives 1.57 − 1.5708 ≈ 0. A negative PF gives −1.57 + FiA, so
                                // −0.5 gives −0.523. This arrow is drawn with thickness 5, while
                                // the others use 2.
                                double t1Fi = (TeStA + 3.14 - FiA);
                                if (IG_Pn1 == 0)
                                {
                                    t1Fi = (TeStA - FiA);
                                }
                                if (IG_Pn1 != 0 && IG_Pn1 < 0)
                                {
                                    t1Fi = (-TeStA + FiA);
                                }
                                DrawingBranch(65, t1Fi, Brushes.Yellow, canVoltage, 5);

                            }
                        }
                        if ((Wa1 < 0) && (Wr1 < 0) && Math.Abs(I0B_1) > 0)
                        {
                            if (Math.Abs(IG_Pn1) > 1)
                            {
                                if (IG_Pn1 < 0) { IG_Pn1 = -1; }
                                else { IG_Pn1 = 1; }
                            }
                            if (Math.Abs(IG_Pn1) <= 1)
                            {
                                double FiB = Math.Acos(IG_Pn1);
                                double FiA = Math.Acos(Math.Abs(IG_Pn1));
                                // When both powers are negative, only a negative PF draws a
                                // current arrow, at 1.57 + (3.14 − FiA); PF −0.5 gives 3.663. A PF
                                // of 0 or more draws nothing.
                                if (IG_Pn1 < 0)
                                {
                                    DrawingBranch(65, TeStA + (3.14 - FiA), Brushes.Yellow, canVoltage, 2);
                                }
                            }
                        }
                    }
                }
            }
            double WaTest = 0;
            double V0B_value;
            if (double.TryParse(V0B, out V0B_value))
            {
                // These powers are read whenever the B voltage text parses, before the check that
                // the voltage is positive.
                double Wa3 = Convert.ToDouble(ValueForName("Активная мощность фазы В"));
                double Wr3 = Convert.ToDouble(ValueForName("Реактивная мощность фазы В"));
                if (V0B_value > 0)
                {
                    // US_F = 1.57 − angle in radians. For example, 120° gives 2.093, so US_F =
                    // −0.523.
                    double Urus = 3.14 * US_1_value / 180;

                    double US_F = 1.57 - Urus;

                    WaTest = US_F;
                    DrawingBranchText(130, US_F, Brushes.Green, canVoltage, "UB");
                    DrawingBranch(130, US_F, Brushes.Green, canVoltage, 2);

                    if (Math.Abs(I0B_2) > 0)
                    {
                        // The four B cases give US_F − acos(PF), US_F + acos(|PF|), US_F + 3.14 +
                        // acos(|PF|), and US_F + 3.14 − acos(|PF|). With US_F = −0.523 and PF 0.5
                        // these are −1.570, 0.524, 3.664 and 1.570.
                        if ((Wr3 >= 0) && (Wa3 > 0) && Math.Abs(I0B_2) > 0)
                        {
                            if (Math.Abs(IG_Pn2) > 1)
                            {
                                if (IG_Pn2 < 0) { IG_Pn2 = -1; }
                                else { IG_Pn2 = 1; }
                            }
                            if (Math.Abs(IG_Pn2) <= 1)
                            {
                                // The signed factor is used here, so a negative PF gives an angle
                                // above π/2.
                                double FiB = Math.Acos(IG_Pn2); //ЭТО АРККОСИНУС ДАЕТ
                                DrawingBranch(65, US_F - (FiB), Brushes.Green, canVoltage, 2);
                            }
                        }
                        if ((Wr3 < 0) && (Wa3 > 0) && Math.Abs(I0B_2) > 0)
                        {
                            if (Math.Abs(IG_Pn2) > 1)
                            {
                                if (IG_Pn2 < 0) { IG_Pn2 = -1; }
                                else { IG_Pn2 = 1; }
                            }
                            if (Math.Abs(IG_Pn2) <= 1)
                            {
                                double FiB = Math.Acos(Math.Abs(IG_Pn2));
                                double t2Fi = Math.Acos(IG_Pn2);

                                DrawingBranch(65, US_F + FiB, Brushes.Green, canVoltage, 2);
                            }
                        }
                        if ((Wr3 > 0) && (Wa3 < 0) && Math.Abs(I0B_2) > 0)
                        {
                            if (Math.Abs(IG_Pn2) > 1)
                            {
                                if (IG_Pn2 < 0) { IG_Pn2 = -1; }
                                else { IG_Pn2 = 1; }
                            }
                            if (Math.Abs(IG_Pn2) <= 1)
                            {
                                double FiB = Math.Acos(Math.Abs(IG_Pn2));
                                double t2Fi = Math.Acos(IG_Pn2);

                                double AAa = US_F + (3.14 + FiB);
                                DrawingBranch(65, AAa, Brushes.Green, canVoltage, 2);
                            }
                        }
                        if ((Wr3 < 0) && (Wa3 < 0) && Math.Abs(I0B_2) > 0)
                        {
                            if (Math.Abs(IG_Pn2) > 1)
                            {
                                if (IG_Pn2 < 0) { IG_Pn2 = -1; }
                                else { IG_Pn2 = 1; }
                            }
                            if (Math.Abs(IG_Pn2) <= 1)
                            {
                                double FiB = Math.Acos(IG_Pn2);
                                double t3Fi = Math.Acos(Math.Abs(IG_Pn2));

                                DrawingBranch(65, US_F + (3.14 - t3Fi), Brushes.Green, canVoltage, 2);
                            }
                        }
                    }
                }
            }
            else
            {
                // There is no return here, so a missing B voltage is reported and phase C is still
                // drawn.
                System.Windows.MessageBox.Show("Не определено напряжение по фазе B");
            }

            double V0C_value; //ток С
            if (double.TryParse(V0C, out V0C_value))
            {

                if (V0C_value > 0)
                {
                    US_1_value = US_1_value * 3.14 / 180;
                    var USDC = 1.57 + US_1_value;
                    // The C voltage angle depends on US_2 alone: 6.28 + 1.57 minus US_2 in
                    // radians. This is the same direction as 1.57 minus that angle, one full turn
                    // (6.28) later. For example, 240° gives 7.85 − 4.187 = 3.663.
                    USDC = 6.28 - US_2_value * 3.14 / 180 + 1.57;
                    DrawingBranchText(130, USDC, Brushes.Red, canVoltage, "UC");
                    DrawingBranch(130, USDC, Brushes.Red, canVoltage, 2);
                    // Phase C's powers are read only after its voltage arrow has been drawn.
                    double Wr2 = Convert.ToDouble(ValueForName("Реактивная мощность фазы С"));
                    double Wa2 = Convert.ToDouble(ValueForName("Активная мощность фазы С"));

                    if (Math.Abs(I0B_3) > 0)
                    {
                        // The C cases mirror phase B around USDC. With USDC = 3.663 and PF 0.5,
                        // the first three give 2.616, 4.710 and 7.850.
                        if ((Wr2 >= 0) && (Wa2 > 0) && Math.Abs(I0B_3) > 0)
                        {
                            if (Math.Abs(IG_Pn3) > 1)
                            {
                                if (IG_Pn3 < 0) { IG_Pn3 = -1; }
                                else { IG_Pn3 = 1; }
                            }
                            if (Math.Abs(IG_Pn3) <= 1)
                            {
                                double FiC = Math.Acos(IG_Pn3);
                                DrawingBranch(65, USDC - (FiC), Brushes.Red, canVoltage, 2);
                            }
                        }
                        if ((Wr2 < 0) && (Wa2 > 0) && Math.Abs(I0B_3) > 0)
                        {
                            if (Math.Abs(IG_Pn3) > 1)
                            {
                                if (IG_Pn3 < 0) { IG_Pn3 = -1; }
                                else { IG_Pn3 = 1; }
                            }
                            if (Math.Abs(IG_Pn3) <= 1)
                            {
                                double FiC = Math.Acos(Math.Abs(IG_Pn3));
                                double t3Fi = Math.Acos(IG_Pn3);

                                DrawingBranch(65, USDC + FiC, Brushes.Red, canVoltage, 2);
                            }
                        }
                        if ((Wr2 > 0) && (Wa2 < 0) && Math.Abs(I0B_3) > 0)
                        {
                            if (Math.Abs(IG_Pn3) > 1)
                            {
                                if (IG_Pn3 < 0) { IG_Pn3 = -1; }
                                else { IG_Pn3 = 1; }
                            }
                            if (Math.Abs(IG_Pn3) <= 1)
                            {
                                double FiC = Math.Acos(Math.Abs(IG_Pn3));
                                double t3Fi = Math.Acos(IG_Pn3);

                                DrawingBranch(65, USDC + (3.14 + FiC), Brushes.Red, canVoltage, 2);
                            }
                        }
                        if ((Wr2 < 0) && (Wa2 < 0) && Math.Abs(I0B_3) > 0)
                        {
                            if (Math.Abs(IG_Pn3) > 1)
                            {
                                if (IG_Pn3 < 0) { IG_Pn3 = -1; }
                                else { IG_Pn3 = 1; }
                            }

                            if (Math.Abs(IG_Pn3) <= 1)
                            {
                                double FiC = Math.Acos(Math.Abs(IG_Pn3));
                                double t3Fi = Math.Acos(IG_Pn3);

                                if (IG_Pn3 < 0)
                                {

                                    // When both powers are negative, only a negative PF draws an
                                    // arrow, at USDC + acos(PF), with acos(PF) in (π/2, π]. For
                                    // example, PF −0.5 gives 3.663 + 2.094 = 5.757.
                                    DrawingBranch(65, USDC + t3Fi, Brushes.Red, canVoltage, 2);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A missing C voltage is reported, and the method ends without drawing phase C.
                System.Windows.MessageBox.Show("Не определено напряжение по фазе C");
            }

        }

    }
}
