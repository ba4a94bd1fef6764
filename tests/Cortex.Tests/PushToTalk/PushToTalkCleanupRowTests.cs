/*
 * Checks how the cleanup row reads the saved choice: the stored text is turned into a choice only
 * when that choice can run now, and reads as Off otherwise. The helper builds the row over the
 * installed-models folder with a Windows ML launcher that always fails to start and an NPU probe
 * that answers a fixed yes or no. The saved value lives in one field through a getter and setter,
 * so each case sets it directly. The NPU is offered only after a probe succeeds and enough memory
 * is reported.
 */
using Cortex.App.PushToTalk;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Windows.Offline.WindowsMl;

namespace Cortex.Tests.PushToTalk;

public sealed class PushToTalkCleanupRowTests : InstalledModels
{
    string? stored;

    (PushToTalkCleanupRow Row, PushToTalkNpu Npu, PushToTalkCleanupEngines Engines) Row(bool npuAnswers, double ramGb = 32)
    {
        var hosts = new NoHosts();
        var engines = new PushToTalkCleanupEngines(models, onnx, hosts, () => true, log.Add);
        var npu = new PushToTalkNpu((_, _) => Task.FromResult(npuAnswers), () => true, () => ramGb, log.Add);
        var row = new PushToTalkCleanupRow(models, onnx, npu, () => stored, value => stored = value,
            new WindowsMlAccelerator(onnx, hosts, log.Add), engines, log.Add, () => true);
        return (row, npu, engines);
    }

    [Fact]
    public async Task A_choice_that_cannot_run_reads_as_off()
    {
        var (row, npu, engines) = Row(npuAnswers: false);
        await using var _engines = engines;

        stored = "gpu:gone-model";
        // A GPU model that is not installed and text that does not parse both read as Off.
        Assert.Equal(PushToTalkCleanupChoice.Off, row.Choice);
        stored = "nonsense";
        Assert.Equal(PushToTalkCleanupChoice.Off, row.Choice);

        // The NPU build is installed, but the host said the NPU can't be reached.
        stored = "npu:" + Npu.Id;
        Assert.False(await npu.UsableAsync(default));
        Assert.Equal(PushToTalkCleanupChoice.Off, row.Choice);
    }

    [Fact]
    public async Task The_npu_is_offered_once_its_host_answers_and_memory_suffices()
    {
        var (row, npu, engines) = Row(npuAnswers: true);
        await using var _engines = engines;
        stored = "npu:" + Npu.Id;

        // Before any probe has answered, the NPU choice still reads as Off.
        Assert.Equal(PushToTalkCleanupChoice.Off, row.Choice);
        Assert.True(await npu.UsableAsync(default));
        // Once the probe succeeds, the same saved text reads as the NPU choice.
        Assert.Equal(new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Npu, Npu.Id), row.Choice);

        var (_, small, smallEngines) = Row(npuAnswers: true, ramGb: 8);
        await using var _small = smallEngines;
        // The probe answers yes, but 8 GB of memory is refused and logged.
        Assert.False(await small.UsableAsync(default));
        Assert.Contains(log, line => line.StartsWith("[ptt] npu refused", StringComparison.Ordinal));
    }

    /// <summary>No Windows ML host can start here.</summary>
    sealed class NoHosts : IWindowsMlLauncher
    {
        /// <summary>
        /// Throwing on Start means no host can ever come up.
        /// </summary>
        public IWindowsMlHost Start(Action<string> log) => throw new IOException("no host on this PC");
    }
}
