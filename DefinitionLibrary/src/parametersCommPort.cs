namespace DefinitionLibrary
{
    /// <summary>
    /// Настройки последовательного порта для commPort.
    /// </summary>
    public class parametersCommPort
    {
        public string nameCommPort;
        public int baudRate;
        /// <summary>0 — нет, 1 — чет, 2 — нечет, 3 — пробел, 4 — маркер.</summary>
        public int typePatriny;
        /// <summary>1, 2 или 5 (полтора) стоп-бита.</summary>
        public int stopBit;
    }
}
