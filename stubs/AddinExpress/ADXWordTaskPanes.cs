// Stand-in for the Add-in Express framework that connects the add-in to its host program: Word
// task panes. A pane is a form of the add-in's own class, created once per document window of the
// host (ADXAddinModule.ActiveWindowHandle) and shown as a floating window over it. The Word object
// model is not used here: the host application reaches the pane as a plain object (WordAppObj).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.Extensions
{
    //! Base form of the framework's panes.
    public class ADXForm : Form { }
}

namespace AddinExpress.ToolbarControls
{
    //! Declared by the pane as a field only.
    public class ADXWordControlAdapter : Component { }
}

namespace AddinExpress.WD
{
    public delegate void ADXBeforeTaskPaneInstanceCreateEventHandler(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e);
    public delegate void ADXBeforeTaskPaneShowEventHandler(object sender, ADXBeforeTaskPaneShowEventArgs e);
    public delegate void ADXAfterTaskPaneShowEventHandler(object sender, ADXAfterTaskPaneShowEventArgs e);
    public delegate void ADXCloseButtonClickEventHandler(object sender, ADXCloseButtonClickEventArgs e);

    public enum ADXRegionState { adxxrsExpanded = 0, adxxrsMinimized = 3 }

    public enum ADXWordTaskPanePosition { adxtpRight = 2, adxtpFloating = 6 }

    [Flags]
    public enum ADXWordAllowedDropPositions { adxadpLeft = 1, adxadpRight = 2, adxadpFloating = 4 }

    public enum ADXWordSplitter { adxwsNone = 0 }

    public class ADXBeforeTaskPaneInstanceCreateEventArgs : EventArgs { }

    //! Visible starts true and decides whether the pane is shown. While the event runs, setting the
    //! pane's own Visible (or calling Show/Hide) sets this flag instead.
    public class ADXBeforeTaskPaneShowEventArgs : EventArgs
    {
        public bool Visible { get; set; } = true;
    }

    public class ADXAfterTaskPaneShowEventArgs : EventArgs { }

    public class ADXCloseButtonClickEventArgs : EventArgs { }

    public class ADXWordTaskPanesManager : Component
    {
        public ADXWordTaskPanesManager(IContainer container)
        {
            container?.Add(this);
            Items = new ADXWordTaskPanesCollection(this);
        }

        public ADXWordTaskPanesCollection Items { get; }

        internal ADXAddinModule Owner { get; private set; }

        public event ADXBeforeTaskPaneInstanceCreateEventHandler ADXBeforeTaskPaneInstanceCreate;

        public void SetOwner(ADXAddinModule owner)
        {
            Owner = owner;
        }

        internal void RaiseBeforeInstanceCreate(ADXWordTaskPanesCollectionItem item)
        {
            ADXBeforeTaskPaneInstanceCreate?.Invoke(item, new ADXBeforeTaskPaneInstanceCreateEventArgs());
        }
    }

    public class ADXWordTaskPanesCollection : Collection<ADXWordTaskPanesCollectionItem>
    {
        private readonly ADXWordTaskPanesManager manager;

        internal ADXWordTaskPanesCollection(ADXWordTaskPanesManager manager)
        {
            this.manager = manager;
        }

        protected override void InsertItem(int index, ADXWordTaskPanesCollectionItem item)
        {
            item.Manager = manager;
            base.InsertItem(index, item);
        }
    }

    public class ADXWordTaskPanesCollectionItem : Component
    {
        private readonly List<ADXWordTaskPane> instances = new List<ADXWordTaskPane>();

        public ADXWordTaskPanesCollectionItem(IContainer container)
        {
            container?.Add(this);
        }

        internal ADXWordTaskPanesManager Manager { get; set; }

        public ADXWordAllowedDropPositions AllowedDropPositions { get; set; }
        public bool AlwaysShowHeader { get; set; }
        public bool CloseButton { get; set; }
        //! ShowTaskPane creates and shows nothing while this is false.
        public bool Enabled { get; set; }
        public bool IsDragDropAllowed { get; set; }
        public ADXWordTaskPanePosition Position { get; set; }
        public bool RestoreFromMinimizedState { get; set; }
        public ADXWordSplitter Splitter { get; set; }
        //! Full name of the pane class, looked up in the owner module's assembly.
        public string TaskPaneClassName { get; set; }

        //! The pane of the host's current document window, or null.
        public ADXWordTaskPane CurrentTaskPaneInstance
        {
            get
            {
                ADXAddinModule module = Manager?.Owner;
                return module == null ? null : instances.Find(pane => pane.CurrentWordWindowHandle == module.ActiveWindowHandle);
            }
        }

