/*
 * Supplies the call title's glyph text, either always or only once the view model records a call
 * start time.
 */
using Cortex.App.Modes;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.Core.Appearance.Orb;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Shapes;
using Windows.System;
using Windows.UI;

namespace Cortex.App.Call;

public sealed partial class CallView : UserControl
{
    private string TitleGlyph() => CallTitleMark.BloomGlyph;

    /// <summary>
    /// A null ViewModel also yields the empty string, since the null-conditional makes the test
    /// true.
    /// </summary>
    private string? IfStarted() => ViewModel?.CallStartedAt is null ? "" : CallTitleMark.BloomGlyph;
}
