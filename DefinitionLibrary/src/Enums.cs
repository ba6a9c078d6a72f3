namespace DefinitionLibrary
{
    /// <summary>Вид запроса для таблиц декодеров: 1 — чтение атрибута, 0 — запись.</summary>
    public enum TypeR { setRequestBasic = 0, getRequestBasic = 1 }

    /// <summary>Вид запроса для таблиц декодеров 22 и 70: 1 — разбор чтения, 0 — вызов метода.</summary>
    public enum TypeMetod { sborOpros = 0, analysis = 1 }

    /// <summary>Вид запроса для таблиц декодеров 11 и 15: 1 — чтение, 0 — метод.</summary>
    public enum eTypeRequest { Metod = 0, Read = 1 }

    /// <summary>Тип счетчика по его идентификатору.</summary>
    public enum TypeCouner { asup, asd }
}
