using System;
using System.Linq;

namespace alsaVia
{
    class InitiateOutObject
    { // создание объекта Initiate данных для отображения в таблице на UI
        public string obisPush;     // строка OBIS-кода объекта данных в формате (0.0.0.0.0.0)
        public string obisSource;   // строка OBIS-кода профиля захвата
        public int codeEvent;       // код инициатора сеанса связи
        public string nameEvent;    // строка имени инициатора

        public InitiateOutObject()
        {
            obisPush = string.Empty;
            obisSource = string.Empty;
            codeEvent = 0;
            nameEvent = string.Empty;
        }

        /// <summary>
        /// Leaves codeEvent at 0 and nameEvent null until SetCodeEvent is called.
        /// </summary>
        public InitiateOutObject(string push, string source)
        { // конструктор с двумя параметрами OBIS-кодов
            obisPush = push;
            obisSource = source;
        }

        // Ф-ция установки кода и имени инициатора сеанса
        public void SetCodeEvent(int code)
        {
            codeEvent = code;
            nameEvent = string.Empty;
            // Codes without a name, including 0 and unknown values, leave nameEvent empty while
            // codeEvent still stores the code.
            switch (codeEvent)
            {
                case 0:
                    nameEvent = string.Empty;
                    break;
                case 1:
                    nameEvent = "Аварийная ситуация";
                    break;
                case 2:
                    nameEvent = "Последний вздох";
                    break;
                case 3:
                    nameEvent = "Прерывание питания";
                    break;
                default:
                    break;
            }
        }
    }

    class InitiateOutTime
    { // создание объекта времени для отображения в таблице на UI
        public int year;        // значение года времени события
        public int month;       // значение месяца события
        public int day;         // значение числа (дня) события
        public int hour;        // значение часа события
        public int minute;      // значение минуты события
        public int sec;         // значение секунд события
        public string strDate = string.Empty; // строка даты 
        public string strTime = string.Empty; // строка времени

        public InitiateOutTime() // конструктор с заполнением по умолчанию
        {
            year = 0;
            month = 0;
            day = 0;
            hour = 0;
            minute = 0;
            sec = 0;
            strDate = String.Format("{0:d2}", day) + "." + String.Format("{0:d2}", month) + "." + year.ToString();
            // The hour is not zero-padded while minutes are, so 9:05 shows as "9:05", not "09:05";
            // the date pads day and month to two digits.
            strTime = hour.ToString() + ":" + String.Format("{0:d2}", minute);
        }

        public InitiateOutTime(int y, int mon, int d, int h, int m, int s)
        { // конструктор с параметрами
            year = y;
            month = mon;
            day = d;
            hour = h;
            minute = m;
            sec = s;
            strDate = String.Format("{0:d2}", day) + "." + String.Format("{0:d2}", month) + "." + year.ToString();
            strTime = hour.ToString() + ":" + String.Format("{0:d2}", minute);
        }

        // Ф-ция установки времени
        public void Set(int y, int mon, int d, int h, int m, int s)
        {
            year = y;
            month = mon;
            day = d;
            hour = h;
            minute = m;
            sec = s;
            // sec is stored but never shown in strTime.
            strTime = hour.ToString() + ":" + String.Format("{0:d2}", minute);
            strDate = String.Format("{0:d2}", day) + "." + String.Format("{0:d2}", month) + "." + year.ToString();
        }

        // Ф-ция формирования объекта времени из строк времени и даты
        public void ExtractFromString(string str_time, string str_date)
        {
            string[] digitsTime = string.Empty.Split(':');
            string[] digitsDate = string.Empty.Split('.');
            string strT = str_time;
            string strD = string.Empty;
            strD = str_date;

            digitsTime = strT.Split(':');
            // Exactly "h:mm" is required; a string with seconds such as "10:30:00" is rejected.
            if (digitsTime.Count() == 2)
            { // в строке два значения, разделенные двоеточием
                // TryParse writes 0 into the field on failure, and an earlier successful part
                // stays stored, so a rejected string can leave the object partly changed while
                // strTime or strDate still shows the old value.
                if (!int.TryParse(digitsTime[0], out hour))
                {
                    System.Windows.MessageBox.Show("Некрректный формат времни");
                    return;
                }
                if (!int.TryParse(digitsTime[1], out minute))
                {
                    System.Windows.MessageBox.Show("Некрректный формат времни");
                    return;
                }
                strTime = hour.ToString() + ":" + String.Format("{0:d2}", minute);
            }
            else
            {
                System.Windows.MessageBox.Show("Некрректный формат времни");
                return;
            }
            // The date is parsed only after the time succeeded; a bad time returns before the date
            // is touched.
            digitsDate = strD.Split('.');
            // Exactly three parts are required, in day.month.year order, e.g. "05.03.2024".
            if (digitsDate.Count() == 3)
            { // в строке три значения, разделенные точкой
                if (!int.TryParse(digitsDate[0], out day))
                {
                    System.Windows.MessageBox.Show("Некорректный формат даты");
                    return;
                }
                if (!int.TryParse(digitsDate[1], out month))
                {
                    System.Windows.MessageBox.Show("Некорректный формат даты");
                    return;
                }
                if (!int.TryParse(digitsDate[2], out year))
                {
                    System.Windows.MessageBox.Show("Некорректный формат даты");
                    return;
                }
                strDate = String.Format("{0:d2}", day) + "." + String.Format("{0:d2}", month) + "." + year.ToString();
            }
            else
            {
                System.Windows.MessageBox.Show("Некорректный формат даты");
                return;
            }
        }

