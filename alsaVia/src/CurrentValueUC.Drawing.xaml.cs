/*
 * Draws vector diagrams on WPF canvases, and reads or fixes a set of stored values through
 * ClassTasks for this user control. The arrow helpers start at the canvas centre, or at the left
 * edge for the Present variants, and place the tip from a length and an angle with Y pointing
 * down. Each adds a shaft and a filled triangular head as new children; DrawingBranchText labels
 * the same tip, and DrawingPower lays out axes, a circle and quadrant numerals. The helpers only
 * append, so redrawing needs the caller to clear the canvas first. FixedValue and ReadFixedValue
 * each put a fresh cancellation source into the shared cancelTokenSource and token fields, send
 * commands asynchronously and handle the answer in a continuation; a successful fix then clicks
 * btnReadFixed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading.Tasks;
using TPLLibrary;
using DefinitionLibrary;



namespace alsaVia
    {
    /// <summary>
    /// Interaction logic for CurrentValueUC.xaml
    /// </summary>
    public partial class CurrentValueUC : UserControl
        {
        #region Рисование стрелок и подписей

        /// <summary>
        /// Рисование осей, круга и номеров квадрантов мощности
        /// </summary>
        /// <method>public static void DrawingPower(Canvas powerCanvas)</method>
        /// <param name="powerCanvas">Холст для рисовния круга</param>
        public static void DrawingPower(Canvas powerCanvas)
            {
            //Рисование осей
            Point Begin = new Point(0, powerCanvas.Height / 2);
            // Every position here comes from the canvas's declared Width and Height, so the canvas
            // needs explicit sizes; with the WPF default of NaN, the positions computed from them
            // become NaN. The horizontal axis spans the full width at half height, and the
            // vertical one spans the full height at half width, so they cross at the same centre
            // the arrow helpers use as their origin.
            Point End = new Point(powerCanvas.Width, powerCanvas.Height / 2);
            Line semiaxis = new Line
                {
                Stroke = Brushes.Black,
                StrokeThickness = 0.3,
                X1 = Begin.X,
                Y1 = Begin.Y,
                X2 = End.X,
                Y2 = End.Y
                };

            // Only this horizontal axis gets the thin 0.3 stroke; the vertical axis below keeps
            // the Shape default thickness of 1.
            powerCanvas.Children.Add(semiaxis);
            Point InvertedBegin = new Point(powerCanvas.Width / 2, 0);
            Point InvertedEnd = new Point(powerCanvas.Width / 2, powerCanvas.Height);
            Line invertedSemiaxis = new Line
                {
                Stroke = Brushes.Black,
                X1 = InvertedBegin.X,
                Y1 = InvertedBegin.Y,
                X2 = InvertedEnd.X,
                Y2 = InvertedEnd.Y
                };
            powerCanvas.Children.Add(invertedSemiaxis);
            // The circle is shrunk by 40 and inset by a 20-unit margin on every side, so it stays
            // centred: on a 200 x 200 canvas it is 160 x 160, spans 20 to 180 on both axes and is
            // centred at (100, 100).
            Ellipse elips = new Ellipse
                {
                Stroke = Brushes.Black,

                Width = powerCanvas.Width - 40,
                Height = powerCanvas.Height - 40,
                Margin = new Thickness(20, 20, 20, 20)
                };
            powerCanvas.Children.Add(elips);

            //Подписи осей
            Label LabelTwo = new Label
                {
                Content = "Q",
                FontFamily = new FontFamily("Arial"),
                FontSize = 15
                };
            // Q marks the vertical axis: it sits at the top edge, 15 to the right of that axis,
            // and is placed through the Canvas attached properties because a Label has no position
            // of its own.
            powerCanvas.Children.Add(LabelTwo);

            Canvas.SetTop(LabelTwo, -1);
            Canvas.SetLeft(LabelTwo, powerCanvas.Width / 2 + 15);

            Label LabelThree = new Label
                {
                Content = "P",
                FontFamily = new FontFamily("Arial"),
                FontSize = 15
                };
            powerCanvas.Children.Add(LabelThree);

            // P marks the horizontal axis near the right edge; its top is half the width minus 30,
            // which is 30 above the axis on a square canvas.
            Canvas.SetTop(LabelThree, powerCanvas.Width / 2 - 30);
            Canvas.SetLeft(LabelThree, powerCanvas.Width - 20);
            //Цифры Квадрантов
            Label firstDigiFour = new Label
                {
                Content = "I",
                FontFamily = new FontFamily("Times New Roman"),
                FontSize = 15,
                FontWeight = FontWeights.Bold
                };
            powerCanvas.Children.Add(firstDigiFour);

            Canvas.SetTop(firstDigiFour, powerCanvas.Height / 2 - 30);
            Canvas.SetLeft(firstDigiFour, powerCanvas.Width / 2 + 20);

            Label secondDigiFour = new Label
                {
                Content = "II",
                FontFamily = new FontFamily("Times New Roman"),
                FontSize = 15,
                FontWeight = FontWeights.Bold
                };
            powerCanvas.Children.Add(secondDigiFour);

            Canvas.SetTop(secondDigiFour, powerCanvas.Height / 2 - 30);
            Canvas.SetLeft(secondDigiFour, powerCanvas.Width / 2 - 40);

            Label treeDigiFour = new Label
                {
                Content = "III",
                FontFamily = new FontFamily("Times New Roman"),
                FontSize = 15,
                FontWeight = FontWeights.Bold
                };
            powerCanvas.Children.Add(treeDigiFour);

            Canvas.SetTop(treeDigiFour, powerCanvas.Height / 2 + 20);
            Canvas.SetLeft(treeDigiFour, powerCanvas.Width / 2 - 40);

            Label fourDigiFour = new Label
                {
                Content = "IV",
                FontFamily = new FontFamily("Times New Roman"),
                FontSize = 15,
                FontWeight = FontWeights.Bold
                };
            powerCanvas.Children.Add(fourDigiFour);

            Canvas.SetTop(fourDigiFour, powerCanvas.Height / 2 + 20);
            Canvas.SetLeft(fourDigiFour, powerCanvas.Width / 2 + 20);
            }


        /// <summary>
        /// Рисование стрелки
        /// </summary>
        /// <param name="lengthBranch">Длина ветви</param>
        /// <param name="angle">Угол</param>
        /// <param name="brushes">Цвет</param>
        /// <param name="canvas">Холст для присования стрелки</param>
        public void DrawingBranch(double lengthBranch, double angle, Brush brushes, Canvas canvas, double strockeTickness)
            {
            // Draws an arrow from the canvas centre: a shaft of length lengthBranch at angle
            // radians, measured counter-clockwise from the positive X axis, and a filled
            // triangular head in the same brush. Any exception is shown in a message box and the
            // method returns; children already added by then stay on the canvas.
            try
                {
                // The head is 15 long along the shaft and 15 wide across it. A lengthBranch below
                // 15 puts the head's base behind the centre, so the triangle then reaches back
                // past the origin.
                double lineBranch = 15;
                double lineSideSmall = 15;
                // The origin comes from the declared Width and Height, not from the rendered size,
                // so the canvas must have both set explicitly.
                double beginPointX = canvas.Width / 2;
                double beginPointY = canvas.Height / 2;

                //Конец ветви смонтировал на отрицательную координату, так как ось У направлена вниз
                double endPointBranchX = beginPointX + lengthBranch * Math.Cos(-angle);
                // Example: on a 200 x 200 canvas with lengthBranch 100 and angle π/2, cos(-π/2) is
                // 0 and sin(-π/2) is -1, so the tip is (100, 0), straight up; angle 0 gives (200,
                // 100), straight right.
                double endPointBranchY = beginPointY + lengthBranch * Math.Sin(-angle);
                Line branch = new Line();
                branch.X1 = beginPointX;
                branch.Y1 = beginPointY;
                branch.X2 = endPointBranchX;
                branch.Y2 = endPointBranchY;
                branch.Stroke = brushes;
                branch.StrokeThickness = strockeTickness;
                // The shaft is added before the head, and later Canvas children draw on top, so
                // the head covers the shaft's end.
                canvas.Children.Add(branch);
                //Прорисовка треугольника стрелки трех- угольником, находящимся на расстоянии lineBranch-lineSideSmall от начала ветви
                double CordinatX = beginPointX + (lengthBranch - lineBranch) * Math.Cos(-angle);
                // This is the centre of the head's base, 15 units back from the tip along the same
                // direction; in the example above it is (100, 15).
                double corsinatY = beginPointY + (lengthBranch - lineBranch) * Math.Sin(-angle);

                //Соединение сторон способом вычисления координат начала линии через угол,тангенс и длину стороны.
                double leftAngleX = CordinatX + lineSideSmall / 2 * Math.Sin(angle);
                // On screen the shaft direction is (cos angle, -sin angle), and (sin angle, cos
                // angle) is perpendicular to it. Half the width, 7.5, is added on this side and
                // subtracted on the other. For angle π/2 the corners are (107.5, 15) and (92.5,
                // 15).
                double leftAngleY = corsinatY + lineSideSmall / 2 * Math.Cos(angle);
                Line leftSide = new Line();
                leftSide.X1 = beginPointX;
                leftSide.Y1 = beginPointY;
                leftSide.X2 = leftAngleX;
                leftSide.Y2 = leftAngleY;
                leftSide.Stroke = Brushes.Black;
                leftSide.StrokeThickness = 0.7;

                double rightAngleX = CordinatX - lineSideSmall / 2 * Math.Sin(angle);
                double rightAngleY = corsinatY - lineSideSmall / 2 * Math.Cos(angle);
                Line rightSide = new Line();
                rightSide.X1 = beginPointX;
                rightSide.Y1 = beginPointY;
                rightSide.X2 = rightAngleX;
                rightSide.Y2 = rightAngleY;
                rightSide.Stroke = Brushes.Black;
                rightSide.StrokeThickness = 0.7;

                // The triangle runs from the tip to both base corners, so the head's point
                // coincides with the shaft's end.
                Point top = new Point(endPointBranchX, endPointBranchY);
                Point left = new Point(leftAngleX, leftAngleY);
                Point right = new Point(rightAngleX, rightAngleY);



                Polygon arrow = new Polygon();
                arrow.Points.Add(top);
                arrow.Points.Add(left);
                arrow.Points.Add(right);

                arrow.Fill = brushes;
                canvas.Children.Add(arrow);
                }
            catch (Exception e)
                {
                // Message, source and stack trace are joined with no separators; after the box is
                // closed nothing is retried or removed.
                MessageBox.Show(e.Message + e.Source + e.StackTrace.ToString(), "DrawingBranch  Рисование стрелок");
                return;
                }
            }

        public void DrawingBranchSegment(double lengthBranch, double angle, Brush brushes, Canvas canvas, double strockeTickness)
            {
            // Draws the same kind of arrow as DrawingBranch but with a smaller 7 by 7 head. The
            // shaft always points straight up from the centre and is lengthBranch long; angle only
            // feeds the corner offsets of the head.
            try
                {
                double lineBranch = 7;
                double lineSideSmall = 7;
                double beginPointX = canvas.Width / 2;
                double beginPointY = canvas.Height / 2;

                double endPointBranchX = beginPointX;
                // The tip is lengthBranch above the centre because screen Y grows downward.
                double endPointBranchY = beginPointY - lengthBranch;
                Line branch = new Line();
                branch.X1 = beginPointX;
                branch.Y1 = beginPointY;
                branch.X2 = endPointBranchX;
                branch.Y2 = endPointBranchY;
                branch.Stroke = brushes;
                branch.StrokeThickness = strockeTickness;
                canvas.Children.Add(branch);

                //Прорисовка треугольника стрелки трех- угольником, находящимся на расстоянии lineBranch-lineSideSmall от начала ветви
                double CordinatX = endPointBranchX;
                // The head's base is 7 below the tip, on the shaft itself.
                double corsinatY = endPointBranchY + lineBranch;

                //Соединение сторон способом вычисления координат начала линии через угол,тангенс и длину стороны.
                double leftAngleX = CordinatX + lineSideSmall / 2 * Math.Sin(angle);
                // For angle π/2, sin is 1 and cos is 0, so the corners land 3.5 either side of the
                // shaft at base height: with centre (100, 100) and lengthBranch 50, the tip is
                // (100, 50) and the corners are (103.5, 57) and (96.5, 57). For other angles the
                // left corner keeps the base height, while the right one also shifts by the cosine
                // term.
                double leftAngleY = corsinatY;
                Line leftSide = new Line();
                leftSide.X1 = beginPointX;
                leftSide.Y1 = beginPointY;
                leftSide.X2 = leftAngleX;
                leftSide.Y2 = leftAngleY;
                leftSide.Stroke = Brushes.Black;
                leftSide.StrokeThickness = 0.7;

                double rightAngleX = CordinatX - lineSideSmall / 2 * Math.Sin(angle);
                double rightAngleY = corsinatY - lineSideSmall / 2 * Math.Cos(angle);
                Line rightSide = new Line();
                rightSide.X1 = beginPointX;
                rightSide.Y1 = beginPointY;
                rightSide.X2 = rightAngleX;
                rightSide.Y2 = rightAngleY;
                rightSide.Stroke = Brushes.Black;
                rightSide.StrokeThickness = 0.7;

                Point top = new Point(endPointBranchX, endPointBranchY);
                Point left = new Point(leftAngleX, leftAngleY);
                Point right = new Point(rightAngleX, rightAngleY);



                Polygon arrow = new Polygon();
                arrow.Points.Add(top);
                arrow.Points.Add(left);
                arrow.Points.Add(right);
                arrow.Fill = brushes;
                canvas.Children.Add(arrow);
                }
            catch (Exception e)
                {
                // The caption is the same as DrawingBranch's, so a failure here has the same title
                // as one there.
                MessageBox.Show(e.Message + e.Source + e.StackTrace.ToString(), "DrawingBranch  Рисование стрелок");
                return;
                }
            }


        public void DrawingBranchSegmenNewTock(double lengthBranch, double angle, Brush brushes, Canvas canvas, double strockeTickness)
            {
            // Draws a fixed-size arrow on canVoltage, this control's own canvas: a shaft always 65
            // long and 2 thick with a 15 by 15 head. The arrow is built pointing straight up and
            // then turned with a RotateTransform, so angle is in degrees and, as in WPF generally,
            // positive values turn clockwise. The radian helpers above turn counter-clockwise
            // instead.
            try
                {
                double lengthTick = 65;
                // The centre comes from canVoltage's declared size, so canVoltage needs an
                // explicit Width and Height.
                double beginPointX = canVoltage.Width / 2;
                double beginPointY = canVoltage.Height / 2;

                double endPointBranchX = beginPointX;
                double endPointBranchY = beginPointY - lengthTick;
                Line branch = new Line();
                branch.X1 = beginPointX;
                branch.Y1 = beginPointY;
                branch.X2 = endPointBranchX;
                branch.Y2 = endPointBranchY;
                branch.Stroke = brushes;
                branch.StrokeThickness = 2;
                canVoltage.Children.Add(branch);

                Polygon arrow = new Polygon();

                Point top = new Point(endPointBranchX, endPointBranchY);
                // The head is 15 wide with its base 15 below the tip and centred on the shaft.
                Point left = new Point(endPointBranchX - 7.5, endPointBranchY + 15);
                Point right = new Point(endPointBranchX + 7.5, endPointBranchY + 15);

                arrow.Points.Add(left);
                arrow.Points.Add(right);
                arrow.Points.Add(top);


                arrow.Fill = brushes;
                // Setting Stroke as well as Fill outlines the head in the same brush, making it
                // slightly larger than the fill alone.
                arrow.Stroke = brushes;

                canVoltage.Children.Add(arrow);

                //поворот стрелки вокруг начала ветви
                RotateTransform rotateTransform1 = new RotateTransform();
                // Both shapes share one transform centred on the shaft's start, so they turn
                // together about the diagram centre. Example: angle 90 turns the upward arrow to
                // point right, -90 points it left and 180 points it down.
                rotateTransform1.CenterX = beginPointX;
                rotateTransform1.CenterY = beginPointY;
                rotateTransform1.Angle = angle;
                // RenderTransform changes only how the shapes are drawn; their X1, Y1, X2 and Y2
                // and the polygon points keep the upward values, so layout and hit areas computed
                // from them do not turn.
                branch.RenderTransform = rotateTransform1;
                arrow.RenderTransform = rotateTransform1;
                }
            catch (Exception e)
                {
                MessageBox.Show(e.Message + e.Source + e.StackTrace.ToString(), "DrawingBranch  Рисование стрелок");
                return;
                }
            }

        public void DrawingBranchSegmentold(double lengthBranch, double angle, Brush brushes, Canvas canvas, double strockeTickness)
            {
            // Builds the tip from the quadrant that angle falls in, in radians with π written as
            // 3.14, using absolute values and explicit signs instead of a single cos and sin pair.
            // The head is 15 by 15.
            try
                {
                double lineBranch = 15;
                double lineSideSmall = 15;
                double beginPointX = canvas.Width / 2;
                double beginPointY = canvas.Height / 2;

                // The tip starts as a (0, 0) offset from the centre. When angle is exactly 0, or
                // above 6.28, no block assigns it, and the shaft has zero length.
                double endPointBranchX = 0;
                double endPointBranchY = 0;


                if (angle > 0)
                    {

                    // The boundaries overlap: at exactly 1.57, 3.14 or 4.71 two blocks match, and
                    // the later one sets the offset. Example: angle 0.5 gives X = L·sin(1.07) ≈
                    // 0.88L and Y = -L·cos(1.07) ≈ -0.48L, which is up and to the right on screen.
                    if ((angle <= 1.57) == true)
                        {
                        endPointBranchX = Math.Abs(lengthBranch * Math.Sin(1.57 - angle));
                        endPointBranchY = -Math.Abs(lengthBranch * Math.Cos(1.57 - angle));
                        }
                    if ((angle >= 1.57 && angle <= 3.14) == true)
                        {
                        endPointBranchX = Math.Abs(lengthBranch * Math.Sin(3.14 - angle));
                        endPointBranchY = Math.Abs(lengthBranch * Math.Cos(3.14 - angle));
                        }
                    if ((angle >= 3.14 && angle <= 4.71) == true)
                        {
                        endPointBranchX = -Math.Abs(lengthBranch * Math.Sin(-3.14 + angle));
                        endPointBranchY = Math.Abs(lengthBranch * Math.Cos(-3.14 + angle));
                        }
                    if ((angle >= 4.71 && angle <= 6.28) == true)
                        {
                        endPointBranchX = -Math.Abs(lengthBranch * Math.Sin(-3.14 + angle));
                        endPointBranchY = -Math.Abs(lengthBranch * Math.Cos(-3.14 + angle));
                        }
                    }
                if (angle < 0)
                    {
                    // Negative angles are first moved into the range up to 6.28 by adding a full
                    // turn; for example, -1 becomes 5.28 and takes the last block of this group.
                    // These blocks use a sign pattern different from the positive-angle blocks
                    // above.
                    angle = 6.28 - Math.Abs(angle);
                    if ((angle <= 1.57) == true)
                        {
                        endPointBranchX = (lengthBranch * Math.Sin(angle));
                        endPointBranchY = (lengthBranch * Math.Cos(angle));
                        }
                    if ((angle >= 1.57 && angle <= 3.14) == true)
                        {
                        endPointBranchX = (lengthBranch * Math.Sin(3.14 - angle));
                        endPointBranchY = -(lengthBranch * Math.Cos(3.14 - angle));
                        }
                    if ((angle >= 3.14 && angle <= 4.71) == true)
                        {
                        endPointBranchX = -(lengthBranch * Math.Sin(-3.14 + angle));
                        endPointBranchY = -(lengthBranch * Math.Cos(-3.14 + angle));
                        }
                    if ((angle >= 4.71 && angle <= 6.28) == true)
                        {
                        endPointBranchX = -(lengthBranch * Math.Sin(-3.14 + angle));
                        endPointBranchY = (lengthBranch * Math.Cos(-3.14 + angle));
                        }
                    }

                Line branch = new Line();
                branch.X1 = beginPointX;
                branch.Y1 = beginPointY;
                // The quadrant offsets are relative, so the centre is added to place the shaft's
                // end.
                branch.X2 = endPointBranchX + beginPointX;
                branch.Y2 = endPointBranchY + beginPointY;
                branch.Stroke = brushes;
                branch.StrokeThickness = strockeTickness;
                canvas.Children.Add(branch);



                //Прорисовка треугольника стрелки трех- угольником, находящимся на расстоянии lineBranch-lineSideSmall от начала ветви
                double CordinatX = beginPointX + (lengthBranch - lineBranch) * Math.Abs(Math.Cos(angle));
                // The absolute values make both offsets non-negative, so this base point lies
                // right of and below the centre for every angle.
                double corsinatY = beginPointY + (lengthBranch - lineBranch) * Math.Abs(Math.Sin(angle));

                //Соединение сторон способом вычисления координат начала линии через угол,тангенс и длину стороны.
                double leftAngleX = CordinatX + lineSideSmall / 2 * Math.Sin(angle);
                double leftAngleY = corsinatY + lineSideSmall / 2 * Math.Cos(angle);
                Line leftSide = new Line();
                leftSide.X1 = beginPointX;
                leftSide.Y1 = beginPointY;
                leftSide.X2 = leftAngleX;
                leftSide.Y2 = leftAngleY;
                leftSide.Stroke = Brushes.Black;
                leftSide.StrokeThickness = 0.7;

                double rightAngleX = CordinatX - lineSideSmall / 2 * Math.Sin(angle);
                double rightAngleY = corsinatY - lineSideSmall / 2 * Math.Cos(angle);
                Line rightSide = new Line();
                rightSide.X1 = beginPointX;
                rightSide.Y1 = beginPointY;
                rightSide.X2 = rightAngleX;
                rightSide.Y2 = rightAngleY;
                rightSide.Stroke = Brushes.Black;
                rightSide.StrokeThickness = 0.7;

                Point top = new Point(endPointBranchX, endPointBranchY);
                Point left = new Point(leftAngleX, leftAngleY);
                Point right = new Point(rightAngleX, rightAngleY);

                Polygon arrow = new Polygon();
                arrow.Points.Add(top);
                arrow.Points.Add(left);
                arrow.Points.Add(right);
                arrow.Fill = brushes;
                canvas.Children.Add(arrow);
                }
            catch (Exception e)
                {
                MessageBox.Show(e.Message + e.Source + e.StackTrace.ToString(), "DrawingBranch  Рисование стрелок");
                return;
                }
            }

        /// <summary>
        /// Рисование стрелки
        /// </summary>
        /// <param name="lengthBranch">Длина ветви</param>
        /// <param name="angle">Угол</param>
        /// <param name="brushes">Цвет</param>
        /// <param name="canvas">Холст для присования стрелки</param>
        public void DrawingBranchAutomaticReport(double lengthBranch, double angle, Brush brushes, Canvas canvas, double strockeTickness)
            {
            // Geometry is the same as DrawingBranch, with the origin at the centre and a 15 by 15
            // head. Only the error caption differs: it names this method, so report drawing
            // failures can be told apart.
            try
                {
                double lineBranch = 15;
                double lineSideSmall = 15;
                double beginPointX = canvas.Width / 2;
                double beginPointY = canvas.Height / 2;

                //Конец ветви смонтировал на отрицательную координату, так как ось У направлена вниз
                double endPointBranchX = beginPointX + lengthBranch * Math.Cos(-angle);
                double endPointBranchY = beginPointY + lengthBranch * Math.Sin(-angle);
                Line branch = new Line();
                branch.X1 = beginPointX;
                branch.Y1 = beginPointY;
                branch.X2 = endPointBranchX;
                branch.Y2 = endPointBranchY;
                branch.Stroke = brushes;
                branch.StrokeThickness = strockeTickness;
                canvas.Children.Add(branch);

                //Прорисовка треугольника стрелки трех- угольником, находящимся на расстоянии lineBranch-lineSideSmall от начала ветви
                double CordinatX = beginPointX + (lengthBranch - lineBranch) * Math.Cos(-angle);
                double corsinatY = beginPointY + (lengthBranch - lineBranch) * Math.Sin(-angle);

                //Соединение сторон способом вычисления координат начала линии через угол,тангенс и длину стороны.
                double leftAngleX = CordinatX + lineSideSmall / 2 * Math.Sin(angle);
                double leftAngleY = corsinatY + lineSideSmall / 2 * Math.Cos(angle);
                Line leftSide = new Line();
                leftSide.X1 = beginPointX;
                leftSide.Y1 = beginPointY;
                leftSide.X2 = leftAngleX;
                leftSide.Y2 = leftAngleY;
                leftSide.Stroke = Brushes.Black;
                leftSide.StrokeThickness = 0.7;

                double rightAngleX = CordinatX - lineSideSmall / 2 * Math.Sin(angle);
                double rightAngleY = corsinatY - lineSideSmall / 2 * Math.Cos(angle);
                Line rightSide = new Line();
                rightSide.X1 = beginPointX;
                rightSide.Y1 = beginPointY;
                rightSide.X2 = rightAngleX;
                rightSide.Y2 = rightAngleY;
                rightSide.Stroke = Brushes.Black;
                rightSide.StrokeThickness = 0.7;

                Point top = new Point(endPointBranchX, endPointBranchY);
                Point left = new Point(leftAngleX, leftAngleY);
                Point right = new Point(rightAngleX, rightAngleY);

                Polygon arrow = new Polygon();
                arrow.Points.Add(top);
                arrow.Points.Add(left);
                arrow.Points.Add(right);

                arrow.Fill = brushes;
                canvas.Children.Add(arrow);
                }
            catch (Exception e)
                {
                MessageBox.Show(e.Message + e.Source + e.StackTrace.ToString(), "DrawingBranchAutomaticReport Рисование стрелок");
                return;
                }
            }


        public void DrawingBranchTextOld(double lengthBranch, double angle, Brush brushes, Canvas canvas, string Text)
            {
            // Computes the tip the same way as DrawingBranch, but from ActualWidth and
            // ActualHeight, the rendered size, which is 0 until the canvas has been laid out. The
            // label is added to canVoltage, while its position comes from the canvas argument.
            double beginPointX = canvas.ActualWidth / 2;
            double beginPointY = canvas.ActualHeight / 2;
            double endPointBranchX = beginPointX + lengthBranch * Math.Cos(-angle);
            double endPointBranchY = beginPointY + lengthBranch * Math.Sin(-angle);

            Label text = new Label();
            text.Content = Text;
            text.FontFamily = new FontFamily("Arial");
            text.FontSize = 15;
            text.Foreground = brushes;

            canVoltage.Children.Add(text);
            // The label's top-left corner is set 10 right of and 10 above the tip, so the text
            // sits beside the arrowhead rather than over it.
            Canvas.SetTop(text, endPointBranchY - 10);
            Canvas.SetLeft(text, endPointBranchX + 10);
            }



        public void DrawingBranchText(double lengthBranch, double angle, Brush brushes, Canvas canvas, string Text)
            {
            // This is the text counterpart of DrawingBranch: the tip comes from the same declared
            // Width and Height, and the label goes on the same canvas. Calling both with the same
            // lengthBranch and angle puts the text next to that arrow's head. Example: on a 200 x
            // 200 canvas with length 100 and angle 0, the tip is (200, 100) and the label is at
            // left 210, top 90.
            double beginPointX = canvas.Width / 2;
            double beginPointY = canvas.Height / 2;
            double endPointBranchX = beginPointX + lengthBranch * Math.Cos(-angle);
            double endPointBranchY = beginPointY + lengthBranch * Math.Sin(-angle);

            Label text = new Label();
            text.Content = Text;
            text.FontFamily = new FontFamily("Arial");
            text.FontSize = 15;
            text.Foreground = brushes;

            canvas.Children.Add(text);
            Canvas.SetTop(text, endPointBranchY - 10);
            Canvas.SetLeft(text, endPointBranchX + 10);
            }





        /// <summary>
        /// Draws an arrow whose origin is the left edge at half the rendered height; the geometry
        /// otherwise matches DrawingBranch. ActualHeight is 0 before layout, which would put the
        /// origin at the top-left corner. There is no try/catch here, so exceptions reach the
        /// caller.
        /// </summary>
        public void DrawingBranchPresent(double lengthBranch, double angle, Brush brushes, Canvas canvas, double strockeTickness)
            {
            double lineBranch = 15;
            double lineSideSmall = 15;
            double beginPointX = 0;
            double beginPointY = canvas.ActualHeight / 2;

            //Конец ветви смонтировал на отрицательную координату, так как ось У направлена вниз
            double endPointBranchX = beginPointX + lengthBranch * Math.Cos(-angle);
            // Example: with ActualHeight 100, length 80 and angle 0, the shaft runs from (0, 50)
            // to (80, 50), the head's base is at (65, 50) and its corners are (65, 57.5) and (65,
            // 42.5).
            double endPointBranchY = beginPointY + lengthBranch * Math.Sin(-angle);
            Line branch = new Line();
            branch.X1 = beginPointX;
            branch.Y1 = beginPointY;
            branch.X2 = endPointBranchX;
            branch.Y2 = endPointBranchY;
            branch.Stroke = brushes;
            branch.StrokeThickness = strockeTickness;
            canvas.Children.Add(branch);
            //Прорисовка треугольника стрелки трех- угольником, находящимся на расстоянии lineBranch-lineSideSmall от начала ветви
            double CordinatX = beginPointX + (lengthBranch - lineBranch) * Math.Cos(-angle);
            double corsinatY = beginPointY + (lengthBranch - lineBranch) * Math.Sin(-angle);

            //Соединение сторон способом вычисления координат начала линии через угол,тангенс и длину стороны.
            double leftAngleX = CordinatX + lineSideSmall / 2 * Math.Sin(angle);
            double leftAngleY = corsinatY + lineSideSmall / 2 * Math.Cos(angle);
            Line leftSide = new Line();
            leftSide.X1 = beginPointX;
            leftSide.Y1 = beginPointY;
            leftSide.X2 = leftAngleX;
            leftSide.Y2 = leftAngleY;
            leftSide.Stroke = Brushes.Black;
            leftSide.StrokeThickness = 0.7;

            double rightAngleX = CordinatX - lineSideSmall / 2 * Math.Sin(angle);
            double rightAngleY = corsinatY - lineSideSmall / 2 * Math.Cos(angle);
            Line rightSide = new Line();
            rightSide.X1 = beginPointX;
            rightSide.Y1 = beginPointY;
            rightSide.X2 = rightAngleX;
            rightSide.Y2 = rightAngleY;
            rightSide.Stroke = Brushes.Black;
            rightSide.StrokeThickness = 0.7;

            Point top = new Point(endPointBranchX, endPointBranchY);
            Point left = new Point(leftAngleX, leftAngleY);
            Point right = new Point(rightAngleX, rightAngleY);

            Polygon arrow = new Polygon();
            arrow.Points.Add(top);
            arrow.Points.Add(left);
            arrow.Points.Add(right);

            arrow.Fill = brushes;
            // The head is added last, so it is drawn over the end of the shaft.
            canvas.Children.Add(arrow);
            }



        public void DrawingBranchPresentAutomaticReport(double lengthBranch, double angle, Brush brushes, Canvas canvas, double strockeTickness)
            {
            // Same as DrawingBranchPresent, but it takes half the declared Height instead of
            // ActualHeight, so it works on a canvas that has an explicit Height even before
            // layout.
            double lineBranch = 15;
            double lineSideSmall = 15;
            double beginPointX = 0;
            double beginPointY = canvas.Height / 2;

            //Конец ветви смонтировал на отрицательную координату, так как ось У направлена вниз
            double endPointBranchX = beginPointX + lengthBranch * Math.Cos(-angle);
            double endPointBranchY = beginPointY + lengthBranch * Math.Sin(-angle);
            Line branch = new Line();
            branch.X1 = beginPointX;
            branch.Y1 = beginPointY;
            branch.X2 = endPointBranchX;
            branch.Y2 = endPointBranchY;
            branch.Stroke = brushes;
            branch.StrokeThickness = strockeTickness;
            canvas.Children.Add(branch);
            //Прорисовка треугольника стрелки трех- угольником, находящимся на расстоянии lineBranch-lineSideSmall от начала ветви
            double CordinatX = beginPointX + (lengthBranch - lineBranch) * Math.Cos(-angle);
            double corsinatY = beginPointY + (lengthBranch - lineBranch) * Math.Sin(-angle);

            //Соединение сторон способом вычисления координат начала линии через угол,тангенс и длину стороны.
            double leftAngleX = CordinatX + lineSideSmall / 2 * Math.Sin(angle);
            double leftAngleY = corsinatY + lineSideSmall / 2 * Math.Cos(angle);
            Line leftSide = new Line();
            leftSide.X1 = beginPointX;
            leftSide.Y1 = beginPointY;
            leftSide.X2 = leftAngleX;
            leftSide.Y2 = leftAngleY;
            leftSide.Stroke = Brushes.Black;
            leftSide.StrokeThickness = 0.7;

            double rightAngleX = CordinatX - lineSideSmall / 2 * Math.Sin(angle);
            double rightAngleY = corsinatY - lineSideSmall / 2 * Math.Cos(angle);
            Line rightSide = new Line();
            rightSide.X1 = beginPointX;
            rightSide.Y1 = beginPointY;
            rightSide.X2 = rightAngleX;
            rightSide.Y2 = rightAngleY;
            rightSide.Stroke = Brushes.Black;
            rightSide.StrokeThickness = 0.7;

            Point top = new Point(endPointBranchX, endPointBranchY);
            Point left = new Point(leftAngleX, leftAngleY);
            Point right = new Point(rightAngleX, rightAngleY);

            Polygon arrow = new Polygon();
            arrow.Points.Add(top);
            arrow.Points.Add(left);
            arrow.Points.Add(right);

            arrow.Fill = brushes;
            canvas.Children.Add(arrow);
            }

        #endregion

        private string ValueForName(string Name)
            {
            // Returns valueParameter of the first row whose nameParameter equals Name exactly, or
            // an empty string when nothing matches. ItemsSource is cast to List<resultRead>, so it
            // must hold that type. Once ReadFixedValue has set it to null, the foreach throws
            // NullReferenceException until the grid is refilled.
            string value = string.Empty;
            foreach (resultRead item in (List<resultRead>)GridCurrentValue.ItemsSource)
                {
                if (Name == item.nameParameter)
                    {
                    value = item.valueParameter;
                    // The loop stops at the first match, so when names repeat, later rows are
                    // ignored.
                    break;
                    }
                }

            // When one of the three inter-phase voltage angle names has no value, a nominal
            // default is returned: 120 for B–A and C–B, and 240 for C–A. These names end with a
            // space and must match character for character. A value found in the grid always takes
            // precedence.
            if ((Name == "Угол между напряжениями Фазы B и Фазы A ") && (String.IsNullOrEmpty(value)))
                {
                return "120";
                }
            if ((Name == "Угол между напряжениями Фазы C и Фазы A ") && (String.IsNullOrEmpty(value)))
                {
                return "240";
                }

            if ((Name == "Угол между напряжениями Фазы C и Фазы B ") && (String.IsNullOrEmpty(value)))
                {
                return "120";
                }

            return value;
            }


        private void GridCurrentValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            }







        private void ReadFixedValue()
            {
            //Очищаем таблицу
            GridCurrentValue.ItemsSource = null;


            //Очищаем листБоксы
            argument.metodClearListBox.Invoke();

            // A new source replaces the shared cancelTokenSource and token fields, so any later
            // cancel acts on this read; the previous source is not cancelled here.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
            // A result of 2 from supportCoonection stops the read with a message; the grid and
            // list boxes stay cleared.
            if (argument.supportCoonection() == 2)
                {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
                }

            // ClassTasks receives from argument the socket or serial port, the client and server
            // addresses, the attempt and reading settings, and the list-box callbacks.
            ClassTasks classTask =new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            //Макс. кол-во строк профиля (в маске)
            int strok = 3;
            // strok is fixed at 3, so the floor of 2 leaves it unchanged and maxRecord becomes 3.
            if (strok < 2)
                {
                strok = 2;
                }
            classTask.maxRecord = strok;
            classTask.CircularProgress = argument.metosCircularProgressBar;



            List<string> CommandListProfil = new List<string>();
            // Only the first command has its OBIS code run through BasicClass.convertToOBIScod and
            // carries the $00 suffix; the other three pass dotted codes unchanged as text.
            string OBIS_code = BasicClass.convertToOBIScod("01.00.94.07.00.255");

            CommandListProfil.Add("07," + OBIS_code + ",02$00");
            CommandListProfil.Add("07,01.00.94.07.03.255,02");
            CommandListProfil.Add("07,01.00.94.07.00.255,02");
            CommandListProfil.Add("07,01.00.94.07.00.255,03");

            List<stCommand> stCommandsListProfil = new List<stCommand>();
            foreach (string cmd in CommandListProfil)
                {
                stCommand command = stCommand.createStCommand(cmd);
                stCommandsListProfil.Add(command);
                }

            // The string list is what gets sent; the call returns a task immediately, and the
            // method does not wait for it.
            var task1Profil = classTask.executeFlowCmmandProfilAsync(CommandListProfil, token);

            // TaskAwaiter.OnCompleted resumes on the captured synchronization context, so when
            // this runs on the UI thread the continuation can update the grid and show message
            // boxes. GetResult rethrows a fault or a cancellation, and the catch turns either into
            // a message box.
            task1Profil.GetAwaiter().OnCompleted(() =>
            {

                try
                    {
                    var result = task1Profil.GetAwaiter().GetResult();

                    // The whole result list goes to ResultProfilToTable; an exception thrown there
                    // is caught the same way as a failed read.
                    ResultProfilToTable(result);
                    }
                catch (Exception e)
                    {
                    MessageBox.Show(e.Message, "ВНИМАНИЕ!!!");
                    }
            });
            }

        private void FixedValue()
            {
            // Resets the shared cancellation fields the same way ReadFixedValue does, so a cancel
            // after this point targets the fix.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            // Re-association runs only when argument supplies SetReconAssociated, and any non-zero
            // result stops the fix with a message. ReadFixedValue checks supportCoonection
            // instead.
            if (argument.SetReconAssociated != null)
                {
                Task<int> taskAssociationSet = new Task<int>(() =>
                {
                    return argument.SetReconAssociated();
                });
                taskAssociationSet.Start();


                // Result blocks the calling thread until the delegate returns. An exception thrown
                // inside it arrives here wrapped in an AggregateException and is not caught by
                // this method.
                if (taskAssociationSet.Result != 0)
                    {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                    }
                }

            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            //driving profil maximum number of lines (in the mask)
            int strok = 3;
            if (strok < 2)
                {
                strok = 2;
                }
            classTask.maxRecord = strok;
            classTask.CircularProgress = argument.metosCircularProgressBar;



            List<string> CommandListProfil = new List<string>();
            string OBIS_code = BasicClass.convertToOBIScod("01.00.94.07.00.255");

            // Only one command is sent here: the converted code with the $00 suffix, the same as
            // the first of ReadFixedValue's four.
            CommandListProfil.Add("07," + OBIS_code + ",02$00");

            List<stCommand> stCommandsListProfil = new List<stCommand>();
            foreach (string cmd in CommandListProfil)
                {
                stCommand command = stCommand.createStCommand(cmd);
                stCommandsListProfil.Add(command);
                }

            // Returns at once; the answer is handled in the continuation below, on the captured
            // context.
            var task1Profil = classTask.executeFlowCmmandProfilAsync(CommandListProfil, token);

            task1Profil.GetAwaiter().OnCompleted(() =>
            {

                // GetResult rethrows a failed task's exception here. That happens inside the try
                // block, so it is turned into the "not fixed" message.
                try
                    {
                    var result = task1Profil.GetAwaiter().GetResult();

                    // Success: result 0 right after the action answer's header. An empty result
                    // throws and shows the "not fixed" message; a refusal shows no message at all.
                    if(BasicClass.massivByteToString(result[0].ReadAnswer).Contains("E6E700" + BasicClass.titleNormalActionRequest + "00")) {
                        MessageBox.Show("Значения зафиксированны ", "Внимание!!!");
                        // RaiseEvent runs btnReadFixed's Click handlers synchronously, so a
                        // successful fix is followed at once by whatever reading is wired to that
                        // button, with no user input.
                        btnReadFixed.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                    }
                catch
                    {
                    // Any exception inside the try lands here, including one from the btnReadFixed
                    // handlers, since they run inside the same block.
                    MessageBox.Show("Не зафиксированны значения", "Внимание!!!");
                    }
            });
            }
        }
    }
