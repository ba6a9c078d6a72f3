using System.Collections.Generic;

namespace DefinitionLibrary
{
    //Календарь активации -  план дат для перехода в другие календари
    public class ClassActivCalendar
    {
        //Имя
        public string nameCalendar { get; set; }
        //Дата/Время
        public string dateTimeActivCalendar { get; set; }
        //Недельный профиль
        public string week { get; set; }

        public ClassActivCalendar() { }

        public ClassActivCalendar(
            string nameCalendar,
            string dateTimeActivCalendar,
            string week)
        {
            this.dateTimeActivCalendar = dateTimeActivCalendar;
            this.nameCalendar = nameCalendar;
            this.week = week;
        }

        public static ClassActivCalendar createClassActivCalendar(
            string nameCalendar,
            string dateTimeActivCalendar,
            string week)
        {
            return new ClassActivCalendar(
                nameCalendar,
                dateTimeActivCalendar,
                week);
        }


        /// <summary>
        /// Проверка списка календарей активации на отсутствие повторений
        /// true - если без повторений
        /// false - если есть повторения
        /// </summary>
        /// <param name="t1"></param>
        /// <returns></returns>
        public static bool UniqueListWeekCalendar(List<ClassActivCalendar> t1)
        {
            // Works on a copy, so the caller's list is left intact; an empty or one-item list returns true.
            t1 = new List<ClassActivCalendar>(t1);
            while (t1.Count > 1)
            {
                ClassActivCalendar t2 = t1[0];
                t1.RemoveAt(0);

                // A repeat is a calendar with the same name, date and week, built apart or not.
                if (t1.Exists(t => t.nameCalendar == t2.nameCalendar && t.dateTimeActivCalendar == t2.dateTimeActivCalendar && t.week == t2.week))
                {
                    return false;
                }
            }
            return true;
        }
    
        /// <summary>Сезон из записи "0203 09 LL имя 09 0C начало 09 LL неделя" ответа класса 20.</summary>
        public static ClassActivCalendar createFromRecord(string record)
        {
            int at = 4;
            string name = BasicClass.octetStringText(record, ref at);
            string start = BasicClass.timeActivationCalendar(record.Substring(at + 4, 24));
            at += 28;
            return new ClassActivCalendar(name, start, BasicClass.octetStringText(record, ref at));
        }

        /// <summary>Запись сезона для записи в счетчик, обратная createFromRecord.</summary>
        public string toRecord()
        {
            return "0203" + BasicClass.octetStringRecord(nameCalendar) + BasicClass.dateTimeRecord(dateTimeActivCalendar)
                + BasicClass.octetStringRecord(week);
        }
}
}
