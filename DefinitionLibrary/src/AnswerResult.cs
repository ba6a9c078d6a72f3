namespace DefinitionLibrary
{
    /// <summary>
    /// Класс, который представляет ответ объекта связи, которому была ранее отправлена кодовая последовательность
    /// объкта команды.
    /// Класс содержит указатель на экземпляр объкта команды, на запись которой
    /// был получен ответ.
    /// Для получения объекта какого-либо класса используется фабричный метод.
    /// </summary>
    public class AnswerResult
    {
        /// <summary>
        /// Этот конструктор, как и любой другой класса, за исключением фабричного метода, является приватным
        /// и недоступам из за пределов класса. Это необходимо, чтобы избежать создания экземпляров класса другими способами
        /// и регулировать процесс создания с помощью фабричного метода.
        /// </summary>
        /// <param name="ReadAnswer">Ответ, полученный на запись, которая производилась с помощью эккземпляра данного класса</param>
        /// <param name="WtriteCommand">Экземпляр команды, которым совершалась запись</param>
        private AnswerResult(byte[] ReadAnswer, Command WtriteCommand)
        {
            // Both information bytes start at 0 until parsing sets them. errorDescrib is also 0
            // and DesribError is null until assigned.
            this.informByte = 0;
            this.signSegmentation = 0;
            // WtriteCommand is get-only, so this is the only place it can be set. The pairing of
            // answer and command cannot change later.
            this.WtriteCommand = WtriteCommand;
            // The array reference is stored, not copied, so later changes to the caller's array
            // show up here. Neither argument is checked for null.
            this.ReadAnswer = ReadAnswer;
        }
        /// <summary>
        /// Фабричный метод, создает новый экземпляр класса.
        /// </summary>
        /// <param name="ReadAnswer">Ответ, полученный на запись, которая производилась с помощью эккземпляра данного класса</param>
        /// <param name="WtriteCommand">Экземпляр команды, которым совершалась запись</param>
        /// <returns>Возвращает новый экземпляр класса AnswerResult</returns>
        public static AnswerResult createAnswerResult(byte[] ReadAnswer, Command WtriteCommand)
        {
            // This is the only way to create an instance, because the constructor is private.
            return new AnswerResult(ReadAnswer, WtriteCommand);
        }
        /// <summary>
        /// Свойство  возвращает и устанавливает объекту класса AnswerResult информационные байты, завершающие ответ на запрос. В
        /// зависимости от значения этих байтов происходит разборка посылки.
        /// </summary>
        public int informByte { get; set; }
        /// <summary>
        /// Свойство возвращает и устанавливает информационный байт, указывающий на то, присутствует ли 
        /// сегментированная последовательность данных.
        /// </summary>
        public int signSegmentation { get; set; }
        /// <summary>
        /// Свойство возвращает и устанавливает целочисленное представление описания ошибки.
        /// </summary>
        public int errorDescrib { get; set; }
        /// <summary>
        /// Свойство возвращает и устанавливает строковое представление описания ошибки.
        /// </summary>
        public string DesribError { get; set; }
        /// <summary>
        /// Байты ответа к определенному экземпляру команды.
        /// </summary>
        public byte[] ReadAnswer { get; set; }
        /// <summary>
        /// Ссылка на экземпляр команды, на которую был получен ответ.
        /// </summary>
        public Command WtriteCommand { get; }
    }
}
