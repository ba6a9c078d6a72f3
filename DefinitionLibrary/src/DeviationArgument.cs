using System;

namespace DefinitionLibrary
{
    /// <summary>
    /// Instances can be made only through createDeviationArgument, and every field starts with its
    /// default.
    /// </summary>
    public class DeviationArgument
    {
        /// <summary>
        /// Конструктор для формирования задания на смену просмотра и смену "летнего/зимнего" времени
        /// </summary>
        /// <returns></returns>
        public static DeviationArgument createDeviationArgument()
        {
            return new DeviationArgument();
        }

        private DeviationArgument() { }

        /// <summary>
        /// Takes the clock time at the moment the object is created, not when it is later used.
        /// </summary>
        public DateTime dateTime
        {
            get; set;
        } = DateTime.Now; // Дата и время таблицы дат перехода на летнее/зимнее время

        /// <summary>
        /// Default values are kept as strings exactly as written; nothing here checks or converts
        /// them.
        /// </summary>
        public string timeZone
        {
            get; set;
        } = "8000"; // Зона при смене времени в элементе timeZone
        public string disableTransferWinterSummer
        {
            get; set;
        } = "00"; // Флаг совершения перехода на летний/зимний период
        public string status
        {
            get; set;
        } = "FF"; // Статус даты и времени при смене летнего зимнего времени
        public string statusPeriodBegin
        {
            get; set;
        } = "FF"; // Статус даты и времени при начале периода при смене летнего зимнего времени
        public string statusPeriodEnd
        {
            get; set;
        } = "FF"; //  Статус даты и времени при конце периода при смене летнего зимнего времени
        public string signEndBeginPeriod
        {
            get; set;
        } = "FF";  // Знак смещения времени при смене летнего зимнего времени
    }
}
