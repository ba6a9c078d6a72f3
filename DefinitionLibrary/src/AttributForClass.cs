namespace DefinitionLibrary
{
    /// <summary>
    /// Этот класс хранит данные об определенном атрибуте класса согласно общепринятому протоколу обмена 
    /// данными с приборами учета иляектроэнергии от счетчика или к счетчику.
    /// </summary>
      
    public class AttributForClass
    {
        /// <summary>
        /// Свойство возвращает и устанавливает OBIS код, уникальный для приборов учета электроэнергии
        /// и используемый в обмене информации с приборними согласно ДЛМС.
        /// </summary>
        public string obisKod { get; set; } = string.Empty;
        /// <summary>
        /// Возвращает и устанавливает атрибут класса, к которому этот атрибут относится.
        /// </summary>
        public string atribut { get; set; } = string.Empty;
        /// <summary>
        /// Возвращает и устанавливает название атрибута класса. Это может быть заголовок выводимой в отчете
        /// таблицы колоноки.
        /// </summary>
        public string nameAtribut { get; set; } = string.Empty;
        /// <summary>
        /// Возвращает и устанавливает ответ, полученный от устронства согласно общепринятому протоколу обмена 
        /// данными с приборами учета иляектроэнергии, на GET запрос на один из атрибутов класса  с идентификационным номером.
        /// </summary>
        public string answer { get; set; } = string.Empty;
        /// <summary>
        /// Доступный конструктор класса.  
        /// </summary>
        public AttributForClass() { }
        /// <summary>
        /// А Конструктор класса, которому при создании присваиваются значения, соответствующие свойствам класса.
        /// </summary>
        public AttributForClass(string obisKod, string atribut, string nameAtribut)
        {
            // The values are stored as given, with no check. Passing null replaces the
            // empty-string default with null. This constructor leaves answer at its empty-string
            // default, so a meter reply must be assigned separately.
            this.obisKod = obisKod;
            this.atribut = atribut;
            this.nameAtribut = nameAtribut;
        }
        /// <summary>
        /// Фабричный метод, создает экземпляр класса и присваивает его свойствам указанные другие вызванные переменные
        /// </summary>
        /// <param name="obisKod">Возвращает и устанавливает OBIS код, уникальный для приборов учета электроэнергии
        /// и используемый в обмене информации с приборними согласно ДЛМС</param>
        /// <param name="atribut">Возвращает и устанавливает атрибут класса, к которому этот атрибут относится.</param>
        /// <param name="nameAtribut">Возвращает и устанавливает название атрибута класса. Это может быть заголовок выводимой в отчете
        /// таблицы колоноки.</param>
        /// <returns>Метод возвращает созданный экземпляр класса</returns>
        public static AttributForClass CreateAttributForClass(string obisKod, string atribut, string nameAtribut)
        {
            // This is a plain pass-through to the public three-argument constructor, which callers
            // may also use directly. It produces the same object, with answer still empty.
            return new AttributForClass(obisKod, atribut, nameAtribut);
        }
        /// <summary>
        ///  Конструктор класса, которому при создании присваиваются значения, соответствующие свойствам класса.
        /// </summary>
        /// <param name="obisKod">OBIS код, уникальный для приборов учета электроэнегрии и используемый в обмене информации с приборними согласно ДЛМС</param>
        /// <param name="atribut">Атрибут класса, к которому этот атрибут относится.</param>
        /// <param name="nameAtribut">Название атрибута класса. Это может быть заголовок выводимой в отчете
        /// таблицы колоноки.</param>
        /// <param name="answer">Ответ, полученный от устронства согласно общепринятому протоколу обмена 
        /// данными с приборами учета иляектроэнергии, на GET запрос на один из атрибутов класса  с идентификационным номером.</param>
        public AttributForClass(string obisKod, string atribut, string nameAtribut, string answer)
        {
            // This overload is the same as the three-argument one but also stores the meter reply.
            // A null answer is stored as null instead of the empty-string default, so code that
            // reads answer must handle both.
            this.obisKod = obisKod;
            this.atribut = atribut;
            this.nameAtribut = nameAtribut;
            this.answer = answer;
        }
    }
}