        //! The live panes, oldest first (a copy, so a pane may close while it is walked).
        public IList<ADXWordTaskPane> TaskPaneInstances => instances.ToArray();

        //! Creates the pane of the current document window if it has none, then shows it.
        public void ShowTaskPane()
        {
            ADXAddinModule module = Manager?.Owner;
            if (!Enabled || module == null) return;
            ADXWordTaskPane pane = CurrentTaskPaneInstance;
            if (pane == null)
            {
                Manager.RaiseBeforeInstanceCreate(this);
                Type paneClass = module.GetType().Assembly.GetType(TaskPaneClassName, true);
                pane = ADXWordTaskPane.Create(paneClass, this, module.ActiveWindowHandle);
                pane.ControlBox = CloseButton;
                pane.Owner = Control.FromHandle(module.ActiveWindowHandle) as Form;
                instances.Add(pane);
                pane.Disposed += delegate { instances.Remove(pane); };
            }
            pane.ShowPane();
        }
    }

    public class ADXWordTaskPane : AddinExpress.Extensions.ADXForm
    {
        private const int WM_SYSCOMMAND = 0x0112, SC_CLOSE = 0xF060;

        [ThreadStatic] private static ADXWordTaskPanesCollectionItem creatingItem;
        [ThreadStatic] private static IntPtr creatingWindow;
        private ADXBeforeTaskPaneShowEventArgs beforeShow;
        private bool closeButtonPressed;
        private ADXRegionState regionState;

        //! A pane created by ShowTaskPane already knows its item, window and host application
        //! while its own constructor runs.
        public ADXWordTaskPane()
        {
            Item = creatingItem;
            CurrentWordWindowHandle = creatingWindow;
            WordAppObj = creatingItem?.Manager.Owner.HostApplication;
        }

        public object WordAppObj { get; }
        public IntPtr CurrentWordWindowHandle { get; }
        public ADXWordTaskPanesCollectionItem Item { get; }

        //! The state last set; setting it also minimizes or restores the window where the window
        //! system allows (without a window manager it cannot).
        public ADXRegionState RegionState
        {
            get { return regionState; }
            set
            {
                regionState = value;
                WindowState = value == ADXRegionState.adxxrsMinimized ? FormWindowState.Minimized : FormWindowState.Normal;
            }
        }

        public event ADXBeforeTaskPaneShowEventHandler ADXBeforeTaskPaneShow;
        public event ADXAfterTaskPaneShowEventHandler ADXAfterTaskPaneShow;
        public event ADXCloseButtonClickEventHandler ADXCloseButtonClick;

        internal static ADXWordTaskPane Create(Type paneClass, ADXWordTaskPanesCollectionItem item, IntPtr window)
        {
            creatingItem = item;
            creatingWindow = window;
            try
            {
                return (ADXWordTaskPane)Activator.CreateInstance(paneClass);
            }
            finally
            {
                creatingItem = null;
                creatingWindow = IntPtr.Zero;
            }
        }

        //! Raises before-show, shows the pane unless a handler turned it off, then raises after-show.
        internal void ShowPane()
        {
            ADXBeforeTaskPaneShowEventArgs e = new ADXBeforeTaskPaneShowEventArgs();
            beforeShow = e;
            try
            {
                ADXBeforeTaskPaneShow?.Invoke(this, e);
            }
            finally
            {
                beforeShow = null;
            }
            Visible = e.Visible;
            if (e.Visible) ADXAfterTaskPaneShow?.Invoke(this, new ADXAfterTaskPaneShowEventArgs());
        }

        protected override void SetVisibleCore(bool value)
        {
            if (beforeShow != null) beforeShow.Visible = value;
            else base.SetVisibleCore(value);
        }

        //! The window's close button (or Alt+F4) raises ADXCloseButtonClick and hides the pane; it
        //! stays the pane of its window. Close() from code still closes it. (Both Windows and Mono
        //! send SC_CLOSE and then one WM_CLOSE.)
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SYSCOMMAND && ((int)m.WParam & 0xFFF0) == SC_CLOSE) closeButtonPressed = true;
            base.WndProc(ref m);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (closeButtonPressed && e.CloseReason == CloseReason.UserClosing)
            {
                closeButtonPressed = false;
                e.Cancel = true;
                ADXCloseButtonClick?.Invoke(this, new ADXCloseButtonClickEventArgs());
                if (!IsDisposed) Hide();
                return;
            }
            base.OnFormClosing(e);
        }
    }
}
