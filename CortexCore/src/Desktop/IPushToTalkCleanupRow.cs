namespace Cortex.Core.Desktop;

/// <summary>The dictation settings' transcript cleanup row, as the desktop control settings hold it.</summary>
public interface IPushToTalkCleanupRow
{
}
