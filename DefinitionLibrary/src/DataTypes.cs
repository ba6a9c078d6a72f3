namespace DefinitionLibrary
{
    /// <summary>Теги типов данных DLMS, которые разбирают экраны.</summary>
    public enum DataTypes
    {
        Integer = 5,
        UnsignedLong = 6,
        OctetString = 9,
        Long16 = 16,
        UnsignedLong16 = 18,
        Long64 = 20,
        UnsignedInt64 = 21,
        Float = 23,
        /// <summary>Дата и время (в ответах — строка октетов 09 0C).</summary>
        DateTimeAlt = 25
    }

    /// <summary>Вид учета телеметрии (BasicClass.typeTelemetry): 0 — значения одним ответом, 1 — сегментами.</summary>
    public enum typeAccounting { Single = 0, Segment = 1 }

    /// <summary>Результаты проверки связи и ассоциации.</summary>
    public static class DlmsErrors
    {
        public const int noError = 0;
    }

    /// <summary>Одно значение записи профиля: тег типа DLMS и значение в виде текста.</summary>
    public class ValueFixed
    {
        public int typeValue { get; set; }
        public string valueParam { get; set; } = string.Empty;
    }

    /// <summary>Одно значение из ответа: тег типа, длина в шестнадцатеричных знаках и сами знаки.</summary>
    public class PresentValue
    {
        public int typeValue { get; set; }
        public int Len { get; set; }
        public string Value { get; set; } = string.Empty;

        public static PresentValue CreatePresentValue(int type, int len, string value)
        {
            return new PresentValue { typeValue = type, Len = len, Value = value };
        }
    }

    /// <summary>Масштаб и единица столбца профиля: множитель 10^scaler и обозначение единицы.</summary>
    public class UnitScaleProfil
    {
        public double pow { get; set; } = 1;
        public string unit { get; set; } = string.Empty;
    }
}
