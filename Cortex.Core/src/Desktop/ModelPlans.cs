namespace Cortex.Core.Desktop;

/// <summary>The planning model plans a desktop task can use: "a" is the thorough one, "b" the fast one.</summary>
public static class ModelPlans
{
    public const string Thorough = "a";
    public const string Fast = "b";

    /// <summary>The plan named, or the fast plan for anything that names none.</summary>
    public static string OrDefault(string? plan) => plan == Thorough ? Thorough : Fast;
}
