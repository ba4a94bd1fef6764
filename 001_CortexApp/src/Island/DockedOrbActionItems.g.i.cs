// The XAML compiler's InitializeComponent half of DockedOrbActionItems (it does not run off Windows).

namespace Cortex.App.Island;

partial class DockedOrbActionItems
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Border Latest;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Cortex.App.Theme.KernedTextBlock LatestTag;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.TextBlock LatestWords;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.StackPanel Items;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.TextBlock Empty;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.Button CloseButton;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Cortex.App.Theme.KernedTextBlock UpdatingTag;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.TextBlock Heading;
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    private global::Microsoft.UI.Xaml.Controls.TextBlock Count;

    private bool _contentLoaded;

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2508")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public void InitializeComponent()
    {
        if (_contentLoaded)
            return;

        _contentLoaded = true;

        global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbActionItems.xaml");
        global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
    }
}
