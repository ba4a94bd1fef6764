// The XAML compiler's InitializeComponent half of DockedOrbDoneLine (it does not run off Windows).

namespace Cortex.App.Island;

partial class DockedOrbDoneLine
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border Capsule;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.TextBlock Mark;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.TextBlock Words;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border Logo;

    private bool _contentLoaded;

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public void InitializeComponent()
    {
        if (_contentLoaded)
            return;

        _contentLoaded = true;

        global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbDoneLine.xaml");
        global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
    }
}
