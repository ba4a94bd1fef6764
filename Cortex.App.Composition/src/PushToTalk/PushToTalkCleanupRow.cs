namespace Cortex.App.PushToTalk;

using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Windows.Offline.WindowsMl;

/// <summary>The dictation settings' cleanup row: which model, on the graphics card or the NPU, tidies a
/// transcript before it lands. The choice is kept as "gpu:&lt;id&gt;", "npu:&lt;id&gt;" or "off", and a
/// choice whose model is gone or whose device can't be used reads as Off.</summary>
public sealed class PushToTalkCleanupRow : IPushToTalkCleanupRow
{
    const string GpuPrefix = "gpu:";
    const string NpuPrefix = "npu:";
    const string OffValue = "off";

    readonly LocalModelStore models;
    readonly WindowsMlModelStore onnx;
    readonly PushToTalkNpu npu;
    readonly Func<string?> read;
    readonly Action<string> write;
    readonly WindowsMlAccelerator accelerator;
    readonly PushToTalkCleanupEngines engines;
    readonly Action<string> log;
    readonly Func<bool> windowsMlOn;

    public PushToTalkCleanupRow(
        LocalModelStore models, WindowsMlModelStore onnx, PushToTalkNpu npu,
        Func<string?> read, Action<string> write, WindowsMlAccelerator accelerator,
        PushToTalkCleanupEngines engines, Action<string> log, Func<bool> windowsMlOn)
    {
        this.models = models;
        this.onnx = onnx;
        this.npu = npu;
        this.read = read;
        this.write = write;
        this.accelerator = accelerator;
        this.engines = engines;
        this.log = log;
        this.windowsMlOn = windowsMlOn;
    }

    /// <summary>What the row has chosen, read from the stored value each time and checked against what is
    /// installed and usable now.</summary>
    public PushToTalkCleanupChoice Choice
    {
        get
        {
            var stored = Parse(read());
            return Usable(stored) ? stored : PushToTalkCleanupChoice.Off;
        }
    }

    /// <summary>Stores <paramref name="choice"/> and tells the engines at once, so the one chosen loads and
    /// the one left releases what it holds.</summary>
    public void Choose(PushToTalkCleanupChoice choice)
    {
        write(Format(choice));
        engines.Chosen(choice);
        log($"[ptt] cleanup chosen={Format(choice)}");
    }

    /// <summary>Off, then each local model that is downloaded and can run on the graphics card, then each installed
    /// NPU build for dictation where the NPU may carry cleanup.</summary>
    public IReadOnlyList<(PushToTalkCleanupChoice Choice, string Label)> Offered
    {
        get
        {
            var offered = new List<(PushToTalkCleanupChoice, string)> { (PushToTalkCleanupChoice.Off, "Off") };
            foreach (var offer in LocalModelCatalog.Offers)
            {
                var gpu = new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Gpu, offer.Model.Id);
                if (Usable(gpu)) offered.Add((gpu, offer.Model.Name + " on the graphics card"));
            }
            foreach (var variant in onnx.Installed())
            {
                var on = new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Npu, variant.Id);
                if (Usable(on)) offered.Add((on, variant.Id + " on the NPU"));
            }
            return offered;
        }
    }

    /// <summary>Whether the NPU may carry cleanup: the accelerator already settled on an NPU build, or the
    /// NPU's own check said yes.</summary>
    public bool NpuUsable =>
        windowsMlOn()
        && (accelerator.Files()?.Variant.Device == WindowsMlDevice.Npu || npu.Answer == true);

    /// <summary>Asks the NPU's check (once, its answer kept), so that <see cref="NpuUsable"/> can say yes.</summary>
    public Task<bool> NpuUsableAsync(CancellationToken ct) => npu.UsableAsync(ct);

    bool Usable(PushToTalkCleanupChoice choice) => choice.Device switch
    {
        PushToTalkCleanupDevice.Gpu => models.ReadyModel(choice.ModelId!) is not null,
        PushToTalkCleanupDevice.Npu => NpuUsable
            && onnx.DictationVariants.Contains(choice.ModelId, StringComparer.Ordinal)
            && onnx.Installed().Any(variant => variant.Id == choice.ModelId),
        _ => true,
    };

    static PushToTalkCleanupChoice Parse(string? stored)
    {
        if (stored is null) return PushToTalkCleanupChoice.Off;
        if (stored.StartsWith(GpuPrefix, StringComparison.Ordinal) && stored.Length > GpuPrefix.Length)
            return new(PushToTalkCleanupDevice.Gpu, stored[GpuPrefix.Length..]);
        if (stored.StartsWith(NpuPrefix, StringComparison.Ordinal) && stored.Length > NpuPrefix.Length)
            return new(PushToTalkCleanupDevice.Npu, stored[NpuPrefix.Length..]);
        return PushToTalkCleanupChoice.Off;
    }

    static string Format(PushToTalkCleanupChoice choice) => choice.Device switch
    {
        PushToTalkCleanupDevice.Gpu when choice.ModelId is { } id => GpuPrefix + id,
        PushToTalkCleanupDevice.Npu when choice.ModelId is { } id => NpuPrefix + id,
        _ => OffValue,
    };
}
