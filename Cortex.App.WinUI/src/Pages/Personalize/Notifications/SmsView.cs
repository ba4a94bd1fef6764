using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.Notifications;

/// <summary>
/// Read/write Personalize → Notifications → SMS Texts: whether texts are sent and
/// answered, the reply number with its copy button, and the carrier, blocked,
/// unverified and replies-off hints. A load failure shows its message with a retry.
/// </summary>
public sealed partial class SmsView : UserControl
{
  public SmsView(SmsViewModel viewModel)
  {
    // Set before InitializeComponent: the x:Bind bindings read ViewModel, and this property raises
    // no change notice.
    ViewModel = viewModel;
    InitializeComponent();
    // Body exists only after InitializeComponent, so its margin must be set after it.
    if (Theme.StudioLook.IsOn)
    {
      // Closing clearance under the last card inside Studio Look's hero frame.
      Body.Margin = new Thickness(0, 0, 0, 24);
    }
    PersonalizeScreens.HoldWhileShown(this, viewModel);
  }

  public SmsViewModel ViewModel { get; }

  /// <summary>The number row's copy glyph: a copy page until the click has been
  /// acknowledged by the checkmark.</summary>
  public static string CopyGlyph(bool copied) => copied ? "\uE73E" : "\uE8C8";
}
