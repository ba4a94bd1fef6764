using Cortex.App.Shared;

namespace Cortex.Tests;

/// <summary>The shell's navigation, remembering where it was sent.</summary>
sealed class Navigator : INavigator
{
    public List<NavTarget> Opened { get; } = [];
    public void Open(NavTarget target) => Opened.Add(target);
}
