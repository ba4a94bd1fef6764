using System.Runtime.InteropServices;
using Cortex.App;
using Cortex.App.Call;
using Cortex.App.Note;
using Cortex.App.Pages.Ask;
using Cortex.App.Pages.Posture;
using Cortex.App.Shell;
using Cortex.App.Theme;
using Cortex.Core;
using H.NotifyIcon;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.Windows.Storage.Pickers;

using Windows.Foundation;

namespace Cortex.App.Pages.Home;

/// <summary>
/// Home — the launchpad. Stacked sections: what needs you, prompts to try,
/// inspiration, recent calls, things to improve, lists and notes.
/// </summary>
public sealed partial class HomeView : Microsoft.UI.Xaml.Controls.UserControl
{
    public HomeView()
    {
        this.InitializeComponent();

        Column.Width = HomeLayout.Column;
        // The tip is picked once here, so it stays the same for as long as this view lives, even
        // across tab switches.
        EmptyState.Detail = StudioLook.Pick(Copy.EmptyHomeStudioTips);
        OneCortex.BecameChanged += SyncChooserState;
        // Land on the top, always (the scroller is reused across tab switches).
        this.Loaded += (_, _) => Scroller.ChangeView(null, 0d, null, disableAnimation: true);
    }

    /// <summary>
    /// Static and initialized once, so every binding shares one label for the whole process.
    /// </summary>
    public static string NoCallsYet { get; } = StudioLook.Label("No calls yet");
}
