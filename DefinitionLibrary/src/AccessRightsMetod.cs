namespace DefinitionLibrary
{
    /// <summary>
    /// Этот класс хранит данные о возможности исполнения методов определенного класса.
    /// </summary>
    public class AccessRightsMetod
    {
        /// <summary>
        /// Свойство возвращать и устанавливать номер метода класса 2, данные которого хранятся экземпляром данного класса.
        /// </summary>
        public int numberMetod { get; set; }
        /// <summary>
        /// Свойство возвращать и устанавливать возможность исполнения метода класса 2, 
        /// данные которого хранятся экземпляром данного класса.
        /// </summary>
        public bool accessMetod { get; set; }
        /// <summary>
        /// Свойство хранит имя метода класса 2.
        /// </summary>
        public string nameMetod { get; set; }
        /// <summary>
        /// конструктор класса, доступный</summary>
        public AccessRightsMetod() { }
        /// <summary>
        /// Фабричный метод, создает новые экземпляров класса.
        /// </summary>
        /// <returns>Возвращает новый экземпляр класса AccessRightsMetod</returns>
        public static AccessRightsMetod CreateAccessRightsMetod()
        {
            return new AccessRightsMetod();
        }
        /// <summary>
        /// Фабричный метод, создает новые экземпляров класса. 
        /// Параметры массив байт, полученные с прибора в ответ на GET запрос.
        /// </summary>
        /// <param name="x">массив байт, полученные с прибора в ответ на GET 
        /// запрос</param>
        /// <returns>Возвращает новый экземпляр класса</returns>
        public static AccessRightsMetod createAccessRightsMetod(string x)
        {
            // The input must be exactly six characters: three two-character hex groups for the
            // method number, a marker and the access value. Any other length returns null. A null
            // argument throws NullReferenceException here instead of returning null.
            if (x.Length == 6)
            {
                AccessRightsMetod k = new AccessRightsMetod();
                // Example: for "010301" the first pair "01" gives method number 1.
                int a = (int)BasicClass.HexToInt(x.Substring(0, 2));
                k.numberMetod = a;
                // The access value is read only when the middle pair is exactly "03". Any other
                // marker still returns an object, with accessMetod left at its default false and
                // nameMetod null.
                if (x.Substring(2, 2) == "03")
                {
                    // Any nonzero value means the method is allowed, so "0301" and "03FF" both
                    // give true.
                    if ((int)BasicClass.HexToInt(x.Substring(4, 2)) == 0) k.accessMetod = false;
                    else k.accessMetod = true;
                }
                return k;
            }
            else { return null; }
        }
    }
}
