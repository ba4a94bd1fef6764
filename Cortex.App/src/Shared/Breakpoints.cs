namespace Cortex.App.Shared;

/// <summary>The widths at which a row's parts show; each is this build's choice.</summary>
public enum BreakpointSet
{
    /// <summary>The command row's primary button shows its word beside its glyph.</summary>
    CommandAskAction,

    /// <summary>The command row's model menu shows.</summary>
    CommandRecentOpen,

    /// <summary>The command row's attachment button shows its word beside its glyph.</summary>
    CommandAttachmentNames,
}

/// <summary>Whether a row is wide enough for one of its parts.</summary>
public static class Breakpoints
{
    public static double MinWidth(BreakpointSet set) => set switch
    {
        BreakpointSet.CommandAskAction => 560,
        BreakpointSet.CommandRecentOpen => 480,
        _ => 720,
    };

    public static bool Test(BreakpointSet set, double width) => width >= MinWidth(set);
}
