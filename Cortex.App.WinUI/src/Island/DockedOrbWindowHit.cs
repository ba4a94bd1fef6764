using Microsoft.UI;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Automation.Provider;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

/// <summary>The docked orb's press target: a clear shape over the painted orb that takes the pointer, and a
/// button to assistive tools, whose invoke raises <see cref="Invoked"/>.</summary>
public sealed class DockedOrbWindowHit : Grid
{
    public DockedOrbWindowHit() => Background = new SolidColorBrush(Colors.Transparent);

    /// <summary>An assistive tool pressed the orb.</summary>
    public event Action? Invoked;

    protected override AutomationPeer OnCreateAutomationPeer() => new Peer(this);

    sealed class Peer(DockedOrbWindowHit owner) : FrameworkElementAutomationPeer(owner), IInvokeProvider
    {
        protected override object? GetPatternCore(PatternInterface pattern) =>
            pattern == PatternInterface.Invoke ? this : base.GetPatternCore(pattern);

        protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.Button;

        protected override string GetClassNameCore() => nameof(DockedOrbWindowHit);

        public void Invoke() => owner.Invoked?.Invoke();
    }
}
