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
    /// начало и недельный профиль. Пассивная таблица правится в сетке и записывается в счетчик.
    /// Статический copyDataGridToFile выгружает таблицы экранов в TXT-файл.
    /// </summary>
    public class SeasonCalendarPage : ManagmentReadPage
    {
        /// <summary>
        /// Index 0 is the active calendar and index 1 the passive one. Passive, ReadCommands and
        /// Present all follow the current selection.
        /// </summary>
        protected readonly ComboBox cmbCalendar = new ComboBox { Width = 130, Margin = new Thickness(5) };

        /// <summary>
        /// The dictionary pairs each column key with the caption used by the save table.
        /// </summary>
        public SeasonCalendarPage(ArgumentListProfil argument)
            : this(argument, CustomCommands.ReadSeasonCalendarAct, "Прочитать сезоны", new Dictionary<string, string>
                { { "nameCalendar", "Имя календаря" }, { "dateTimeActivCalendar", "Время активации" }, { "week", "Неделя" } })
        {
        }

        /// <summary>
        /// All three calendar pages pass the same read command. They differ only in ReadCommands,
        /// Present and TableToWrite.
        /// </summary>
        protected SeasonCalendarPage(ArgumentListProfil argument, System.Windows.Input.ICommand read, string readText, Dictionary<string, string> headers)
            : base(argument, read, readText, null, null)
        {
            cmbCalendar.Items.Add("Активный");
            cmbCalendar.Items.Add("Пассивный");
            cmbCalendar.SelectedIndex = 0;
            // Inserted at position 0 so the calendar selector comes first in the tool bar.
            tools.Children.Insert(0, cmbCalendar);
            AddTableSave(CustomCommands.SaveSeasonCalendarPass, "Записать пассивный календарь", headers);
        }

        protected bool Passive => cmbCalendar.SelectedIndex == 1;

        /// <summary>Прочитанная таблица; править в сетке можно только пассивную.</summary>
        protected IEnumerable Shown<T>(IEnumerable<T> rows)
        {
            // Read-only is set at read time, so changing the selector afterwards does not change
            // it until the next read.
            grid.IsReadOnly = !Passive;
            // ToList runs the lazy record query once, so the grid is bound to a fixed list.
            return rows.ToList();
        }

        /// <summary>Пассивная таблица сетки для записи в атрибут последней команды чтения, после проверки на повторы.</summary>
        protected KeyValuePair<string, List<string>>? PassiveTable<T>(System.Func<List<T>, bool> unique, System.Func<List<T>, List<string>> records)
        {
            List<T> rows = GridRows<T>();
            // Both checks are needed. The selector must still say passive, and the last read must
            // have been passive. Reading the active table and then switching the selector leaves
            // the grid read-only, so the write is refused.
            if (!Passive || grid.IsReadOnly)
            {
                MessageBox.Show("Прочитайте пассивный календарь", "Внимание!!!");
                return null;
            }
            // unique gets a copy of the rows, and records gets the list itself.
            if (!unique(rows.ToList()))
            {
                MessageBox.Show("Записи таблицы повторяются", "Внимание!!!");
                return null;
            }
            // Last throws InvalidOperationException on an empty command list. The key is the last
            // passive read command, so the write goes to the attribute that was just read.
            return new KeyValuePair<string, List<string>>(ReadCommands().Last(), records(rows));
        }

        protected override KeyValuePair<string, List<string>>? TableToWrite()
        {
            return PassiveTable<ClassActivCalendar>(ClassActivCalendar.UniqueListWeekCalendar, rows => rows.Select(r => r.toRecord()).ToList());
        }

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
            // A null value counts as empty. It splits into one empty record, which fails the
            // marker test.
            return rows.Where(r => r.descriptionParameter.EndsWith(attributeEnd))
                .SelectMany(r => (r.valueParameter ?? string.Empty).Split('$')).Where(s => s.StartsWith(marker));
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            // Attribute 07 is used when the selector is passive, and 03 when it is active.
            return Shown(Records(rows, Passive ? ",07" : ",03", "020309").Select(ClassActivCalendar.createFromRecord));
        }
    }

    /// <summary>Недельные профили (атрибуты 4 и 8): имя и номера суточных профилей на дни недели.</summary>
    public class WeekCalendarPage : SeasonCalendarPage
    {
        public WeekCalendarPage(ArgumentListProfil argument) : base(argument, CustomCommands.ReadSeasonCalendarAct, "Прочитать недельные профили",
            new Dictionary<string, string> { { "weekProfileName", "Имя" }, { "monday", "Понедельник" }, { "tuesday", "Вторник" }, { "wednesday", "Среда" },
                { "thursday", "Четверг" }, { "friday", "Пятница" }, { "saturday", "Суббота" }, { "sunday", "Воскресенье" } })
        {
        }

        protected override KeyValuePair<string, List<string>>? TableToWrite()
        {
            return PassiveTable<ClassWeekCalendar>(ClassWeekCalendar.UniqueListWeekCalendar, rows => rows.Select(r => r.toRecord()).ToList());
        }

        protected override List<string> ReadCommands()
        {
            return Passive ? ClassDataString.ReadPassivWeekCalendar() : ClassDataString.ReadActivWeekCalendar();
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            return Shown(Records(rows, Passive ? ",08" : ",04", "020809").Select(ClassWeekCalendar.createFromRecord));
        }
    }

    /// <summary>Суточные профили тарифов (атрибуты 5 и 9): по строке на каждое переключение тарифа.</summary>
    public class DayCalendarpagePage : SeasonCalendarPage
    {
        public DayCalendarpagePage(ArgumentListProfil argument) : base(argument, CustomCommands.ReadSeasonCalendarAct, "Прочитать суточные профили",
            new Dictionary<string, string> { { "dayId", "Идентификатор" }, { "startTime", "Время активации" }, { "scriptLogicalName", "Логическое имя" },
                { "scriptSelector", "Селектор" } })
        {
        }

        protected override KeyValuePair<string, List<string>>? TableToWrite()
        {
            return PassiveTable<ClassDayCalendar>(ClassDayCalendar.UniqueListWeekCalendar, ClassDayCalendar.toRecords);
        }

        protected override List<string> ReadCommands()
        {
            return Passive ? ClassDataString.ReadPassivDayCalendar() : ClassDataString.ReadActivDayCalendar();
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            // SelectMany is used because one record yields one row per tariff switch.
            return Shown(Records(rows, Passive ? ",09" : ",05", "020211").SelectMany(ClassDayCalendar.createFromRecord));
        }
    }

    /// <summary>Таблица специальных дней (класс 11, атрибут 2): номер записи, дата и суточный профиль; правится в сетке и записывается.</summary>
    public class TableSpecialDayPage : ManagmentReadPage
    {
        public TableSpecialDayPage(ArgumentListProfil argument)
            : base(argument, CustomCommands.ReadTableSpecialDay, "Прочитать специальные дни", null, null)
        {
            // Editable from the start, unlike the calendar pages.
            grid.IsReadOnly = false;
            AddTableSave(CustomCommands.SaveTableSpecialDay, "Записать специальные дни",
                new Dictionary<string, string> { { "index", "Номер записи" }, { "specialDayDate", "Дата" }, { "dayId", "Суточный профиль" } });
        }

        protected override KeyValuePair<string, List<string>>? TableToWrite()
        {
            // Written to the first read command. No duplicate check is made.
            return new KeyValuePair<string, List<string>>(ReadCommands()[0], GridRows<ResultAnswerTableSpecialDay>().Select(r => r.toRecord()).ToList());
        }

        protected override List<string> ReadCommands()
        {
            return ClassDataString.tableSpecialDate();
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            // Records shorter than 28 characters are dropped before createFromRecord sees them.
            return rows.SelectMany(r => (r.valueParameter ?? string.Empty).Split('$')).Where(s => s.StartsWith("020312") && s.Length >= 28)
                .Select(ResultAnswerTableSpecialDay.createFromRecord).ToList();
        }
    }
}
