namespace Cortex.App.Call;

/// <summary>The call title's mark once a call is under way.</summary>
public static class CallTitleMark
{
    public const string BloomGlyph = "\uE9F5";
}
