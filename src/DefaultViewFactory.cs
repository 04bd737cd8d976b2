using Elvora.UTI;
using System.Windows.Forms;

/// <summary>
/// The view factory that Program installs: it builds the toolkit's views from the root view
/// classes, all with the default theme.
/// </summary>
internal sealed class DefaultViewFactory : UTIViewFactory
{
    private readonly IUTITheme theme = new DefaultTheme();

    public static UTIViewFactory Create()
    {
        return new DefaultViewFactory();
    }

    public override IUTIView CreateView(UTIViewController controller)
    {
        return new ViewBase(controller, theme);
    }

    public override IUTILayout CreateLayout(UTIViewController controller)
    {
        return new ViewLayout(controller, theme);
    }

    public override IUTILayout CreateDialog(UTIDialogController controller)
    {
        return new DialogView(controller, theme);
    }

    public override IUTIView CreateButton(UTIAbstractButtonController controller)
    {
        return new ButtonView(controller, theme);
    }

    public override IUTIView CreateEditBox(UTIAbstractEditBoxController controller)
    {
        return new GuiControls.ThemedControl(controller, theme);
    }
}
