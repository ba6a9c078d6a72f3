/*
 * Draws a per-phase vector diagram on canVoltage from readings that ValueForName returns by their
 * Russian display names: phase voltages, phase currents, phase power factors, angles between
 * voltages, and active and reactive powers. It clears the canvas first, then stops with a message
 * box if a whole group of readings is missing or if the total powers do not parse. For each phase
 * whose voltage is positive, it draws a 130-pixel line from the centre with a triangular head and
 * a label, rotated to that phase's angle. When that phase's current is nonzero, it converts the
 * power factor to degrees, chooses a sign from the signs of the phase's active and reactive power,
 * and passes the resulting angle to DrawingBranchSegmenNewTock. Phase A is fixed at 0 degrees,
 * phase B uses the C–A angle reading, and phase C uses the Uab reading.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media.Animation;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
    {
        /// <summary>
        /// Positions come from canVoltage.Width and Height, not ActualWidth, so the canvas needs
        /// explicit sizes; WPF leaves Width and Height as NaN when unset, which would make every
        /// coordinate NaN.
        /// </summary>
        public void DrawingVectorDiagrammSegment()
        {
            // Removes the previous drawing so that repeated calls do not stack shapes; because
            // this runs before any check, an early return below leaves canVoltage empty.
            canVoltage.Children.Clear();
            // These calls run before any reading is checked, so they happen even when the method
            // later returns early.
            DrawingBranchPresent(cnVoltage.ActualWidth, 0, Brushes.Blue, cnVoltage, 1);
            DrawingBranchPresent(cnCurrent.ActualWidth/2, 0, Brushes.Blue, cnCurrent, 1);

            string allphaNameVoltage1 = "Напряжение фазы А";
            string allphaNameVoltage2 = "Напряжение фазы В";
            string allphaNameVoltage3 = "Напряжение фазы С";

            string allphaValueVoltage1 = string.Empty;
            string allphaValueVoltage2 = string.Empty;

            string allphaValueVoltage3 = string.Empty;

            allphaValueVoltage1 = ValueForName(allphaNameVoltage1);
            allphaValueVoltage2 = ValueForName(allphaNameVoltage2);
            allphaValueVoltage3 = ValueForName(allphaNameVoltage3);
            // Stops only when all three voltages are empty; if any one is present the method
            // continues, and a missing phase later parses to 0 and is skipped by its voltage > 0
            // test.
            if ((string.IsNullOrEmpty(allphaValueVoltage1)) && (string.IsNullOrEmpty(allphaValueVoltage3)) && (string.IsNullOrEmpty(allphaValueVoltage2)))
            {
                MessageBox.Show("Не считаны  фазные напряжения");
                return;
            }


            string allphaNameCurrents1 = "Ток фазы А";
            string allphaNameCurrents2 = "Ток фазы В";
            string allphaNameCurrents3 = "Ток фазы С";

            string allphaValueCurrents1 = string.Empty;
            string allphaValueCurrents2 = string.Empty;
            string allphaValueCurrents3 = string.Empty;
            allphaValueCurrents1 = ValueForName(allphaNameCurrents1);
            allphaValueCurrents2 = ValueForName(allphaNameCurrents2);
            allphaValueCurrents3 = ValueForName(allphaNameCurrents3);
            // Same rule for the currents: a single missing current parses to 0, so that phase
            // still draws its voltage but no current angle.
            if ((string.IsNullOrEmpty(allphaValueCurrents1)) && (string.IsNullOrEmpty(allphaValueCurrents3)) && (string.IsNullOrEmpty(allphaValueCurrents2)))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }


            string allphaNamePower1 = "Коэффициент мощности фазы A";
            string allphaNamePower2 = "Коэффициент мощности фазы B";
            string allphaNamePower3 = "Коэффициент мощности фазы C";

            string allphaValuePower1 = string.Empty;
            string allphaValuePower2 = string.Empty;
            string allphaValuePower3 = string.Empty;
            allphaValuePower1 = ValueForName(allphaNamePower1);
            allphaValuePower2 = ValueForName(allphaNamePower2);
            allphaValuePower3 = ValueForName(allphaNamePower3);
            // Same all-empty rule for the three power factors.
            if ((string.IsNullOrEmpty(allphaValuePower1)) && (string.IsNullOrEmpty(allphaValuePower2)) && (string.IsNullOrEmpty(allphaValuePower3)))
            {
                MessageBox.Show("Не считаны  фазные токи");
                return;
            }

            // None of these angle readings is required; a missing or non-numeric one becomes 0
            // below. The trailing space in the first name is part of the lookup key.
            string angleUcUa = ValueForName("Угол между напряжениями Фазы C и Фазы A ");
            string angleUaUb = ValueForName("Угол Uab");
            string angleUbUc = ValueForName("Угол Ubc");




            //Токи по фазам
            double.TryParse(allphaValueCurrents1, out double Ia);
            double.TryParse(allphaValueCurrents2, out double Ib);
            double.TryParse(allphaValueCurrents3, out double Ic);

            //Кмощности по фазам
            double.TryParse(allphaValuePower1, out double cosIa);
            // A missing power factor is left at 0 by TryParse, and Acos(0) ≈ 1.5708 becomes about
            // 90.05 degrees after the ×180/3.14 step.
            double.TryParse(allphaValuePower2, out double cosIb);
            double.TryParse(allphaValuePower3, out double cosIc);

            //Углы между напряжениями

            if (!double.TryParse(angleUaUb, out double angleUc0Ua))
            {
                angleUc0Ua = 0;
            }

            // The Uab reading is stored in angleUc0Ua, which later rotates phase C, and the C–A
            // reading is stored in angleUa0Ub0, which rotates phase B.
            if (!double.TryParse(angleUcUa, out double angleUa0Ub0))
            {
                angleUa0Ub0 = 0;
            }

            if (!double.TryParse(angleUbUc, out double angletemp))
            {
                angletemp = 0;
            }

            double angleUC = angleUa0Ub0;

            // A nonnegative reading becomes 360 minus itself, so 120 becomes 240, and 0 becomes
            // 360, which draws the same as 0. A negative reading passes through unchanged and is
            // handled at the phase C step.
            if ((angleUc0Ua >= 0))
            {
                angleUc0Ua = 360 - angleUc0Ua;
            }


            string Qa = ValueForName("Реактивная мощность");
            string Sa = ValueForName("Активная мощность");

            // The total reactive and active powers must both parse as numbers, or the method stops
            // with a message and leaves the already cleared canvas empty.
            if (!double.TryParse(Qa, out double Qp))
            {
                MessageBox.Show("Не определена реактивная мощность");
                return;
            }

            double Pp = 0;
            if (!double.TryParse(Sa, out Pp))
            {
                MessageBox.Show("Не определена активная мощность");
                return;
            }

            double.TryParse(allphaValueVoltage1, out double U_a);
            double.TryParse(allphaValueVoltage2, out double U_b);
            double.TryParse(allphaValueVoltage3, out double U_c);


            double Ua;

            // в фазе А
            if (double.TryParse(allphaValueVoltage1, out Ua) && (Ua > 0))
            {
                // Phase A is the reference: it is never rotated and points straight up.
                double angle_S = 0;

                double psh = Convert.ToDouble(ValueForName("Активная мощность фазы А"));
                double qsh = Convert.ToDouble(ValueForName("Реактивная мощность фазы А"));

                // Screen y grows downward, so a tip at yy - 130 points straight up, 130 pixels
                // above the centre.
                double xx = canVoltage.Width / 2;
                double yy = canVoltage.Height / 2;
                double sxx = xx;
                double syy = yy - 130;


                Line myLine0 = new Line();

                myLine0.X1 = xx;
                myLine0.Y1 = yy;
                myLine0.X2 = sxx;
                myLine0.Y2 = syy;
                myLine0.Stroke = System.Windows.Media.Brushes.Yellow;
                myLine0.StrokeThickness = 2;

                canVoltage.Children.Add(myLine0);
                // Because phase A is not rotated, its label is placed at a fixed offset to the
                // right of and above the tip.
                System.Windows.Controls.Label la0 = new System.Windows.Controls.Label();
                la0.Visibility = Visibility.Visible;

                la0.Background = Brushes.Blue;
                la0.Foreground = Brushes.Yellow;
                la0.Content = "UA";
                canVoltage.Children.Add(la0);
                Canvas.SetLeft(la0, sxx + 10);
                Canvas.SetTop(la0, syy - 10);

                // The head is a triangle 15 pixels wide and 15 tall whose apex sits on the line's
                // tip, so it rotates with the line when both get the same transform.
                Polygon polygon0 = new Polygon();
                Point p10 = new Point(sxx, syy);
                Point p20 = new Point(sxx - 7.5, syy + 15);
                Point p30 = new Point(sxx + 7.5, syy + 15);
                polygon0.Points.Add(p20);
                polygon0.Points.Add(p30);
                polygon0.Points.Add(p10);
                polygon0.Fill = Brushes.Yellow; //Заливка
                polygon0.Stroke = Brushes.Yellow;

                canVoltage.Children.Add(polygon0);

                // The line and its head share one RotateTransform so they turn together; WPF
                // treats positive angles as clockwise on screen.
                RotateTransform rotateTransform3 = new RotateTransform();
                rotateTransform3.CenterX = xx;
                rotateTransform3.CenterY = xx;
                rotateTransform3.Angle = angle_S;
                myLine0.RenderTransform = rotateTransform3;
                polygon0.RenderTransform = rotateTransform3;

                if (Math.Abs(Ia) > 0)
                {
                    // Active power positive and reactive power zero or positive: the drawn angle
                    // is angle_S + φ, with φ = Acos(cos) × 180 / 3.14. For example, cos 0.5 gives
                    // 1.0472 rad, which becomes about 60.03 degrees.
                    if ((qsh >= 0) && (psh > 0) && (Math.Abs(Ia) > 0))
                    {
                        // Clamps the power factor into [-1, 1] because Math.Acos returns NaN
                        // outside that range; for example, 1.02 becomes 1, which gives 0 degrees.
                        if (Math.Abs(cosIa) > 1)
                        {
                            if (cosIa < 0)
                            {
                                cosIa = -1;
                            }

                            else
                            {
                                cosIa = 1;
                            }
                        }

                        if (Math.Abs(cosIa) <= 1)
                        {
                            {
                                double temp1 = Math.Acos(cosIa);
                                temp1 = temp1 * 180 / 3.14;
                                DrawingBranchSegmenNewTock(65, angle_S + temp1, Brushes.Yellow, canVoltage, 2);
                            }

                        }
                    }

                    // Active power positive and reactive power negative: φ is subtracted. For
                    // example, cos 0.8 gives 0.6435 rad, about 36.89 degrees, so the angle drawn
                    // is -36.89.
                    if ((qsh < 0) && (psh > 0) && (Math.Abs(Ia) > 0))
                    {
                        if (Math.Abs(cosIa) > 1)
                        {
                            if (cosIa < 0)
                            {
                                cosIa = -1;
                            }

                            else
                            {
                                cosIa = 1;
                            }
                        }

                        if (Math.Abs(cosIa) <= 1)

                        {
                            double temp1 = Math.Acos(cosIa);
                            temp1 = temp1 * 180 / 3.14;

                            DrawingBranchSegmenNewTock(65, angle_S - temp1, Brushes.Yellow, canVoltage, 2);
                        }
                    }

                    // Active power negative and reactive power positive: the supplement of
                    // Acos(|cos|) is used. For example, cos -0.5 gives temp1 = 1.0472, and (3.14 -
                    // 1.0472) × 180 / 3.14 ≈ 119.97 degrees.
                    if ((qsh > 0) && (psh < 0) && (Math.Abs(Ia) > 0))
                    {
                        if (Math.Abs(cosIa) > 1)
                        {
                            if (cosIa < 0)
                            {
                                cosIa = -1;
                            }

                            else
                            {
                                cosIa = 1;
                            }
                        }

                        if (Math.Abs(cosIa) <= 1)
                        {

                            double temp1 = Math.Acos(Math.Abs(cosIa));

                            double tempa_ = 0;

                            double temp4 = (3.14 - temp1) * 180 / 3.14;

                            tempa_ = angle_S + temp4;

                            DrawingBranchSegmenNewTock(65, tempa_, Brushes.Yellow, canVoltage, 2);
                        }
                    }

                    // Both powers negative: a current angle is drawn only for a negative power
                    // factor, at 0 - Acos(cos) in degrees; for example, cos -0.5 gives about
                    // -120.06. When active power is exactly zero, or reactive power is zero while
                    // active power is negative, none of the four cases matches and nothing is
                    // drawn.
                    if ((qsh < 0) && (psh < 0) && (Math.Abs(Ia) > 0))
                    {
                        if (Math.Abs(cosIa) > 1)
                        {
                            if (cosIa < 0)
                            {
                                cosIa = -1;
                            }

                            else
                            {
                                cosIa = 1;
                            }
                        }

                        if (Math.Abs(cosIa) <= 1)
                        {
                            double temp1 = Math.Acos(cosIa) * 180 / 3.14;


                            if ((cosIa) < 0)
                            {

                                DrawingBranchSegmenNewTock(65, 0 - temp1, Brushes.Yellow, canVoltage, 2);
                            }

                        }
                    }




                }
            }

            // Holds phase B's normalised angle so that the current-angle cases can offset from it.
            double sp = 0;

            double Uby;
            // в фазе B
            if (double.TryParse(allphaValueVoltage2, out Uby))
            {
                // Phase B's powers are converted before the Uby > 0 test, so a non-numeric value
                // throws here even when the phase B voltage is zero.
                double psh = Convert.ToDouble(ValueForName("Активная мощность фазы В"));
                double qsh = Convert.ToDouble(ValueForName("Реактивная мощность фазы В"));
                if (Uby > 0)
                {
                    // Maps a negative angle into 0..360 by changing angleUa0Ub0 itself; for
                    // example, -120 becomes 240.
                    if (angleUa0Ub0 < 0)
                    {
                        angleUa0Ub0 = (360 - Math.Abs(angleUa0Ub0));
                    }

                    sp = angleUa0Ub0;


                    double xx = canVoltage.Width / 2;
                    double yy = canVoltage.Height / 2;
                    double sxx = xx;
                    double syy = yy - 130;


                    Line myLine0 = new Line();

                    myLine0.X1 = xx;
                    myLine0.Y1 = yy;
                    myLine0.X2 = sxx;
                    myLine0.Y2 = syy;
                    myLine0.Stroke = System.Windows.Media.Brushes.Green;
                    myLine0.StrokeThickness = 2;

                    canVoltage.Children.Add(myLine0);

                    Polygon polygon = new Polygon();
                    Point p1 = new Point(sxx, syy);
                    Point p2 = new Point(sxx - 7.5, syy + 15);
                    Point p3 = new Point(sxx + 7.5, syy + 15);
                    polygon.Points.Add(p2);
                    polygon.Points.Add(p3);
                    polygon.Points.Add(p1);

                    polygon.Fill = Brushes.Green; //Заливка
                    polygon.Stroke = Brushes.Green;
                    canVoltage.Children.Add(polygon);

                    // Rotates phase B's line and head by angleUa0Ub0 degrees about the point (xx,
                    // xx) set through CenterX and CenterY.
                    RotateTransform rotateTransform3 = new RotateTransform();
                    rotateTransform3.CenterX = xx;
                    rotateTransform3.CenterY = xx;
                    rotateTransform3.Angle = angleUa0Ub0;
                    myLine0.RenderTransform = rotateTransform3;






                    System.Windows.Controls.Label la1 = new System.Windows.Controls.Label();
                    la1.Visibility = Visibility.Visible;
                    la1.Foreground = Brushes.Green;
                    la1.Content = "UB";
                    canVoltage.Children.Add(la1);
                    // The label goes at the rotated tip: the unrotated tip is passed through the
                    // same transform. For example, on a 300×300 canvas the tip (150, 20) rotated
                    // 90 degrees about (150, 150) lands at (280, 150).
                    Point startPoint1 = new Point(myLine0.X2, myLine0.Y2);
                    Point EndPoint1 = myLine0.RenderTransform.Transform(startPoint1);
                    Canvas.SetLeft(la1, EndPoint1.X);
                    Canvas.SetTop(la1, EndPoint1.Y);

                    // The head gets the transform after the label is placed; the label position
                    // uses only the line's transform, so this order does not affect it.
                    polygon.RenderTransform = rotateTransform3;





                    if (Math.Abs(Ib) > 0)
                    {
                        // Phase B follows the same four sign cases as phase A, offset from
                        // angleUa0Ub0, which sp equals at this point.
                        if ((qsh >= 0) && (psh > 0) && (Math.Abs(Ib) > 0))
                        {
                            if (Math.Abs(cosIb) > 1)
                            {
                                if (cosIb < 0)
                                {
                                    cosIb = -1;
                                }

                                else
                                {
                                    cosIb = 1;
                                }
                            }

                            if (Math.Abs(cosIb) <= 1)
                            {
                                {
                                    double temp1 = Math.Acos(cosIb);
                                    temp1 = temp1 * 180 / 3.14;
                                    DrawingBranchSegmenNewTock(65, angleUa0Ub0 + temp1, Brushes.Green, canVoltage, 2);
                                }

                            }
                        }

                        if ((qsh < 0) && (psh > 0) && (Math.Abs(Ib) > 0))
                        {
                            if (Math.Abs(cosIb) > 1)
                            {
                                if (cosIb < 0)
                                {
                                    cosIb = -1;
                                }

                                else
                                {
                                    cosIb = 1;
                                }
                            }

                            if (Math.Abs(cosIb) <= 1)

                            {


                                // Uses the absolute power factor here and subtracts the angle from
                                // sp.
                                double temp1 = Math.Acos(Math.Abs(cosIb));
                                temp1 = temp1 * 180 / 3.14;

                                DrawingBranchSegmenNewTock(65, sp - temp1, Brushes.Green, canVoltage, 2);

                            }
                        }

                        if ((qsh > 0) && (psh < 0) && (Math.Abs(Ib) > 0))
                        {
                            if (Math.Abs(cosIb) > 1)
                            {
                                if (cosIb < 0)
                                {
                                    cosIb = -1;
                                }

                                else
                                {
                                    cosIb = 1;
                                }
                            }

                            if (Math.Abs(cosIb) <= 1)
                            {

                                // Unlike phase A's supplement form, this case adds Acos of the
                                // signed power factor; for example, cos -0.5 adds about 120.06
                                // degrees to sp.
                                double temp1 = Math.Acos(cosIb);
                                double bba = 0;


                                temp1 = temp1 * 180 / 3.14;


                                bba = sp + temp1;

                                DrawingBranchSegmenNewTock(65, bba, Brushes.Green, canVoltage, 2);




                            }
                        }

                        // This phase B case has no negative-cos test, so it draws sp - Acos(cos)
                        // for any power factor in range.
                        if ((qsh < 0) && (psh < 0) && (Math.Abs(Ib) > 0))
                        {
                            if (Math.Abs(cosIb) > 1)
                            {
                                if (cosIb < 0)
                                {
                                    cosIb = -1;
                                }

                                else
                                {
                                    cosIb = 1;
                                }
                            }

                            if (Math.Abs(cosIb) <= 1)
                            {
                                double temp1 = Math.Acos(cosIb);
                                temp1 = temp1 * 180 / 3.14;


                                DrawingBranchSegmenNewTock(65, sp - temp1, Brushes.Green, canVoltage, 2);
                            }
                        }


                    }
                }
            }
            else
            {
                // A non-numeric phase B voltage only shows this message; the method goes on to
                // phase C.
                MessageBox.Show("Не определено напряжение по фазе B");
            }

            // в фазе C

            double Ucy;

            if (double.TryParse(allphaValueVoltage3, out Ucy))
            {
                if (Ucy > 0)
                {



                    // Because nonnegative readings were already turned into 360 minus themselves,
                    // only a reading that was originally negative reaches this step; for example,
                    // -120 becomes 120.
                    if (angleUc0Ua < 0)
                    {
                        angleUc0Ua = -angleUc0Ua;
                    }


                    // angle_S1 captures the final phase C angle as the base for the current-angle
                    // cases; for example, a Uab reading of 120 gives 240.
                    double angle_S1 = angleUc0Ua;

                    double xx = canVoltage.Width / 2;
                    double yy = canVoltage.Height / 2;
                    double sxx = xx;
                    double syy = yy - 130;
                    Line myLine1 = new Line();

                    myLine1.X1 = xx;
                    myLine1.Y1 = yy;
                    myLine1.X2 = sxx;
                    myLine1.Y2 = syy;
                    myLine1.Stroke = System.Windows.Media.Brushes.Red;
                    myLine1.StrokeThickness = 2;

                    canVoltage.Children.Add(myLine1);

                    Polygon polygon1 = new Polygon();
                    Point p11 = new Point(sxx, syy);
                    Point p21 = new Point(sxx - 7.5, syy + 15);
                    Point p31 = new Point(sxx + 7.5, syy + 15);
                    polygon1.Points.Add(p21);
                    polygon1.Points.Add(p31);
                    polygon1.Points.Add(p11);

                    polygon1.Fill = Brushes.Red; //Заливка
                    polygon1.Stroke = Brushes.Red;
                    canVoltage.Children.Add(polygon1);

                    RotateTransform rotateTransform3 = new RotateTransform();
                    rotateTransform3.CenterX = xx;
                    rotateTransform3.CenterY = xx;
                    rotateTransform3.Angle = angleUc0Ua;
                    myLine1.RenderTransform = rotateTransform3;



                    System.Windows.Controls.Label la2 = new System.Windows.Controls.Label();
                    la2.Visibility = Visibility.Visible;
                    la2.Foreground = Brushes.Red;
                    la2.Content = "UC";
                    canVoltage.Children.Add(la2);

                    // Places the UC label at the rotated tip, in the same way as the UB label.
                    Point startPoint2 = new Point(myLine1.X2, myLine1.Y2);
                    Point EndPoint2 = myLine1.RenderTransform.Transform(startPoint2);
                    Canvas.SetLeft(la2, EndPoint2.X);
                    Canvas.SetTop(la2, EndPoint2.Y);



                    polygon1.RenderTransform = rotateTransform3;


                    // Unlike phase B, phase C's powers are read only after its voltage is known to
                    // be positive.
                    double Qc = Convert.ToDouble(ValueForName("Реактивная мощность фазы С"));
                    double Pc = Convert.ToDouble(ValueForName("Активная мощность фазы С"));

                    if (Math.Abs(Ic) > 0)
                    {
                        // Active power positive and reactive power zero or positive: the drawn
                        // angle is angle_S1 plus the power-factor angle in degrees.
                        if ((Qc >= 0) && (Pc > 0) && (Math.Abs(Ic) > 0))
                        {
                            if (Math.Abs(cosIc) > 1)
                            {
                                if (cosIc < 0)
                                {
                                    cosIc = -1;
                                }

                                else
                                {
                                    cosIc = 1;
                                }
                            }

                            if (Math.Abs(cosIc) <= 1)
                            {
                                double temp1 = Math.Acos(cosIc);
                                temp1 = temp1 * 180 / 3.14;
                                DrawingBranchSegmenNewTock(65, angle_S1 + temp1, Brushes.Red, canVoltage, 2);

                            }
                        }

                        if ((Qc < 0) && (Pc > 0) && (Math.Abs(Ic) > 0))
                        {
                            if (Math.Abs(cosIc) > 1)
                            {
                                if (cosIc < 0)
                                {
                                    cosIc = -1;
                                }

                                else
                                {
                                    cosIc = -1;
                                }
                            }
                            if (Math.Abs(cosIc) <= 1)
                            {
                                // Uses the absolute power factor and subtracts the resulting angle
                                // from angle_S1.
                                double temp1 = Math.Acos(Math.Abs(cosIc));
                                temp1 = temp1 * 180 / 3.14;
                                DrawingBranchSegmenNewTock(65, angle_S1 - temp1, Brushes.Red, canVoltage, 2);
                            }
                        }

                        if ((Qc > 0) && (Pc < 0) && (Math.Abs(Ic) > 0))
                        {
                            if (Math.Abs(cosIc) > 1)
                            {
                                if (cosIc < 0)
                                {
                                    cosIc = -1;
                                }

                                else
                                {
                                    cosIc = 1;
                                }
                            }
                            if (Math.Abs(cosIc) <= 1)
                            {

                                double temp1 = Math.Acos(Math.Abs(cosIc));

                                temp1 = Math.Acos(cosIc) * 180 / 3.14;
                                // The angle added is computed from the signed power factor, so cos
                                // -0.5 adds about 120.06 degrees.
                                DrawingBranchSegmenNewTock(65, angle_S1 + temp1, Brushes.Red, canVoltage, 2);
                            }
                        }

                        if ((Qc < 0) && (Pc < 0) && (Math.Abs(Ic) > 0))
                        {
                            if (Math.Abs(cosIc) > 1)
                            {
                                if (cosIc < 0)
                                {
                                    cosIc = -1;
                                }

                                else
                                {
                                    cosIc = 1;
                                }
                            }
                            if (Math.Abs(cosIc) <= 1)
                            {
                                double temp1 = Math.Acos(cosIc);
                                temp1 = temp1 * 180 / 3.14;

                                // As for phase A, this case draws only for a negative power
                                // factor, at angle_S1 - Acos(cos) in degrees.
                                if ((cosIc) < 0)
                                {
                                    DrawingBranchSegmenNewTock(65, angle_S1 - temp1, Brushes.Red, canVoltage, 2);
                                }
                            }
                        }




                    }
                }
            }
            else
            {
                // A non-numeric phase C voltage shows this message; nothing else is drawn for
                // phase C.
                MessageBox.Show("Не определено напряжение по фазе C");
            }







        }


    }
}
