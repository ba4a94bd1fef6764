using Cortex.App.Shared;

namespace Cortex.App.Pages.Personalize.CortexComputer;

/// <summary>The Cortex Computer destination the shell holds for its page.</summary>
public sealed class CortexComputerViewModel : ObservableObject
{
}
