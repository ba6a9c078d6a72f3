using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Общие сведения об этой сборке предоставляются следующим набором
// неизменных атрибутов. Попробуйте изменить значения этих атрибутов,
// чтобы изменить сведения, связанные со сборкой.
[assembly: AssemblyTitle("Меркурий")]
[assembly: AssemblyDescription("Программа для работы со счётчиками")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Vendor")]
[assembly: AssemblyProduct("Меркурий")]
[assembly: AssemblyCopyright("Copyright © Example Vendor 2021")]
[assembly: AssemblyTrademark("Меркурий")]
[assembly: AssemblyCulture("")]

// Параметр ComVisible, равный false, делает типы в этой сборке невидимыми 
// для COM-компонентов.  Если необходимо обратиться к типу в этой сборке через 
// COM, задайте для параметра ComVisible значение true для этого типа.
[assembly: ComVisible(false)]

// Следующий GUID служит для идентификации библиотеки типов, если этот проект будет видимым для COM
[assembly: Guid("89ac9a33-0eea-454e-8fd7-dafa3ee69bec")]

// Информация о версии сборки состоит из следующих четырех значений:
//
//      Основной номер версии
//      Дополнительный номер версии 
//      Номер сборки
//      Редакция
//
 [assembly: AssemblyVersion("19.1.1.22")] // от 27.02.2024
 [assembly: AssemblyFileVersion("19.1.1.22")]