        // Ф-губ сравнения двух объектов времени с возвратом интеравала в сек.
        public int Compare(InitiateOutTime t)
        {
            int val = 0;
            // Only the time of day counts: the date fields are ignored, so windows on different
            // days compare as if on the same day. A positive result means t is later, e.g.
            // 10:00:00 against 09:30:00 gives 1800.
            val = t.hour * 3600 + t.minute * 60 + t.sec - (hour * 3600 + minute * 60 + sec);
            return val;
        }

        // Функция обновления данных о дате
        public void RefreshDate()
        {
            // Takes the date from the local clock at call time; the time fields are left as they
            // were.
            DateTime dtDate = new DateTime();
            dtDate = DateTime.Now;
            year = dtDate.Year;
            month = dtDate.Month;
            day = dtDate.Day;
        }

        // Ф-ция сброса даты и времени
        public void Reset()
        {
            // Reset sets the current date and midnight rather than zeros, unlike the parameterless
            // constructor, which shows "00.00.0".
            RefreshDate(); // обновление информации о дате
            // сброс информации о времени
            hour = 0;
            minute = 0;
            sec = 0;
            strDate = String.Format("{0:d2}", day) + "." + String.Format("{0:d2}", month) + "." + year.ToString();
            strTime = hour.ToString() + ":" + String.Format("{0:d2}", minute);
        }
    }

    class CommPort
    { // объект OutCommPort для отображения в таблице на UI 
        public string name; // строка имени порта
        public string obis; // строка OBIS-кода порта

        public CommPort()
        {
            name = string.Empty;
            obis = string.Empty;
        }

        // Ф-ция установки строки имени и OBIS-кода по имени
        public void SetName(string n)
        {
            name = n;
            // An unknown name keeps the previous obis value, so name and obis can disagree after
            // an unmatched call.
            if (name != null)
            {
                if (string.Compare(name, "Оптопорт Р1") == 0) { obis = "0.0.22.0.0.255"; }
                if (string.Compare(name, "Порт Р2") == 0) { obis = "0.1.22.0.0.255"; }
                if (string.Compare(name, "Порт Р3") == 0) { obis = "0.2.22.0.0.255"; }
                if (string.Compare(name, "Порт Р4") == 0) { obis = "0.3.22.0.0.255"; }
            }
        }

        // Ф-ция установки строки имени и OBIS-кода по OBIS-коду
        public void SetOBIS(string obis_code)
        {
            obis = obis_code;
            // An unknown code likewise keeps the previous name.
            if (obis_code != null)
            {
                if (string.Compare(obis, "0.0.22.0.0.255") == 0) { name = "Оптопорт Р1"; }
                if (string.Compare(obis, "0.1.22.0.0.255") == 0) { name = "Порт Р2"; }
                if (string.Compare(obis, "0.2.22.0.0.255") == 0) { name = "Порт Р3"; }
                if (string.Compare(obis, "0.3.22.0.0.255") == 0) { name = "Порт Р4"; }
            }
        }

        // Ф-ция сброса строк имени и OBIS-кода
        public void Reset()
        {
            name = string.Empty;
            obis = string.Empty;
        }
    }

    class TransmitParams
    { // TransmitParams объект для отображения в таблице на UI
        public string channelName;      // строка имени канала связи
        public int channelCode;         // код канала связи
        public string destinationName;  // строка имени получателя сообщений
        public string messageName;      // строка имени формата сообщений
        public int messageCode;         // код формата сообщений

        public TransmitParams()
        {
            channelName = string.Empty;
            channelCode = 0;
            destinationName = string.Empty;
            messageName = string.Empty;
            messageCode = 0;
        }

