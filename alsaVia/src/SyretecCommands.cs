using System.Security.Cryptography;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;

namespace alsaVia
{
    // Класс описывает коммнады приложения основного окна приложения
    public class SyretecCommands
    {
        /// <summary>
        /// The static constructor runs once, before the first access to any command property, so
        /// every property below is non-null by the time XAML or code-behind binds to it.
        /// </summary>
        static SyretecCommands()
        {
            // The owner type passed to RoutedCommand only labels the command. Routing still
            // follows the element tree from the focused element, so the owner does not limit where
            // a CommandBinding must sit.
            ConnectAssociated = new RoutedCommand("ConnectAssociated",
                               typeof(MainWindow));

            // The first argument is the command's Name. It is not required to be unique, so the
            // instance itself, not the string, identifies the command in bindings.
            Disconnect = new RoutedCommand("Disconnect",
                               typeof(StackPanel));

            // Для бинка анализатора файла импорта
            TXTFileBreacker = new RoutedCommand("TXTFileBreacker",
                               typeof(DataGrid));

            // Для команд чтения чтения файла импорта на дату
            TXTFile = new RoutedCommand("TXTFile",
                               typeof(DataGrid));

            // Для команд записи файла в иормат XML
            XMLFile = new RoutedCommand("XMLFile",
                               typeof(DataGrid));

            // Для команд записи файла в иормат XLS
            XLSFile = new RoutedCommand("XLSFile",
                               typeof(DataGrid));

            // Для команд записи файла в иормат PDF
            PDFFile = new RoutedCommand("PDFFile",
                               typeof(DataGrid));

            // Для команд формирования файла PDF анализатора файла
            PDFFileBreacker = new RoutedCommand("PDFFileBreacker",
                               typeof(DataGrid));

            // Для команд чтения пассивных значений из файла
            TXTFilePassiv = new RoutedCommand("TXTFilePassiv",
                               typeof(DataGrid));

            // Для команд формирования файла PDF пассивных значений из файла
            PDFFilePassiv = new RoutedCommand("PDFFilePassiv",
                               typeof(DataGrid));

            // Для команд чтения выделенной строки файла
            TXTFileSelRow = new RoutedCommand("TXTFileSelRow",
                               typeof(DataGrid));

            // Для команд записи выделенной строки файла в формат XML
            XMLFileSelRow = new RoutedCommand("XMLFileSelRow",
                               typeof(DataGrid));

            // Для команд записи выделенной строки файла в формат XLS
            XLSFileSelRow = new RoutedCommand("XLSFileSelRow",
                               typeof(DataGrid));

            // Для команд чтения файла на дату в TreeView
            TreeViewTXTFile = new RoutedCommand("TreeViewTXTFile",
                               typeof(TreeView));

            // Для команд чтения файла на дату в TreeView выделенного узла
            TreeViewTXTFileSelNode = new RoutedCommand("TreeViewTXTFileSelNode",
                               typeof(TreeView));
        }
        
        // Биндинг анализатор файла
        public static RoutedCommand TXTFileBreacker { get; set; }
        /// <summary>
        /// These setters are public, so replacing a command after bindings exist leaves the old
        /// bindings attached to the old instance.
        /// </summary>
        public static RoutedCommand PDFFileBreacker { get; set; }

        // Биндинги основного окна
        public static RoutedCommand ConnectAssociated { get; set; }
        /// <summary>
        /// A RoutedCommand does nothing on its own. Each command needs a CommandBinding on an
        /// ancestor of the invoking element, or CanExecute reports false and the control stays
        /// disabled.
        /// </summary>
        public static RoutedCommand Disconnect { get; set; }

        // Биндинги для окна экспорта
        public static RoutedCommand TXTFile { get; set; }
        public static RoutedCommand XMLFile { get; set; }
        public static RoutedCommand XLSFile { get; set; }
        public static RoutedCommand PDFFile { get; set; }
        public static RoutedCommand TXTFilePassiv { get; set; }
        public static RoutedCommand PDFFilePassiv { get; set; }
        public static RoutedCommand TXTFileSelRow { get; set; }
        public static RoutedCommand XMLFileSelRow { get; set; }
        public static RoutedCommand XLSFileSelRow { get; set; }
        public static RoutedCommand TreeViewTXTFile { get; set; }
        public static RoutedCommand TreeViewTXTFileSelNode { get; set; }
    }
}
