using DecoderLibrary;
using DefinitionLibrary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Сезонные профили активного или пассивного календаря (класс 20, атрибуты 3 и 7): имя сезона,
    /// начало и недельный профиль. Статический copyDataGridToFile выгружает таблицы экранов в TXT-файл.
    /// </summary>
    public class SeasonCalendarPage : ManagmentReadPage
    {
        protected readonly ComboBox cmbCalendar = new ComboBox { Width = 130, Margin = new Thickness(5) };

        public SeasonCalendarPage(ArgumentListProfil argument)
            : this(argument, CustomCommands.ReadSeasonCalendarAct, "Прочитать сезоны")
        {
        }

        protected SeasonCalendarPage(ArgumentListProfil argument, System.Windows.Input.ICommand read, string readText)
            : base(argument, read, readText, null, null)
        {
            cmbCalendar.Items.Add("Активный");
            cmbCalendar.Items.Add("Пассивный");
            cmbCalendar.SelectedIndex = 0;
            tools.Children.Insert(0, cmbCalendar);
        }

        protected bool Passive => cmbCalendar.SelectedIndex == 1;

        public static void copyDataGridToFile(DataGrid dataGrid)
        {
            DateTimeManagmentPage.CopyDataTableToTxtFile(MeasurementUC.CopyToDataTableAllRecordCarValue(dataGrid));
        }

        protected override List<string> ReadCommands()
        {
            return Passive ? ClassDataString.ReadPassivSeasonCalendar() : ClassDataString.ReadActivSeasonCalendar();
        }

        /// <summary>Записи таблицы "$marker..." из ответа на атрибут attribute.</summary>
        protected static IEnumerable<string> Records(List<resultRead> rows, string attributeEnd, string marker)
        {
            return rows.Where(r => r.descriptionParameter.EndsWith(attributeEnd))
                .SelectMany(r => (r.valueParameter ?? string.Empty).Split('$')).Where(s => s.StartsWith(marker));
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            return Records(rows, Passive ? ",07" : ",03", "020309").Select(ClassActivCalendar.createFromRecord).ToList();
        }
    }

    /// <summary>Недельные профили (атрибуты 4 и 8): имя и номера суточных профилей на дни недели.</summary>
    public class WeekCalendarPage : SeasonCalendarPage
    {
        public WeekCalendarPage(ArgumentListProfil argument) : base(argument, CustomCommands.ReadSeasonCalendarAct, "Прочитать недельные профили")
        {
        }

        protected override List<string> ReadCommands()
        {
            return Passive ? ClassDataString.ReadPassivWeekCalendar() : ClassDataString.ReadActivWeekCalendar();
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            return Records(rows, Passive ? ",08" : ",04", "020809").Select(ClassWeekCalendar.createFromRecord).ToList();
        }
    }

    /// <summary>Суточные профили тарифов (атрибуты 5 и 9): по строке на каждое переключение тарифа.</summary>
    public class DayCalendarpagePage : SeasonCalendarPage
    {
        public DayCalendarpagePage(ArgumentListProfil argument) : base(argument, CustomCommands.ReadSeasonCalendarAct, "Прочитать суточные профили")
        {
        }

        protected override List<string> ReadCommands()
        {
            return Passive ? ClassDataString.ReadPassivDayCalendar() : ClassDataString.ReadActivDayCalendar();
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            return Records(rows, Passive ? ",09" : ",05", "020211").SelectMany(ClassDayCalendar.createFromRecord).ToList();
        }
    }

    /// <summary>Таблица специальных дней (класс 11, атрибут 2): номер записи, дата и суточный профиль.</summary>
    public class TableSpecialDayPage : ManagmentReadPage
    {
        public TableSpecialDayPage(ArgumentListProfil argument)
            : base(argument, CustomCommands.ReadTableSpecialDay, "Прочитать специальные дни", null, null)
        {
        }

        protected override List<string> ReadCommands()
        {
            return ClassDataString.tableSpecialDate();
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            return rows.SelectMany(r => (r.valueParameter ?? string.Empty).Split('$')).Where(s => s.StartsWith("020312") && s.Length >= 28)
                .Select(ResultAnswerTableSpecialDay.createFromRecord).ToList();
        }
    }
}
