// The XAML compiler's InitializeComponent half of DockedOrbListenPill (it does not run off Windows).

namespace Cortex.App.Island;

partial class DockedOrbListenPill
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border Surface;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border Tint;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.TextBlock Question;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.TextBlock Words;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Grid Bar;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border Track;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border Run;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.StackPanel Actions;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Button OpenButton;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Button DismissBottom;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Cortex.App.Theme.KernedTextBlock TagText;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Cortex.App.Theme.KernedTextBlock Count;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Button DismissTop;

    private bool _contentLoaded;

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public void InitializeComponent()
    {
        if (_contentLoaded)
            return;

        _contentLoaded = true;

        global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbListenPill.xaml");
        global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
    }
}
