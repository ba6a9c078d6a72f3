/*
 * Settings page for the HDLC setup object (class 23) of one of five ports picked in a combo box.
 * It reads that object's attributes and writes the meter address into attribute 9. Reading,
 * sending and checking replies are done by the base page, which calls ReadCommands, SaveCommands
 * and Saved. Once the meter accepts the address, the entered text is handed to
 * metodSetPhysicalAdress.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Настройки HDLC (класс 23) выбранного порта; запись адреса счетчика (атрибут 9), который затем
    /// становится физическим адресом соединения главного окна.
    /// </summary>
    public class ManagmentHDLCPage : ManagmentReadPage
    {
        private readonly ComboBox cmbSetup = new ComboBox { Width = 160, Margin = new Thickness(5), SelectedIndex = 0 };

        public dgSetPhysicalAdress metodSetPhysicalAdress;
        public MainWindow window;

        public ManagmentHDLCPage(ArgumentListProfil argument, MainWindow window)
            : base(argument, CustomCommands.ReadHDLC, "Прочитать настройки HDLC", CustomCommands.SaveHDLC, "Записать адрес счетчика")
        {
            this.window = window;
            // Ports 0 to 4 give one logical name each. For example, port 2 gives
            // "00.02.22.00.00.255".
            for (int port = 0; port <= 4; port++)
                cmbSetup.Items.Add("00.0" + port + ".22.00.00.255");
            cmbSetup.SelectedIndex = 0;
            tools.Children.Insert(0, cmbSetup);
        }

        protected override List<string> ReadCommands()
        {
            // The text of the chosen combo item is the logical name used by every read command.
            return ClassDataString.ReadHDLCParametrs(cmbSetup.Text);
        }

        protected override List<stCommand> SaveCommands(object selected, string value)
        {
            ushort adress;
            // TryParse rejects text that is not a number or lies outside 0–65535, and values below
            // 16 are refused as well. Returning null makes the base Save stop before anything is
            // sent.
            if (!ushort.TryParse(value, out adress) || adress < 16)
            {
                MessageBox.Show("Адрес счетчика — целое число от 16 до 65535", "Внимание!!!");
                return null;
            }
            // This targets class 23, the chosen logical name and attribute 9. The type tag "12" is
            // followed by the hex form of the address.
            return WriteValue("23," + cmbSetup.Text + ",09", "12", BasicClass.intToHex2byte(adress));
        }

        protected override void Saved(string value)
        {
            // Save calls this only when every frame was accepted. The trimmed text is passed on as
            // a string, and nothing happens if no delegate is set.
            metodSetPhysicalAdress?.Invoke(value);
        }
    }
}
