using Cortex.Core.Desktop.PushToTalk;

namespace Cortex.Core.Desktop;

/// <summary>The dictation settings' transcript cleanup row, as the desktop control settings hold it.</summary>
public interface IPushToTalkCleanupRow
{
    /// <summary>What the row has chosen, read as it stands now (a choice that can no longer run reads as Off).</summary>
    PushToTalkCleanupChoice Choice { get; }

    /// <summary>Keeps <paramref name="choice"/> and tells the cleanup engines at once.</summary>
    void Choose(PushToTalkCleanupChoice choice);

    /// <summary>The choices this PC can use now, each with its label: Off first.</summary>
    IReadOnlyList<(PushToTalkCleanupChoice Choice, string Label)> Offered { get; }

    /// <summary>Whether the NPU may carry cleanup, asked of the PC once; the NPU choices are offered once it says yes.</summary>
    Task<bool> NpuUsableAsync(CancellationToken ct) => Task.FromResult(false);
}
