using Cortex.App.Shared;

namespace Cortex.App.ViewModels;

/// <summary>
/// The sign-in door the shell carries. Signing in itself is the outside identity service's
/// work; the shell only holds this for the window to show.
/// </summary>
public sealed class SignInViewModel : ObservableObject
{
}
