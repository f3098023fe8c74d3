/*
 * Wraps a named edit command as a pair of delegates for doing and undoing it, which the caller
 * sets after construction. Execute builds an NCmdArgs from the command's stored values and the
 * command itself, then calls the execute delegate; Undo passes that same object to the undo
 * delegate.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using BraneDor.Command;

namespace BraneDor
{
    public class NCmd
    {
        public enum ExecFuncOp { Execute, Undo };

        public delegate void DoExecute( NCmdArgs cmdArgs );

        private DoExecute _execFunc;
        private DoExecute _undoFunc;
        private EditAction _action;
        private object[] _args;
        private string _commandName;
        /// <summary>
        /// Created once per command and handed to every NCmdArgs, so repeated Execute calls share
        /// one dictionary.
        /// </summary>
        private IDictionary<string, object> _parms = new Dictionary<string, object>();
        private NCmdArgs _commandArgs;

        private CommandLog _log;

        public NCmd(string commandName, EditAction action, object[] args, CommandLog log)
        {
            _commandName = commandName;
            _args = args;
            _action = action;
            _log = log;
        }

        public EditAction Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public CommandLog Log
        {
            get { return _log; }
            set { _log = value; }
        }

        public DoExecute ExecFunc
        {
            get { return _execFunc; }
            set { _execFunc = value; }
        }

        public DoExecute UndoFunc
        {
            get { return _undoFunc; }
            set { _undoFunc = value; }
        }

        public void Execute()
        {
            if (_execFunc != null)
            {
                // This is replaced on each Execute that runs, so Undo receives the arguments of
                // the most recent execution.
                _commandArgs = new NCmdArgs(_commandName,ExecFuncOp.Execute, _action, _args, _parms, _log, this);
                _execFunc(_commandArgs);
            }
        }
        public void Undo()
        {
            if (_undoFunc != null)
            {
                // If no Execute has run with an execute delegate set, _commandArgs is still null
                // and the undo delegate is called with null.
                _undoFunc(_commandArgs);
            }
        }

        public override string ToString()
        {
            return _commandName;
        }
    }
}
