using System.IO.Pipes;
using System.Text.Json;

namespace Cortex.Windows.Shell;

/// <summary>
/// One running Cortex per person. The first launch holds a named lock and listens on a named
/// pipe; a later launch finds the lock taken and forwards its arguments down the pipe, where
/// the first raises <see cref="Activated"/> with them.
/// </summary>
public sealed class SingleInstance : IDisposable
{
    /// <summary>The lock and pipe name for this person's Cortex.</summary>
    public static readonly string DefaultName = "Cortex.SingleInstance." + Environment.UserName;

    /// <summary>How long a second launch waits for the running one to take its arguments.</summary>
    public static readonly TimeSpan ForwardTimeout = TimeSpan.FromSeconds(5);

    private readonly Mutex held;
    private readonly string name;
    private readonly CancellationTokenSource stop = new();

    private SingleInstance(Mutex held, string name)
    {
        this.held = held;
        this.name = name;
    }

    private readonly object gate = new();
    private readonly List<IReadOnlyList<string>> early = [];
    private Action<IReadOnlyList<string>>? activated;

    /// <summary>
    /// A later launch's arguments, raised on a thread-pool thread. Those that arrive before anyone subscribes are
    /// held, and handed to the first subscriber as it subscribes.
    /// </summary>
    public event Action<IReadOnlyList<string>>? Activated
    {
        add
        {
            IReadOnlyList<string>[] waiting;
            lock (gate)
            {
                activated += value;
                waiting = [.. early];
                early.Clear();
            }
            foreach (var args in waiting)
            {
                value?.Invoke(args);
            }
        }
        remove
        {
            lock (gate)
            {
                activated -= value;
            }
        }
    }

    /// <summary>Takes the lock; false when another Cortex holds it, and then <paramref name="instance"/> stays null.</summary>
    public static bool TryAcquire(ref SingleInstance? instance, string? name = null)
    {
        name ??= DefaultName;
        var mutex = new Mutex(true, @"Local\" + name, out var createdNew);
        if (!createdNew)
        {
            mutex.Dispose();
            return false;
        }
        instance = new SingleInstance(mutex, name);
        return true;
    }

    /// <summary>Hands <paramref name="args"/> to the running Cortex; false when it didn't take them within <see cref="ForwardTimeout"/>.</summary>
    public static bool Forward(IReadOnlyList<string> args, string? name = null)
    {
        try
        {
            using var within = new CancellationTokenSource(ForwardTimeout);
            using var pipe = new NamedPipeClientStream(".", name ?? DefaultName, PipeDirection.InOut);
            pipe.ConnectAsync(within.Token).GetAwaiter().GetResult();
            var message = JsonSerializer.SerializeToUtf8Bytes(args);
            pipe.WriteAsync(BitConverter.GetBytes(message.Length), within.Token).AsTask().GetAwaiter().GetResult();
            pipe.WriteAsync(message, within.Token).AsTask().GetAwaiter().GetResult();
            pipe.Flush();
            var ack = new byte[1];
            return pipe.ReadAsync(ack, within.Token).AsTask().GetAwaiter().GetResult() == 1;
        }
        catch (Exception e) when (e is OperationCanceledException or IOException or TimeoutException or UnauthorizedAccessException)
        {
            return false;
        }
    }

    /// <summary>Starts taking later launches' arguments, one at a time, until disposed.</summary>
    public void Listen() => _ = Task.Run(ListenAsync);

    private async Task ListenAsync()
    {
        while (!stop.IsCancellationRequested)
        {
            try
            {
                await using var pipe = new NamedPipeServerStream(name, PipeDirection.InOut, 1,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly);
                await pipe.WaitForConnectionAsync(stop.Token).ConfigureAwait(false);
                var length = new byte[4];
                await pipe.ReadExactlyAsync(length, stop.Token).ConfigureAwait(false);
                var message = new byte[BitConverter.ToInt32(length)];
                await pipe.ReadExactlyAsync(message, stop.Token).ConfigureAwait(false);
                var args = JsonSerializer.Deserialize<string[]>(message) ?? [];
                await pipe.WriteAsync(new byte[] { 1 }, stop.Token).ConfigureAwait(false);
                Action<IReadOnlyList<string>>? to;
                lock (gate)
                {
                    to = activated;
                    if (to is null)
                    {
                        early.Add(args);
                    }
                }
                to?.Invoke(args);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception e) when (e is IOException or JsonException or OverflowException)
            {
                // A launch that hung up half way, or sent something else; the next one is waited for.
            }
        }
    }

    /// <summary>Stops listening and lets go of the lock.</summary>
    public void Dispose()
    {
        stop.Cancel();
        try
        {
            held.ReleaseMutex();
        }
        catch (ApplicationException)
        {
            // Released from another thread than the one that took it; disposing still frees it.
        }
        held.Dispose();
    }
}
