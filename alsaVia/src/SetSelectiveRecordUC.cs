using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для SetSelectiveRecordUC.xaml
    /// </summary>
    public partial class SetSelectiveRecordUC : UserControl
    {
        /// <summary>
        /// Static: one value shared by every panel instance, so writes from one panel are seen by
        /// all.
        /// </summary>
        public static string selectiveRecord;  // Это общая переменная для всех экземпляров классов.

        /// <summary>
        /// Builds the XAML-defined controls; handlers are not wired here.
        /// </summary>
        public SetSelectiveRecordUC()
        {
            InitializeComponent();
        }
    }
}
