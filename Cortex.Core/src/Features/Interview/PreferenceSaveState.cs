namespace Cortex.Core.Features.Interview;

/// <summary>Where one field's last save stands.</summary>
public enum PreferenceSaveState
{
    Idle,
    Saving,
    Saved,
    Failed,
}