        // Ф-ция установки строк и кодов име по имени
        public void SetName(string channel_name, string mess_name, string dest_name)
        {
            channelName = channel_name;
            messageName = mess_name;
            destinationName = dest_name;
            // Names not in the list keep the previous codes, and the match is case-sensitive; a
            // null name leaves its code unchanged.
            if (channelName != null)
            {
                if (string.Compare(channelName, "TCP") == 0) { channelCode = 0; }
                if (string.Compare(channelName, "UDP") == 0) { channelCode = 1; }
                if (string.Compare(channelName, "FTP") == 0) { channelCode = 2; }
                if (string.Compare(channelName, "SMTP") == 0) { channelCode = 3; }
                if (string.Compare(channelName, "SMS") == 0) { channelCode = 4; }
                if (string.Compare(channelName, "HDLC") == 0) { channelCode = 5; }
                if (string.Compare(channelName, "M-Bus") == 0) { channelCode = 6; }
                if (string.Compare(channelName, "ZigBee") == 0) { channelCode = 7; }
                if (string.Compare(channelName, "DLMS Gateway") == 0) { channelCode = 8; }
            }
            if (messageName != null)
            {
                if (string.Compare(messageName, "A-XDR") == 0) { messageCode = 0; }
                if (string.Compare(messageName, "XML") == 0) { messageCode = 1; }
            }
        }

        // Ф-ция установки строк и кодов име по кодам
        public void SetValue(int channel_code, int mess_code, string dest_name)
        {
            destinationName = dest_name;
            channelCode = channel_code;
            messageCode = mess_code;
            // Codes outside 0..8 and 0..1 keep the previous names, so the name shown can belong to
            // an earlier code.
            if (channelCode == 0) { channelName = "TCP"; }
            if (channelCode == 1) { channelName = "UDP"; }
            if (channelCode == 2) { channelName = "FTP"; }
            if (channelCode == 3) { channelName = "SMTP"; }
            if (channelCode == 4) { channelName = "SMS"; }
            if (channelCode == 5) { channelName = "HDLC"; }
            if (channelCode == 6) { channelName = "M-Bus"; }
            if (channelCode == 7) { channelName = "ZigBee"; }
            if (channelCode == 8) { channelName = "DLMS Gateway"; }
            if (messageCode == 0) { messageName = "A-XDR"; }
            if (messageCode == 1) { messageName = "XML"; }
        }

        // Ф-ция сброса строк и кодов
        public void Reset()
        {
            channelName = string.Empty;
            channelCode = 0;
            destinationName = string.Empty;
            messageName = string.Empty;
            messageCode = 0;
        }
    }

    class ConnectionWindow
    { // ConnectionWindow объект для отображения в таблице на UI
        public InitiateOutTime StartTime; // время начала окна передачи данных
        public InitiateOutTime EndTime;   // время окончания окна передачи
        public string strEntityConnectionWindow;  // строка окна передачи {number}) {start time} - {end time}
        public string strConnectionWindow;        // строка окна передачи {start time} - {end time}
        public int number; // номер окна передачи

        public ConnectionWindow()
        {
            StartTime = new InitiateOutTime();
            EndTime = new InitiateOutTime();
            strEntityConnectionWindow = string.Empty;
            strConnectionWindow = string.Empty;
        }

        // Ф-ция установки времени начала и окончания окна передачи и номера окна
        public void Set(InitiateOutTime startTime, InitiateOutTime endTime, int n)
        {
            // The time objects are stored by reference, so later changes to them by the caller
            // alter this window; the strings are built only here and in RenumberAt.
            StartTime = startTime;
            EndTime = endTime;
            number = n;
            strConnectionWindow = StartTime.strDate + " " + StartTime.strTime + " - " + EndTime.strDate + " " + EndTime.strTime;
            strEntityConnectionWindow = "" + n.ToString() + ") " + strConnectionWindow;
        }

        // Ф-ция отображения окна передачи данных по номеру в списке UI
        public void RenumberAt(int n)
        {
            number = n;
            // The text is rebuilt from the stored times, so it also picks up changes made to them
            // since Set.
            strConnectionWindow = StartTime.strDate + " " + StartTime.strTime + " - " + EndTime.strDate + " " + EndTime.strTime;
            strEntityConnectionWindow = "" + n.ToString() + ") " + strConnectionWindow;
        }

        // Ф-ция сброса значений окна передачи
        public void Reset()
        {
            // Resets the shared time objects in place, which also affects any other holder of the
            // same references; strConnectionWindow and number are not cleared.
            StartTime.Reset();
            EndTime.Reset();
            strEntityConnectionWindow = string.Empty;
        }
    }

    class RepeatDelay
    { // Объект задержки подавторной передачи данных при ошибке с параметрами формирования задержки
        public int Max; // максимальное время задержки в сек.
        public int Min; // минимальное время задержки в сек.
        public int Exp; // степень возведения ошибки передачи

