namespace DefinitionLibrary
{
    /// <summary>
    /// Этот класс хранит данные о доступе на чтение и на запись для атрибутов класса 2.
    /// </summary>
    public class AccessRightsAttribut
    {
        /// <summary>
        /// Свойство хранит идентификационный номер класса  объектов, данные которых хранятся экземпляром данного класса.
        /// </summary>
        public int idClass { get; set; }
        /// <summary>
        /// Свойство хранит номер атрибута класса 2, данные которого хранятся экземпляром данного класса.
        /// </summary>
        public string numberAttribut { get; set; }
        /// <summary>
        /// Свойство хранит права доступа к атрибуту класса 2, данные которого хранятся экземпляром данного класса.
        /// </summary>
        public string accessRights { get; set; }
        /// <summary>
        /// Свойство хранит целочисленное представление прав доступа к атрибуту класса 2, данные которого хранятся экземпляром данного класса.
        /// </summary>
        public int accessRightsInt { get; set; }
        /// <summary>
        /// Свойство хранит имя класса 2.
        /// </summary>
        public string logialClassName { get; set; }
        /// <summary>
        /// Свойство хранит назание атрибута класса 2, данные которого хранятся экземпляром данного класса.
        /// </summary>
        public string nameAttributS { get; set; }
        /// <summary>
        /// Свойство хранит указанное согласно протколу обмена ДЛМС представление отсуствующего атрибута какого-либо класса.
        /// </summary>
        public string nullData { get; set; }
        /// <summary>
        /// Этот конструктор, как и любой другой класса, за исключением фабричного метода, является приватным
        /// и недоступам из за пределов класса. Это необходимо, чтобы избежать создания экземпляров класса другими способами
        /// и регулировать процесс создания с помощью фабричного метода.
        /// </summary>
        private AccessRightsAttribut() { }
        /// <summary>
        /// Фабричный метод, задача которого создание нового экземпляра класса.
        /// </summary>
        /// <returns>Фабричный метод возвращает новый экземпляр класса.</returns>
        public static AccessRightsAttribut createAccessRightsAttribut()
        {
            // Every instance starts with both integer properties at 0 and all string properties
            // null, since none of them has an initializer. Callers must fill in the fields they
            // need after creation.
            return new AccessRightsAttribut();
        }
    }
}
