using System.Runtime.InteropServices;

namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>
/// Watches how busy the NPU is while the app runs models on it: every <c>every</c> it reads Windows'
/// <c>\NPU Engine(*)\Utilization Percentage</c> counters (the ones Task Manager shows), summed over the
/// engines, and logs the load when it has moved by <see cref="LoggedStep"/> points or more. On a PC whose
/// Windows has no such counters it logs that once and does nothing more. Disposing stops it.
/// </summary>
public sealed class NpuLoadMeter : IDisposable
{
    /// <summary>The change in load, in percentage points, that is logged.</summary>
    public const double LoggedStep = 25;

    const string CounterPath = @"\NPU Engine(*)\Utilization Percentage";
    const uint PdhFmtDouble = 0x00000200;
    const uint PdhMoreData = 0x800007D2;

    private readonly Action<string> log;
    private readonly object gate = new();
    private readonly Timer? timer;
    private nint query;
    private nint counter;
    private double logged;
    private bool disposed;

    public NpuLoadMeter(Action<string> log, TimeSpan every)
    {
        this.log = log;
        if (!Open())
            return;
        timer = new Timer(_ => Sample(), null, every, every);
    }

    public void Dispose()
    {
        lock (gate)
        {
            if (disposed)
                return;
            disposed = true;
            timer?.Dispose();
            if (query != 0)
                PdhCloseQuery(query);
            query = 0;
        }
    }

    private bool Open()
    {
        try
        {
            if (PdhOpenQueryW(null, 0, out query) != 0)
                return false;
            if (PdhAddEnglishCounterW(query, CounterPath, 0, out counter) != 0)
            {
                PdhCloseQuery(query);
                query = 0;
                log("[npu] load counters unavailable");
                return false;
            }

            // Rates need two samples: this is the first.
            PdhCollectQueryData(query);
            return true;
        }
        catch (Exception e) when (e is DllNotFoundException or EntryPointNotFoundException)
        {
            log("[npu] load counters unavailable error=" + e.GetType().Name);
            return false;
        }
    }

    private void Sample()
    {
        lock (gate)
        {
            if (disposed || query == 0 || PdhCollectQueryData(query) != 0)
                return;
            if (Load() is not { } load || Math.Abs(load - logged) < LoggedStep)
                return;
            logged = load;
            log($"[npu] load percent={load:0}");
        }
    }

    /// <summary>The engines' utilization summed; null when the counters gave nothing.</summary>
    private double? Load()
    {
        uint size = 0;
        uint count = 0;
        if (PdhGetFormattedCounterArrayW(counter, PdhFmtDouble, ref size, ref count, 0) != PdhMoreData || size == 0)
            return null;
        var buffer = Marshal.AllocHGlobal((int)size);
        try
        {
            if (PdhGetFormattedCounterArrayW(counter, PdhFmtDouble, ref size, ref count, buffer) != 0)
                return null;
            var itemSize = Marshal.SizeOf<CounterItem>();
            double sum = 0;
            for (var i = 0; i < count; i++)
            {
                var item = Marshal.PtrToStructure<CounterItem>(buffer + i * itemSize);
                if (item.Status == 0)
                    sum += item.Value;
            }

            return Math.Min(sum, 100);
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }

    /// <summary>PDH_FMT_COUNTERVALUE_ITEM_W with a double value.</summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct CounterItem
    {
        public nint Name;
        public uint Status;
        public double Value;
    }

    [DllImport("pdh.dll", CharSet = CharSet.Unicode)]
    private static extern uint PdhOpenQueryW(string? dataSource, nint userData, out nint query);

    [DllImport("pdh.dll", CharSet = CharSet.Unicode)]
    private static extern uint PdhAddEnglishCounterW(nint query, string path, nint userData, out nint counter);

    [DllImport("pdh.dll")]
    private static extern uint PdhCollectQueryData(nint query);

    [DllImport("pdh.dll", CharSet = CharSet.Unicode)]
    private static extern uint PdhGetFormattedCounterArrayW(nint counter, uint format, ref uint bufferSize, ref uint itemCount, nint items);

    [DllImport("pdh.dll")]
    private static extern uint PdhCloseQuery(nint query);
}
