using System.Diagnostics;
using System.Globalization;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Runs llama.cpp's <c>llama-server</c> as a process of its own on 127.0.0.1, writing its process id to
/// <paramref name="pidFile"/> so a later run can end a server this one left behind.
/// </summary>
public sealed class ProcessLlamaLauncher(Action<string> log, string pidFile) : ILlamaLauncher
{
    /// <summary>Starts the server over <paramref name="files"/> on <paramref name="port"/>.</summary>
    public ILlamaProcess Start(LlamaFiles files, int port)
    {
        var start = new ProcessStartInfo(files.ServerPath)
        {
            UseShellExecute = false,
            RedirectStandardError = true,
            RedirectStandardOutput = true,
            CreateNoWindow = true,
            WorkingDirectory = Path.GetDirectoryName(files.ServerPath) ?? "",
        };
        foreach (var argument in new[]
                 {
                     "--model", files.ModelPath,
                     "--host", "127.0.0.1",
                     "--port", port.ToString(CultureInfo.InvariantCulture),
                     "--ctx-size", files.ContextTokens.ToString(CultureInfo.InvariantCulture),
                     // The Vulkan build takes every layer onto the card; the CPU build keeps them all.
                     "--n-gpu-layers", files.UseVulkan ? "999" : "0",
                 })
        {
            start.ArgumentList.Add(argument);
        }

        // A small cache keeps the context's keys and values at 8 bits, about half the memory.
        if (files.SmallCache)
        {
            foreach (var argument in new[] { "--cache-type-k", "q8_0", "--cache-type-v", "q8_0" })
                start.ArgumentList.Add(argument);
        }

        foreach (var argument in files.Extra)
            start.ArgumentList.Add(argument);

        var process = Process.Start(start) ?? throw new InvalidOperationException("llama-server did not start");
        // Its output is drained so the server never blocks on a full pipe; only errors reach the log.
        process.OutputDataReceived += (_, _) => { };
        process.ErrorDataReceived += (_, line) =>
        {
            if (line.Data is { Length: > 0 } text && text.Contains("error", StringComparison.OrdinalIgnoreCase))
                log("[local-model] server " + text);
        };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        File.WriteAllText(pidFile, process.Id.ToString(CultureInfo.InvariantCulture));
        log($"[local-model] server started pid={process.Id} port={port} model={files.ModelId}");
        return new Server(process, pidFile);
    }

    /// <summary>Ends the server whose id <paramref name="pidFile"/> holds, left by an earlier run, and deletes
    /// the file; a process of that id that is no llama-server is left alone.</summary>
    public static void KillStale(string pidFile, Action<string> log)
    {
        try
        {
            if (int.TryParse(File.ReadAllText(pidFile).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var pid))
            {
                using var stale = Process.GetProcessById(pid);
                if (stale.ProcessName.StartsWith("llama-server", StringComparison.OrdinalIgnoreCase))
                {
                    stale.Kill(entireProcessTree: true);
                    log($"[local-model] stale server killed pid={pid}");
                }
            }
        }
        catch (Exception error) when (error is ArgumentException or InvalidOperationException or IOException
                                          or System.ComponentModel.Win32Exception)
        {
            // Gone already, or not ours to end.
        }

        try
        {
            File.Delete(pidFile);
        }
        catch (IOException)
        {
        }
    }

    private sealed class Server(Process process, string pidFile) : ILlamaProcess
    {
        public int Id => process.Id;

        public bool HasExited => process.HasExited;

        public void Dispose()
        {
            try
            {
                if (!process.HasExited)
                    process.Kill(entireProcessTree: true);
            }
            catch (InvalidOperationException)
            {
                // Already gone.
            }

            process.Dispose();
            try
            {
                File.Delete(pidFile);
            }
            catch (IOException)
            {
            }
        }
    }
}
