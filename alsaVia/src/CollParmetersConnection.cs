namespace alsaVia
{
    /// <summary>
    /// Holds every channel setting as text, timeouts included, so values go to and from settings or
    /// UI fields unparsed; a consumer has to parse them and handle empty or non-numeric text
    /// itself.
    /// </summary>
    public class CollParmetersConnection
    {
        //Характеристики канала связи
       
        public string typeCommunication { get; set; }

        //COM-port
        public string SerialPortName { get; set; }
        //скорость в качестве строки
        public string SerialBaudRate { get; set; }
         //четность
        public string SerialParity { get; set; }
         //кол -во бит(по умолчанию 8 бит)
        public string SerialByte { get; set; }
         //стоп-бит
        public string SerialStopByte { get; set; }
         //использовать СОМ порт
        private bool useSerialPort = true;
        /// <summary>
        /// Defaults to true, so a new instance selects the serial port until a caller sets it
        /// otherwise.
        /// </summary>
        public bool  UseSerialPort
		{
            get { return useSerialPort;  }
            set { useSerialPort = value; }
		}

        //активировать шифорование
        private string security = "None";
        //задано как строка для того чтоб при разработке можно было менять обозначение шиврования во всем проекте
        public string Security
		{
            // Defaults to "None"; the value is matched as a string, so every reader must use the
            // same spelling.
            get { return security; }
            set { security = value; }
		}
        // таймаут между  октетами
        public string TimeoutBetweenOctets { get; set; } = "1000";
        //тайаут неактивности
        public string TimeoutOfInactivit { get; set; } ="1000";
        //начальная строка 
        public string InitialString { get; set; } = "7,0,1";
        //тип среды
        public string Media { get; set; }
        //номер телефона
        public string PhoneNumber { get; set; } = string.Empty;
        //время в течении которого нужно дозвонится
        public string TimeToDial { get; set; } = "60";
        
        //таймаут между  октетами для GSM модема
        public string GsmTimeOktets { get; set; } ="1000";
         //таймаут неактивности для GSM модема
        public string GsmTimeoutOfInactivit { get; set; } = "1000";
        //Адрес Физического сервера
        public string PhysicalServerAdress { get; set; } 
        // Адрес логического сервера
        public string LogicalServerAdress { get; set; }
        // по умолчанию 1- тоесть ниже минимального адреса(0x10)
        public string ClientAdress { get; set; }
        // это поле не было обозначено в спецификации, можно использовать или нет если кому то нужно 
        //можно добавить обработку
        //у импульсного компонента этого поля нет 
        public string Pswd { get; set; }

        //IP -тралнспорт

        //IP адрес клиента
        public string IpAdressClienta { get; set; } =string.Empty;
        //IP порт клиента
        public string IpPortClienta { get; set; } = string.Empty;
        //IP адрес сервер
        public string IpAdressServer { get; set; } = string.Empty;
        //IP порт сервера
        public string IpPortServer { get; set; } = string.Empty;
        //таймаут между октетами 
        public string IpTimeoutBetweenOctets { get; set; } = "1000";

        //таймаут неактивности 
        public string IpTimeoutOfInactivit { get; set; } = "1000";
        //время создания сокета
        public string TimeCreateSoket { get; set; } = "60000";

        //максимальное время в течении которого осуществляется проверка сокета
        public string MaxTimeoutPing { get; set; } = "500";

        //проверка сокета ping
        public string UsePing { get; set; } = "true";


        //Парамеры работы при восстановлениии ассоциации
        //количество попыток снижения скорости
        public string NumberRecovery { get; set; } = "1";
        //время между попытками восстановления ассоциации
        public string TimeAutRecovery { get; set; } = "5000";
        // число попыток при разрыве связи
        public string NumberAttemp { get; set; } = "0";




        //Парамеры шифрования

        //пароль для чтения
        public string PswdRead { get; set; }
        // пароль для шифрования
        public string PswdENCR { get; set; }
        //пароль для аутентификации
        public string PswdAUTH { get; set; }
        //используется
        public bool UseENCR { get; set; }
        
        //если истина то контакт включени то есть из low в hight
        public string DtrEnsable { get; set; } 
        //контакт для ассинхронного режима rts cts (если  true то контакт включен то есть low в hight)
        public string RtsEnable { get; set; }
        //Задержка распространяется только на чтение профиля и на команды setup
        public string nextReading { get; set; } = "2000";
        /// <summary>
        /// The constructor and the factory do the same thing; every property keeps the initializer
        /// default shown, and those without one start as null.
        /// </summary>
        public CollParmetersConnection() { }
        public static CollParmetersConnection CreateCollParmetersConnection()
        {
            // Returns a fresh instance each call, so changes to one connection's settings never
            // reach another.
            return new CollParmetersConnection();
        }
    }
}
