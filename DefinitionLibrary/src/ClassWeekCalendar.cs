using System.Collections.Generic;
using System.Linq;

namespace DefinitionLibrary
{
    //Недельный профиль - неделя (один профиль для каждого дня)
    public class ClassWeekCalendar
    {
        //Имя
        public string weekProfileName { get; set; }
        //Понедельник
        public string monday { get; set; }
        //Вторник
        public string tuesday { get; set; }
        //Среда
        public string wednesday { get; set; }
        //Четверг
        public string thursday { get; set; }
        //Пятница
        public string friday { get; set; }
        //Суббота
        public string saturday { get; set; }
        //Воскресенье
        public string sunday { get; set; }

        public ClassWeekCalendar()
        { }

        public static ClassWeekCalendar createClassWeekCalendar()
        {
            return new ClassWeekCalendar();
        }

        /// <summary>
        /// Compares the name and all seven day fields with string equality; null equals null.
        /// Throws if either argument is null.
        /// </summary>
        public static bool EquivalentCalendar(ClassWeekCalendar t1, ClassWeekCalendar t2)
        {
            if (t1.weekProfileName == t2.weekProfileName &&
             t1.monday == t2.monday &&
             t1.friday == t2.friday &&
             t1.saturday == t2.saturday &&
             t1.sunday == t2.sunday &&
             t1.thursday == t2.thursday &&
             t1.tuesday == t2.tuesday &&
             t1.wednesday == t2.wednesday)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Проверка списка недельных профилей на отсутствие повторений
        /// true - если без повторений
        /// false - если есть повторения
        /// </summary>
        /// <param name="t1"></param>
        /// <returns></returns>
        public static bool UniqueListWeekCalendar(List<ClassWeekCalendar> t1)
        {
            // Works on a copy, so the caller's list is left intact; an empty or one-item list returns true.
            t1 = new List<ClassWeekCalendar>(t1);
            while (t1.Count > 1)
            {
                ClassWeekCalendar t2 = t1[0];
                t1.RemoveAt(0);

                if (t1.Exists(t => EquivalentCalendar(t, t2)))
                {
                    return false;
                }
            }
            return true;
        }
    
        /// <summary>Недельный профиль из записи "0208 09 LL имя 11 id x7" ответа класса 20.</summary>
        public static ClassWeekCalendar createFromRecord(string record)
        {
            int at = 4;
            ClassWeekCalendar week = new ClassWeekCalendar { weekProfileName = BasicClass.octetStringText(record, ref at) };
            string[] days = new string[7];
            for (int i = 0; i < 7; i++)
                days[i] = BasicClass.HexToInt(record.Substring(at + 4 * i + 2, 2)).ToString();
            week.monday = days[0]; week.tuesday = days[1]; week.wednesday = days[2]; week.thursday = days[3];
            week.friday = days[4]; week.saturday = days[5]; week.sunday = days[6];
            return week;
        }

        /// <summary>Запись недельного профиля для записи в счетчик, обратная createFromRecord.</summary>
        public string toRecord()
        {
            return "0208" + BasicClass.octetStringRecord(weekProfileName) + string.Concat(new[] { monday, tuesday, wednesday, thursday, friday, saturday, sunday }
                .Select(day => "11" + BasicClass.intToHex1byte(int.Parse(day))));
        }
}
}
