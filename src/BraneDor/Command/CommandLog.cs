using System.Diagnostics;

namespace BraneDor.Command
{
    /// <summary>
    /// Trace of the commands the commander executes and undoes.
    /// </summary>
    public class CommandLog
    {
        public void Write(string operation, NCmd cmd)
        {
            Trace.WriteLine("Command " + operation + ": " + cmd.ToString());
        }
    }
}
