/*
 * Declares an internal class that has no members.
 */
namespace DefinitionLibrary
{
    class Dataable1Profil
    {
    }
}
