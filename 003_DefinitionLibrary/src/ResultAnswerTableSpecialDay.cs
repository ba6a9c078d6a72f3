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
    }
}
