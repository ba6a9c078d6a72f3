/*
 * Carries a report selection as settable properties. All strings default to empty and the nullable
 * flag defaults to false, so a fresh instance has no nulls.
 */
namespace DefinitionLibrary
{
    public class ManualSelectedReport
    {
        public string allCatalog
        {
            get; set;
        } = string.Empty;

        public string nameReport
        {
            get; set;
        } = string.Empty;

        /// <summary>
        /// Nullable, so it can also be set to null besides true and false.
        /// </summary>
        public bool? creaetRepot
        {
            get; set;
        } = false;

        public string puthReport
        {
            get; set;
        } = string.Empty;

        public string startNumberRecord
        {
            get; set;
        } = string.Empty;

        public string endNumberRecord
        {
            get; set;
        } = string.Empty;

        public string startDtpj
        {
            get; set;
        } = string.Empty;

        public string endtDtpj
        {
            get; set;
        } = string.Empty;
    }
}
