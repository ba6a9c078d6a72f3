namespace DefinitionLibrary
{
    /// <summary>
    /// Запись таблицы специальных дней (класс 11): номер записи, дата и номер суточного профиля.
    /// </summary>
    public class ResultAnswerTableSpecialDay
    {
        public string index { get; set; } = string.Empty;
        public string specialDayDate { get; set; } = string.Empty;
        public string dayId { get; set; } = string.Empty;
    
        /// <summary>Запись "020312 12 номер 09 05 дата 11 id" ответа класса 11; год FFFF не указан.</summary>
        public static ResultAnswerTableSpecialDay createFromRecord(string record)
        {
            string year = record.Substring(14, 4);
            return new ResultAnswerTableSpecialDay
            {
                index = BasicClass.HexToInt(record.Substring(6, 4)).ToString(),
                specialDayDate = BasicClass.HexToInt(record.Substring(20, 2)).ToString("00") + "." + BasicClass.HexToInt(record.Substring(18, 2)).ToString("00")
                    + (year == "FFFF" ? string.Empty : "." + BasicClass.HexToInt(year)),
                dayId = BasicClass.HexToInt(record.Substring(26, 2)).ToString()
            };
        }

        /// <summary>Запись специального дня для записи в счетчик, обратная createFromRecord ("дд.ММ" или "дд.ММ.гггг").</summary>
        public string toRecord()
        {
            string[] date = specialDayDate.Split('.');
            return "020312" + BasicClass.intToHex2byte(long.Parse(index)) + "0905" + (date.Length > 2 ? BasicClass.intToHex2byte(long.Parse(date[2])) : "FFFF")
                + BasicClass.intToHex1byte(int.Parse(date[1])) + BasicClass.intToHex1byte(int.Parse(date[0])) + "FF" + "11" + BasicClass.intToHex1byte(int.Parse(dayId));
        }
}
}
