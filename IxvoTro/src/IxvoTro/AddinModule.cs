/*
 * Hosts a Word add-in built on Add-in Express that wires toolbar, menu and ribbon buttons, a
 * per-document task pane and keyboard handling together. Every button click runs Initialize, which
 * stores the active document in activeDoc, writes its name to a tmp.cache file under the local
 * application data folder, and shows the task pane. ShowCurrentTaskPaneVisible then uses that
 * stored document to hide other documents' panes in the active Word window, show the matching
 * pane, and release and clear the field. The static before-show helper reads the cached name back
 * to decide pane visibility, so Initialize must have written that file first. A key handler
 * toggles a keyboard mode on the current pane and forwards later keys to the pane until the pane
 * declines one or the mode is switched off.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.WD;
using TorvoTor.PerfectIt.Tests.Scenarios;
using Word = Microsoft.Office.Interop.Word;

namespace IxvoTro
{
    /// <summary>
    /// ProgId and Guid are the COM identity written at registration, so changing either registers a
    /// different COM class.
    /// </summary>
    [ProgId("IxvoTro.AddinModule"), Guid("B65CAD9D-F572-4BD9-9FF1-CBE8AF9FB67D")]
    public class AddinModule : ADXAddinModule
    {
        #region Windows API functions
        // Next child window call
        public const int GW_CHILD = 5;
        // Next Window call
        public const int GW_HWNDNEXT = 2;

        /// <summary>
        /// Using full windows environment, get handle of active window
        /// </summary>
        /// <returns></returns>
        [DllImport("User32")]
        public static extern IntPtr GetActiveWindow();
        /// <summary>
        /// Using Windows environment, get window
        /// </summary>
        /// <param name="hwnd">Handle of window</param>
        /// <param name="uCmd">Windows call or next window</param>
        /// <returns></returns>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetWindow(IntPtr hwnd, int uCmd);

        /// <summary>
        /// Using the Windows environment, get the text of the active window
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lpClassName"></param>
        /// <param name="nMaxCount"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern int GetWindowText(IntPtr hwnd, [In][Out] StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// Using the Windows Environmenet, get the class name of the active window
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lpClassName"></param>
        /// <param name="nMaxCount"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern int GetClassName(IntPtr hwnd, [In][Out] StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// Used by FindMatchingWindow to find the process that owns a candidate window.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Compared with the owner process of each candidate, so only windows of the host process
        /// can match.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentProcessId();

        /// <summary>
        /// Lets FindMatchingWindow prefer a visible match when its visible argument is true.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// Used by FillDocumentHandles as the root whose direct children are searched.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        #endregion

        #region Instance Fields

        private ADXCommandBar commandBar;
        private ADXCommandBarButton commandBarButton;
        private ADXRibbonTab ribbonTab;
        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonButton ribbonButton;
        private ADXCommandBar toolMenuCommandBar;
        private ADXCommandBarButton toolMenuCommandBarButton;
        private ADXWordTaskPanesManager adxWordTaskPanesManager;
        private ADXWordTaskPanesCollectionItem adxWordTaskPanesCollectionItem;
        private ADXRibbonTab ribbonTabv2k;
        private ADXRibbonGroup ribbonGroupv2k;
        private ADXKeyboardShortcut keyboardShortcut;
        private ADXMainMenu mainMenu;
        private ADXCommandBarPopup commandBarPopup;
        private ADXCommandBarButton adxCommandBarButton;
        private ImageList imageList;
        private ADXRibbonButton ribbonButtonv2k;
        private ImageList imageList1;
        private ADXWordAppEvents adxWordAppEvents;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by Initialize and read by both ShowCurrentTaskPane methods, so Initialize must run
        /// first in a click; ShowCurrentTaskPaneVisible releases the COM object and sets the field
        /// back to null.
        /// </summary>
        private Word._Document activeDoc;

        //Flags
        bool taskPaneControlCreated = false;
        /// <summary>
        /// Toggled and cleared by AddinModule_OnKeyDown; ApplyKeyboardMode reads it to choose
        /// KeyboardOn or KeyboardOff.
        /// </summary>
        bool keyboardModeOn = false;
        #endregion

        public AddinModule()
        {
            Application.EnableVisualStyles();
            InitializeComponent();
        }

        #region ADXAddinModule Members

        /// <summary>
        /// Class name matched against window classes by GetActiveWindow(string) and
        /// FillDocumentHandles; it is a mutable public static field, so any assignment changes both
        /// lookups.
        /// </summary>
        public static string WordWindowClassName = "OpusApp";

        /// <summary>
        /// Gets an active window text
        /// </summary>
        /// <param name="handle">Active IntPtr window handle</param>
        /// <returns>Caption as string</returns>
        public static string GetWindowText(IntPtr handle)
        {
            // A 255-character buffer, so longer titles come back cut short.
            StringBuilder sb = new StringBuilder(255);
            // A zero return means either failure or an empty title, and both give string.Empty.
            if (GetWindowText(handle, sb, 255) > 0)
            {
                return sb.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets a window class name
        /// </summary>
        /// <param name="handle">IntPtr window handle</param>
        /// <returns>Class name as string</returns>
        public static string GetClassName(IntPtr handle)
        {
            StringBuilder sb = new StringBuilder(255);
            // Uses the same 255-character buffer and zero-means-empty rule as GetWindowText.
            if (GetClassName(handle, sb, 255) > 0)
            {
                return sb.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets an active window handle
        /// </summary>
        /// <param name="WindowClass">window class</param>
        /// <returns>IntPtr window handle</returns>
        public static IntPtr GetActiveWindow(string WindowClass)
        {
            // The handle is returned only when the active window's class matches, so a dialog or
            // other window in front yields IntPtr.Zero.
            IntPtr ret = GetActiveWindow();
            if (ret != IntPtr.Zero)
            {
                string classname = GetClassName(ret);
                // The comparison ignores case and surrounding spaces, so a class of "opusapp "
                // still matches "OpusApp".
                if (string.Compare(classname.Trim(), WindowClass.Trim(), true, CultureInfo.InvariantCulture) == 0)
                {
                    return ret;
                }
            }
            return IntPtr.Zero;
        }

        internal static IntPtr FindMatchingWindow(IntPtr hWnd, string title, string className, bool visible)
        {
            IntPtr ret = IntPtr.Zero;
            string _className = string.Empty;
            string _title = string.Empty;
            uint PID;

            // Walks only the direct children of hWnd: GW_CHILD gives the first child and
            // GW_HWNDNEXT each next sibling, until the handle is zero.
            IntPtr hwndChild = GetWindow(hWnd, GW_CHILD);
            while ((int)hwndChild > 0)
            {
                _title = GetWindowText(hwndChild);
                _className = GetClassName(hwndChild);

                // Both tests are substring tests, and an empty filter matches anything; with title
                // "Doc1" a window titled "Doc1 - Word" qualifies.
                if ((_className.IndexOf(className) >= 0 || className == string.Empty) && (_title.IndexOf(title) >= 0 || title == string.Empty))
                {
                    GetWindowThreadProcessId(hwndChild, out PID);
                    // A window of another process is skipped even when its class and title match.
                    if (GetCurrentProcessId() == PID)
                    {
                        ret = hwndChild;
                        // When visible is false, the first match ends the search. When visible is
                        // true, the search continues past hidden matches, and if no visible one
                        // turns up the last hidden match is returned.
                        if (!visible || IsWindowVisible(ret))
                        {
                            break;
                        }
                    }
                }

                hwndChild = GetWindow(hwndChild, GW_HWNDNEXT);
            }
            // IntPtr.Zero when no child window of this process matched.
            return ret;
        }
        #endregion
        #region Add-in Express automatic code

        // Required by Add-in Express - do not modify
        // the methods within this region

        public override System.ComponentModel.IContainer GetContainer()
        {
            // Created lazily so the designer and the library share one container even if this runs
            // before InitializeComponent.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Runs during COM registration of the assembly and hands the add-in registration to the
        /// library.
        /// </summary>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// Counterpart of AddinRegister, run when the assembly is unregistered.
        /// </summary>
        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #region Designer generated code

        /// <summary>
        /// Required by designer
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.commandBar = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.commandBarButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.adxWordTaskPanesManager = new AddinExpress.WD.ADXWordTaskPanesManager(this.components);
            this.adxWordTaskPanesCollectionItem = new AddinExpress.WD.ADXWordTaskPanesCollectionItem(this.components);
            this.ribbonTabv2k = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.ribbonGroupv2k = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.ribbonButtonv2k = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.keyboardShortcut = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
            this.mainMenu = new AddinExpress.MSO.ADXMainMenu(this.components);
            this.commandBarPopup = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.adxCommandBarButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxWordAppEvents = new AddinExpress.MSO.ADXWordAppEvents(this.components);
            this.toolMenuCommandBar = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.toolMenuCommandBarButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.ribbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.ribbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.ribbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            // 
            // commandBar
            // 
            this.commandBar.CommandBarName = "PerfectIt";
            this.commandBar.CommandBarTag = "BF8CC7C9-D69F-49b1-B411-E7933FD90524";
            this.commandBar.Controls.Add(this.commandBarButton);
            this.commandBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.commandBar.UpdateCounter = 8;
            // 
            // commandBarButton
            // 
            this.commandBarButton.Caption = "PerfectIt";
            this.commandBarButton.ControlTag = "3F92E125-B802-40dd-8E6B-414B269AE5C2";
            this.commandBarButton.Image = 1;
            this.commandBarButton.ImageList = this.imageList1;
            this.commandBarButton.ImageTransparentColor = System.Drawing.Color.Purple;
            this.commandBarButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.commandBarButton.UpdateCounter = 21;
            this.commandBarButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.commandBarButton_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "perfectit-logo-image.bmp");
            this.imageList1.Images.SetKeyName(1, "PerfectIt-32.png");
            // 
            // adxWordTaskPanesManager
            // 
            this.adxWordTaskPanesManager.Items.Add(this.adxWordTaskPanesCollectionItem);
            this.adxWordTaskPanesManager.ADXBeforeTaskPaneInstanceCreate += new AddinExpress.WD.ADXBeforeTaskPaneInstanceCreateEventHandler(this.adxWordTaskPanesManager_ADXBeforeTaskPaneInstanceCreate);
            this.adxWordTaskPanesManager.SetOwner(this);
            // 
            // adxWordTaskPanesCollectionItem
            // 
            this.adxWordTaskPanesCollectionItem.AllowedDropPositions = ((AddinExpress.WD.ADXWordAllowedDropPositions)(((AddinExpress.WD.ADXWordAllowedDropPositions.adxadpLeft | AddinExpress.WD.ADXWordAllowedDropPositions.adxadpRight) 
            | AddinExpress.WD.ADXWordAllowedDropPositions.adxadpFloating)));
            this.adxWordTaskPanesCollectionItem.AlwaysShowHeader = true;
            this.adxWordTaskPanesCollectionItem.CloseButton = true;
            this.adxWordTaskPanesCollectionItem.Enabled = false;
            this.adxWordTaskPanesCollectionItem.IsDragDropAllowed = true;
            this.adxWordTaskPanesCollectionItem.Position = AddinExpress.WD.ADXWordTaskPanePosition.adxtpFloating;
            this.adxWordTaskPanesCollectionItem.RestoreFromMinimizedState = true;
            this.adxWordTaskPanesCollectionItem.Splitter = AddinExpress.WD.ADXWordSplitter.adxwsNone;
            this.adxWordTaskPanesCollectionItem.TaskPaneClassName = "IxvoTro.PerfectItTaskPane";
            // 
            // ribbonTabv2k
            // 
            this.ribbonTabv2k.Caption = "PerfectIt";
            this.ribbonTabv2k.Controls.Add(this.ribbonGroupv2k);
            this.ribbonTabv2k.Id = "{4BEC8EE4-3A86-4EA0-9F26-1C5434666CE8}";
            this.ribbonTabv2k.IdMso = "TabHome";
            this.ribbonTabv2k.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord2007;
            // 
            // ribbonGroupv2k
            // 
            this.ribbonGroupv2k.Caption = "PerfectIt";
            this.ribbonGroupv2k.Controls.Add(this.ribbonButtonv2k);
            this.ribbonGroupv2k.Id = "{B00F3E79-9B85-4C13-969E-7D38756939D8}";
            this.ribbonGroupv2k.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroupv2k.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord2007;
            // 
            // ribbonButtonv2k
            // 
            this.ribbonButtonv2k.Caption = "PerfectIt";
            this.ribbonButtonv2k.Id = "{0BDF5AAA-F968-4AEA-91CE-CCAB25F3935A}";
            this.ribbonButtonv2k.Image = 1;
            this.ribbonButtonv2k.ImageList = this.imageList;
            this.ribbonButtonv2k.ImageTransparentColor = System.Drawing.Color.Chartreuse;
            this.ribbonButtonv2k.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord2007;
            this.ribbonButtonv2k.ShowCaption = false;
            this.ribbonButtonv2k.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
            this.ribbonButtonv2k.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ribbonButton_OnClick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.SeaGreen;
            this.imageList.Images.SetKeyName(0, "perfectit-logo-image.bmp");
            this.imageList.Images.SetKeyName(1, "PerfectIt-32.png");
            // 
            // mainMenu
            // 
            this.mainMenu.CommandBarName = "Menu Bar";
            this.mainMenu.CommandBarTag = "2122FBA8-03CE-4425-9772-91EC04944138";
            this.mainMenu.Controls.Add(this.commandBarPopup);
            this.mainMenu.SupportedApp = AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.mainMenu.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.mainMenu.UpdateCounter = 3;
            // 
            // commandBarPopup
            // 
            this.commandBarPopup.Caption = "Tools";
            this.commandBarPopup.Controls.Add(this.adxCommandBarButton);
            this.commandBarPopup.ControlTag = "a89a32f0-5308-4e06-969d-d61cc80ab1ec";
            this.commandBarPopup.Id = 30007;
            this.commandBarPopup.UpdateCounter = 8;
            // 
            // adxCommandBarButton
            // 
            this.adxCommandBarButton.BeforeID = 1;
            this.adxCommandBarButton.Caption = "PerfectIt ";
            this.adxCommandBarButton.ControlTag = "2A43B0DC-5451-47a9-814E-A14ED71014CC";
            this.adxCommandBarButton.Image = 1;
            this.adxCommandBarButton.ImageList = this.imageList1;
            this.adxCommandBarButton.ImageTransparentColor = System.Drawing.Color.DarkViolet;
            this.adxCommandBarButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButton.UpdateCounter = 14;
            this.adxCommandBarButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButton_Click);
            // 
            // adxWordAppEvents
            // 
            this.adxWordAppEvents.DocumentOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxWordAppEvents_DocumentOpen);
            this.adxWordAppEvents.NewDocument += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxWordAppEvents_NewDocument);
            this.adxWordAppEvents.ProtectedViewWindowOpen += new AddinExpress.MSO.ADXWordProtectedViewWindowOpen_EventHandler(this.adxWordAppEvents_ProtectedViewWindowOpen);
            // 
            // toolMenuCommandBar
            // 
            this.toolMenuCommandBar.CommandBarName = "PerfectItToolHarness";
            this.toolMenuCommandBar.CommandBarTag = "30F44538-6233-4140-A5E5-65D640829133";
            this.toolMenuCommandBar.Controls.Add(this.toolMenuCommandBarButton);
            this.toolMenuCommandBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.toolMenuCommandBar.UpdateCounter = 9;
            this.toolMenuCommandBar.Visible = false;
            // 
            // toolMenuCommandBarButton
            // 
            this.toolMenuCommandBarButton.Caption = "PerfectIt";
            this.toolMenuCommandBarButton.ControlTag = "2B4A181F-71A2-4423-A56F-06671872F54F";
            this.toolMenuCommandBarButton.Image = 1;
            this.toolMenuCommandBarButton.ImageList = this.imageList1;
            this.toolMenuCommandBarButton.ImageTransparentColor = System.Drawing.Color.Purple;
            this.toolMenuCommandBarButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.toolMenuCommandBarButton.UpdateCounter = 9;
            this.toolMenuCommandBarButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.toolMenuCommandBarButton_Click);
            // 
            // ribbonTab
            // 
            this.ribbonTab.Caption = "PerfectIt";
            this.ribbonTab.Controls.Add(this.ribbonGroup);
            this.ribbonTab.Id = "{20091062-803C-4A63-AF6D-6C224A3A1249}";
            this.ribbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord2007;
            this.ribbonTab.Visible = false;
            // 
            // ribbonGroup
            // 
            this.ribbonGroup.Caption = "PerfectIt";
            this.ribbonGroup.Controls.Add(this.ribbonButton);
            this.ribbonGroup.Id = "{17387362-73F8-464C-8B27-8E87DD47C400}";
            this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord2007;
            // 
            // ribbonButton
            // 
            this.ribbonButton.Caption = "PerfectIt";
            this.ribbonButton.Id = "{B93AB107-AB61-452C-B455-9A60F5A0F7FF}";
            this.ribbonButton.Image = 1;
            this.ribbonButton.ImageList = this.imageList;
            this.ribbonButton.ImageTransparentColor = System.Drawing.Color.Chartreuse;
            this.ribbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord2007;
            this.ribbonButton.ShowCaption = false;
            this.ribbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
            this.ribbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ribbonButton_OnClick);
            // 
            // AddinModule
            // 
            this.AddinName = "PerfectIt";
            this.HandleShortcuts = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.OnKeyDown += new AddinExpress.MSO.ADXKeyDown_EventHandler(this.AddinModule_OnKeyDown);
            this.OnTaskPaneAfterCreate += new AddinExpress.MSO.ADXTaskPaneAfterCreate_EventHandler(this.AddinModule_OnTaskPaneAfterCreate);
            this.OnTaskPaneBeforeShow += new AddinExpress.MSO.ADXTaskPaneBeforeShow_EventHandler(this.AddinModule_OnTaskPaneBeforeShow);

        }

        #endregion
        #endregion

        public static AddinModule CurrentInstance
        {
            get
            {
                // The as-cast yields null if the library's current module is not this type.
                return AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        /// <summary>
        /// gets a reference to the Word Application.
        /// </summary>
        public Word._Application WordApp
        {
            get
            {
                // Null whenever the host object is not a Word application.
                return HostApplication as Word._Application;
            }
        }

        /// <summary>
        /// Activates the task pane for the current document if it exists.
        /// </summary>
        private void ShowCurrentTaskPane()
        {
            // Only activates the matching pane; it neither hides other panes nor calls Show, and
            // it releases activeDoc without resetting the field.
            if (this.activeDoc != null)
            {
                try
                {
                    IntPtr hwnd = GetActiveWindow(WordWindowClassName);
                    // The pane is looked up by the active Word window and by the document name
                    // without its extension, for example "Report" for "Report.docx".
                    ADXWordTaskPane taskPaneForDoc = GetTaskPaneForDoc(hwnd, Path.GetFileNameWithoutExtension(this.activeDoc.Name));

                    if (taskPaneForDoc != null)
                    {
                        taskPaneForDoc.Activate();
                    }
                }
                finally
                {
                    if (this.activeDoc != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.activeDoc);
                }
            }
        }

        /// <summary>
        /// Hides the task panes of other documents in the active window, then shows and activates the task pane for the current document if it exists.
        /// </summary>
        private void ShowCurrentTaskPaneVisible()
        {
            // A null activeDoc means Initialize found no active document, so nothing is shown.
            if (this.activeDoc != null)
            {
                try
                {

                    IntPtr hwnd = GetActiveWindow(WordWindowClassName);
                    // Panes of other documents in the same window are hidden before the matching
                    // one is shown, so one window displays only its own document's pane.
                    HideOtherTaskPanes(hwnd, Path.GetFileNameWithoutExtension(this.activeDoc.Name));

                    ADXWordTaskPane taskPaneForDoc = GetTaskPaneForDoc(hwnd, Path.GetFileNameWithoutExtension(this.activeDoc.Name));
                    if (taskPaneForDoc != null)
                    {
                        taskPaneForDoc.Show();
                        taskPaneForDoc.Activate();
                    }
                }
                finally
                {
                    if (this.activeDoc != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.activeDoc);
                    // Cleared after release so a later call cannot touch the released COM object;
                    // the next click gets a fresh document from Initialize.
                    this.activeDoc = null;
                }
            }
        }


        /// <summary>
        /// Finds the PerfectItTaskPane for a given document and window handle, if it exists.
        /// </summary>
        /// <param name="hwnd">Window handle</param>
        /// <param name="docName">Document Name</param>
        /// <returns>Returns the PerfectItTaskPane for the specific window/document handle, if it exists.</returns>
        private ADXWordTaskPane GetTaskPaneForDoc(IntPtr hwnd, string docName)
        {
            // Every collection item and every pane instance is scanned, and the first pane whose
            // DocName equals docName exactly and whose window handle matches wins.
            for (int i = 0; i < this.adxWordTaskPanesManager.Items.Count; i++)
            {
                ADXWordTaskPanesCollectionItem paneItem = this.adxWordTaskPanesManager.Items[i];
                foreach (ADXWordTaskPane tp in paneItem.TaskPaneInstances)
                {
                    // Instances that do not implement ITaskPaneContent have no document name and
                    // are skipped.
                    ITaskPaneContent paneContent = tp as ITaskPaneContent;
                    if (paneContent == null)
                    {
                        continue;
                    }

                    if ((docName == paneContent.DocName()) && (tp.CurrentWordWindowHandle == hwnd))
                    {
                        return tp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Hides the task panes in the given window that belong to a different document.
        /// </summary>
        /// <param name="hwnd">Window handle</param>
        /// <param name="docName">Document Name</param>
        /// <returns>Always null.</returns>
        private ADXWordTaskPane HideOtherTaskPanes(IntPtr hwnd, string docName)
        {
            // Only panes in window hwnd are touched; panes in other Word windows keep their state.
            for (int i = 0; i < this.adxWordTaskPanesManager.Items.Count; i++)
            {
                ADXWordTaskPanesCollectionItem paneItem = this.adxWordTaskPanesManager.Items[i];
                foreach (ADXWordTaskPane tp in paneItem.TaskPaneInstances)
                {
                    ITaskPaneContent paneContent = tp as ITaskPaneContent;
                    if (paneContent == null)
                    {
                        continue;
                    }

                    // The pane's name is stripped of its extension before the comparison, so
                    // "Report.docx" and "Report" count as the same document.
                    string paneDocName = Path.GetFileNameWithoutExtension(paneContent.DocName());
                    if (docName != paneDocName && hwnd == tp.CurrentWordWindowHandle)
                    {
                        tp.Hide();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Decides whether a pane should be visible by comparing the document name that Initialize
        /// cached in tmp.cache with the pane's own DocName.
        /// </summary>
        public static void CommonProcessADXBeforeTaskPaneShow(Word._Application word, ADXWordTaskPane taskPane)
        {
            String docName = String.Empty;
            // The folder and file name are built the same way as in Initialize, so both methods
            // reach the same tmp.cache.
            string localDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            String srcDir = Path.Combine(localDir, @"TorvoTor\PerfectIt");
            String fileName = Path.Combine(srcDir, @"tmp.cache");

            // Reads the same path that Initialize writes, under
            // LocalApplicationData\TorvoTor\PerfectIt. The two paths must be kept identical.
            StreamReader sr = new StreamReader(fileName);
            // The whole file is the name, such as "Report.docx", because Initialize writes it with
            // no line ending.
            docName = sr.ReadToEnd();
            sr.Close();

            // ActiveScenario always returns ShowRelatedTaskPane, so only the second case does any
            // work here.
            switch (ActiveScenario)
            {
                case Scenario.ActivateRelatedTaskPane:
                    break;
                case Scenario.ShowRelatedTaskPane:
                    // With no documents open, the pane is hidden outright by the else branch.
                    if (word.Documents.Count > 0)
                    {
                        Word._Document activeDoc = null;
                        try
                        {
                            activeDoc = word.ActiveDocument;
                            if (activeDoc != null)
                            {
                                try
                                {
                                    String tpDocName = (taskPane as ITaskPaneContent).DocName();
                                    tpDocName = Path.GetFileNameWithoutExtension(tpDocName);
                                    // Both names are stripped of extensions, so cached
                                    // "Report.docx" and pane name "Report" both become "Report"
                                    // and the pane is made visible; any other name hides it.
                                    docName = Path.GetFileNameWithoutExtension(docName);

                                    if (docName == tpDocName)
                                    {
                                        ((ADXWordTaskPane)taskPane).Visible = true;
                                    }
                                    else
                                    {
                                        ((ADXWordTaskPane)taskPane).Visible = false;
                                    }
                                }
                                finally
                                {
                                    // The ActiveDocument reference taken above is released once
                                    // the comparison is done.
                                    if (activeDoc != null)
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(activeDoc);
                                }
                            }
                        }
                        catch (COMException)
                        {
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                        }
                    }
                    else
                    {
                        ((ADXWordTaskPane)taskPane).Visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// With ActiveScenario fixed at ShowRelatedTaskPane, this method reaches only the empty
        /// case and changes nothing.
        /// </summary>
        public static void CommonProcessADXAfterTaskPaneShow(Word._Application word, ADXWordTaskPane taskPane)
        {
            switch (ActiveScenario)
            {
                case Scenario.ActivateRelatedTaskPane:
                    if (word.Documents.Count > 0)
                    {
                        Word._Document activeDoc = word.ActiveDocument;
                        if (activeDoc != null)
                        {
                            try
                            {
                                // Activates the pane only when its DocName equals the active
                                // document's name without extension.
                                if ((taskPane as ITaskPaneContent).DocName() == Path.GetFileNameWithoutExtension(activeDoc.Name))
                                {
                                    ((ADXWordTaskPane)taskPane).Activate();
                                }
                            }
                            finally
                            {
                                if (activeDoc != null)
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(activeDoc);
                            }
                        }
                    }
                    break;
                case Scenario.ShowRelatedTaskPane:
                    break;
                default:
                    // Unknown option - no-op.
                    break;
            }
        }

        /// <summary>
        /// Appends one line per Word window in the form "Caption - (handle)". The handle is the
        /// first same-process desktop child whose title contains the caption and whose class
        /// contains WordWindowClassName, or 0 when none matches.
        /// </summary>
        public static void FillDocumentHandles(TextBox textBox, Word._Application word)
        {
            foreach (Word.Window window in word.Windows)
            {
                IntPtr ptr = FindMatchingWindow(GetDesktopWindow(), window.Caption, WordWindowClassName, false);
                textBox.Text = textBox.Text + Environment.NewLine + string.Format("{0} - ({1})", window.Caption, (int)ptr);
            }
        }

        public static Scenario ActiveScenario
        {
            get
            {
                // A fixed value; the switches in both CommonProcess methods branch on it.
                return Scenario.ShowRelatedTaskPane;
            }
        }

        #region COMMAND TOOLBAR CALLBACKS

        /// <summary>
        /// Command Toolbar Callback
        /// </summary>
        /// <param name="sender"></param>
        private void commandBarButton_Click(object sender)
        {
            // Initialize sets activeDoc, so it has to run before the check below; the same pair of
            // steps appears in every button handler.
            Initialize();
            if (this.activeDoc != null)
            {
                ShowCurrentTaskPaneVisible();
            }
        }

        #endregion

        #region RIBBON CALLBACKS

        /// <summary>
        /// Handles clicks on both ribbon buttons, since ribbonButton and ribbonButtonv2k share this
        /// handler.
        /// </summary>
        private void ribbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Initialize();
            if (this.activeDoc != null)
            {
                ShowCurrentTaskPaneVisible();
            }
        }

        #endregion

        #region TOOLMENU CALLBACKS

        private void adxCommandBarButton_Click(object sender)
        {
            Initialize();
            if (this.activeDoc != null)
            {
                ShowCurrentTaskPaneVisible();
            }
        }

        private void toolMenuCommandBarButton_Click(object sender)
        {
            Initialize();
            if (this.activeDoc != null)
            {
                ShowCurrentTaskPaneVisible();
            }
        }

        #endregion

        /// <summary>
        /// Remembers the active document and shows the task pane for it
        /// </summary>
        private void Initialize()
        {
            // Without any Word window there is no active document to read, so the user gets an
            // error message instead.
            if (WordApp.Windows.Count > 0)
            {
                try
                {
                    // The document is kept in activeDoc for ShowCurrentTaskPaneVisible, which
                    // releases it later.
                    this.activeDoc = WordApp.ActiveDocument;

                    string localDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    string srcDir = Path.Combine(localDir, @"TorvoTor\PerfectIt");
                    if (!Directory.Exists(srcDir))
                    {
                        // Created on first use so the StreamWriter below has a folder to write
                        // into.
                        Directory.CreateDirectory(srcDir);
                    }
                    string fileName = Path.Combine(srcDir, @"tmp.cache");
                    if (this.activeDoc != null)
                    {
                        try
                        {
                            using (StreamWriter sw = new StreamWriter(fileName))
                            {
                                // The full name with extension overwrites any earlier content;
                                // CommonProcessADXBeforeTaskPaneShow reads this file back.
                                sw.Write(this.activeDoc.Name);
                            }
                        }
                        catch (COMException)
                        {
                        }
                    }
                    

                    try
                    {
                        CreateControl();

                        // The collection item starts disabled, so a pane can appear only after a
                        // click has run Initialize.
                        adxWordTaskPanesCollectionItem.Enabled = true;
                        adxWordTaskPanesCollectionItem.ShowTaskPane();

                        if (adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance != null)
                        {
                            // Expanded first so a pane left minimized earlier opens fully.
                            adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance.RegionState = ADXRegionState.adxxrsExpanded;

                            int primaryHeight = Screen.PrimaryScreen.Bounds.Height;
                            int primaryWidth = Screen.PrimaryScreen.Bounds.Width;

                            // A portrait primary screen docks the pane on the right, while a
                            // landscape or square one leaves it floating. For example, 1080 by
                            // 1920 gives right and 1920 by 1080 gives floating.
                            if (primaryHeight > primaryWidth)
                            {
                                adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance.Item.Position = ADXWordTaskPanePosition.adxtpRight;
                            }
                            else
                            {
                                adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance.Item.Position = ADXWordTaskPanePosition.adxtpFloating;
                            }
                        }
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception ex)
                {
                    // Any failure reading the active document or writing the cache ends here with
                    // a generic message; failures in showing the pane are caught by the inner
                    // handlers and produce no message.
                    MessageBox.Show("Error loading current document");
                }
            }
            else
            {
                MessageBox.Show("Error opening new document");
            }
        }

        private void CreateControl()
        {
        }

        #region EVENT CALLBACKS

        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            try
            {
                // When the main command bar is hidden, the separate harness bar and its Word
                // command bar are made visible instead.
                if (!WordApp.CommandBars[commandBar.CommandBarName].Visible)
                {
                    this.toolMenuCommandBar.Visible = true;
                    WordApp.CommandBars[this.toolMenuCommandBar.CommandBarName].Visible = true;
                }

                bool templateFound = false;
                // Stops at the first loaded template whose name is one of the five listed, and
                // only then shows ribbonTab, which the designer creates hidden.
                foreach (Word.Template template in WordApp.Templates)
                {
                    if (template.Name == "ELLETEC_BookTemplate.dotx")
                    {
                        templateFound = true;
                        break;
                    }
                    else if (template.Name == "ELLETEC_BookTemplate.dotm")
                    {
                        templateFound = true;
                        break;
                    }
                    else if (template.Name == "Normal.dotx")
                    {
                        templateFound = true;
                        break;
                    }
                    else if (template.Name == "Normal.dotm")
                    {
                        templateFound = true;
                        break;
                    }
                    else if (template.Name == "Blank.dotx")
                    {
                        templateFound = true;
                        break;
                    }
                }

                if (templateFound)
                {
                    ribbonTab.Visible = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
        }

        private void AddinModule_AddinBeginShutdown(object sender, System.EventArgs e)
        {
        }

        private void adxWordAppEvents_NewDocument(object sender, object Doc)
        {
        }

        private void adxWordAppEvents_DocumentOpen(object sender, object Doc)
        {
        }

        private void adxWordAppEvents_ProtectedViewWindowOpen(object sender, object Doc)
        {

        }

        /// <summary>
        /// Minimizes task panes by walking the instances of each collection item in order. Exactly
        /// one Word window sets minimizeRest at the start, and otherwise the first visible,
        /// non-minimized instance sets it while staying as it is. Every instance after that point,
        /// and the last instance of each item, is minimized. With two windows and instances A
        /// (visible, expanded), B and C, A stays as it is while B and C are minimized. minimizeRest
        /// carries over from one collection item to the next.
        /// </summary>
        private void DisableActiveTaskPane()
        {
            bool minimizeRest = false;
            if (this.WordApp.Windows.Count == 1)
            {
                minimizeRest = true;
            }

            for (int i = 0; i < this.adxWordTaskPanesManager.Items.Count; i++)
            {
                ADXWordTaskPanesCollectionItem paneItem = this.adxWordTaskPanesManager.Items[i];
                int paneCount = paneItem.TaskPaneInstances.Count;
                int instanceCount = 0;
                foreach (ADXWordTaskPane tp in paneItem.TaskPaneInstances)
                {
                    instanceCount++;
                    if (instanceCount != paneCount)
                    {
                        if(!minimizeRest)
                        {
                            if(tp.Visible)
                            {
                                if(tp.RegionState != ADXRegionState.adxxrsMinimized)
                                {
                                    minimizeRest = true;
                                }
                            }                            
                        }
                        else
                        {
                            tp.RegionState = ADXRegionState.adxxrsMinimized;
                        }
                    }
                    else
                    {
                        tp.RegionState = ADXRegionState.adxxrsMinimized;
                    }
                }
            }
        }

        private void adxWordTaskPanesManager_ADXBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e)
        {
        }

        private void AddinModule_OnTaskPaneBeforeShow(object sender, ADXTaskPaneShowEventArgs e)
        {
        }

        private void AddinModule_OnTaskPaneAfterCreate(object sender, ADXTaskPane.ADXCustomTaskPaneInstance taskPane, object Ctrl)
        {
        }

        /// <summary>
        /// Switches the current pane's keyboard mode to match keyboardModeOn. It does nothing when
        /// there is no current instance.
        /// </summary>
        private void ApplyKeyboardMode()
        {
            if (this.adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance != null)
            {
                // The current instance is cast to PerfectItTaskPane, so this assumes the
                // collection item creates only that pane class.
                PerfectItTaskPane taskPane = ((PerfectItTaskPane)this.adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance);
                if (keyboardModeOn)
                {
                    taskPane.KeyboardOn();
                }
                else
                {
                    taskPane.KeyboardOff();
                }
            }
        }

        private void AddinModule_OnKeyDown(object sender, ADXKeyDownEventArgs e)
        {
            bool keyHandled = true;
            // Virtual-key code 117 toggles keyboard mode, but only without Ctrl or Shift and only
            // while the current pane exists and is visible; otherwise the key is left unhandled.
            if (e.VirtualKey == 117)
            {
                if (!e.Ctrl && !e.Shift)
                {
                    if (this.adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance != null)
                    {
                        if (this.adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance.Visible)
                        {
                            if (keyboardModeOn)
                            {
                                keyboardModeOn = false;
                            }
                            else
                            {
                                keyboardModeOn = true;
                            }

                            // The flag is flipped before ApplyKeyboardMode, because that method reads
                            // it to choose between KeyboardOn and KeyboardOff.
                            ApplyKeyboardMode();
                            // Marked handled only after a toggle, so the key passes on to Word
                            // when the toggle conditions fail.
                            e.Handled = true;
                        }
                    }    
                }
            }
            else if(keyboardModeOn)
            {
                // While keyboard mode is on, code 27 turns it off; any other key is forwarded to
                // the pane, and the mode ends if the pane reports the key as not handled.
                if(e.VirtualKey == 27)
                {
                    keyboardModeOn = false;
                    ApplyKeyboardMode();
                }
                else
                {
                    keyHandled = KeyDown(sender, e);
                    if(!keyHandled)
                    {
                        keyboardModeOn = false;
                        ApplyKeyboardMode();
                    }
                }
                // Every key that arrives while keyboard mode is on is marked handled, including
                // the one that ends the mode.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns the pane's own verdict from KeyDownMessage. With no current or no visible pane
        /// it returns true, so keyboard mode stays on.
        /// </summary>
        private bool KeyDown(object sender, ADXKeyDownEventArgs e)
        {
            bool keyHandled = true;
            if (this.adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance != null)
            {
                if (this.adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance.Visible)
                {
                    ADXWordTaskPane taskPane = this.adxWordTaskPanesCollectionItem.CurrentTaskPaneInstance;
                    PerfectItTaskPane perfectItPane = (PerfectItTaskPane)taskPane;
                    keyHandled = perfectItPane.KeyDownMessage(sender, e);
                }
            }
            return keyHandled;
        }

        #endregion
    }
}
