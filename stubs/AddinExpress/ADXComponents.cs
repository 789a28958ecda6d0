// Stand-in for the Add-in Express framework that connects the add-in to its host program: the
// designer components an add-in module declares (command bars, menus, ribbon tabs and their
// buttons, keyboard shortcut, Word application events). Each adds itself to the container it is
// created with; the module lists the buttons for the host (ADXAddinModule.GetHostButtons).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
    public delegate void ADXWordProtectedViewWindowOpen_EventHandler(object sender, object pvWindow);

    public enum ADXMsoButtonStyle { adxMsoButtonIconAndCaption = 3 }

    [System.Flags]
    public enum ADXRibbons { adxRibbonWord2007 = 1 }

    public enum ADXRibbonXControlSize { adxRibbonXControlSizeLarge = 1 }

    //! The ribbon control passed to a ribbon button's click handler (the button itself).
    public interface IRibbonControl { }

    public abstract class ADXDesignerComponent : Component
    {
        protected ADXDesignerComponent(IContainer container)
        {
            container?.Add(this);
        }
    }

    public abstract class ADXControlContainer : ADXDesignerComponent
    {
        protected ADXControlContainer(IContainer container) : base(container) { }

        public List<Component> Controls { get; } = new List<Component>();
    }

    public class ADXCommandBar : ADXControlContainer
    {
        public ADXCommandBar(IContainer container) : base(container) { }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public int UpdateCounter { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ADXMainMenu : ADXCommandBar
    {
        public ADXMainMenu(IContainer container) : base(container) { }

        public ADXOfficeHostApp SupportedApp { get; set; }
    }

    public class ADXCommandBarPopup : ADXControlContainer
    {
        public ADXCommandBarPopup(IContainer container) : base(container) { }

        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public int Id { get; set; }
        public int UpdateCounter { get; set; }
    }

    public class ADXCommandBarButton : ADXDesignerComponent
    {
        public ADXCommandBarButton(IContainer container) : base(container) { }

        public int BeforeID { get; set; }
        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }
        public int UpdateCounter { get; set; }

        public event ADXClick_EventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this);
        }
    }

    public class ADXRibbonTab : ADXControlContainer
    {
        public ADXRibbonTab(IContainer container) : base(container) { }

        public string Caption { get; set; }
        public string Id { get; set; }
        public string IdMso { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ADXRibbonGroup : ADXControlContainer
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }

        public string Caption { get; set; }
        public string Id { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbons Ribbons { get; set; }
    }

    public class ADXRibbonButton : ADXDesignerComponent, IRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container) { }

        public string Caption { get; set; }
        public string Id { get; set; }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public bool ShowCaption { get; set; }
        public ADXRibbonXControlSize Size { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;

        public void PerformClick()
        {
            OnClick?.Invoke(this, this, false);
        }
    }

    /// <summary>
    /// This stub has no shortcut text and no Action event, unlike Add-in Express, whose keyboard
    /// shortcut raises Action when its keys are pressed. Here keys reach the add-in only through
    /// the module's OnKeyDown.
    /// </summary>
    public class ADXKeyboardShortcut : ADXDesignerComponent
    {
        public ADXKeyboardShortcut(IContainer container) : base(container) { }
    }

    //! Word application events; the host program does not raise them here.
    public class ADXWordAppEvents : ADXDesignerComponent
    {
        public ADXWordAppEvents(IContainer container) : base(container) { }

#pragma warning disable 67
        public event ADXHostActiveObject_EventHandler DocumentOpen;
        public event ADXHostActiveObject_EventHandler NewDocument;
        public event ADXWordProtectedViewWindowOpen_EventHandler ProtectedViewWindowOpen;
#pragma warning restore 67
    }
}
