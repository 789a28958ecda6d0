// Stand-in for the Add-in Express framework that connects the add-in to its host program: the
// add-in module and its events. Registration with Office is not done (nothing to register with);
// instead a host connects a module itself (ConnectToHost/DisconnectFromHost), lists its buttons
// (GetHostButtons), sends it keys (RaiseKeyDown) and names its current document window
// (ActiveWindowHandle, which keeps the Word task panes apart).
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXKeyDown_EventHandler(object sender, ADXKeyDownEventArgs e);
    public delegate void ADXTaskPaneAfterCreate_EventHandler(object sender, ADXTaskPane.ADXCustomTaskPaneInstance instance, object control);
    public delegate void ADXTaskPaneBeforeShow_EventHandler(object sender, ADXTaskPaneShowEventArgs e);

    [Flags]
    public enum ADXOfficeHostApp { ohaWord = 1 }

    public class ADXKeyDownEventArgs : EventArgs
    {
        public ADXKeyDownEventArgs(int virtualKey, bool ctrl, bool shift)
        {
            VirtualKey = virtualKey;
            Ctrl = ctrl;
            Shift = shift;
        }

        public int VirtualKey { get; }
        public bool Ctrl { get; }
        public bool Shift { get; }
        //! Set by a handler that took the key, so the host does not act on it as well.
        public bool Handled { get; set; }
    }

    //! Office custom task panes. The add-in has none, so nothing raises the module's two events
    //! that carry these types.
    public class ADXTaskPane
    {
        public class ADXCustomTaskPaneInstance { }
    }

    public class ADXTaskPaneShowEventArgs : EventArgs { }

    public class ADXAddinModule : Component
    {
        private IContainer container;

        public ADXAddinModule()
        {
            CurrentInstance = this;
        }

        public static ADXAddinModule CurrentInstance { get; private set; }

        //! The host program's application object; set by ConnectToHost.
        public object HostApplication { get; private set; }

        public string AddinName { get; set; }
        public bool HandleShortcuts { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        //! Host side: identifies the host's current document window. Word task panes are kept one
        //! per value.
        public IntPtr ActiveWindowHandle { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;
        public event ADXKeyDown_EventHandler OnKeyDown;
#pragma warning disable 67 // Office custom task panes: see ADXTaskPane
        public event ADXTaskPaneAfterCreate_EventHandler OnTaskPaneAfterCreate;
        public event ADXTaskPaneBeforeShow_EventHandler OnTaskPaneBeforeShow;
#pragma warning restore 67

        public virtual IContainer GetContainer()
        {
            return container ?? (container = new Container());
        }

        //! Controls are never installed in a host here, so there is nothing to remove.
        public virtual void UninstallControls() { }

        //! Nothing to register with: no Office here.
        public static void ADXRegister(Type t) { }
        public static void ADXUnregister(Type t) { }

        //! Host side: connects the module to the host program.
        public void ConnectToHost(object hostApplication)
        {
            HostApplication = hostApplication;
            CurrentInstance = this;
            AddinInitialize?.Invoke(this, EventArgs.Empty);
            AddinStartupComplete?.Invoke(this, EventArgs.Empty);
        }

        //! Host side: tells the module the host is closing.
        public void DisconnectFromHost()
        {
            AddinBeginShutdown?.Invoke(this, EventArgs.Empty);
            HostApplication = null;
            if (CurrentInstance == this) CurrentInstance = null;
        }

        //! Host side: the buttons under the module's visible command bars, menus and ribbon tabs,
        //! each as its caption and the action that raises its click event.
        public List<KeyValuePair<string, Action>> GetHostButtons()
        {
            List<KeyValuePair<string, Action>> buttons = new List<KeyValuePair<string, Action>>();
            foreach (IComponent component in GetContainer().Components)
            {
                if ((component as ADXCommandBar)?.Visible == true || (component as ADXRibbonTab)?.Visible == true)
                    AddButtons(((ADXControlContainer)component).Controls, buttons);
            }
            return buttons;
        }

        private static void AddButtons(List<Component> controls, List<KeyValuePair<string, Action>> buttons)
        {
            foreach (Component control in controls)
            {
                if (control is ADXCommandBarButton barButton)
                    buttons.Add(new KeyValuePair<string, Action>(barButton.Caption, barButton.PerformClick));
                else if (control is ADXRibbonButton ribbonButton)
                    buttons.Add(new KeyValuePair<string, Action>(ribbonButton.Caption, ribbonButton.PerformClick));
                else if (control is ADXControlContainer inner)
                    AddButtons(inner.Controls, buttons);
            }
        }

        //! Host side: passes a key press to the module when it handles shortcuts. Returns whether
        //! the module took the key.
        public bool RaiseKeyDown(int virtualKey, bool ctrl, bool shift)
        {
            if (!HandleShortcuts) return false;
            ADXKeyDownEventArgs e = new ADXKeyDownEventArgs(virtualKey, ctrl, shift);
            OnKeyDown?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class ADXAddinAdditionalModule : Component
    {
        private IContainer container;

        public string ModuleName { get; set; }

        public virtual IContainer GetContainer()
        {
            return container ?? (container = new Container());
        }
    }
}
