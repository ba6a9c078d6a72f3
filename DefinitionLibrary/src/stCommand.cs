namespace DefinitionLibrary
{
    /// <summary>
    /// Описание одной команды до построения кадра: "класс,OBIS,атрибут" и вид запроса.
    /// </summary>
    public class stCommand
    {
        /// <summary>"класс,OBIS,атрибут", например "03,01.00.12.07.00.255,02".</summary>
        public string sCommand;
        /// <summary>1 — чтение атрибута, 0 — вызов метода.</summary>
        public int typeCommand;
        /// <summary>0 — чтение или метод без параметров, 1 — запись valueUanParameters, 2 — запись константы, 3 — метод с matodParameters.</summary>
        public int signSetParameters;
        /// <summary>Параметры метода (hex с тегом типа).</summary>
        public string matodParameters;
        /// <summary>Записываемое значение (hex с тегом типа).</summary>
        public string valueUanParameters;

        public static stCommand createStCommand(string sCommand, int typeCommand = 1)
        {
            return new stCommand { sCommand = sCommand, typeCommand = typeCommand };
        }
    }
}
