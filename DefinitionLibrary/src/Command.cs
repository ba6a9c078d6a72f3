/*
 * Describes one command by its text, its description and whether it is an attribute (0) or a
 * method (1). It is built only through createCommand, since the constructor is private.
 */
namespace DefinitionLibrary
{
    public class Command
    {
        //Описание команды
        public string describCommand { get; set; }
        //Команда
        public string commnad { get; set; }
        //Тип(атрибут-0, метод-1)
        public int typeAtribOrMetod { get; set; }
        //Тип фремйма(0-Байты,1-Ассоциативный битовый адресс,11-Ассоциативный адрес атрибута)
        public byte typeFrame { get; set; }
        /// <summary>
        /// typeFrame is not set here, so it stays 0 until assigned.
        /// </summary>
        private Command(
            string commnad,
            string describCommand,
            int typeAtribOrMetod)
        {
            this.describCommand = describCommand;
            this.commnad = commnad;
            this.typeAtribOrMetod = typeAtribOrMetod;
        }
        
        /// <summary>
        /// Takes the command text first, then the description, then the type, in the same order as
        /// the constructor.
        /// </summary>
        public static Command createCommand(
            string commnad,
            string describOmmand,
            int typeAtribOrMetod)
        {
            return new Command(
                commnad,
                describOmmand,
                typeAtribOrMetod);
        }
    }
}
