namespace DefinitionLibrary
{
    /// <summary>
    /// Класс для блоков портов
    /// </summary>
    public class ColumnAnalusis
    {
        ///<summary>
        /// Номер блока
        /// </summary>
        public string numberBlock { get; set; } = string.Empty;
        /// <summary>
        /// Номер порта
        /// </summary>
        public string numberColumns { get; set; } = string.Empty;
        /// <summary>
        /// Ответ получанный из этого порта
        /// </summary>
        public string answer { get; set; } = string.Empty;
    }
}
