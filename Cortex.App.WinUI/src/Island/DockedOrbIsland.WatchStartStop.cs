/*
 * Starts and stops the shared watch timer; neither does anything before InitKeyboard creates it.
 */
using Cortex.App.Composition;
using Cortex.App.Theme;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  void StartWatch() => _watch?.Start();
  void StopWatch() => _watch?.Stop();
}
