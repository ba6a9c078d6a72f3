/*
 * Hosts a measurement panel whose combo box selection swaps which single view fills the
 * GridCurrentValue grid. Each of six indices maps to one view type, built with the
 * ArgumentListProfil passed into this control. While BasicClass.executionThread equals 1 the
 * switch is refused with a warning box, and choosing the view already shown leaves it in place.
 */
using System.Windows;
using System.Windows.Controls;
using DefinitionLibrary;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для MainMeasurementUC.xaml
    /// </summary>
    public partial class MainMeasurementUC : UserControl
    {
        /// <summary>
        /// Profile argument handed to every view this control creates; only the parameterized
        /// constructor sets it.
        /// </summary>
        private ArgumentListProfil argument { get; }
        public MainMeasurementUC(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
            // Assigned after InitializeComponent, so this is the name the control ends up with.
            Name = "MainMeasurementUC";
        }
        public MainMeasurementUC()
        {
            // Leaves argument null, so views opened from a control built this way are passed null.
            InitializeComponent();
        }
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex picks the branch; values outside 0 to 5, such as -1 when the selection
            // is cleared, match no branch and change nothing.
            int t = ((ComboBox)sender).SelectedIndex;
            if (t == 0)
            {
                // An executionThread value of 1 blocks the switch, shows a warning that
                // measurements are already running, and keeps the current view, although the combo
                // box still shows the new selection.
                if (BasicClass.executionThread == 1)
                {
                    _ = MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                // The view is built before the same-type check below, so choosing the view already
                // shown still constructs one that is then dropped.
                DateTimeManagmentPage dateTimeManagmentPage = new DateTimeManagmentPage(argument);
                // Checking only the type of child 0 means a view of the chosen kind that is
                // already shown is kept with its state instead of being replaced.
                if (GridCurrentValue.Children.Count > 0 && GridCurrentValue.Children[0] is DateTimeManagmentPage)
                    return;
                // Only the child at index 0 is removed, which keeps one view in the grid as long
                // as this handler is the only code adding children.
                if (GridCurrentValue.Children.Count > 0)
                    GridCurrentValue.Children.RemoveAt(0);
                _ = GridCurrentValue.Children.Add(dateTimeManagmentPage);
                // A zero margin lets the view fill the grid cell.
                dateTimeManagmentPage.Margin = new Thickness(0);
            }
            if (t == 1)
            {
                if (BasicClass.executionThread == 1)
                {
                    _ = MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
               // Index 1 repeats the guard, the same-type check and the replace steps of index 0,
               // here for CurrentValueUC.
               CurrentValueUC currentValueUC = new CurrentValueUC(argument);
                if (GridCurrentValue.Children.Count > 0 && GridCurrentValue.Children[0] is CurrentValueUC)
                    return;
                if (GridCurrentValue.Children.Count > 0)
                    GridCurrentValue.Children.RemoveAt(0);
                _ = GridCurrentValue.Children.Add(currentValueUC);
                currentValueUC.Margin = new Thickness(0);
            }
            if (t == 2)
            {
                if (BasicClass.executionThread == 1)
                {
                    _ = MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                // Index 2 uses the same steps for CurrentEnergyUC.
                CurrentEnergyUC currentEnergyUC = new CurrentEnergyUC(argument);
                if (GridCurrentValue.Children.Count > 0 && GridCurrentValue.Children[0] is CurrentEnergyUC)
                    return;
                if (GridCurrentValue.Children.Count > 0)
                    GridCurrentValue.Children.RemoveAt(0);
                _ = GridCurrentValue.Children.Add(currentEnergyUC);
                currentEnergyUC.Margin = new Thickness(0);
            }
            if (t == 3)
            {
                if (BasicClass.executionThread == 1)
                {
                    _ = MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                // Index 3 uses the same steps for PassportValueUC.
                PassportValueUC passportValueUC = new PassportValueUC(argument);
                if (GridCurrentValue.Children.Count > 0 && GridCurrentValue.Children[0] is PassportValueUC)
                    return;
                if (GridCurrentValue.Children.Count > 0)
                    GridCurrentValue.Children.RemoveAt(0);
                _ = GridCurrentValue.Children.Add(passportValueUC);
                passportValueUC.Margin = new Thickness(0);
            }
            if (t == 4)
            {
                if (BasicClass.executionThread == 1)
                {
                    _ = MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                // Index 4 uses the same steps for MaxMinUC.
                MaxMinUC maxMinUC = new MaxMinUC(argument);
                if (GridCurrentValue.Children.Count > 0 && GridCurrentValue.Children[0] is MaxMinUC)
                    return;
                if (GridCurrentValue.Children.Count > 0)
                    GridCurrentValue.Children.RemoveAt(0);
                _ = GridCurrentValue.Children.Add(maxMinUC);
                maxMinUC.Margin = new Thickness(0);
            }
            if (t == 5)
            {
                if (BasicClass.executionThread == 1)
                {
                    _ = MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                // Index 5, the last mapped index, uses the same steps for EnergyEndPeriodUC.
                EnergyEndPeriodUC energyEndPeriodUC = new EnergyEndPeriodUC(argument);
                if (GridCurrentValue.Children.Count > 0 && GridCurrentValue.Children[0] is EnergyEndPeriodUC)
                    return;
                if (GridCurrentValue.Children.Count > 0)
                    GridCurrentValue.Children.RemoveAt(0);
                _ = GridCurrentValue.Children.Add(energyEndPeriodUC);
                energyEndPeriodUC.Margin = new Thickness(0);
            }
        }
    }
}
