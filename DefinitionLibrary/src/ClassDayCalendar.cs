using System.Collections.Generic;
using System.Linq;

namespace DefinitionLibrary
{
    //Дневной профиль - день недели с временем перехода на другой профиль(день недели)
    public class ClassDayCalendar
    {
        //Идентификатор перехода на другой профиль
        public string dayId { get; set; } = "0";
        //Время перехода на другой профиль
        public string startTime { get; set; }
        //Логическое имя объекта, к которому осуществляется доступ
        public string scriptLogicalName { get; set; }
        //Метод действий объекта, к которому осуществляется доступ
        public string scriptSelector { get; set; }
        public ClassDayCalendar() { }

        public static ClassDayCalendar createClassDayCalendar()
        {
            return new ClassDayCalendar();
        }

        /// <summary>
        /// Проверка списка дневных профилей на отсутствие повторений
        /// true - если без повторений
        /// false - если есть повторения
        /// </summary>
        /// <param name="t1"></param>
        /// <returns></returns>
        public static bool UniqueListWeekCalendar(List<ClassDayCalendar> t1)
        {
            // Works on a copy, so the caller's list is left intact; an empty list returns true.
            t1 = new List<ClassDayCalendar>(t1);
            while (t1.Count > 1)
            {
                ClassDayCalendar t2 = t1[0];
                t1.RemoveAt(0);

                // A repeat is a switch with the same fields, built apart or not.
                if (t1.Exists(t => t.dayId == t2.dayId && t.startTime == t2.startTime && t.scriptLogicalName == t2.scriptLogicalName
                                   && t.scriptSelector == t2.scriptSelector))
                {
                    return false;
                }
            }
            return true;
        }
    
        /// <summary>
        /// Переключения суточного профиля из записи "020211 id 01 n (0203 09 04 время 09 06 имя скрипта 12 селектор)..."
        /// ответа класса 20.
        /// </summary>
        public static List<ClassDayCalendar> createFromRecord(string record)
        {
            List<ClassDayCalendar> actions = new List<ClassDayCalendar>();
            string dayId = BasicClass.HexToInt(record.Substring(6, 2)).ToString();
            for (int at = record.IndexOf("02030904"); at >= 0 && at + 38 <= record.Length; at = record.IndexOf("02030904", at + 38))
            {
                actions.Add(new ClassDayCalendar
                {
                    dayId = dayId,
                    startTime = BasicClass.HexToInt(record.Substring(at + 8, 2)).ToString("00") + ":" + BasicClass.HexToInt(record.Substring(at + 10, 2)).ToString("00"),
                    scriptLogicalName = record.Substring(at + 20, 12),
                    scriptSelector = BasicClass.HexToInt(record.Substring(at + 34, 4)).ToString()
                });
            }
            return actions;
        }

        /// <summary>
        /// Записи суточных профилей для записи в счетчик, обратные createFromRecord: переключения одного
        /// идентификатора — один профиль, в порядке таблицы.
        /// </summary>
        public static List<string> toRecords(List<ClassDayCalendar> actions)
        {
            return actions.GroupBy(a => a.dayId).Select(day => "0202" + "11" + BasicClass.intToHex1byte(int.Parse(day.Key)) + "01"
                + BasicClass.intToHex1byte(day.Count()) + string.Concat(day.Select(a => "0203" + "0904"
                    + BasicClass.intToHex1byte(int.Parse(a.startTime.Split(':')[0])) + BasicClass.intToHex1byte(int.Parse(a.startTime.Split(':')[1])) + "0000"
                    + "0906" + a.scriptLogicalName + "12" + BasicClass.intToHex2byte(long.Parse(a.scriptSelector))))).ToList();
        }
}
}
