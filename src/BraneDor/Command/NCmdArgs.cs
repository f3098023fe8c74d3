using System.Collections.Generic;

namespace BraneDor.Command
{
    /// <summary>
    /// What an EditAction method gets for one execute or undo of a command: the arguments the
    /// command was executed with and the command's parameter map, where execute leaves what undo
    /// needs.
    /// </summary>
    public class NCmdArgs
    {
        private object[] _args;
        private IDictionary<string, object> _parms;

        public NCmdArgs(string name, NCmd.ExecFuncOp op, EditAction action, object[] args,
            IDictionary<string, object> parms, CommandLog log, NCmd cmd)
        {
            _args = args;
            _parms = parms;
        }

        public object[] Args
        {
            get { return _args; }
        }

        public IDictionary<string, object> Parms
        {
            get { return _parms; }
        }
    }
}
