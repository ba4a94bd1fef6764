namespace Cortex.App.Island;

/// <summary>What a finished line can reopen for editing: the kind of draft and its id.</summary>
public sealed record IslandCardEditing(string Kind, string Id)
{
    /// <summary>An email draft.</summary>
    public static IslandCardEditing Email(string id) => new("email", id);
}
