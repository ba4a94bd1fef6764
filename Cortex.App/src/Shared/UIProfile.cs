namespace Cortex.App.Shared;

/// <summary>
/// How a part of a page presents itself to the accessibility tree and the UI probes: its id, name, kind and
/// summary, what can be done to it, whether it is a target, the section it sits in and the states it takes.
/// </summary>
public sealed class UIProfile(
    string id,
    string name,
    string kind,
    string summary,
    IReadOnlyList<string>? actions = null,
    bool target = false,
    string? nonOperablePath = null,
    IReadOnlyList<string>? states = null)
{
    public string Id { get; } = id;
    public string Name { get; } = name;
    public string Kind { get; } = kind;
    public string Summary { get; } = summary;
    public IReadOnlyList<string> Actions { get; } = actions ?? [];
    public bool Target { get; } = target;
    public string? NonOperablePath { get; } = nonOperablePath;
    public IReadOnlyList<string> States { get; } = states ?? [];
}
