/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace alsaVia
{
    class ManagementObjectSearcherSSS
    {
        public ManagementObjectSearcherSSS()
        {

        }
    }
}
