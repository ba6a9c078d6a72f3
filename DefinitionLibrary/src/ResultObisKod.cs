/*
 * Holds one code entry as strings (class id, code, attribute, optional name) plus a checked flag,
 * built through static createResultObisKod overloads because the constructors that take arguments
 * are private.
 */
namespace DefinitionLibrary
{
    public class ResultObisKod
    {  
        public string idClass { get; set; }
        public string obisKod { get; set; }
        public string attribut { get; set; }
        public string name { get; set; }
        public string checkedCod { get; set; }
        /// <summary>
        /// Both constructors that take arguments set this to false, and the parameterless
        /// constructor leaves it at the bool default, which is also false.
        /// </summary>
        public bool checkedPaarm { get; set;}
        private ResultObisKod(string idClass, string obisKod, string attribut, string name)
        {
            this.attribut = attribut;
            this.idClass = idClass;
            this.name = name;
            this.obisKod = obisKod;
            checkedPaarm = false;
        }
        /// <summary>
        /// Leaves every string property null, including checkedCod, which no constructor or factory
        /// here assigns.
        /// </summary>
        public ResultObisKod() { }
        public static ResultObisKod createResultObisKod()
        {
            return new ResultObisKod();
        }
        private ResultObisKod(string idClass, string obisKod, string attribut)
        {
            this.attribut = attribut;
            this.idClass = idClass;
            this.obisKod = obisKod;
            checkedPaarm = false;
        }
        public static ResultObisKod createResultObisKod(string idClass, string obisKod, string attribut, string name)
        {
            return new ResultObisKod(idClass, obisKod, attribut, name);
        }
        /// <summary>
        /// The entry built here has a null name, since this constructor never assigns it.
        /// </summary>
        public static ResultObisKod createResultObisKod(string idClass, string obisKod, string attribut)
        {
            return new ResultObisKod(idClass, obisKod, attribut);
        }
    }
}
