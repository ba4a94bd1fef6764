// The XAML compiler's InitializeComponent half of DockedOrbHoverPill (it does not run off Windows).

namespace Cortex.App.Island;

partial class DockedOrbHoverPill
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border PillHit;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Button PillMicButton;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Button PillVoiceButton;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Button PillEndButton;

    private bool _contentLoaded;

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public void InitializeComponent()
    {
        if (_contentLoaded)
            return;

        _contentLoaded = true;

        global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbHoverPill.xaml");
        global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
    }
}
