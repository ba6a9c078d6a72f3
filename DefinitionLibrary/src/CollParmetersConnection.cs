/*
 * Holds the settings for one connection: client and server addresses, password, serial port
 * parameters, security and media. Every value is a string except the serial-port switch. Instances
 * come only from the static factory, because the constructor is private. A new instance uses the
 * serial port, with security "None" and media "Serial".
 */
namespace DefinitionLibrary
{
    /// <summary>
    ///Класс с коллекцией параметров подключения
    /// </summary>
    public class CollParmetersConnection
    {
        //Номер клиента
        public string clientAdress { get; set; }
        //Логический адрес сервера(0-False, 1-True, 2-Mode E)
        public string logicalServerAdress { get; set; }
        //Физический адрес сервера(1, 17, 4385)
        public string physicalServerAdress { get; set; }
        //Пароль
        public string pswd { get; set; }
        //Использовать ли СОМ
        private bool _useSerialPort = true;
        private string _security = "None";
        private string _media = "Serial";
        /// <summary>
        /// Private, so createCollParmetersConnection is the one way to build an instance; every
        /// string property starts as null.
        /// </summary>
        private CollParmetersConnection()
        { }

        public bool useSerialPort
        {
            get
            {
                return _useSerialPort;
            }
            set
            {
                _useSerialPort = value;
            }
        }
        //Название СОМ порта
        public string serialPortName { get; set; }
        //Скорость 
        public string serialBaudRate { get; set; }
        //Четность 
        public string serialParity { get; set; }
        //Размерность
        public string serialByte { get; set; }
        //Стоповые биты
        public string serialStopByte { get; set; }

        /// <summary>
        /// Neither security nor media checks its value, so any string, null included, is stored as
        /// given.
        /// </summary>
        public string security
        {
            get { return _security; }
            set { _security = value; }
        }
        public string media
        {
            get { return _media; }
            set { _media = value; }
        }

        /// <summary>
        /// Returns a fresh instance holding only the defaults; the caller then fills in each
        /// property it needs.
        /// </summary>
        public static CollParmetersConnection createCollParmetersConnection()
        {
            return new CollParmetersConnection();
        }
    }
}
