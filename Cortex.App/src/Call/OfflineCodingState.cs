namespace Cortex.App.Call;

/// <summary>Whether coding can run offline on this PC: it needs a connection, needs the offline model, or is ready.</summary>
public enum OfflineCodingState
{
    NeedsConnection,
    NeedsModel,
    Ready,
}
