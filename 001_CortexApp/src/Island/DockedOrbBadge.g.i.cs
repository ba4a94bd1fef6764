// The XAML compiler's InitializeComponent half of DockedOrbBadge (it does not run off Windows).

namespace Cortex.App.Island;

partial class DockedOrbBadge
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border Ring;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Shapes.Ellipse Dot;

    private bool _contentLoaded;

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public void InitializeComponent()
    {
        if (_contentLoaded)
            return;

        _contentLoaded = true;

        global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbBadge.xaml");
        global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
    }
}
