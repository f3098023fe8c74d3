/*
 * A singleton wrapper around one status-bar label. InitializeInstance must run first; it replaces
 * any earlier instance and returns the new one. Until then, GetInstance throws
 * InvalidOperationException. Message reads and writes the label's Text directly.
 */
using System;
using System.Windows.Forms;

namespace Elm {
  public class StatusMessage {
    private static StatusMessage _instance;
    private ToolStripStatusLabel _label;
    private StatusMessage(ToolStripStatusLabel label) {
      _label = label;
    }

    public static StatusMessage InitializeInstance(ToolStripStatusLabel label) {
      _instance = new StatusMessage(label);
      return _instance;
    }

    public static StatusMessage GetInstance() {
      if (_instance == null) {
        throw new InvalidOperationException("Must call InitializeInstance first");
      }
      return _instance;
    }

    public string Message { 
      get { return _label.Text; }
      set { _label.Text = value; }
    }
  }
}
