namespace DefinitionLibrary
{
    /// <summary>
    /// Класс, необходимый для формирования здоловка PDF - документа. 
    /// </summary>
    public class ArgumentPDF
    {
        /// <summary>
        /// Свойство возвращает и устанавливает название отчета.
        /// </summary>
        public string nameReport { get; set; } = string.Empty;
        /// <summary>
        /// Свойство возвращает и устанавливает путь к отчету.
        /// </summary>
        public string pathReport { get; set; } = string.Empty;
        /// <summary>
        /// Конструктор класса, является приватным и доступен только во время 
        /// исполнения внутреннего статического метода класса - CreateArgumentPDF - фабричного метода.
        /// </summary>
        private ArgumentPDF() { }
        /// <summary>
        /// Статический фабричный метод, является создает экземпляр класса и возвращает его.
        /// </summary>
        /// <returns>Метод возвращает созданный экземпляр класса</returns>
        public static ArgumentPDF CreateArgumentPDF()
        {
            // Both report name and path start as empty strings rather than null, so callers can
            // read them before setting them.
            return new ArgumentPDF();
        }
    }
}
