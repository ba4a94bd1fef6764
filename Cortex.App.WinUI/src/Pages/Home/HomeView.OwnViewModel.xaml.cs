using Cortex.App.Shell;
using Cortex.App.Theme;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Windows.Storage;

namespace Cortex.App.Pages.Home;

/// <summary>
/// The landing surface — what the app shows on launch.
/// <para>
/// <see cref="HomeView"/> is a renderer whose <c>.xaml</c> binds to a wired
/// <see cref="HomeViewModel"/>; the XAML holds the fixed surface chrome.
/// </para>
/// </summary>
public sealed partial class HomeView : UserControl
{
    /// <summary>
    /// Property initializers run before this body, so ViewModel already holds its instance when
    /// InitializeComponent loads the XAML whose x:Bind paths resolve against it.
    /// </summary>
    public HomeView() => InitializeComponent();

    /// <summary>
    /// <c>x:Bind</c> onto the wired ViewModel. Every binding in the XAML
    /// resolves against this same instance, so the empty state, the notes
    /// section and the record-meeting action all move together.
    /// </summary>
    public HomeViewModel ViewModel { get; private set; } = new();

    /// <summary>
    /// The right rail, bound from the XAML alongside <see cref="ViewModel"/>.
    /// </summary>
    public HomeRailView Rail { get; private set; } = null!;

    private static int NoCallsYet => 1;
}
