/*
 * Declares an empty internal class with no members.
 */
namespace FATCA_Return.XMLClasses
{
    class Temp
    {
    }
}
