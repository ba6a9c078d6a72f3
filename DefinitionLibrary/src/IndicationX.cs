namespace DefinitionLibrary
{
    /// <summary>
    /// Describes one readable or settable meter parameter. All fields start null, and setting
    /// starts false.
    /// </summary>
    public class IndicationX
    {
        /// <summary>
        /// Создает объект "IndicationX"
        /// </summary>
        /// <returns></returns>
        public static IndicationX createIndicationX()
        {
            return new IndicationX();
        }

        /// <summary>
        /// Номер параметра
        /// </summary>
        public string np
        {
            get; set;
        }

        /// <summary>
        /// Идентификатор класса
        /// </summary>
        public string idclass
        {
            get; set;
        }


        /// <summary>
        /// Код obis
        /// </summary>
        public string obis
        {
            get; set;
        }

        /// <summary>
        /// Атрибут
        /// </summary>
        public string atribut
        {
            get; set;
        }

        /// <summary>
        /// Описание
        /// </summary>
        public string describ
        {
            get; set;
        }

        /// <summary>
        /// Примечание
        /// </summary>
        public string prim
        {
            get; set;
        }

        /// <summary>
        /// Признак параметра для установки
        /// </summary>
        public bool setting
        {
            get; set;
        }

        /// <summary>
        /// Construction goes through createIndicationX only.
        /// </summary>
        private IndicationX() { }
    }
}
