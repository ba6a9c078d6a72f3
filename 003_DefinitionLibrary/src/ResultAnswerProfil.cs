using System;

namespace DefinitionLibrary
{
    /// <summary>
    /// Строка профиля нагрузки: время фиксации и до восьми значений.
    /// </summary>
    public class ResultAnswerProfil
    {
        public DateTime commitTime { get; set; }
        public string param1 { get; set; }
        public string param2 { get; set; }
        public string param3 { get; set; }
        public string param4 { get; set; }
        public string param5 { get; set; }
        public string param6 { get; set; }
        public string param7 { get; set; }
        public string param8 { get; set; }
    }
}
