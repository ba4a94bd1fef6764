namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>Which accelerator a Windows ML model build runs on.</summary>
public enum WindowsMlDevice
{
    Npu,
    Gpu,
}
