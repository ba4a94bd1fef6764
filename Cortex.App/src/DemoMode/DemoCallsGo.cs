namespace Cortex.App.DemoMode;

/// <summary>Where the assistant's calls go on this laptop, and why when it is the cloud.</summary>
public enum DemoCallsGo
{
    ThisPc,
    Local,
    CloudWorkOfflineOff,
    CloudSignedOut,
    CloudDesktopControlOff,
}
