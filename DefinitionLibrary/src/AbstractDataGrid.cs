using System.Data;

namespace DefinitionLibrary
{
    /// <summary>
    /// Класс задает шаблоны для создания таблиц параметров.
    /// </summary>
    public abstract class AbstractDataGrid
    {
        /// <summary>
        /// Шаблон создает таблицу параметров определенного счетчика. 
        /// </summary>
        /// <returns>Таблица создается с настойками, характерными определенному счетчику</returns>
        public abstract DataTable CreateDataGrid();
        /// <summary>
        /// Конструктор не изменяется и недоступен для вызова фактически. 
        /// Класс выполняет роль лишь как шаблон для создания классов счетчиков.
        /// </summary>
        protected AbstractDataGrid() { }
    }
}
