using DefinitionLibrary;
using System;
using System.Net.Sockets;
using System.Windows.Controls;
using System.IO.Ports;

namespace alsaVia
{
    /// <summary>
    /// Carrier object passed to profile pages. It bundles the link objects (socket, serial port,
    /// addresses), retry settings and UI delegates, so a page can talk to the meter and report to
    /// the shared log without holding references to the main window. Members left unset stay null
    /// or at their defaults, and each consumer has to check the ones it treats as optional.
    /// </summary>
    public class ArgumentListProfil
    {
        /// <summary>
        /// timeOut на установление связи
        /// </summary>
        public long timeOut1 { get; set; } = 1000;

        /// <summary>
        /// timeOut на ожидание получения пакета
        /// </summary>
        public long timeOut2 { get; set; } = 1000;

        /// <summary>
        /// Адрес клиента
        /// </summary>
        public int clientAdress;

        /// <summary>
        /// Адрес сервера
        /// </summary>
        public int serverAdress;

        /// <summary>
        /// Метод добавления в кастомный ListBox
        /// </summary>
        public dgaddItemListBox metodAddItemListBox;

        /// <summary>
        /// Метод добавления в кастомный ListBox
        /// </summary>
        public dgaddItemListBox metodAddAllItemListBox;

        /// <summary>
        /// в кастомном ListBox очистить 
        /// </summary>
        public dgClearListBox metodClearListBox;

        /// <summary>
        /// Менеджмент скролл вьювера
        /// </summary>
        public dgManagmentScrollViewer metodManagmentScrollViewer;

        /// <summary>
        /// Обьект
        /// </summary>
        public SerialPort serialPort;

        /// <summary>
        /// Обьект
        /// </summary>
        public ScrollViewer scrollViewer;

        /// <summary>
        /// Обьект
        /// </summary>
        public Socket socket;

        /// <summary>
        /// Метод по сохранению списка команд при выполнении пользовательского листа команд
        /// </summary>
        public dgListCommandProfil metodListCommandProfil;

        /// <summary>
        /// Метод по вывод на экран значение групп
        /// Заполняет таблицу DataGrid на странице DatagridAnswerPages
        /// </summary>
        public dgresultEventForStringData metodResultEventForStringData;

        /// <summary>
        /// Метод включает флаги связи
        /// </summary>
        public dgSupportCoonection supportCoonection;

        /// <summary>
        /// Число попыток
        /// </summary>
        public int numberOfAttempts { get; set; }

        /// <summary>
        /// Метод активации ProgressBar
        /// </summary>
        public dgaddRecord metodStartProgressBar;

        /// <summary>
        /// Метод неактивации ProgressBar
        /// </summary>
        public dgaddRecord metodStopProgressBar;

        /// <summary>
        /// Метод менеджмента цвета кнопок
        /// </summary>
        public dgManagmentColorButton metodManagmentColorButton { get; set; }

        /// <summary>
        /// Номер в базе самой кнопки
        /// </summary>
        public string nameClickedButton { get; set; } = String.Empty;

        /// <summary>
        /// Видимость кнопки для коррекции ошибки
        /// </summary>
        public int visibleButtonCorection;

        /// <summary>
        /// Служит для битов при ответе на длинную запись, согласно номеру пакета
        /// </summary>
        public ushort nextReading { get; set; }

        /// <summary>
        /// ProgressBar
        /// </summary>
        public dgProgress metodProgress;

        /// <summary>
        /// Delegate for scroll-viewer management. It is not used by the alert profile page.
        /// </summary>
        public dgScrolViewerMangment metodScrolViewerMangment { get; set; }

        /// <summary>
        /// Окошко POSITION
        /// </summary>
        public UCAccessPArameter ucAccessPArameter {get; set;}

        /// <summary>
        /// Circular progress indicator callback. The alert profile page calls it with (0, 1) to
        /// reset the indicator before the read and after it ends.
        /// </summary>
        public dgToCircularProgressBar metosCircularProgressBar;

        public string obisKodForValue = String.Empty;

        /// <summary>
        /// Shares the dgSupportCoonection delegate type with supportCoonection. It is a separate
        /// slot, and the alert profile page does not call it.
        /// </summary>
        public dgSupportCoonection SetReconAssociated { get; set; }

        public dgReConnect ReConnect { get; set; }

        /// <summary>
        /// Re-association callback. The alert profile page takes a return value of 0 as success and
        /// stops the read on anything else. A null value means no re-association is attempted.
        /// </summary>
        public dgReconnectProfil ReconnectProfil;

        /// <summary>
        /// Same delegate type as ReconnectProfil, used as a link test. The alert profile page
        /// treats 0 as a working link; a nonzero or missing result leads to a re-association
        /// attempt.
        /// </summary>
        public dgReconnectProfil TestConnectProfil;

        /// <summary>
        /// Asynchronous re-association delegate. It is not called by the alert profile page.
        /// </summary>
        public dgReconnectProfilAsync ReconnectProfilAsync;

        public string obisCodScaleProfile = String.Empty;

        /// <summary>
        /// Конструктор инициализирует все поля пустыми значениями
        /// </summary>
        public ArgumentListProfil()
        { }

        /// <summary>
        /// Статический конструктор инициализирует все поля пустыми значениями
        /// </summary>
        public static ArgumentListProfil createArgumentListProfil()
        {
            // Factory method returning an instance with every member at its default; delegates and
            // link objects are null until the caller assigns them.
            return new ArgumentListProfil();
        }
    }
}
