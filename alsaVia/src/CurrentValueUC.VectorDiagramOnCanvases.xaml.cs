/*
 * Draws voltage and current phasor diagrams onto WPF canvases, plus the frame of a power quadrant
 * chart, from readings fetched by name through ValueForName. The three-phase method reads phase
 * voltages, currents, power factors, inter-phase angles and total powers. It stops with a message
 * box when a required group is missing. It then places each voltage vector by its angle and
 * offsets each current vector from it by the arccosine of that phase's power factor, with the
 * direction set by the signs of the phase's active and reactive power. The two single-phase
 * overloads apply the same idea to one phase using total powers, and can add a neutral-current
 * vector. DrawingPower only lays out axes, a circle and labels on canProfil. Angles handed to the
 * drawing helpers are radians built from 1.57, 3.14 and 6.28; voltage vectors are 130 long and
 * current vectors 65.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace alsaVia
{
    /// <summary>
    /// Interaction logic for CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
    {


        /// <summary>
        /// Parameter order is (vector canvas, voltage base canvas, current base canvas), which
        /// differs from the single-phase overload that takes canvases. Only canVoltage is cleared
        /// here; the other two canvases just get a base line drawn on them.
        /// </summary>
        public void DrawingVectorDiagramm(Canvas canVoltage, Canvas cnVoltage, Canvas cnCurrent)
        {
            canVoltage.Children.Clear();
            // Base lines at angle 0 with thickness 1: the voltage one spans the full canvas width,
            // the current one half of it.
            DrawingBranchPresentAutomaticReport(cnVoltage.Width, 0, Brushes.Blue, cnVoltage, 1);
            DrawingBranchPresentAutomaticReport(cnCurrent.Width / 2, 0, Brushes.Blue, cnCurrent, 1);
            string NameOFParameterVoltage1 = "Напряжение фазы А";
            string NameOFParameterVoltage2 = "Напряжение фазы В";
            string NameOFParameterVoltage3 = "Напряжение фазы С";

            string Voltage1 = string.Empty;
            string Voltage2 = string.Empty;
            string Voltage3 = string.Empty;
            // Each group check below stops the method only when all three readings are empty, so
            // one readable phase is enough to continue.
            Voltage1 = ValueForName(NameOFParameterVoltage1);
            Voltage2 = ValueForName(NameOFParameterVoltage2);
            Voltage3 = ValueForName(NameOFParameterVoltage3);
            if (string.IsNullOrEmpty(Voltage1) && string.IsNullOrEmpty(Voltage3) && string.IsNullOrEmpty(Voltage2))
            {
                MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }
            string NameOFParameterCurrent1 = "Ток фазы А";
            string NameOFParameterCurrent2 = "Ток фазы В";
            string NameOFParameterCurrent3 = "Ток фазы С";

            string Current1 = string.Empty;
            string Current2 = string.Empty;
            string Current3 = string.Empty;
            Current1 = ValueForName(NameOFParameterCurrent1);
            Current2 = ValueForName(NameOFParameterCurrent2);
            Current3 = ValueForName(NameOFParameterCurrent3);
            if (string.IsNullOrEmpty(Current1) && string.IsNullOrEmpty(Current2) && string.IsNullOrEmpty(Current3))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            string Cos1 = "Коэффициент мощности фазы A";
            string Cos2 = "Коэффициент мощности фазы B";
            string Cos3 = "Коэффициент мощности фазы C";


            string cosinus1 = string.Empty;
            string cosinus2 = string.Empty;
            string cosinus3 = string.Empty;
            // Power factors form a third required group with the same all-empty rule.
            cosinus1 = ValueForName(Cos1);
            cosinus2 = ValueForName(Cos2);
            cosinus3 = ValueForName(Cos3);
            if (string.IsNullOrEmpty(cosinus1) && string.IsNullOrEmpty(cosinus2) && string.IsNullOrEmpty(cosinus3))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            // The angles are read in degrees, and the lookup names are passed exactly as written,
            // including the trailing space.
            string strCornerVoltage2 = ValueForName("Угол между напряжениями Фазы B и Фазы A ");//в градусах
            string strCornerVoltage3 = ValueForName("Угол между напряжениями Фазы C и Фазы A ");
            string strCornerVoltage32 = ValueForName("Угол между напряжениями Фазы C и Фазы B ");
            // A failed parse leaves the value at 0. A current of 0 later suppresses that phase's
            // current vector, and a factor of 0 gives φ = π/2.
            double.TryParse(Current1, out double current1);
            double.TryParse(Current2, out double current2);
            double.TryParse(Current3, out double current3);
            double.TryParse(cosinus1, out double cosinusA);
            double.TryParse(cosinus2, out double cosinusB);
            double.TryParse(cosinus3, out double cosinusC);



            double QBA, QCA, ActQCB;
            // Angles that do not parse fall back to 0 degrees before the low-voltage override
            // below.
            if (!double.TryParse(strCornerVoltage3, out QCA)) QCA = 0;
            if (!double.TryParse(strCornerVoltage2, out QBA)) QBA = 0;
            if (!double.TryParse(strCornerVoltage32, out ActQCB)) ActQCB = 0;


            double cornerBA = QBA;
            double cornerCA = QCA;
            var cornerCB = ActQCB;
            string reacivePower = ValueForName("Реактивная мощность");
            string activePower = ValueForName("Активная мощность");
            double reactiveDouble;
            // The total powers must parse or the method returns before drawing any vector, unlike
            // the per-phase readings above, which silently become 0.
            if (!double.TryParse(reacivePower, out reactiveDouble))
            {
                MessageBox.Show("Не определена реактивная мощность");
                return;
            }
            double activeDouble;
            if (!double.TryParse(activePower, out activeDouble))
            {
                MessageBox.Show("Не определена активная мощность");
                return;
            }

            double.TryParse(Voltage1, out double voltageValueA);
            double.TryParse(Voltage2, out double voltageValueB);
            double.TryParse(Voltage3, out double voltageValueC);
            // Any phase whose voltage is below 5 in magnitude (including one that failed to parse
            // and became 0) replaces the measured angles with the symmetric 120°/240° layout. The
            // checks run in order, so a later match overwrites an earlier one. Example: voltageB =
            // 0 sets cornerCA = 240 and cornerBA = 120.
            if (Math.Abs(voltageValueA) < 5) { cornerCA = 240; cornerBA = 120; }
            if (Math.Abs(voltageValueB) < 5) { cornerCA = 240; cornerCB = 120; cornerBA = 120; }
            if (Math.Abs(voltageValueC) < 5) { cornerCA = 240; cornerBA = 120; cornerCB = 240; }
            // Phase A is drawn only when its voltage parses and is positive; unlike phases B and
            // C, no message is shown when it does not parse.
            if (double.TryParse(Voltage1, out double voltageA) && voltageA > 0)
            {
                // UA is the reference vector, pointing at 1.57 rad; the current offsets below are
                // taken from it.
                double radianCurrentA = 1.57;
                double activePowerPhaseA = Convert.ToDouble(ValueForName("Активная мощность фазы А"));
                double reactivePowerPhaseA = Convert.ToDouble(ValueForName("Реактивная мощность фазы А"));



                DrawingBranchText(130, 1.57, Brushes.Yellow, canVoltage, "UA");
                DrawingBranchAutomaticReport(130, 1.57, Brushes.Yellow, canVoltage, 2);
                // A zero current draws no current vector; only UA and its label remain.
                if (Math.Abs(current1) > 0)
                {
                    // With P > 0 and Q ≥ 0, φ is subtracted from UA, and Q = 0 falls into this
                    // branch. Example: cos 0.8 gives φ = acos(0.8) = 0.6435, so the vector is
                    // drawn at 1.57 − 0.6435 = 0.9265 rad.
                    if (reactivePowerPhaseA >= 0 && activePowerPhaseA > 0 && Math.Abs(current1) > 0 && Math.Abs(cosinusA) <= 1)
                    {
                        double acosA = Math.Acos(Math.Abs(cosinusA));

                        DrawingBranchAutomaticReport(65, radianCurrentA - acosA, Brushes.Yellow, canVoltage, 2);
                    }
                    // With P > 0 and Q < 0, φ is added instead, putting the current on the other
                    // side of UA.
                    if (reactivePowerPhaseA < 0 && activePowerPhaseA > 0 && Math.Abs(current1) > 0 && Math.Abs(cosinusA) <= 1)
                    {
                        double acosA = Math.Acos(Math.Abs(cosinusA));

                        DrawingBranchAutomaticReport(65, radianCurrentA + acosA, Brushes.Yellow, canVoltage, 2);
                    }
                    // With P < 0 and Q > 0, the base angle is UA + π + φ. That base is replaced
                    // when cos is exactly 0 (UA − φ) or negative (−UA + φ). This branch also uses
                    // line thickness 5 instead of 2.
                    if (reactivePowerPhaseA > 0 && activePowerPhaseA < 0 && Math.Abs(current1) > 0 && Math.Abs(cosinusA) <= 1)
                    {
                        double acosA = Math.Acos(Math.Abs(cosinusA));
                        double angleFinish = radianCurrentA + 3.14 + acosA;
                        if (cosinusA == 0)
                            angleFinish = radianCurrentA - acosA;
                        if (cosinusA != 0 && cosinusA < 0)
                            angleFinish = -radianCurrentA + acosA;
                        DrawingBranchAutomaticReport(65, angleFinish, Brushes.Yellow, canVoltage, 5);

                    }
                    // With both powers negative, a vector is drawn only when the factor itself is
                    // negative, at UA + (3.14 − φ). Example: cos −0.5 gives φ = acos(0.5) =
                    // 1.0472, so 1.57 + 2.0928 = 3.6628 rad. When P is exactly 0, none of the four
                    // branches match and no current is drawn.
                    if (reactivePowerPhaseA < 0 && activePowerPhaseA < 0 && Math.Abs(current1) > 0 && Math.Abs(cosinusA) <= 1)
                    {
                        double acosA = Math.Acos(Math.Abs(cosinusA));
                        if (cosinusA < 0)
                        {
                            DrawingBranchAutomaticReport(65, radianCurrentA + (3.14 - acosA), Brushes.Yellow, canVoltage, 2);
                        }
                    }
                }
            }
            // cornerCA is converted from degrees to radians here, before phase B, so phase C
            // always reads radians.
            cornerCA = cornerCA * 3.14 / 180;
            // If the phase B voltage text does not parse, a message is shown and drawing continues
            // with phase C.
            if (double.TryParse(Voltage2, out double voltageB))
            {
                // Phase B's powers are read before the voltage > 0 check, so unreadable text
                // throws even when UB would not be drawn.
                double activePowerPhaseB = Convert.ToDouble(ValueForName("Активная мощность фазы В"));
                double reactivePowerPhaseB = Convert.ToDouble(ValueForName("Реактивная мощность фазы В"));
                if (voltageB > 0)
                {
                    // UB is placed at UA minus the B–A angle. Example: 120° gives 3.14 × 120 / 180
                    // = 2.0933 rad, so UB sits at 1.57 − 2.0933 = −0.5233 rad.
                    double angleCurrentB = 3.14 * cornerBA / 180;
                    double angleFinish = 1.57 - (angleCurrentB);
                    DrawingBranchText(130, angleFinish, Brushes.Green, canVoltage, "UB");
                    DrawingBranchAutomaticReport(130, angleFinish, Brushes.Green, canVoltage, 2);




                    if (Math.Abs(current2) > 0)
                    {
                        // This branch takes the arccosine of the signed factor, while the other
                        // phase B branches use its absolute value.
                        if (reactivePowerPhaseB >= 0 && activePowerPhaseB > 0 && Math.Abs(current2) > 0 && Math.Abs(cosinusB) <= 1)
                        {
                            double acosB = Math.Acos(cosinusB);
                            DrawingBranchAutomaticReport(65, angleFinish - acosB, Brushes.Green, canVoltage, 2);

                        }
                        if (reactivePowerPhaseB < 0 && activePowerPhaseB > 0 && Math.Abs(current2) > 0 && Math.Abs(cosinusB) <= 1)
                        {
                            double acosB = Math.Acos(Math.Abs(cosinusB));

                            DrawingBranchAutomaticReport(65, angleFinish + acosB, Brushes.Green, canVoltage, 2);

                        }
                        // With P < 0 and Q > 0, the current is turned half a turn plus φ from UB.
                        // Unlike phase A, there is no special case for the factor's sign or zero,
                        // and the thickness stays 2.
                        if (reactivePowerPhaseB > 0 && activePowerPhaseB < 0 && Math.Abs(current2) > 0 && Math.Abs(cosinusB) <= 1)
                        {
                            double acosB = Math.Acos(Math.Abs(cosinusB));
                            double angleFinish2 = angleFinish + (3.14 + acosB);

                            DrawingBranchAutomaticReport(65, angleFinish2, Brushes.Green, canVoltage, 2);

                        }
                        // With both powers negative, phase B draws for any sign of the factor, at
                        // UB + (3.14 − φ). Phase A requires a negative factor here.
                        if (reactivePowerPhaseB < 0 && activePowerPhaseB < 0 && Math.Abs(current2) > 0 && Math.Abs(cosinusB) <= 1)
                        {
                            double acosB = Math.Acos(Math.Abs(cosinusB));
                            DrawingBranchAutomaticReport(65, angleFinish + (3.14 - acosB), Brushes.Green, canVoltage, 2);
                        }
                    }
                }
            }
            else
                MessageBox.Show("Не определено напряжение по фазе B");

            // Like phase B, a phase C voltage that does not parse produces a message, and UC is
            // drawn only for a positive value.
            if (double.TryParse(Voltage3, out double voltageC))
            {
                if (voltageC > 0)
                {
                    // UC is placed at 2π − (C–A angle) + π/2. For example, 240° is 4.186 rad after
                    // conversion, giving 6.28 − 4.186 + 1.57 = 3.664 rad. This expects cornerCA to
                    // be in radians already (converted before phase B).
                    double anglePhaseCB = 6.28 - cornerCA + 1.57;
                    DrawingBranchText(130, anglePhaseCB, Brushes.Red, canVoltage, "UC");
                    DrawingBranchAutomaticReport(130, anglePhaseCB, Brushes.Red, canVoltage, 2);


                    // Unlike phase B, phase C's powers are read only after the voltage has been
                    // found positive.
                    double reactivePowerPhaseC = Convert.ToDouble(ValueForName("Реактивная мощность фазы С"));
                    double activePowerPhaseC = Convert.ToDouble(ValueForName("Активная мощность фазы С"));
                    if (Math.Abs(current3) > 0)
                    {
                        // As in phase B's first branch, the signed factor goes into Math.Acos
                        // here.
                        if (reactivePowerPhaseC >= 0 && activePowerPhaseC > 0 && Math.Abs(current3) > 0 && Math.Abs(cosinusC) <= 1)
                        {
                            double acosC = Math.Acos(cosinusC);
                            DrawingBranchAutomaticReport(65, anglePhaseCB - acosC, Brushes.Red, canVoltage, 2);

                        }
                        if (reactivePowerPhaseC < 0 && activePowerPhaseC > 0 && Math.Abs(current3) > 0 && Math.Abs(cosinusC) <= 1)
                        {
                            double acosC = Math.Acos(Math.Abs(cosinusC));
                            DrawingBranchAutomaticReport(65, anglePhaseCB + acosC, Brushes.Red, canVoltage, 2);

                        }
                        if (reactivePowerPhaseC > 0 && activePowerPhaseC < 0 && Math.Abs(current3) > 0 && Math.Abs(cosinusB) <= 1)
                        {
                            double acosC = Math.Acos(Math.Abs(cosinusC));
                            // The current is placed at UC plus π plus φ; the offset uses the
                            // absolute value of phase C's factor.
                            DrawingBranchAutomaticReport(65, anglePhaseCB + (3.14 + acosC), Brushes.Red, canVoltage, 2);

                        }
                        // With both powers negative, phase C draws only for a negative factor, at
                        // UC + acos(cos). Example: cos −0.5 gives acos = 2.0944, added to UC.
                        if (reactivePowerPhaseC < 0 && activePowerPhaseC < 0 && Math.Abs(current3) > 0 && Math.Abs(cosinusC) <= 1)
                        {
                            double acosC = Math.Acos(cosinusC);
                            if (cosinusC < 0)
                            {
                                DrawingBranchAutomaticReport(65, anglePhaseCB + acosC, Brushes.Red, canVoltage, 2);
                                return;
                            }
                        }
                    }
                }
            }
            else
                MessageBox.Show("Не определено напряжение по фазе C");
        }
        /// <summary>
        /// Uses the control's own canVoltage, cnVoltage and cnCurrent, and sizes the base lines
        /// from ActualWidth, so the canvases must already be laid out for those lines to have
        /// length.
        /// </summary>
        public void DrawingVectorDiagramm1Phaze()
        {
            canVoltage.Children.Clear();
            DrawingBranchPresent(cnVoltage.ActualWidth, 0, Brushes.Blue, cnVoltage, 1);
            DrawingBranchPresent(cnCurrent.ActualWidth / 2, 0, Brushes.Blue, cnCurrent, 1);
            string NameOFParameterVoltageSingle1 = "Напряжение фазы";

            string VoltageSingle1 = ValueForName(NameOFParameterVoltageSingle1);
            string Voltage2 = "0";
            string Voltage3 = "0";
            if (string.IsNullOrEmpty(VoltageSingle1) && string.IsNullOrEmpty(Voltage3) && string.IsNullOrEmpty(Voltage2))
            {
                MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }
            string NameOFParameterCurrentSingle1 = "Ток фазы";

            string CurrentSingle1 = ValueForName(NameOFParameterCurrentSingle1);
            string Current2 = "0";
            string Current3 = "0";
            if (string.IsNullOrEmpty(CurrentSingle1) && string.IsNullOrEmpty(Current2) && string.IsNullOrEmpty(Current3))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            string Cosinus1Single1 = "Общий коэффициент мощности";

            string cosinusSingle1 = ValueForName(Cosinus1Single1);
            string Cosinus2 = "0";
            string Cosinus3 = "0";
            if (string.IsNullOrEmpty(cosinusSingle1) && string.IsNullOrEmpty(Cosinus2) && string.IsNullOrEmpty(Cosinus3))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            double currentSingle1 = Convert.ToDouble(CurrentSingle1);
            double cosinusSingle = Convert.ToDouble(cosinusSingle1);

            // In the single-phase diagram, the quadrant is chosen from these total powers rather
            // than per-phase ones.
            string reacivePower = ValueForName("Реактивная мощность");
            string activePower = ValueForName("Активная мощность");
            double reactiveDouble;
            if (!double.TryParse(reacivePower, out reactiveDouble))
            {
                MessageBox.Show("Не определена реактивная мощность");
                return;
            }
            double activeDouble;
            if (!double.TryParse(activePower, out activeDouble))
            {
                MessageBox.Show("Не определена активная мощность");
                return;
            }
            // Everything below, including the neutral vector, needs voltage text that parses; the
            // neutral vector does not additionally need a positive voltage.
            if (double.TryParse(VoltageSingle1, out double voltageA))
            {
                if (voltageA > 0)
                {
                    
                    DrawingBranchText(130, 1.57, Brushes.Yellow, canVoltage, "UA");
                    DrawingBranch(130, 1.57, Brushes.Yellow, canVoltage, 2);
                    if (Math.Abs(currentSingle1) > 0)
                    {
                        // The direction depends only on the sign of Q: φ is subtracted when Q ≥ 0
                        // with P > 0, or Q > 0 with P < 0, and added when Q < 0. P = 0, or P < 0
                        // with Q = 0, draws nothing.
                        if (reactiveDouble >= 0 && activeDouble > 0 && Math.Abs(currentSingle1) > 0)
                        {
                            // A factor outside [−1, 1] cannot go through Math.Acos, so the factor
                            // is recomputed as phase A active power over phase A full power.
                            // Example: 800 / 1000 gives 0.8, so φ = 0.6435 and the vector is drawn
                            // at 0.9265 rad.
                            if (Math.Abs(cosinusSingle) <= 1)
                            {
                                double acosA = Math.Acos(cosinusSingle);
                                DrawingBranch(65, 1.57 - acosA, Brushes.Yellow, canVoltage, 2);
                            }
                            else
                            {

                                string fullPhasePowerA = ValueForName("Полная мощность фазы А");
                                string activePhasePowerA = ValueForName("Активная мощность фазы А");
                                double fullPowerPhaseA = Convert.ToDouble(fullPhasePowerA);
                                // A full power of 0 makes this ratio infinite or NaN, and
                                // Math.Acos then returns NaN.
                                cosinusSingle = Convert.ToDouble(activePhasePowerA) / fullPowerPhaseA;
                                double acosA = Math.Acos(cosinusSingle);
                                DrawingBranch(65, 1.57 - acosA, Brushes.Yellow, canVoltage, 2);
                            }
                        }
                        // Negative Q puts the current on the far side of UA, at 1.57 + φ.
                        if (reactiveDouble < 0 && activeDouble > 0 && Math.Abs(currentSingle1) > 0)
                        {
                            if (Math.Abs(cosinusSingle) <= 1)
                            {
                                double acosA = Math.Acos(cosinusSingle);

                                DrawingBranch(65, 1.57 + acosA, Brushes.Yellow, canVoltage, 2);


                            }
                            else
                            {

                                string fullPhasePowerA = ValueForName("Полная мощность фазы А");
                                string activePhasePowerA = ValueForName("Активная мощность фазы А");
                                double fullPowerPhaseA = Convert.ToDouble(fullPhasePowerA);
                                cosinusSingle = Convert.ToDouble(activePhasePowerA) / fullPowerPhaseA;
                                double acosA = Math.Acos(cosinusSingle);
                                DrawingBranch(65, 1.57 + acosA, Brushes.Yellow, canVoltage, 2);
                            }
                        }
                        // In the P < 0 branches, only the upper bound of the factor is checked. A
                        // negative factor gives φ above π/2, for example −0.5 gives 2.0944, so
                        // 1.57 − 2.0944 = −0.5244 rad.
                        if (reactiveDouble > 0 && activeDouble < 0 && Math.Abs(currentSingle1) > 0)
                        {
                            if (cosinusSingle <= 1)
                            {
                                double acosA = Math.Acos(cosinusSingle);

                                DrawingBranch(65, 1.57 - acosA, Brushes.Yellow, canVoltage, 2);

                            }
                            else
                            {

                                string fullPhasePowerA = ValueForName("Полная мощность фазы А");
                                string activePhasePowerA = ValueForName("Активная мощность фазы А");
                                double fullPowerPhaseA = Convert.ToDouble(fullPhasePowerA);
                                cosinusSingle = Convert.ToDouble(activePhasePowerA) / fullPowerPhaseA;
                                double acosA = Math.Acos(cosinusSingle);

                                DrawingBranch(65, 1.57 - acosA, Brushes.Yellow, canVoltage, 2);
                            }
                        }
                        if (reactiveDouble < 0 && activeDouble < 0 && Math.Abs(currentSingle1) > 0)
                        {
                            if (cosinusSingle <= 1)
                            {
                                double acosA = Math.Acos(cosinusSingle);


                                DrawingBranch(65, 1.57 + acosA, Brushes.Yellow, canVoltage, 2);


                            }
                            else
                            {

                                string fullPhasePowerA = ValueForName("Полная мощность фазы А");
                                string activePhasePowerA = ValueForName("Активная мощность фазы А");
                                double fullPowerPhaseA = Convert.ToDouble(fullPhasePowerA);
                                cosinusSingle = Convert.ToDouble(activePhasePowerA) / fullPowerPhaseA;
                                double acosA = Math.Acos(cosinusSingle);


                                DrawingBranch(65, 1.57 + acosA, Brushes.Yellow, canVoltage, 2);
                            }
                        }
                    }
                }
                // A nonzero neutral current is drawn in green at a fixed angle, independent of any
                // measured angle.
                if (double.TryParse(ValueForName("Ток нейтрали"), out double neutralCurrent) && Math.Abs(neutralCurrent) > 0)
                {
                    DrawingBranch(65, 5.756666666666667, Brushes.Green, canVoltage, 2);
                }
            }
        }
        /// <summary>
        /// Same logic as the parameterless overload, but it draws on the canvases passed in, in the
        /// order (vector canvas, current base canvas, voltage base canvas). Base lines use Width,
        /// not ActualWidth, so they follow the declared size even before layout.
        /// </summary>
        public void DrawingVectorDiagramm1Phaze(Canvas canVoltageW, Canvas cnCurrent, Canvas cnVoltage)
        {
            canVoltageW.Children.Clear();
            DrawingBranchPresent(cnVoltage.Width, 0, Brushes.Blue, cnVoltage, 1);
            DrawingBranchPresent(cnCurrent.Width / 2, 0, Brushes.Blue, cnCurrent, 1);
            string NameOFParameterVoltageSingle1 = "Напряжение фазы";

            string VoltageSingle1 = ValueForName(NameOFParameterVoltageSingle1);
            string Voltage2 = "0";
            string Voltage3 = "0";
            if (string.IsNullOrEmpty(VoltageSingle1) && string.IsNullOrEmpty(Voltage3) && string.IsNullOrEmpty(Voltage2))
            {
                MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }
            string NameOFParameterCurrentSingle1 = "Ток фазы";

            string CurrentSingle1 = ValueForName(NameOFParameterCurrentSingle1);
            string Current2 = "0";
            string Current3 = "0";
            if (string.IsNullOrEmpty(CurrentSingle1) && string.IsNullOrEmpty(Current2) && string.IsNullOrEmpty(Current3))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            string Cosinus1Single1 = "Общий коэффициент мощности";

            string cosinusSingle1 = ValueForName(Cosinus1Single1);
            string Cosinus2 = "0";
            string Cosinus3 = "0";
            if (string.IsNullOrEmpty(cosinusSingle1) && string.IsNullOrEmpty(Cosinus2) && string.IsNullOrEmpty(Cosinus3))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            // These conversions throw on non-numeric text, as in the other overload.
            double currentSingle1 = Convert.ToDouble(CurrentSingle1);
            double cosinusSingle = Convert.ToDouble(cosinusSingle1);

            string reacivePower = ValueForName("Реактивная мощность");
            string activePower = ValueForName("Активная мощность");
            double reactiveDouble;
            if (!double.TryParse(reacivePower, out reactiveDouble))
            {
                MessageBox.Show("Не определена реактивная мощность");
                return;
            }
            double activeDouble;
            if (!double.TryParse(activePower, out activeDouble))
            {
                MessageBox.Show("Не определена активная мощность");
                return;
            }
            // As in the parameterless overload, the neutral vector below depends only on the
            // voltage parsing, not on it being positive.
            if (double.TryParse(VoltageSingle1, out double voltageA))
            {
                if (voltageA > 0)
                {

                    DrawingBranchText(130, 1.57, Brushes.Yellow, canVoltageW, "UA");
                    DrawingBranch(130, 1.57, Brushes.Yellow, canVoltageW, 2);
                    if (Math.Abs(currentSingle1) > 0)
                    {
                        if (reactiveDouble >= 0 && activeDouble > 0 && Math.Abs(currentSingle1) > 0)
                        {
                            // A factor outside [−1, 1] is replaced by phase A active over full
                            // power before Math.Acos, the same fallback used in each branch below.
                            if (Math.Abs(cosinusSingle) <= 1)
                            {
                                double acosA = Math.Acos(cosinusSingle);
                                DrawingBranch(65, 1.57 - acosA, Brushes.Yellow, canVoltageW, 2);
                            }
                            else
                            {

                                string fullPhasePowerA = ValueForName("Полная мощность фазы А");
                                string activePhasePowerA = ValueForName("Активная мощность фазы А");
                                double fullPowerPhaseA = Convert.ToDouble(fullPhasePowerA);
                                cosinusSingle = Convert.ToDouble(activePhasePowerA) / fullPowerPhaseA;
                                double acosA = Math.Acos(cosinusSingle);
                                DrawingBranch(65, 1.57 - acosA, Brushes.Yellow, canVoltageW, 2);
                            }
                        }
                        if (reactiveDouble < 0 && activeDouble > 0 && Math.Abs(currentSingle1) > 0)
                        {
                            if (Math.Abs(cosinusSingle) <= 1)
                            {
                                double acosA = Math.Acos(cosinusSingle);

                                DrawingBranch(65, 1.57 + acosA, Brushes.Yellow, canVoltageW, 2);


                            }
                            else
                            {

                                string fullPhasePowerA = ValueForName("Полная мощность фазы А");
                                string activePhasePowerA = ValueForName("Активная мощность фазы А");
                                double fullPowerPhaseA = Convert.ToDouble(fullPhasePowerA);
                                cosinusSingle = Convert.ToDouble(activePhasePowerA) / fullPowerPhaseA;
                                double acosA = Math.Acos(cosinusSingle);
                                DrawingBranch(65, 1.57 + acosA, Brushes.Yellow, canVoltageW, 2);
                            }
                        }
                        // P < 0 branches check only that the factor is at most 1, so a negative
                        // factor yields φ above π/2.
                        if (reactiveDouble > 0 && activeDouble < 0 && Math.Abs(currentSingle1) > 0)
                        {
                            if (cosinusSingle <= 1)
                            {
                                double acosA = Math.Acos(cosinusSingle);

                                DrawingBranch(65, 1.57 - acosA, Brushes.Yellow, canVoltageW, 2);

                            }
                            else
                            {

                                string fullPhasePowerA = ValueForName("Полная мощность фазы А");
                                string activePhasePowerA = ValueForName("Активная мощность фазы А");
                                double fullPowerPhaseA = Convert.ToDouble(fullPhasePowerA);
                                cosinusSingle = Convert.ToDouble(activePhasePowerA) / fullPowerPhaseA;
                                double acosA = Math.Acos(cosinusSingle);

                                DrawingBranch(65, 1.57 - acosA, Brushes.Yellow, canVoltageW, 2);
                            }
                        }
                        if (reactiveDouble < 0 && activeDouble < 0 && Math.Abs(currentSingle1) > 0)
                        {
                            if (cosinusSingle <= 1)
                            {
                                double acosA = Math.Acos(cosinusSingle);


                                DrawingBranch(65, 1.57 + acosA, Brushes.Yellow, canVoltageW, 2);


                            }
                            else
                            {

                                string fullPhasePowerA = ValueForName("Полная мощность фазы А");
                                string activePhasePowerA = ValueForName("Активная мощность фазы А");
                                double fullPowerPhaseA = Convert.ToDouble(fullPhasePowerA);
                                cosinusSingle = Convert.ToDouble(activePhasePowerA) / fullPowerPhaseA;
                                double acosA = Math.Acos(cosinusSingle);


                                DrawingBranch(65, 1.57 + acosA, Brushes.Yellow, canVoltageW, 2);
                            }
                        }
                    }
                }
                // The neutral-current vector uses the same fixed angle and colour as in the other
                // overload.
                if (double.TryParse(ValueForName("Ток нейтрали"), out double neutralCurrent) && Math.Abs(neutralCurrent) > 0)
                {
                    DrawingBranch(65, 5.756666666666667, Brushes.Green, canVoltageW, 2);
                }
            }
        }

        /// <summary>
        /// Adds the chart frame on top of whatever canProfil already holds; nothing is cleared, so
        /// each call stacks another copy.
        /// </summary>
        public void DrawingPower()
        {
            // Horizontal axis across the vertical middle, drawn thinner (0.3) than the vertical
            // one.
            Point PointYminus = new Point(0, canProfil.ActualHeight / 2);
            Point PointYplus = new Point(canProfil.ActualWidth, canProfil.ActualHeight / 2);
            Line LineY = new Line();
            LineY.Stroke = System.Windows.Media.Brushes.Black;
            LineY.StrokeThickness = 0.3;
            LineY.X1 = PointYminus.X;
            LineY.Y1 = PointYminus.Y;
            LineY.X2 = PointYplus.X;
            LineY.Y2 = PointYplus.Y;
            canProfil.Children.Add(LineY);
            // Vertical axis through the horizontal middle, using the default stroke thickness.
            Point PointXplus = new Point(canProfil.ActualWidth / 2, 0);
            Point PointXminus = new Point(canProfil.ActualWidth / 2, canProfil.ActualHeight);
            Line LineX = new Line();
            LineX.Stroke = System.Windows.Media.Brushes.Black;
            LineX.X1 = PointXplus.X;
            LineX.Y1 = PointXplus.Y;
            LineX.X2 = PointXminus.X;
            LineX.Y2 = PointXminus.Y;
            canProfil.Children.Add(LineX);
            // The circle is sized from Width and Height, while the axes use the Actual sizes. A 20
            // margin on each side centres it. Example: a 200-wide canvas gives a 160 circle
            // spanning 20 to 180.
            Ellipse ellipse = new Ellipse();
            ellipse.Stroke = Brushes.Black;
            ellipse.Width = canProfil.Width - 40;
            ellipse.Height = canProfil.Height - 40;
            ellipse.Margin = new Thickness(20);
            canProfil.Children.Add(ellipse);
            // "Q" sits at the top, just right of the vertical axis.
            Label TextRactive = new Label();
            TextRactive.Content = "Q";
            TextRactive.FontFamily = new System.Windows.Media.FontFamily("Arial");
            TextRactive.FontSize = 15;
            canProfil.Children.Add(TextRactive);
            Canvas.SetTop(TextRactive, -1);
            Canvas.SetLeft(TextRactive, canProfil.Width / 2 + 15);
            Label TextActive = new Label();
            TextActive.Content = "P";
            TextActive.FontFamily = new System.Windows.Media.FontFamily("Arial");
            TextActive.FontSize = 15;
            canProfil.Children.Add(TextActive);
            // The top offset is derived from Width rather than Height, so "P" lands just above the
            // horizontal axis only when the canvas is square.
            Canvas.SetTop(TextActive, canProfil.Width / 2 - 30);
            Canvas.SetLeft(TextActive, canProfil.Width - 20);
            Label TextPhaseCos1 = new Label();
            TextPhaseCos1.Content = "I";
            TextPhaseCos1.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");
            TextPhaseCos1.FontSize = 15;
            TextPhaseCos1.FontWeight = FontWeights.Bold;
            canProfil.Children.Add(TextPhaseCos1);
            Canvas.SetTop(TextPhaseCos1, canProfil.Height / 2 - 30);
            Canvas.SetLeft(TextPhaseCos1, canProfil.Width / 2 + 20);
            Label TextPhaseCos2 = new Label();
            TextPhaseCos2.Content = "II";
            TextPhaseCos2.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");
            TextPhaseCos2.FontSize = 15;
            TextPhaseCos2.FontWeight = FontWeights.Bold;
            canProfil.Children.Add(TextPhaseCos2);
            Canvas.SetTop(TextPhaseCos2, canProfil.Height / 2 - 30);
            Canvas.SetLeft(TextPhaseCos2, canProfil.Width / 2 - 40);
            Label TextPhaseCos3 = new Label();
            TextPhaseCos3.Content = "III";
            TextPhaseCos3.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");
            TextPhaseCos3.FontSize = 15;
            TextPhaseCos3.FontWeight = FontWeights.Bold;
            canProfil.Children.Add(TextPhaseCos3);
            Canvas.SetTop(TextPhaseCos3, canProfil.Height / 2 + 20);
            Canvas.SetLeft(TextPhaseCos3, canProfil.Width / 2 - 40);
            Label TextPhaseCos4 = new Label();
            TextPhaseCos4.Content = "IV";
            TextPhaseCos4.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");
            TextPhaseCos4.FontSize = 15;
            TextPhaseCos4.FontWeight = FontWeights.Bold;
            canProfil.Children.Add(TextPhaseCos4);
            Canvas.SetTop(TextPhaseCos4, canProfil.Height / 2 + 20);
            Canvas.SetLeft(TextPhaseCos4, canProfil.Width / 2 + 20);
        }





    }
}