        public RepeatDelay()
        {
            Max = 0;
            Min = 0;
            Exp = 0;
        }

        // Ф-ция заполнения структуры
        public void Set(int max, int min, int exp)
        {
            Max = max;
            Min = min;
            Exp = exp;
        }

        // Ф-ция сброса значений времени задержки
        public void Reset()
        {
            Max = 0;
            Min = 0;
            Exp = 0;
        }
    }

    class TimeParamsDelay
    { // Объект задержки повторной передачи при возникновении ошибок при передаче
        public int repeatQuantity;     // количество попыток отправить уведомление в случае ошибки
        public int intervalRandDelay;  // Интервал времени между повторными вызовами
        public RepeatDelay repeatDelay; // Задержка перед повторной попыткой отправки уведомлений

        public TimeParamsDelay()
        {
            repeatQuantity = 0;
            intervalRandDelay = 0;
            repeatDelay = new RepeatDelay();
        }

        // Функция заполнения времени задержки для оишбочного соединения
        public void Set(int quant, int randDelay, int repDelayMin, int repDelayMax, int repDelayExp)
        {
            repeatQuantity = quant;
            intervalRandDelay = randDelay;
            // RepeatDelay.Set takes max before min, so the arguments are reordered here; swapping
            // them would store the limits reversed.
            repeatDelay.Set(repDelayMax, repDelayMin, repDelayExp);
        }

        // Ф-ция сброса значений времени задержки
        public void Reset()
        {
            repeatQuantity = 0;
            intervalRandDelay = 0; 
            repeatDelay.Reset();
        }
    }

    class PushObject
    {
        public int class_id;
        public string logical_name;
        public int attribute_index;
        public int data_index;
        public string strPushObject;

        public PushObject()
        {
            class_id = 0;
            logical_name = string.Empty;
            attribute_index = 0;
            data_index = 0;
            strPushObject = string.Empty;
        }

        public void Set(int c_id, string obis, int atr, int d_id)
        {
            class_id = c_id;
            logical_name = obis;
            attribute_index = atr;
            data_index = d_id;

            int groupA = 0;
            int groupB = 0;
            int groupC = 0;
            int groupD = 0;
            int groupE = 0;
            int groupF = 0;
            string str = string.Empty;
            str = logical_name.Substring(0, 2);
            // Each pair of characters is read as one hex byte, so the name must be at least 12
            // characters, e.g. "0100010800FF" gives groups 1, 0, 1, 8, 0, 255; a shorter string
            // throws from Substring.
            groupA = (int)DefinitionLibrary.BasicClass.HexToInt(str);
            str = logical_name.Substring(2, 2);
            groupB = (int)DefinitionLibrary.BasicClass.HexToInt(str);
            str = logical_name.Substring(4, 2);
            groupC = (int)DefinitionLibrary.BasicClass.HexToInt(str);
            str = logical_name.Substring(6, 2);
            groupD = (int)DefinitionLibrary.BasicClass.HexToInt(str);
            str = logical_name.Substring(8, 2);
            groupE = (int)DefinitionLibrary.BasicClass.HexToInt(str);
            str = logical_name.Substring(10, 2);
            groupF = (int)DefinitionLibrary.BasicClass.HexToInt(str);
            // Replaces the existing text; the result reads "class;A.B.C.D.E.F;attribute", e.g.
            // "3;1.0.1.8.0.255;2".
            strPushObject = class_id.ToString() + ";" +
                groupA.ToString() + "." +
                groupB.ToString() + "." +
                groupC.ToString() + "." +
                groupD.ToString() + "." +
                groupE.ToString() + "." +
                groupF.ToString() + ";" +
                attribute_index.ToString();
        }

        public void SetDescr(string strDescr)
        {
            strPushObject = strDescr;

            // Expects at least three parts separated by ';'; fewer parts throw on indexing and a
            // non-numeric class or attribute throws from int.Parse, leaving strPushObject already
            // overwritten.
            string[] strDigits = strDescr.Split(';');
            string st = strDigits[0];
            st = st.Trim(); // удаляем пробелы в начале и конце строки
            class_id = int.Parse(st);
            // The logical name is kept in the dotted text form here, unlike Set, which takes the
            // packed hex form.
            logical_name = strDigits[1];
            logical_name = logical_name.Trim();
            st = strDigits[2];
            st = st.Trim(); // удаляем пробелы в начале и конце строки
            attribute_index = int.Parse(st);
            // The description carries no data index, so it is always cleared to 0.
            data_index = 0;
        }

        public void Reset()
        {
            class_id = 0;
            logical_name = string.Empty;
            attribute_index = 0;
            data_index = 0;
            strPushObject = string.Empty;
        }
    }
}
