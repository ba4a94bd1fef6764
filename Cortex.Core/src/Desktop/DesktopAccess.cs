namespace Cortex.Core.Desktop;

/// <summary>The desktop access check's answer: whether the assistant can see and work the desktop, and what that means.</summary>
public sealed record DesktopAccess(bool Available, string Detail);
