namespace alsaVia
{
    /// <summary>
    /// Настройка автоматического отчета: имя отчета, папка для файла и признак, создавать ли его.
    /// </summary>
    public class ParametersReport
    {
        public string nameReport { get; set; } = string.Empty;
        public string puthReport { get; set; } = string.Empty;
        public bool creaetRepot { get; set; }
    }
}
