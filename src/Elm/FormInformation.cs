/*
 * A process-wide holder for the main form and the DotNetBarManager. InitializeInstance replaces
 * any earlier instance, and GetInstance returns null until InitializeInstance has been called.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Elm {
  public class FormInformation {
    private static FormInformation _instance;
    private Form _mainForm;
    private DotNetBarManager _dotNetBarManager;

    private FormInformation(Form mainForm, DotNetBarManager dotNetBarManager) {
      _dotNetBarManager = dotNetBarManager;
      _mainForm = mainForm;
    }

    public static void InitializeInstance(Form mainForm, DotNetBarManager dotNetBarManager) {
      _instance = new FormInformation(mainForm, dotNetBarManager);
    }

    public static FormInformation GetInstance() {
      return _instance;
    }

    public DotNetBarManager DotNetBarManager {
      get { return _dotNetBarManager; }
    }
  }
}
