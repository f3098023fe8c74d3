/*
 * Keeps the application's current OperatingMode together with the mode it replaced, and raises
 * ModeChange only when the mode actually changes. ModeChangeArgs hands both modes to subscribers
 * as a pair.
 */
namespace Elm
{
    public class ModeController
    {
        private OperatingMode _currentMode;
        private OperatingMode _lastMode;


        public ModeController()
        {
            // Both fields start as Edit, so the first real change reports Edit as the last mode.
            this._currentMode = OperatingMode.Edit;
            this._lastMode = this._currentMode;
        }

        public OperatingMode CurrentMode
        {
            get { return this._currentMode; }
            set
            {
                // Assigning the current mode again changes nothing: LastMode keeps its value and
                // no event is raised.
                if (value != this._currentMode)
                {
                    // The old mode is saved before the new one is stored; going from Edit to X
                    // gives args of (X, Edit).
                    this._lastMode = this._currentMode;
                    this._currentMode = value;
                    this.OnModeChange();
                }
            }
        }

        public delegate void HandleModeChange(object sender, ModeChangeArgs args);
        public event HandleModeChange ModeChange;
        /// <summary>
        /// Because this is public, it can be called without a change, and it then reports the
        /// current and last modes again.
        /// </summary>
        public void OnModeChange()
        {
            if (this.ModeChange != null)
            {
                ModeChangeArgs args = new ModeChangeArgs(this._currentMode, this._lastMode);
                this.ModeChange(this, args);
            }
        }
    }

    public class ModeChangeArgs
    {
        #region Members

        private OperatingMode _operatingMode;
        private OperatingMode _lastMode;

        #endregion Members

        #region Constructors and Finalizers

        public ModeChangeArgs(OperatingMode operatingMode, OperatingMode lastMode)
        {
            this._operatingMode = operatingMode;
            this._lastMode = lastMode;
        }

        #endregion Constructors and Finalizers

        #region Properties

        public OperatingMode OperatingMode
        {
            get { return this._operatingMode; }
            set { this._operatingMode = value; }
        }

        public OperatingMode LastMode
        {
            get { return this._lastMode; }
            set { this._lastMode = value; }
        }

        #endregion Properties
    }
}
