/*
 * Builds a three-phase vector diagram from named measurements: a voltage branch for each phase,
 * and a shorter current branch for each phase placed by that phase's power factor. Both methods
 * look up every value as text through ValueForName. They stop with a message box when a whole
 * group (voltages, currents, power factors) is empty or a total power won't parse. Otherwise they
 * place UA at a fixed angle and UB and UC from the measured inter-phase angles. They then pick one
 * of four current placements from the signs of each phase's active and reactive power.
 * DrawingVectorDiagrammSegmentold draws on the class's canVoltage with DrawingBranch and clamps
 * power factors. DrawingVectorDiagramm draws on a passed canvas with the AutomaticReport drawing
 * helpers and skips any phase whose power factor is outside [-1, 1].
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
    {


        /// <summary>
        /// построение векторной диаграммы
        /// </summary>
        public void DrawingVectorDiagrammSegmentold()
        {
            // Everything from an earlier call is removed first, so the diagram is always rebuilt
            // from scratch rather than layered over old branches.
            canVoltage.Children.Clear();

            // The reference branches on cnVoltage and cnCurrent are drawn before any data check,
            // so they stay on screen even when one of the early returns below fires.
            DrawingBranchPresent(cnVoltage.ActualWidth, 0, Brushes.Blue, cnVoltage, 1);
            DrawingBranchPresent(cnCurrent.ActualWidth / 2, 0, Brushes.Blue, cnCurrent, 1);

            #region  Напряжение
            // Напряжения фаз
            string name1 = "Напряжение фазы А";
            string name2 = "Напряжение фазы В";
            string name3 = "Напряжение фазы С";
            string dataChar1 = string.Empty;
            string dataChar2 = string.Empty;
            string dataChar3 = string.Empty;
            // Each measurement is fetched as a string by its display name; empty or null means
            // that value was not read.
            dataChar1 = ValueForName(name1);
            dataChar2 = ValueForName(name2);
            dataChar3 = ValueForName(name3);
            // The method gives up only when all three phase voltages are missing; one readable
            // phase is enough to continue.
            if (string.IsNullOrEmpty(dataChar1) && string.IsNullOrEmpty(dataChar3) && string.IsNullOrEmpty(dataChar2))
            {
                MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }
            #region Токи
            // Токи фаз
            string name4 = "Ток фазы А";
            string name5 = "Ток фазы В";
            string name6 = "Ток фазы С";
            string dataChar4 = string.Empty;
            string dataChar5 = string.Empty;
            string dataChar6 = string.Empty;
            dataChar4 = ValueForName(name4);
            dataChar5 = ValueForName(name5);
            dataChar6 = ValueForName(name6);
            // Same rule for currents: the method returns only if every phase current string is
            // null or empty.
            if (string.IsNullOrEmpty(dataChar4) && string.IsNullOrEmpty(dataChar5) && string.IsNullOrEmpty(dataChar6))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            #endregion
            #region Коэф мощности
            // Коэффициенты фаз
            string name7 = "Коэффициент мощности фазы A";
            string name8 = "Коэффициент мощности фазы B";
            string name9 = "Коэффициент мощности фазы C";
            string koefName1 = string.Empty;
            string koefName2 = string.Empty;
            string koefName3 = string.Empty;
            koefName1 = ValueForName(name7);
            koefName2 = ValueForName(name8);
            koefName3 = ValueForName(name9);
            // Power factors follow the same all-empty rule; the message shown reuses the
            // current-reading text.
            if (string.IsNullOrEmpty(koefName1) && string.IsNullOrEmpty(koefName2) && string.IsNullOrEmpty(koefName3))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            #endregion
            // Определение углов
            string name16 = ValueForName("Угол Uab");
            string name17 = ValueForName("Угол между напряжениями Фазы C и Фазы A ");
            string name18 = ValueForName("Угол Ubc");

            // TryParse leaves 0 when the text is not a number, and a zero current later skips that
            // phase's current branch instead of failing.
            double V1; double.TryParse(dataChar4, out V1);
            double V2; double.TryParse(dataChar5, out V2);
            double V3; double.TryParse(dataChar6, out V3);

            double koef11 = Convert.ToDouble(koefName1);
            double koef12 = Convert.ToDouble(koefName2);
            double koef13 = Convert.ToDouble(koefName3);

            double angle16;
            // An angle that won't parse becomes 0 degrees rather than aborting the drawing.
            if (!double.TryParse(name16, out angle16))
            { angle16 = 0.00; }
            double angle17;
            if (!double.TryParse(name17, out angle17))
            { angle17 = 0.00; }
            double angle18;
            if (!double.TryParse(name18, out angle18))
            { angle18 = 0.00; }
            // Folds the C–A angle into a non-negative value: 120 becomes 360 − 120 = 240, while
            // −30 becomes 30. The phase C block turns this into radians.
            if (angle17 > 0)
            { angle17 = 360 - angle17; }
            else
            { angle17 = -angle17; }
            double angleA = angle17;

            string reactivePower = ValueForName("Реактивная мощность");
            string activePower = ValueForName("Активная мощность");

            // The total reactive and active powers must both parse, or the method returns after
            // showing a message and before any phase branch is drawn.
            double reactivePowerdouble;
            if (!double.TryParse(reactivePower, out reactivePowerdouble))
            {
                MessageBox.Show("Не определена реактивная мощность");
                return;
            }

            double activePowerdouble;
            if (!double.TryParse(activePower, out activePowerdouble))
            {
                MessageBox.Show("Не определена активная мощность");
                return;
            }
            // The phase voltages are parsed only to test for a near-zero phase below; a failed
            // parse counts as 0 and so triggers the defaults.
            double voltageEu1; double.TryParse(dataChar1, out voltageEu1);
            double voltageEu2; double.TryParse(dataChar2, out voltageEu2);
            double voltageEu3; double.TryParse(dataChar3, out voltageEu3);

            // A phase under 5 volts replaces the measured angles with fixed defaults. The checks
            // run A, B, C in order, so the last matching phase sets the final values. If A and C
            // are both low, angle18 ends up 240.
            if (Math.Abs(voltageEu1) < 5)
            {
                angle16 = 120; angle17 = -120;
            }

            if (Math.Abs(voltageEu2) < 5)
            {
                angle16 = 120; angle18 = 120; angle17 = -120;
            }

            if (Math.Abs(voltageEu3) < 5)
            {
                angle16 = 120; ; angle17 = -120; angle18 = 240;
            }

            // UA and its current are drawn only when the phase A voltage parses and is positive;
            // unlike B and C, there is no message when it doesn't parse.
            double Va;
            if (double.TryParse(dataChar1, out Va))
            {
                if (Va > 0)
                {
                    // 1.57 is about π/2 radians, or 90°. UA is fixed there and every other branch
                    // angle in this method is expressed relative to the same radian scale.
                    double Vbead = 1.57;
                    double acVolA = Convert.ToDouble(ValueForName("Активная мощность фазы А"));
                    double reactiveVolA = Convert.ToDouble(ValueForName("Реактивная мощность фазы А"));
                    // Voltage branches use length 130 and current branches 65, so each current is
                    // half the length of its voltage in the picture.
                    DrawingBranchText(130, Vbead, Brushes.Yellow, canVoltage, "UA");
                    DrawingBranch(130, Vbead, Brushes.Yellow, canVoltage, 2);//физ угол
                    // A zero phase current, including one that failed to parse, skips all current
                    // placement for this phase.
                    if (Math.Abs(V1) > 0)
                    {
                        // Four cases chosen by the signs of the phase's reactive and active power.
                        // Reactive exactly 0 with negative active power, or active power exactly
                        // 0, match none of them, so no current branch appears.
                        if ((reactiveVolA >= 0) && (acVolA > 0) && (Math.Abs(V1) > 0))
                        {
                            // Math.Acos returns NaN outside [-1, 1], so the factor is clamped
                            // first: 1.02 becomes 1 and gives an angle of 0.
                            if (Math.Abs(koef11) > 1)
                            {
                                if (koef11 < 0)
                                {
                                    koef11 = -1;
                                }
                                else
                                { 
                                    koef11 = 1;
                                }
                            }
                            if (Math.Abs(koef11) <= 1)
                            {
                                // Acos of the absolute factor yields the phase shift in [0, π/2].
                                // For a factor of 0.8 that is 0.6435 rad, and subtracting it from
                                // 1.57 places the current at 0.9265 rad.
                                double angleAGUU = (Math.Acos(Math.Abs(koef11)));
                                double angleAGUUU = Math.Acos(koef11);
                                DrawingBranch(65, Vbead - angleAGUU, Brushes.Yellow, canVoltage, 2);
                            }
                        }
                        // Negative reactive power adds the shift instead, so with 0.8 the current
                        // sits at 1.57 + 0.6435 = 2.2135 rad, on the other side of UA.
                        if ((reactiveVolA < 0) && (acVolA > 0) && (Math.Abs(V1) > 0))
                        {
                            if (Math.Abs(koef11) > 1)
                            {
                                if (koef11 < 0)
                                {
                                    koef11 = -1;
                                }
                                else
                                {
                                    koef11 = 1;
                                }
                            }
                            if (Math.Abs(koef11) <= 1)
                            {
                                double angleAGUU = (Math.Acos(Math.Abs(koef11)));
                                double angleAGUUU = Math.Acos(koef11);
                                DrawingBranch(65, Vbead + angleAGUU, Brushes.Yellow, canVoltage, 2);
                            }
                        }
                        // Negative active power with positive reactive power starts from UA + π −
                        // shift, and this case is drawn with weight 5 rather than 2.
                        if ((reactiveVolA > 0) && (acVolA < 0) && (Math.Abs(V1) > 0))
                        {
                            if (Math.Abs(koef11) > 1)
                            {
                                if (koef11 < 0)
                                {
                                    koef11 = -1;
                                }
                                else
                                {
                                    koef11 = 1;
                                }
                            }
                            if (Math.Abs(koef11) <= 1)
                            {
                                double angleAGUU = (Math.Acos(Math.Abs(koef11)));
                                double angleAGUU1 = (3.14 - angleAGUU) * 180 / 3.14;
                                double angleAGUUU = 0;
                                angleAGUUU = Vbead + 3.14 - angleAGUU;

                                double angleAGUUU1 = angleAGUUU * 180 / 3.14;
                                // Two factor values replace that start. With 0 it becomes 1.57 −
                                // Acos(0) ≈ 0. With a negative factor like −0.5 it becomes −1.57 +
                                // Acos(0.5) = −1.57 + 1.0472 = −0.5228.
                                if (koef11 == 0)
                                {
                                    angleAGUUU = Vbead - angleAGUU; ;
                                }
                                if ((koef11 != 0) && (koef11 < 0))
                                {
                                    angleAGUUU = -Vbead + angleAGUU;
                                }
                                DrawingBranch(65, angleAGUUU, Brushes.Yellow, canVoltage, 5);
                            }
                        }
                        // With both powers negative, a branch is drawn only for a negative factor.
                        // For −0.8 the angle is 1.57 + (3.14 − 0.6435) = 4.0665 rad.
                        if ((reactiveVolA < 0) && (acVolA < 0) && (Math.Abs(V1) > 0))
                        {
                            if (Math.Abs(koef11) > 1)
                            {
                                if (koef11 < 0)
                                {
                                    koef11 = -1;
                                }
                                else
                                {
                                    koef11 = 1;
                                }
                            }
                            if (Math.Abs(koef11) <= 1)
                            {
                                double angleAGUUU = Math.Acos(koef11);
                                double angleAGUU = (Math.Acos(Math.Abs(koef11)));
                                if (koef11 < 0)
                                {
                                    DrawingBranch(65, Vbead + (3.14 - angleAGUU), Brushes.Yellow, canVoltage, 2);
                                }
                            }
                        }
                    }
                }
            }
            double Vc, Vb;
            // Phase B's own active and reactive powers are read as soon as its voltage parses,
            // before the positive-voltage check, so bad text there throws even for a zero voltage.
            if (double.TryParse(dataChar2, out Vb))
            {
                double acVolB = Convert.ToDouble(ValueForName("Активная мощность фазы В"));
                double reactiveVolB = Convert.ToDouble(ValueForName("Реактивная мощность фазы В"));
                if (Vb > 0)
                {
                    // Degrees become radians with the 3.14 approximation. 120 gives 2.0933 rad. A
                    // negative angle is wrapped: −120 gives 6.28 − 2.0933 = 4.1867 rad.
                    if (angle16 >= 0)
                    {
                        angle16 = 3.14 * angle16 / 180;
                    }
                    else
                    {
                        angle16 = 6.28 - Math.Abs(3.14 * angle16 / 180);
                    }
                    Vc = angle16;
                    DrawingBranchText(130, Vc, Brushes.Green, canVoltage, "UB");
                    DrawingBranch(130, Vc, Brushes.Green, canVoltage, 2);//физ угол
                    if (Math.Abs(V2) > 0)
                    {
                        if ((reactiveVolB >= 0) && (acVolB > 0) && (Math.Abs(V2) > 0))
                        {
                            if (Math.Abs(koef12) > 1)
                            {
                                if (koef12 < 0)
                                {
                                    koef12 = -1;
                                }
                                else
                                {
                                    koef12 = 1;
                                }
                            }
                            if (Math.Abs(koef12) <= 1)
                            {
                                // Acos of the signed factor equals Acos of its absolute value for
                                // 0 to 1. A factor of 0.8 places the current at 2.0933 − 0.6435 =
                                // 1.4498 rad when UB is at 2.0933.
                                double angleBGUU = Math.Acos(koef12);
                                DrawingBranch(65, Vc - angleBGUU, Brushes.Green, canVoltage, 2);
                            }
                        }
                        if ((reactiveVolB < 0) && (acVolB > 0) && (Math.Abs(V2) > 0))
                        {

                            if (Math.Abs(koef12) > 1)
                            {
                                if (koef12 < 0)
                                {
                                    koef12 = -1;
                                }
                                else
                                {
                                    koef12 = 1;
                                }
                            }
                            if (Math.Abs(koef12) <= 1)
                            {
                                double angleBGUU = (Math.Acos(Math.Abs(koef12)));
                                double angleBGUUU = Math.Acos(koef12);
                                // Negative reactive power puts the current on the other side of
                                // UB: 2.0933 + 0.6435 = 2.7368 rad for a factor of 0.8.
                                DrawingBranch(65, Vc + angleBGUU, Brushes.Green, canVoltage, 2);
                            }
                        }
                        if ((reactiveVolB > 0) && (acVolB < 0) && (Math.Abs(V2) > 0))
                        {
                            if (Math.Abs(koef12) > 1)
                            {
                                if (koef12 < 0)
                                {
                                    koef12 = -1;
                                }
                                else
                                {
                                    koef12 = 1;
                                }
                            }
                            if (Math.Abs(koef12) <= 1)
                            {
                                double angleBGU = (Math.Acos(Math.Abs(koef12)));
                                // Negative active power with positive reactive power turns the
                                // current half a circle past UB plus the shift. A factor of 0.5
                                // gives 2.0933 + 3.14 + 1.0472 = 6.2805 rad.
                                double angleBGUUU = Vc + (3.14 + angleBGU);
                                DrawingBranch(65, angleBGUUU, Brushes.Green, canVoltage, 2);
                            }
                        }
                        if ((reactiveVolB < 0) && (acVolB < 0) && (Math.Abs(V2) > 0))
                        {
                            if (Math.Abs(koef12) > 1)
                            {
                                if (koef12 < 0)
                                {
                                    koef12 = -1;
                                }
                                else
                                {
                                    koef12 = 1;
                                }
                            }
                            if (Math.Abs(koef12) <= 1)
                            {
                                double angleBGUUU = Math.Acos(koef12);
                                double angleBGUU = Math.Acos(Math.Abs(koef12));
                                // Both powers negative: UB + π − shift, so 0.8 gives 2.0933 +
                                // 2.4965 = 4.5898 rad. Unlike phase A, this is drawn for any
                                // factor sign.
                                DrawingBranch(65, Vc + (3.14 - angleBGUU), Brushes.Green, canVoltage, 2);
                            }
                        }
                    }
                }
            }
            else
            {
                // This message appears only when the B voltage text won't parse; a parsed zero or
                // negative value silently draws nothing for phase B.
                MessageBox.Show("Не определено напряжение по фазе B");
            }
            double Vd;
            if (double.TryParse(dataChar3, out Vd))
            {
                if (Vd > 0)
                {
                    // angle17 was already folded above. The default 240 gives 6.28 − 4.1867 =
                    // 2.0933 rad. A low-voltage override of −120 takes the other branch and also
                    // yields 2.0933 rad.
                    if (angle17 >= 0)
                    {
                        double Ubc2 = 0; ;
                        Ubc2 = 6.28 - Math.Abs(3.14 * angle17 / 180);
                        angleA = Ubc2;
                    }
                    else
                    {
                        angleA = Math.Abs(3.14 * angle17 / 180);
                    }
                    double angle182 = angleA;
                    DrawingBranchText(130, angle182, Brushes.Red, canVoltage, "UC");
                    DrawingBranch(130, angle182, Brushes.Red, canVoltage, 2);//физ угол
                    // Phase C's power values are read only after UC is drawn, so a conversion
                    // failure here leaves UC on the canvas without its current.
                    double reactiveVolС = Convert.ToDouble(ValueForName("Реактивная мощность фазы С"));
                    double acVolС = Convert.ToDouble(ValueForName("Активная мощность фазы С"));
                    if (Math.Abs(V3) > 0)
                    {
                        if ((reactiveVolС >= 0) && (acVolС > 0) && (Math.Abs(V3) > 0))
                        {
                            if (Math.Abs(koef13) > 1)
                            {
                                if (koef13 < 0)
                                {
                                    koef13 = -1;
                                }
                                else
                                {
                                    koef13 = 1;
                                }
                            }
                            if (Math.Abs(koef13) <= 1)
                            {
                                // Positive powers subtract Acos of the factor from UC, as phase B
                                // does; 0.8 gives 2.0933 − 0.6435 = 1.4498 rad.
                                double angleCGUUU = Math.Acos(koef13);
                                DrawingBranch(65, angle182 - angleCGUUU, Brushes.Red, canVoltage, 2);
                            }
                        }
                        if ((reactiveVolС < 0) && (acVolС > 0) && (Math.Abs(V3) > 0))
                        {
                            if (Math.Abs(koef13) > 1)
                            {
                                if (koef13 < 0)
                                {
                                    koef13 = -1;
                                }
                                else
                                {
                                    koef13 = 1;
                                }
                            }
                            if (Math.Abs(koef13) <= 1)
                            {
                                double angleCGUU = (Math.Acos(Math.Abs(koef13)));
                                double angleCGUUU = Math.Acos(koef13);
                                // Adding the offset places the leading current ahead of UC, as
                                // for phases A and B.
                                DrawingBranch(65, angle182 + angleCGUU, Brushes.Red, canVoltage, 2);
                            }
                        }
                        if ((reactiveVolС > 0) && (acVolС < 0) && (Math.Abs(V3) > 0))
                        {
                            if (Math.Abs(koef13) > 1)
                            {
                                if (koef13 < 0)
                                {
                                    koef13 = -1;
                                }
                                else
                                {
                                    koef13 = 1;
                                }
                            }
                            if (Math.Abs(koef13) <= 1)
                            {
                                double angleCGU = Math.Acos(Math.Abs(koef13));
                                double angleCGUUU = Math.Acos(koef13);
                                // Negative active power with positive reactive power mirrors phase
                                // B: UC + π + shift.
                                DrawingBranch(65, angle182 + (3.14 + angleCGU), Brushes.Red, canVoltage, 2);
                            }
                        }
                        if ((reactiveVolС < 0) && (acVolС < 0) && (Math.Abs(V3) > 0))
                        {
                            if (Math.Abs(koef13) > 1)
                            {
                                if (koef13 < 0)
                                {
                                    koef13 = -1;
                                }
                                else
                                {
                                    koef13 = 1;
                                }
                            }
                            if (Math.Abs(koef13) <= 1)
                            {
                                double angleCGU = Math.Acos(Math.Abs(koef13));
                                double angleCGUUU = Math.Acos(koef13);
                                if (koef13 < 0)
                                {
                                    // Here the signed Acos is added directly. For −0.8 that is
                                    // 2.4981 rad, close to the π − Acos(0.8) = 2.4965 rad that
                                    // phases A and B add for the same factor.
                                    DrawingBranch(65, angle182 + angleCGUUU, Brushes.Red, canVoltage, 2);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Shown only when the C voltage text won't parse; a non-positive parsed value
                // draws nothing for phase C without a message.
                MessageBox.Show("Не определено напряжение по фазе C");
            }
            #endregion

        }

        /// <summary>
        /// построение векторной диаграммы автоотчет
        /// </summary>
        public void DrawingVectorDiagramm(Canvas canVoltage)
        {
            // The report variant draws onto the canvas passed in, not the class's own canVoltage
            // field, while the reference branches still go to cnVoltage and cnCurrent.
            canVoltage.Children.Clear();

            // Sizes come from the declared Width rather than the rendered ActualWidth used by the
            // other method, with the same halving for the current canvas.
            DrawingBranchPresentAutomaticReport(cnVoltage.Width, 0, Brushes.Blue, cnVoltage, 1);
            DrawingBranchPresentAutomaticReport(cnCurrent.Width / 2, 0, Brushes.Blue, cnCurrent, 1);

            #region  Напряжение
            // Напряжения фаз
            string name1 = "Напряжение фазы А";
            string name2 = "Напряжение фазы В";
            string name3 = "Напряжение фазы С";
            string dataChar1 = string.Empty;
            string dataChar2 = string.Empty;
            string dataChar3 = string.Empty;
            dataChar1 = ValueForName(name1);
            dataChar2 = ValueForName(name2);
            dataChar3 = ValueForName(name3);
            if (string.IsNullOrEmpty(dataChar1) && string.IsNullOrEmpty(dataChar3) && string.IsNullOrEmpty(dataChar2))
            {
                MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }
            #endregion
            #region Токи
            // Токи фаз
            string name4 = "Ток фазы А";
            string name5 = "Ток фазы В";
            string name6 = "Ток фазы С";
            string dataChar4 = string.Empty;
            string dataChar5 = string.Empty;
            string dataChar6 = string.Empty;
            dataChar4 = ValueForName(name4);
            dataChar5 = ValueForName(name5);
            dataChar6 = ValueForName(name6);
            if (string.IsNullOrEmpty(dataChar4) && string.IsNullOrEmpty(dataChar5) && string.IsNullOrEmpty(dataChar6))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            #endregion
            #region Коэф мощности
            // Коэффициенты фаз
            string name7 = "Коэффициент мощности фазы A";
            string name8 = "Коэффициент мощности фазы B";
            string name9 = "Коэффициент мощности фазы C";
            string koefName1 = string.Empty;
            string koefName2 = string.Empty;
            string koefName3 = string.Empty;
            koefName1 = ValueForName(name7);
            koefName2 = ValueForName(name8);
            koefName3 = ValueForName(name9);
            if (string.IsNullOrEmpty(koefName1) && string.IsNullOrEmpty(koefName2) && string.IsNullOrEmpty(koefName3))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            #endregion
            // Определение углов
            string name16 = ValueForName("Угол между напряжениями Фазы B и Фазы A ");
            string name17 = ValueForName("Угол между напряжениями Фазы C и Фазы A ");
            string name18 = ValueForName("Угол между напряжениями Фазы C и Фазы B ");

            double V1 = Convert.ToDouble(dataChar4);
            double V2 = Convert.ToDouble(dataChar5);
            double V3 = Convert.ToDouble(dataChar6);

            double koef11 = Convert.ToDouble(koefName1);
            double koef12 = Convert.ToDouble(koefName2);
            double koef13 = Convert.ToDouble(koefName3);

            double angle16;
            if (!double.TryParse(name16, out angle16))
            { angle16 = 0.00; }

            double angle17;
            if (!double.TryParse(name17, out angle17))
            { angle17 = 0.00; }
            double angle18;
            if (!double.TryParse(name18, out angle18))
            { angle18 = 0.00; }
            // angleA starts as the B–A angle but is overwritten in the phase C block before it is
            // used.
            double angleA = angle16;
            string reactivePower = ValueForName("Реактивная мощность");
            string activePower = ValueForName("Активная мощность");

            double reactivePowerdouble;
            if (!double.TryParse(reactivePower, out reactivePowerdouble))
            {
                MessageBox.Show("Не определена реактивная мощность");
                return;
            }

            double activePowerdouble;
            if (!double.TryParse(activePower, out activePowerdouble))
            {
                MessageBox.Show("Не определена активная мощность");
                return;
            }
            double voltageEu1 = Convert.ToDouble(dataChar1);
            double voltageEu2 = Convert.ToDouble(dataChar2);
            double voltageEu3 = Convert.ToDouble(dataChar3);

            // Any phase under 5 volts forces the defaults 240° for C–A and 120° for B–A; angle18
            // depends on which low phase is checked last.
            if (Math.Abs(voltageEu1) < 5)
            {
                angle17 = 240; angle16 = 120;
            }

            if (Math.Abs(voltageEu2) < 5)
            {
                angle17 = 240; angle16 = 120; angle18 = 120;
            }

            if (Math.Abs(voltageEu3) < 5)
            {
                angle17 = 240; ; angle16 = 120; angle18 = 240;
            }

            double Vc, Va;

            if (double.TryParse(dataChar1, out Va))
            {
                if (Va > 0)
                {
                    double Vbead = 1.57;
                    double acVolA = Convert.ToDouble(ValueForName("Активная мощность фазы А"));
                    double reactiveVolA = Convert.ToDouble(ValueForName("Реактивная мощность фазы А"));

                    // UA is fixed at 1.57 rad here as well, passed as a literal alongside Vbead.
                    DrawingBranchText(130, 1.57, Brushes.Yellow, canVoltage, "UA");
                    DrawingBranchAutomaticReport(130, 1.57, Brushes.Yellow, canVoltage, 2);//физ угол

                    if (Math.Abs(V1) > 0)
                    {
                        // Instead of clamping, each case also requires |factor| ≤ 1. A factor of
                        // 1.02 therefore draws no current for this phase at all, where the other
                        // method would draw it at zero shift.
                        if ((reactiveVolA >= 0) && (acVolA > 0) && (Math.Abs(V1) > 0) && (Math.Abs(koef11) <= 1))
                        {
                            double angleAGUU = (Math.Acos(Math.Abs(koef11)));
                            double angleAGUUU = Math.Acos(koef11);
                            DrawingBranchAutomaticReport(65, Vbead - angleAGUU, Brushes.Yellow, canVoltage, 2);
                        }

                        if ((reactiveVolA < 0) && (acVolA > 0) && (Math.Abs(V1) > 0) && (Math.Abs(koef11) <= 1))
                        {
                            double angleAGUU = (Math.Acos(Math.Abs(koef11)));
                            double angleAGUUU = Math.Acos(koef11);
                            DrawingBranchAutomaticReport(65, Vbead + angleAGUU, Brushes.Yellow, canVoltage, 2);
                        }
                        // Same negative-active placement as the other method: start at UA + π −
                        // shift, with 0 and negative factors replaced. For −0.5 this gives −0.5228
                        // rad, drawn with weight 5.
                        if ((reactiveVolA > 0) && (acVolA < 0) && (Math.Abs(V1) > 0) && (Math.Abs(koef11) <= 1))
                        {
                            double angleAGUU = (Math.Acos(Math.Abs(koef11)));
                            double angleAGUU1 = (3.14 - angleAGUU) * 180 / 3.14;
                            double angleAGUUU = 0;
                            angleAGUUU = Vbead + 3.14 - angleAGUU;

                            double angleAGUUU1 = angleAGUUU * 180 / 3.14;
                            if (koef11 == 0)
                            {
                                angleAGUUU = Vbead - angleAGUU; ;
                            }
                            if ((koef11 != 0) && (koef11 < 0))
                            {
                                angleAGUUU = -Vbead + angleAGUU;
                            }
                            DrawingBranchAutomaticReport(65, angleAGUUU, Brushes.Yellow, canVoltage, 5);
                        }
                        // Only a negative factor is drawn here. For −0.8 the current sits at
                        // 4.0665 rad.
                        if ((reactiveVolA < 0) && (acVolA < 0) && (Math.Abs(V1) > 0) && (Math.Abs(koef11) <= 1))
                        {
                            double angleAGUUU = Math.Acos(koef11);
                            double angleAGUU = (Math.Acos(Math.Abs(koef11)));
                            if (koef11 < 0)
                            {
                                DrawingBranchAutomaticReport(65, Vbead + (3.14 - angleAGUU), Brushes.Yellow, canVoltage, 2);
                            }
                        }
                    }

                }
            }
            // The phase C block below reads angle17 as radians, and this is the only place
            // it is converted. Keep this step ahead of the phase C block.
            angle17 = 3.14 * angle17 / 180;
            double Vb;
            if (double.TryParse(dataChar2, out Vb))
            {
                double acVolB = Convert.ToDouble(ValueForName("Активная мощность фазы В"));
                double reactiveVolB = Convert.ToDouble(ValueForName("Реактивная мощность фазы В"));
                if (Vb > 0)
                {
                    // UB is placed by subtracting the B–A angle in radians from UA's 1.57. The
                    // default 120° gives 1.57 − 2.0933 = −0.5233 rad.
                    double Uabm = 3.14 * angle16 / 180;
                    Vc = 1.57 - Uabm;
                    DrawingBranchText(130, Vc, Brushes.Green, canVoltage, "UB");
                    DrawingBranchAutomaticReport(130, Vc, Brushes.Green, canVoltage, 2);//физ угол
                    if (Math.Abs(V2) > 0)
                    {
                        // The four phase B cases match the other method's offsets, now applied
                        // around this −0.5233-style UB angle.
                        if ((reactiveVolB >= 0) && (acVolB > 0) && (Math.Abs(V2) > 0) && (Math.Abs(koef12) <= 1))
                        {
                            double angleBGUU = Math.Acos(koef12);
                            DrawingBranchAutomaticReport(65, Vc - angleBGUU, Brushes.Green, canVoltage, 2);
                        }
                        if ((reactiveVolB < 0) && (acVolB > 0) && (Math.Abs(V2) > 0) && (Math.Abs(koef12) <= 1))
                        {
                            double angleBGUU = (Math.Acos(Math.Abs(koef12)));
                            double angleBGUUU = Math.Acos(koef12);
                            DrawingBranchAutomaticReport(65, Vc + angleBGUU, Brushes.Green, canVoltage, 2);
                        }
                        if ((reactiveVolB > 0) && (acVolB < 0) && (Math.Abs(V2) > 0) && (Math.Abs(koef12) <= 1))
                        {
                            double angleBGU = (Math.Acos(Math.Abs(koef12)));
                            double angleBGUUU = Vc + (3.14 + angleBGU);
                            // For a factor of 0.5 with negative active power: −0.5233 + 3.14 +
                            // 1.0472 = 3.6639 rad.
                            DrawingBranchAutomaticReport(65, angleBGUUU, Brushes.Green, canVoltage, 2);
                        }
                        if ((reactiveVolB < 0) && (acVolB < 0) && (Math.Abs(V2) > 0) && (Math.Abs(koef12) <= 1))
                        {
                            double angleBGUUU = Math.Acos(koef12);
                            double angleBGUU = Math.Acos(Math.Abs(koef12));
                            // Both powers negative gives UB + π − shift; a factor of 0.8 yields
                            // −0.5233 + 2.4965 = 1.9732 rad, drawn for either sign of the factor.
                            DrawingBranchAutomaticReport(65, Vc + (3.14 - angleBGUU), Brushes.Green, canVoltage, 2);
                        }
                    }
                }
            }
            else
            {
                // As in the other method, this message covers only unparsable B voltage text, not
                // a zero reading.
                MessageBox.Show("Не определено напряжение по фазе B");
            }
            double Vd;
            if (double.TryParse(dataChar3, out Vd))
            {
                if (Vd > 0)
                {
                    // The angle17 here is already in radians. UC is placed at 6.28
                    // minus that angle plus 1.57. With the default 240°, 4.186 rad gives 6.28 −
                    // 4.186 + 1.57 = 3.664 rad.
                    double degreeOfOut120to60 = 6.28 - angle17;
                    double Ubin120to60 = +1.57;
                    double degreeOfPrefix = Ubin120to60 + degreeOfOut120to60;
                    angleA = degreeOfPrefix;
                    double angle182 = angleA;
                    DrawingBranchText(130, angle182, Brushes.Red, canVoltage, "UC");
                    DrawingBranchAutomaticReport(130, angle182, Brushes.Red, canVoltage, 2);//физ угол
                    double reactiveVolС = Convert.ToDouble(ValueForName("Реактивная мощность фазы С"));
                    double acVolС = Convert.ToDouble(ValueForName("Активная мощность фазы С"));
                    if (Math.Abs(V3) > 0)
                    {
                        // Positive powers place the C current below UC by Acos of the factor; with
                        // UC at 3.664 and 0.8, that is 3.664 − 0.6435 = 3.0205 rad.
                        if ((reactiveVolС >= 0) && (acVolС > 0) && (Math.Abs(V3) > 0) && (Math.Abs(koef13) <= 1))
                        {
                            double angleCGUUU = Math.Acos(koef13);
                            DrawingBranchAutomaticReport(65, angle182 - angleCGUUU, Brushes.Red, canVoltage, 2);
                        }
                        if ((reactiveVolС < 0) && (acVolС > 0) && (Math.Abs(V3) > 0) && (Math.Abs(koef13) <= 1))
                        {
                            double angleCGUU = (Math.Acos(Math.Abs(koef13)));
                            double angleCGUUU = Math.Acos(koef13);
                            // Negative reactive power adds the shift: 3.664 + 0.6435 = 4.3075 rad
                            // for a factor of 0.8.
                            DrawingBranchAutomaticReport(65, angle182 + angleCGUU, Brushes.Red, canVoltage, 2);
                        }
                        if ((reactiveVolС > 0) && (acVolС < 0) && (Math.Abs(V3) > 0) && (Math.Abs(koef13) <= 1))
                        {
                            double angleCGU = Math.Acos(Math.Abs(koef13));
                            double angleCGUUU = Math.Acos(koef13);
                            // Negative active power with positive reactive power goes half a
                            // circle past UC plus the shift, as for phase B.
                            DrawingBranchAutomaticReport(65, angle182 + (3.14 + angleCGU), Brushes.Red, canVoltage, 2);
                        }
                        if ((reactiveVolС < 0) && (acVolС < 0) && (Math.Abs(V3) > 0) && (Math.Abs(koef13) <= 1))
                        {
                            double angleCGU = Math.Acos(Math.Abs(koef13));
                            double angleCGUUU = Math.Acos(koef13);
                            if (koef13 < 0)
                            {
                                // Only negative factors are drawn, by adding the signed Acos. For
                                // −0.8 that is 3.664 + 2.4981 = 6.1621 rad.
                                DrawingBranchAutomaticReport(65, angle182 + angleCGUUU, Brushes.Red, canVoltage, 2);
                            }
                        }
                    }
                }
            }
            else
            {
                // Reached only when the C voltage text won't parse; by this point A and B may
                // already be drawn, so the diagram stays partial.
                MessageBox.Show("Не определено напряжение по фазе C");
            }

        }


    }
}
