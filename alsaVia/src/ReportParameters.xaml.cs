/*
 * Builds a fixed catalogue of report entries for a WPF page. The page is created with an
 * ArgumentListProfil, keeps it in a read-only property, sets its own Name, and then calls
 * createListParameters. That method makes one ParametersReport per Russian report title, in a
 * fixed order of 35 entries. Only the first entry gets a path, which comes from
 * SaveParameter.CreateInitFile.
 */
using DefinitionLibrary;
using System.Collections.Generic;
using System.Windows.Controls;

namespace alsaVia
{
    public partial class ReportParameters : Page
    {
        /// <summary>
        /// Get-only auto-property, so it can be set only in a constructor; the parameterless
        /// constructor leaves it null.
        /// </summary>
        private ArgumentListProfil argument { get; }
        string nameClickButon = string.Empty;

        /// <summary>
        /// Only loads the XAML-defined components: argument stays null and no report list is built.
        /// </summary>
        public ReportParameters()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent runs first so that the XAML-defined content exists before Name is
        /// set and the list is built.
        /// </summary>
        public ReportParameters(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
            // Sets a fixed element name, so every instance built this way carries the same Name.
            this.Name = "ReportParameters";

            createListParameters();
        }

        /// <summary>
        /// Builds a new list on each call and returns it; list position follows the order of the
        /// Add calls below.
        /// </summary>
        List<ParametersReport> createListParameters()
        {
            List<ParametersReport> _list = new List<ParametersReport>();
            // The "TreeObject" key passed here is the only input that varies the list; whatever
            // CreateInitFile returns becomes the path of the first entry.
            var temp = SaveParameter.CreateInitFile("TreeObject");
                      

            // The first entry, the object tree, is at index 0 and is the only one whose puthReport
            // is set.
            ParametersReport a00 = new ParametersReport() { nameReport="Дерево объектов", puthReport=temp};
            _list.Add(a00);

            // From here on, each entry sets only nameReport, so puthReport keeps the default value
            // of ParametersReport.
            ParametersReport a01 = new ParametersReport() { nameReport = "атрибуты объекта соединения" };
            _list.Add(a01);

            ParametersReport a1 = new ParametersReport() { nameReport = "Дата и время" };
            _list.Add(a1);

            ParametersReport a3 = new ParametersReport() { nameReport = "Текущие значения" };
            _list.Add(a3);

            ParametersReport a4 = new ParametersReport() { nameReport = "Значения энергии" };
            _list.Add(a4);      
            
            ParametersReport a6 = new ParametersReport() { nameReport = "Паспортные данные" };
            _list.Add(a6);
     
            ParametersReport a7 = new ParametersReport() { nameReport = "Максимумы мощности" };
            _list.Add(a7);

            ParametersReport a9 = new ParametersReport() { nameReport = "Коммерческий профиль" };
            _list.Add(a9);

            ParametersReport a15 = new ParametersReport() { nameReport = "Профиль1" };
            _list.Add(a15);

            ParametersReport a16 = new ParametersReport() { nameReport = "Профиль2" };
            _list.Add(a16);

            ParametersReport a17 = new ParametersReport() { nameReport = "Суточный профиль"};
            _list.Add(a17);

            ParametersReport a18 = new ParametersReport() { nameReport = "Месячный профиль" };
            _list.Add(a18);

            ParametersReport a19 = new ParametersReport() { nameReport = "Журнал Токов" };
            _list.Add(a19);

            ParametersReport a20 = new ParametersReport() { nameReport = "Журнал Напряжений" };
            _list.Add(a20);

            ParametersReport a21 = new ParametersReport() { nameReport = "Журнал Включений-выключений" };
            _list.Add(a21);

            ParametersReport a22 = new ParametersReport() { nameReport = "Журнал Коррекции данных" };
            _list.Add(a22);

            ParametersReport a23 = new ParametersReport() { nameReport = "Журнал Внешних воздействий "};
            _list.Add(a23);

            ParametersReport a24 = new ParametersReport() { nameReport = "Журнал Коммуникационных событий"};
            _list.Add(a24);

            ParametersReport a25 = new ParametersReport() { nameReport = "Журнал Котроль доступа" };
            _list.Add(a25);

            ParametersReport a26 = new ParametersReport() { nameReport = "Журнал Самодиагностики" };
            _list.Add(a26);

            ParametersReport a27 = new ParametersReport() { nameReport = "Журнал Превышения тангенса" };
            _list.Add(a27);

            ParametersReport a28 = new ParametersReport() { nameReport = "Журнал Качества сети" };
            _list.Add(a28);

            ParametersReport a29 = new ParametersReport() { nameReport = "Журнал Дискретный вход выход"};
            _list.Add(a29);

            ParametersReport a30 = new ParametersReport() { nameReport = "Журнал Телесигнализации" };
            _list.Add(a30);

            ParametersReport a31 = new ParametersReport() { nameReport = "Журнал Коррекции времени" };
            _list.Add(a31);

            ParametersReport a32 = new ParametersReport() { nameReport = "Таблица специальных дней" };
            _list.Add(a32);

            // This title repeats the previous entry's title, so the two entries differ only by
            // their position in the list.
            ParametersReport a32_1 = new ParametersReport() { nameReport = "Таблица специальных дней" };
            _list.Add(a32_1);

            ParametersReport a33 = new ParametersReport() { nameReport = "Сезонный календарь" };
            _list.Add(a33);

            ParametersReport a34 = new ParametersReport() { nameReport = "Недельный календарь" };
            _list.Add(a34);

            ParametersReport a35 = new ParametersReport() { nameReport = "Таблица суточных тарифов"};
            _list.Add(a35);

            ParametersReport a36 = new ParametersReport() { nameReport = "Настройки HDLC"};
            _list.Add(a36);

            // This title also repeats the previous one; a lookup by nameReport alone can't tell
            // these two entries apart.
            ParametersReport a36_1 = new ParametersReport() { nameReport = "Настройки HDLC" };
            _list.Add(a36_1);

            ParametersReport a37 = new ParametersReport() { nameReport = "Режимы телеметрии" };
            _list.Add(a37);

            ParametersReport a38 = new ParametersReport() { nameReport = "Управление индикацией" };
            _list.Add(a38);

            ParametersReport a39 = new ParametersReport() { nameReport = "Пороги фиксации" };
            _list.Add(a39);
            // The returned list holds 35 entries, two of which have titles that also appear on
            // another entry.
            return _list;
        }

    }
}
