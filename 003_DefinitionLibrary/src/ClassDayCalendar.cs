using System.Collections.Generic;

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
            // Empties the caller's list down to one element or fewer; an empty list returns true.
            while (t1.Count > 1)
            {
                ClassDayCalendar t2 = t1[0];
                t1.RemoveAt(0);

                // No Equals override here, so two profiles with identical fields are not treated
                // as repeats; only a shared reference is.
                if (t1.Contains(t2))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
