/*
 * Draws a three-phase vector diagram onto canVoltage from readings fetched as strings through
 * ValueForName by their Russian labels. Phase A's voltage is the reference at 1.57 rad; UB and UC
 * are placed using the measured inter-phase angles. Each current vector is placed at its voltage's
 * angle, turned by the arccosine of that phase's power factor. The side and half-plane of the turn
 * come from the signs of that phase's active and reactive power. The method checks readings and
 * total power first, then draws phases A, B and C in that order, sharing the parsed values and the
 * C–A angle in radians.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DefinitionLibrary;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
    {
        /// <summary>
        /// Voltage vectors always have length 130 and current vectors length 65, so magnitudes only
        /// decide whether a vector is drawn, never how long it is. All angles are radians built
        /// with 3.14 and 1.57 in place of π and π/2.
        /// </summary>
        public void DrawingVectorDiagrammOld2202()
        {
            // Only canVoltage is cleared here, before any reading is checked, so each early return
            // below leaves it empty rather than showing an older diagram.
            canVoltage.Children.Clear();
            DrawingBranchPresent(cnVoltage.ActualWidth, 0, Brushes.Blue, cnVoltage, 1.0);
            DrawingBranchPresent(cnCurrent.ActualWidth / 2, 0, Brushes.Blue, cnCurrent, 1.0);
            string strUA = "Напряжение фазы А";
            string strUB = "Напряжение фазы В";
            string strUC = "Напряжение фазы С";
            string strValueUA = string.Empty;
            string strValueUB = string.Empty;
            string strValueUC = string.Empty;
            strValueUA = ValueForName(strUA);
            strValueUB = ValueForName(strUB);
            strValueUC = ValueForName(strUC);
            // The method stops only when all three phase voltages are empty; with one or two
            // present it goes on, and each missing phase is handled later in its own block.
            if (string.IsNullOrEmpty(strValueUA) && string.IsNullOrEmpty(strValueUC) && string.IsNullOrEmpty(strValueUB))
            {
                MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }
            string strIA = "Ток фазы А";
            string strIB = "Ток фазы В";
            string strIC = "Ток фазы С";
            string strValueIA = string.Empty;
            string strValueIB = string.Empty;
            string strValueIC = string.Empty;
            strValueIA = ValueForName(strIA);
            strValueIB = ValueForName(strIB);
            strValueIC = ValueForName(strIC);
            // The same all-three-empty rule applies to the phase currents; a single missing
            // current later parses to 0, which suppresses that phase's current vector.
            if (string.IsNullOrEmpty(strValueIA) && string.IsNullOrEmpty(strValueIB) && string.IsNullOrEmpty(strValueIC))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            string strPA = "Коэффициент мощности фазы A";
            string strPB = "Коэффициент мощности фазы B";
            string strPC = "Коэффициент мощности фазы C";
            string strValuePA = string.Empty;
            string strValuePB = string.Empty;
            string strValuePC = string.Empty;
            strValuePA = ValueForName(strPA);
            strValuePB = ValueForName(strPB);
            strValuePC = ValueForName(strPC);
            // Same all-three-empty rule for the power factors; a missing one parses to 0, which
            // makes Math.Acos return 1.5708, a quarter turn from its voltage.
            if (string.IsNullOrEmpty(strValuePA) && string.IsNullOrEmpty(strValuePB) && string.IsNullOrEmpty(strValuePC))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }
            // strbb holds the B–A angle, strba the C–A angle and strca the C–B angle, so the
            // variable letters do not follow the phases they hold.
            string strbb = ValueForName("Угол между напряжениями Фазы B и Фазы A ");
            string strba = ValueForName("Угол между напряжениями Фазы C и Фазы A ");
            string strca = ValueForName("Угол между напряжениями Фазы C и Фазы B ");
            // double.TryParse sets its output to 0 when parsing fails, so unreadable currents and
            // power factors enter the drawing logic as 0.
            double dblIA; double.TryParse(strValueIA, out dblIA);
            double dblIB; double.TryParse(strValueIB, out dblIB);
            double dblIC; double.TryParse(strValueIC, out dblIC);
            double dblPA; double.TryParse(strValuePA, out dblPA);
            double dblPB; double.TryParse(strValuePB, out dblPB);
            double dblPC; double.TryParse(strValuePC, out dblPC);
            double dblbb, dblba, dblca;
            // An unreadable angle is set to 0 explicitly, which places the dependent voltage
            // vector as if it had no offset from phase A.
            if (!double.TryParse(strba, out dblba))
            {
                dblba = 0.0;

            }
            if (!double.TryParse(strbb, out dblbb))
            {
                dblbb = 0.0;
            }
            if (!double.TryParse(strca, out dblca))
            {
                dblca = 0.0;
            }
            // C–A angle from degrees to radians: 120° gives 3.14 * 120 / 180 = 2.0933.
            double dbla = 3.14 * dblba / 180;
            //Реактивная мощность
            string strValueQ = ValueForName("Реактивная мощность");
            string strValueW = ValueForName("Активная мощность");
            double dblQ, dblW;
            // Both total reactive and total active power must parse as numbers; otherwise a
            // message is shown and nothing is drawn, even though the phase readings passed.
            if (!double.TryParse(strValueQ, out dblQ))
            {
                MessageBox.Show("Не определена реактивная мощность");
                return;
            }
            if (!double.TryParse(strValueW, out dblW))
            {
                MessageBox.Show("Не определена активная мощность");
                return;
            }
            dblW = Convert.ToDouble(strValueW);
            double dblUA; double.TryParse(strValueUA, out dblUA);
            double dblUB; double.TryParse(strValueUB, out dblUB);
            double dblUC; double.TryParse(strValueUC, out dblUC);
            double cfaP, cfaI;
            // UA is drawn at 1.57 rad whatever the angle readings say; if UA is unreadable or not
            // positive, phase A is skipped silently, with no message.
            if (double.TryParse(strValueUA, out cfaP) && cfaP > 0)
            {
                double BaseU = 1.57; // base coordinate for for adding at value angle
                // The signs of these two phase powers choose which of the four placements below
                // the IA vector gets.
                double dblPAphase; double.TryParse(ValueForName("Активная мощность фазы А"), out dblPAphase);
                double dblQAphase; double.TryParse(ValueForName("Реактивная мощность фазы А"), out dblQAphase);
                DrawingBranchText(130, 1.57, Brushes.Yellow, canVoltage, "UA");
                DrawingBranch(130, 1.57, Brushes.Yellow, canVoltage, 2);
                // IA's magnitude is only a gate: a zero or unreadable current draws no current
                // vector for phase A.
                if (Math.Abs(dblIA) > 0.0)
                {
                    // Active power above 0 and reactive power 0 or above: the current is turned
                    // back from UA by cfa; a factor of 0.5 gives Acos = 1.0472 and an angle of
                    // 1.57 − 1.0472 = 0.5228.
                    if (dblQAphase >= 0.0 && dblPAphase > 0.0 && Math.Abs(dblIA) > 0.0)
                    {
                        // The factor is clamped to ±1 because Math.Acos returns NaN outside [−1,
                        // 1], which would give DrawingBranch an invalid angle.
                        if (Math.Abs(dblPA) > 1.0)
                        {
                            if (dblPA < 0.0)
                            {
                                dblPA = -1.0;
                            }
                            else
                            {
                                dblPA = 1.0;
                            }
                        }
                        if (Math.Abs(dblPA) <= 1.0)
                        {
                            double cfa = Math.Acos(Math.Abs(dblPA));
                            DrawingBranch(65, BaseU - cfa, Brushes.Yellow, canVoltage, 2);
                        }
                    }
                    // Active power above 0 and reactive power below 0: the current is turned
                    // forward by cfa instead, so a factor of 0.5 gives 1.57 + 1.0472 = 2.6172.
                    if (dblQAphase < 0.0 && dblPAphase > 0.0 && Math.Abs(dblIA) > 0.0)
                    {
                        if (Math.Abs(dblPA) > 1.0)
                        {
                            if (dblPA < 0.0)
                            {
                                dblPA = -1.0;
                            }
                            else
                            {
                                dblPA = 1.0;
                            }
                        }
                        if (Math.Abs(dblPA) <= 1.0)
                        {
                            double cfa = Math.Acos(Math.Abs(dblPA));
                            DrawingBranch(65, BaseU + cfa, Brushes.Yellow, canVoltage, 2);
                        }
                    }
                    // Active power below 0 and reactive power above 0: the angle depends on the
                    // factor's sign, and this case draws with thickness 5 rather than 2. For 0.5
                    // the angle is 1.57 + 3.14 − 1.0472 = 3.6628. For 0 it is 1.57 − 1.5708 ≈ 0.
                    // For −0.5 it is −1.57 + 1.0472 = −0.5228.
                    if (dblQAphase > 0.0 && dblPAphase < 0.0 && Math.Abs(dblIA) > 0.0)
                    {
                        if (Math.Abs(dblPA) > 1.0)
                        {
                            if (dblPA < 0.0)
                            {
                                dblPA = -1.0;
                            }
                            else
                            {
                                dblPA = 1.0;
                            }
                        }
                        if (Math.Abs(dblPA) <= 1.0)
                        {
                            double cfa = Math.Acos(Math.Abs(dblPA));
                            double BaseAngle = BaseU + 3.14 - cfa;
                            if (dblPA == 0.0)
                            {
                                BaseAngle = BaseU - cfa;
                            }
                            if (dblPA != 0 && dblPA < 0)
                            {
                                BaseAngle = -BaseU + cfa;
                            }
                            DrawingBranch(65, BaseAngle, Brushes.Yellow, canVoltage, 5);
                        }
                    }
                    // Both powers below 0: a vector is drawn only for a negative factor, at 1.57 +
                    // (3.14 − cfa); −0.5 gives 3.6628. Active power exactly 0, or reactive 0 with
                    // active below 0, matches no case, so IA is not drawn.
                    if (dblQAphase < 0.0 && dblPAphase < 0.0 && Math.Abs(dblIA) > 0.0)
                    {
                        if (Math.Abs(dblPA) > 1.0)
                        {
                            if (dblPA < 0.0)
                            {
                                dblPA = -1.0;
                            }
                            else
                            {
                                dblPA = 1.0;
                            }
                        }
                        if (Math.Abs(dblPA) <= 1.0)
                        {
                            double cfa = Math.Acos(Math.Abs(dblPA));
                            if (dblPA < 0.0)
                            {
                                DrawingBranch(65, BaseU + (3.14 - cfa), Brushes.Yellow, canVoltage, 2);
                            }

                        }
                    }
                }
            }
            // cfaQ holds UB's drawing angle and stays 0 unless UB parses as a positive value.
            double cfaQ = 0.0;
            // Unlike phase A, an unreadable UB shows a message and the method still goes on to
            // phase C; a readable UB of 0 or less is skipped silently.
            if (double.TryParse(strValueUB, out cfaI))
            {
                double dblPBphase; double.TryParse(ValueForName("Активная мощность фазы В"), out dblPBphase);
                double dblQBphase; double.TryParse(ValueForName("Реактивная мощность фазы В"), out dblQBphase);
                if (cfaI > 0)
                {
                    // dbla already holds the C–A angle in radians, and the UC block reuses it.
                    double B2CR = 3.14 * dblbb / 180;
                    // UB lies the B–A angle away from UA: 120° gives B2CR = 2.0933 and cfaQ = 1.57
                    // − 2.0933 = −0.5233.
                    cfaQ = 1.57 - B2CR;// angle for build vector 
                    DrawingBranchText(130, cfaQ, Brushes.Green, canVoltage, "UB");
                    DrawingBranch(130, cfaQ, Brushes.Green, canVoltage, 2);
                    if (Math.Abs(dblIB) > 0.0)
                    {
                        // The same four sign cases as phase A, measured from cfaQ. This first case
                        // passes the signed factor to Math.Acos, while the others use its absolute
                        // value.
                        if (dblQBphase >= 0.0 && dblPBphase > 0.0 && Math.Abs(dblIB) > 0.0)
                        {
                            if (Math.Abs(dblPB) > 1.0)
                            {
                                if (dblPB < 0.0)
                                {
                                    dblPB = -1.0;
                                }
                                else
                                {
                                    dblPB = 1.0;
                                }
                            }
                            if (Math.Abs(dblPB) <= 1.0)
                            {
                                double cfb = Math.Acos(dblPB);
                                DrawingBranch(65, cfaQ - cfb, Brushes.Green, canVoltage, 2);
                            }
                        }
                        // Active power above 0 and reactive power below 0: IB is turned forward
                        // from UB by cfb.
                        if (dblQBphase < 0.0 && dblPBphase > 0.0 && Math.Abs(dblIB) > 0.0)
                        {
                            if (Math.Abs(dblPB) > 1.0)
                            {
                                if (dblPB < 0.0)
                                {
                                    dblPB = -1.0;
                                }
                                else
                                {
                                    dblPB = 1.0;
                                }
                            }
                            if (Math.Abs(dblPB) <= 1.0)
                            {
                                double cfb = Math.Acos(Math.Abs(dblPB));
                                DrawingBranch(65, cfaQ + cfb, Brushes.Green, canVoltage, 2);
                            }
                        }
                        // Active power below 0 and reactive power above 0: the angle is cfaQ +
                        // 3.14 + cfb. With cfaQ = −0.5233 and a factor of 0.5, that is −0.5233 +
                        // 3.14 + 1.0472 = 3.6639.
                        if (dblQBphase > 0.0 && dblPBphase < 0.0 && Math.Abs(dblIB) > 0.0)
                        {
                            if (Math.Abs(dblPB) > 1.0)
                            {
                                if (dblPB < 0.0)
                                {
                                    dblPB = -1.0;
                                }
                                else
                                {
                                    dblPB = 1.0;
                                }
                            }
                            if (Math.Abs(dblPB) <= 1.0)
                            {
                                double cfb = Math.Acos(Math.Abs(dblPB));
                                double value2 = 3.14 + cfb;
                                double angl1 = cfaQ + value2;
                                DrawingBranch(65, angl1, Brushes.Green, canVoltage, 2);
                            }
                        }
                        // Both powers below 0: the angle is cfaQ + 3.14 − cfb, and unlike phase A
                        // it is drawn whatever the factor's sign.
                        if (dblQBphase < 0.0 && dblPBphase < 0.0 && Math.Abs(dblIB) > 0.0)
                        {
                            if (Math.Abs(dblPB) > 1.0)
                            {
                                if (dblPB < 0.0)
                                {
                                    dblPB = -1.0;
                                }
                                else
                                {
                                    dblPB = 1.0;
                                }
                            }
                            if (Math.Abs(dblPB) <= 1.0)
                            {
                                double cfb = Math.Acos(Math.Abs(dblPB));
                                DrawingBranch(65, cfaQ + (3.14 - cfb), Brushes.Green, canVoltage, 2);
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Не определено напряжение по фазе B");
            }
            double cfaW;
            // An unreadable UC shows a message at the end; a readable UC of 0 or less draws
            // nothing for phase C.
            if (double.TryParse(strValueUC, out cfaW))
            {
                if (cfaW > 0)
                {
                    // dblbb is converted to radians in place, so any later use of it here sees
                    // radians, not degrees.
                    dblbb = dblbb * 3.14 / 180;
                    // UC's angle comes from the C–A angle alone: 120° gives 6.28 − 2.0933 + 1.57 =
                    // 5.7567. The value set on the next line is overwritten right after, so the
                    // B–A angle does not move UC.
                    double angle = 6.28 - dbla + 1.57;
                    double ang = 1.57 + dblbb;
                    ang = angle;
                    DrawingBranchText(130, ang, Brushes.Red, canVoltage, "UC");
                    DrawingBranch(130, ang, Brushes.Red, canVoltage, 2);
                    // Here dblPCphase receives the reactive power and dblQCphase the active power,
                    // so in the conditions below the first operand tests reactive power and the
                    // second tests active power.
                    double dblPCphase; double.TryParse(ValueForName("Реактивная мощность фазы С"), out dblPCphase);
                    double dblQCphase; double.TryParse(ValueForName("Активная мощность фазы С"), out dblQCphase);
                    if (Math.Abs(dblIC) > 0.0)
                    {
                        // Reactive power 0 or above and active power above 0: IC is turned back
                        // from UC by Acos of the signed factor.
                        if (dblPCphase >= 0.0 && dblQCphase > 0.0 && Math.Abs(dblIC) > 0.0)
                        {
                            if (Math.Abs(dblPC) > 1.0)
                            {
                                if (dblPC < 0.0)
                                {
                                    dblPC = -1.0;
                                }
                                else
                                {
                                    dblPC = 1.0;
                                }
                            }
                            if (Math.Abs(dblPC) <= 1.0)
                            {
                                double cfc = Math.Acos(dblPC);
                                DrawingBranch(65, ang - cfc, Brushes.Red, canVoltage, 2);
                            }
                        }
                        // Reactive power below 0 and active power above 0: IC is turned forward by
                        // cfc. A factor beyond ±1 becomes −1 in both branches, so its absolute
                        // value gives Acos = 0 and the current lies along UC.
                        if (dblPCphase < 0.0 && dblQCphase > 0.0 && Math.Abs(dblIC) > 0.0)
                        {
                            if (Math.Abs(dblPC) > 1.0)
                            {
                                if (dblPC < 0.0)
                                {
                                    dblPC = -1.0;
                                }
                                else
                                {
                                    dblPC = -1.0;
                                }
                            }
                            if (Math.Abs(dblPC) <= 1.0)
                            {
                                double cfc = Math.Acos(Math.Abs(dblPC));
                                DrawingBranch(65, ang + cfc, Brushes.Red, canVoltage, 2);
                            }
                        }
                        // Reactive power above 0 and active power below 0: the angle is ang + 3.14
                        // + cfc, with ang = 5.7567 and a factor of 0.5 giving 9.9439, more than a
                        // full turn.
                        if (dblPCphase > 0.0 && dblQCphase < 0.0 && Math.Abs(dblIC) > 0.0)
                        {
                            if (Math.Abs(dblPC) > 1.0)
                            {
                                if (dblPC < 0.0)
                                {
                                    dblPC = -1.0;
                                }
                                else
                                {
                                    dblPC = 1.0;
                                }
                            }
                            if (Math.Abs(dblPC) <= 1.0)
                            {
                                double cfc = Math.Acos(Math.Abs(dblPC));
                                DrawingBranch(65, ang + (3.14 + cfc), Brushes.Red, canVoltage, 2);
                            }
                        }
                        // Both powers below 0: Math.Acos gets the signed factor, and a vector is
                        // drawn only for a negative factor; −0.5 gives 2.0944, so the angle is ang
                        // + 2.0944.
                        if (dblPCphase < 0.0 && dblQCphase < 0.0 && Math.Abs(dblIC) > 0.0)
                        {
                            if (Math.Abs(dblPC) > 1.0)
                            {
                                if (dblPC < 0.0)
                                {
                                    dblPC = -1.0;
                                }
                                else
                                {
                                    dblPC = 1.0;
                                }
                            }
                            if (Math.Abs(dblPC) <= 1.0)
                            {
                                double cfc = Math.Acos(dblPC);
                                if (dblPC < 0.0)
                                {
                                    DrawingBranch(65, ang + cfc, Brushes.Red, canVoltage, 2);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Не определено напряжение по фазе C");
            }
        }
    }
}
