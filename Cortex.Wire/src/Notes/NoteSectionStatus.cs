namespace Cortex.Wire.Notes;

/// <summary>How far a note's section has been written.</summary>
public enum NoteSectionStatus
{
    Pending,
    Writing,
    Done,
}
