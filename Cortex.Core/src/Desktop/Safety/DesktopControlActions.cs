using System.Text.Json;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.Core.Desktop.Safety;

/// <summary>
/// The desktop control actions the agent may ask for by name, the fast-path step each one is, and
/// what the person is claimed to have confirmed.
/// </summary>
public static class DesktopControlActions
{
    public const string CopyTextName = "copy_text";
    public const string ControlWindowName = "control_window";

    /// <summary>Whether <paramref name="name"/> is a desktop control action.</summary>
    public static bool IsKnown(string name) => name is CopyTextName or ControlWindowName;

    /// <summary>The step an action is; null for a name that is not an action.</summary>
    public static FastIntent? Intent(string name) => name switch
    {
        CopyTextName => new CopyText(),
        ControlWindowName => new ControlWindow(),
        _ => null,
    };

    /// <summary>Reads <c>"confirmed": true</c> from the action's arguments; anything else is not confirmed.</summary>
    public static DesktopControlClaim User(string argumentsJson)
    {
        try
        {
            using var document = JsonDocument.Parse(argumentsJson);
            var root = document.RootElement;
            return new DesktopControlClaim(root.ValueKind == JsonValueKind.Object
                && root.TryGetProperty("confirmed", out var confirmed)
                && confirmed.ValueKind == JsonValueKind.True);
        }
        catch (JsonException)
        {
            return new DesktopControlClaim(false);
        }
    }
}
