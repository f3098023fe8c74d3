/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace Elm
{
    public class SBPixID
    {
        public SBPixID()
        {
        }

    }
}
