/*
 * Maps each command name to an execute and undo delegate pair on one EditAction built over the
 * shared edit model, and runs a call by wrapping it in a new NCmd with its arguments and the log.
 * Execute and Undo both compare the selected page before and after the call, clearing the undo
 * list when it changes, then raise CommandComplete. Commands registered with a null undo run but
 * are never stacked. Undo takes from the end of the list, so the last command in is undone first.
 */
using System.Collections.Generic;
using Elm;

namespace BraneDor.Command
{
    /// <summary>
    /// Runs the commands by name. Each command is one NCmd whose execute and undo are EditAction
    /// methods; a command that changes the album goes onto the undo list. The undo list holds the
    /// changes made since the current page was shown: when a command (or an undo) shows another
    /// page, the commands before it are dropped, since they belong to another page.
    /// </summary>
    public class Commander : ICommander
    {
        private EditModel _model;
        private EditAction _action;
        private CommandLog _log = new CommandLog();
        private List<NCmd> _undoCommands = new List<NCmd>();
        /// <summary>
        /// Each value is a two-element array: index 0 is the execute delegate, index 1 the undo
        /// delegate or null.
        /// </summary>
        private IDictionary<string, NCmd.DoExecute[]> _commands = new Dictionary<string, NCmd.DoExecute[]>();

        public event HandleCommandComplete CommandComplete;

        public Commander(EditModel model)
        {
            _model = model;
            _action = new EditAction(model);

            // Names are matched exactly by the dictionary's default comparer, so callers use these
            // spellings as written.
            Add("AddNewElement", _action.AddNewElement, null);
            Add("AddElement", _action.AddElement, _action.UndoAddElement);
            Add("AddElements", _action.AddElements, _action.UndoAddElements);
            Add("RemoveElements", _action.RemoveElements, _action.UndoRemoveElements);
            Add("RemoveElement", _action.RemoveElement, _action.UndoRemoveElement);
            Add("RemoveAudioElement", _action.RemoveAudioElement, _action.UndoRemoveAudioElement);
            Add("CopyElements", _action.CopyElements, null);
            Add("SelectElements", _action.SelectElements, null);
            Add("MoveElementToFont", _action.MoveElementToFront, _action.UndoMoveElementOrder);
            Add("MoveElementToBack", _action.MoveElementToBack, _action.UndoMoveElementOrder);
            Add("MoveElementForeward", _action.MoveElementForeward, _action.UndoMoveElementOrder);
            Add("MoveElementBackward", _action.MoveElementBackward, _action.UndoMoveElementOrder);
            Add("MirrorElement", _action.MirrorElement, _action.UndoMirrorElement);
            Add("MoveElement", _action.MoveElement, _action.UndoMoveElement);
            Add("ResizeElement", _action.ResizeElement, _action.UndoResizeElement);
            Add("RotateElement", _action.RotateElement, _action.UndoRotateElement);
            Add("ModifyTextProperty", _action.ModifyTextProperty, _action.UndoModifyTextProperty);
            Add("AddToHolder", _action.AddToHolder, _action.UndoAddToHolder);
            Add("ChangeDieCutColor", _action.ChangeDieCutColor, _action.UndoChangeDieCutColor);
            Add("AddNewPage", _action.AddNewPage, _action.UndoAddNewPage);
            Add("PageDelete", _action.PageDelete, _action.UndoPageDelete);
            Add("SaveCurrentPage", _action.SaveCurrentPage, null);
            Add("PrevPage", _action.PrevPage, null);
            Add("NextPage", _action.NextPage, null);
            Add("SetDiskPage", _action.SetDiskPage, null);
            Add("SetCoverPage", _action.SetCoverPage, null);
            Add("SetAlbum", _action.SetAlbum, null);
            Add("AddNewAlbum", _action.AddNewAlbum, _action.UndoAddNewAlbum);
            Add("SaveAsAlbum", _action.SaveAsAlbum, _action.UndoSaveAsAlbum);
            // DeleteAlbum cannot be undone, yet it still flushes the list when the shown page
            // changes.
            Add("DeleteAlbum", _action.DeleteAlbum, null);
        }

        public EditAction Action
        {
            get { return _action; }
        }

        public void Execute(string cmdName)
        {
            // An empty array means every NCmd gets a non-null argument list.
            Execute(cmdName, new object[0]);
        }

        public void Execute(string cmdName, object oneArg)
        {
            // The one argument becomes Args[0], as with ("AddNewAlbum", "untitled").
            Execute(cmdName, new object[] { oneArg });
        }

        /// <summary>
        /// An unknown command name throws KeyNotFoundException.
        /// </summary>
        public void Execute(string cmdName, params object[] args)
        {
            // An unknown name throws here, before anything is logged or run.
            NCmd.DoExecute[] funcs = _commands[cmdName];
            NCmd cmd = new NCmd(cmdName, _action, args, _log);
            cmd.ExecFunc = funcs[0];
            cmd.UndoFunc = funcs[1];

            // The page reference taken before the call tells whether the command showed another
            // page.
            Page page = _model.SelectedAlbumPage;
            _log.Write("execute", cmd);
            cmd.Execute();
            if (_model.SelectedAlbumPage != page)
            {
                // Flushing comes before the push below, so a page-changing command with an undo,
                // such as AddNewPage, stays as the only entry and can still be undone.
                FlushUndoCommands();
            }
            // Navigation, selection and copy commands have no undo and are not stacked.
            if (cmd.UndoFunc != null)
            {
                _undoCommands.Add(cmd);
            }
            // Raised after every execute, stacked or not.
            OnCommandComplete();
        }

        /// <summary>
        /// Undoes the last command on the undo list; with none, nothing happens.
        /// </summary>
        public void Undo()
        {
            if (_undoCommands.Count > 0)
            {
                NCmd cmd = _undoCommands[_undoCommands.Count - 1];
                // The entry is taken off before its undo runs, so it is gone even if the undo
                // throws.
                _undoCommands.RemoveAt(_undoCommands.Count - 1);

                Page page = _model.SelectedAlbumPage;
                _log.Write("undo", cmd);
                cmd.Undo();
                // Undoing AddNewPage, which goes back to the earlier page index, changes the page
                // and so clears the remaining entries.
                if (_model.SelectedAlbumPage != page)
                {
                    FlushUndoCommands();
                }
                // Raised only when something was undone.
                OnCommandComplete();
            }
        }

        public void FlushUndoCommands()
        {
            _undoCommands.Clear();
        }

        public int NumberUndoCommands()
        {
            return _undoCommands.Count;
        }

        private void Add(string name, NCmd.DoExecute execute, NCmd.DoExecute undo)
        {
            // Dictionary.Add throws on a duplicate, so each name can be registered once.
            _commands.Add(name, new NCmd.DoExecute[] { execute, undo });
        }

        private void OnCommandComplete()
        {
            if (CommandComplete != null)
                CommandComplete(this, new CommandCompleteArgs());
        }
    }
}
