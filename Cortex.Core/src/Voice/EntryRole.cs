namespace Cortex.Core.Voice;

/// <summary>Who a call's transcript entry is from: the person, the agent, or the call's own status.</summary>
public enum EntryRole
{
    User,
    Agent,
    Status,
}
