/*
 * Holds no data and has only an empty constructor.
 */
namespace Elm
{
    public class CommandCompleteArgs
    {
        public CommandCompleteArgs()
        {

        }
    }
}
