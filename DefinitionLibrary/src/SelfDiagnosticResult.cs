/*
 * Carries one self-diagnostic error code and its description, both starting as empty strings
 * rather than null.
 */
namespace DefinitionLibrary
{
    public class SelfDiagnosticResult
    {
        public SelfDiagnosticResult() { }
        public string kodError { get; set; } = string.Empty;
        public string description { get; set; } = string.Empty;
    }
}
