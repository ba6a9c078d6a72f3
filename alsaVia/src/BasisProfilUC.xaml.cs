/*
 * Holds the input fields for a record range and an integration period, plus a row of action
 * buttons. Each LostFocus handler checks its text box when the user leaves it. On bad input it
 * shows a warning and, in most cases, writes a fallback value back into the box. ManagmentButton
 * switches the action buttons on or off as a group. The PreviewMouseDown handlers swallow repeated
 * presses, so a double-click does not start an action twice.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace alsaVia
{
  /// <summary>
  /// Логика взаимодействия для BasisProfilUC.xaml
  /// </summary>
  public partial class BasisProfilUC : UserControl
  {
    /// <summary>
    /// Upper bound for record numbers in the _1 handlers; with the default 8192, typing 9000 resets
    /// the box to "1".
    /// </summary>
    public int maxValue { get; set; } = 8192;
    public int periodIntegration { get; set; }
    public ArgumentListProfil Argument { get; set; }
    public BasisProfilUC()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only the label changes; it shows "0" again.
    /// </summary>
    public void setNumberRecord()
    {

      labelNumberRecordProfil.Content = "0";

    }

    private void beginNumberRecord_LostFocus(object sender, RoutedEventArgs e)
    {
      int tmp;
      // Non-numeric text only raises the warning and stays in the box. The Convert call below
      // cannot throw, because TryParse has already accepted the same text.
      if (!int.TryParse(beginNumberRecord.Text, out tmp)) { MessageBox.Show("Не соттветствует формату положительного числа ", "Внримание!!!"); return; }
      if (Convert.ToInt32(beginNumberRecord.Text) < 1)
      {
        MessageBox.Show("Неправильное значение номера записи ", "Внримание!!!");
        // Any value below 1, such as "0" or "-3", is replaced by "00001".
        beginNumberRecord.Text = "00001";
        return;
      }
    }

    private void endNumberRecord_LostFocus(object sender, RoutedEventArgs e)
    {
      int tmp;
      if (!int.TryParse(endNumberRecord.Text, out tmp)) { MessageBox.Show("Не соттветствует формату положительного числа ", "Внримание!!!"); return; }
      if (Convert.ToInt32(endNumberRecord.Text) < 1)
      {
        MessageBox.Show("Неправильное значение номера записи ", "Внримание!!!");
        endNumberRecord.Text = "00001";
        return;
      }
    }

    private void PeriodIntegrirov_LostFocus(object sender, RoutedEventArgs e)
    {
      int tmp;
      TextBox tx = (TextBox)sender;

      // Both failure cases write "1" back, so the field holds a positive integer after it loses
      // focus.
      if (!int.TryParse(tx.Text, out tmp)) { MessageBox.Show("Введено не числовое значение", "Внимание!!!"); tx.Text = "1"; return; }
      if (tmp < 1) { MessageBox.Show("Введеное значение должно быть положительным ", "Внимание!!!"); tx.Text = "1"; return; }
    }

    private void beginNumberRecord_LostFocus_1(object sender, RoutedEventArgs e)
    {
      int tmp;
      TextBox tx = (TextBox)sender;
      if (!int.TryParse(tx.Text, out tmp)) { MessageBox.Show("Введено не числовое значение", "Внимание!!!"); tx.Text = "1"; return; }
      // The accepted range is 1 to maxValue inclusive: 8192 passes, and 8193 or 0 resets the box
      // to "1".
      if ((tmp > this.maxValue) || (tmp < 1)) { MessageBox.Show("Введеное значение должно быть положительным и меньше " + maxValue.ToString(), "Внимание!!!"); tx.Text = "1"; return; }
    }

    private void endNumberRecord_LostFocus_1(object sender, RoutedEventArgs e)
    {
      int tmp;
      TextBox tx = (TextBox)sender;
      if (!int.TryParse(tx.Text, out tmp)) { MessageBox.Show("Введено не числовое значение", "Внимание!!!"); tx.Text = "1"; return; }
      if ((tmp > this.maxValue) || (tmp < 1)) { MessageBox.Show("Введеное значение должно быть положительным и меньше " + maxValue.ToString(), "Внимание!!!"); tx.Text = "1"; return; }
    }

    /// <summary>
    /// Passing true enables the five action buttons and false disables them; the stop-read button
    /// is not part of this group.
    /// </summary>
    public void ManagmentButton(bool x)
    {

      btnReadAttribut2.IsEnabled = x;
      BtnSaveProodIntegrirov.IsEnabled = x;
      btnSelectiveRecord.IsEnabled = x;
      btnSelectiveDateTimeRecord.IsEnabled = x;
      btnInitialazion.IsEnabled = x;

    }

    private void BtnReadAttribut2_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {

      // ClickCount rises with quick successive presses. Marking the second press handled on the
      // tunnelling event keeps it from reaching the button, so it does not click again.
      if (e.ClickCount >= 2) { e.Handled = true; }
    }

    private void BtnSaveProodIntegrirov_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {

      if (e.ClickCount >= 2) { e.Handled = true; }
    }

    private void BtnSelectiveRecord_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {

      if (e.ClickCount >= 2) { e.Handled = true; }
    }

    private void BtnSelectiveDateTimeRecord_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {

      if (e.ClickCount >= 2) { e.Handled = true; }
    }

    private void BtnStopREad_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      if (e.ClickCount >= 2) { e.Handled = true; }
    }

    private void BtnInitialazion_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      if (e.ClickCount >= 2) { e.Handled = true; }
    }
  }
}
