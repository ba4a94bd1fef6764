using Microsoft.Win32;

namespace Cortex.Windows.Shell;

/// <summary>
/// Registers the cortex: links with this executable for the current user, so a link clicked
/// anywhere (a toast, a browser, a connector's sign-in) starts or reaches Cortex with the link as
/// its argument.
/// </summary>
public static class ProtocolRegistration
{
    /// <summary>The link scheme Cortex answers.</summary>
    public const string Scheme = "cortex";

    /// <summary>Points cortex: links at <paramref name="executable"/>; rewrites only what differs. False when the registry refused.</summary>
    public static bool Register(string executable)
    {
        var command = $"\"{executable}\" \"%1\"";
        try
        {
            using var root = Registry.CurrentUser.CreateSubKey($@"Software\Classes\{Scheme}");
            if (root.GetValue("URL Protocol") is null) root.SetValue("URL Protocol", "");
            if (root.GetValue(null) as string != "URL:Cortex") root.SetValue(null, "URL:Cortex");
            using var open = root.CreateSubKey(@"shell\open\command");
            if (open.GetValue(null) as string != command) open.SetValue(null, command);
            using var icon = root.CreateSubKey("DefaultIcon");
            if (icon.GetValue(null) as string != $"\"{executable}\",0") icon.SetValue(null, $"\"{executable}\",0");
            return true;
        }
        catch (Exception e) when (e is UnauthorizedAccessException or System.Security.SecurityException or IOException)
        {
            return false;
        }
    }
}
