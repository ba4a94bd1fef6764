using System.Text.Json.Nodes;
using Microsoft.ML.OnnxRuntime;
using Microsoft.ML.OnnxRuntimeGenAI;

namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>
/// The host side of Windows ML generation: run as <c>--winml-host</c>, it reads request lines on
/// standard input, holds one ONNX Runtime GenAI model (its folder's config picks the NPU or GPU
/// provider), and writes one answer line for each request.
/// </summary>
public static class OrtGenAiRuntime
{
    /// <summary>Longest a completion may run, prompt included, when the request names no limit.</summary>
    public const int DefaultMaxTokens = 1024;

    /// <summary>Serves until standard input closes; the process's exit code.</summary>
    public static int RunHost() => Serve(Console.In, Console.Out);

    /// <summary>Answers each request line until the input ends.</summary>
    public static int Serve(TextReader input, TextWriter output)
    {
        Model? model = null;
        Tokenizer? tokenizer = null;
        try
        {
            while (input.ReadLine() is { } line)
            {
                string answer;
                try
                {
                    var request = JsonNode.Parse(line) as JsonObject ?? throw new FormatException("not an object");
                    switch (request["op"]?.GetValue<string>())
                    {
                        case "load":
                            tokenizer?.Dispose();
                            model?.Dispose();
                            model = new Model(request["folder"]?.GetValue<string>() ?? throw new FormatException("no folder"));
                            tokenizer = new Tokenizer(model);
                            answer = WindowsMlWire.Answer(null);
                            break;
                        case "complete" when model is not null && tokenizer is not null:
                            answer = WindowsMlWire.Answer(Complete(model, tokenizer,
                                request["request"] as JsonObject ?? throw new FormatException("no request")));
                            break;
                        case "complete":
                            answer = WindowsMlWire.Failure("no model loaded");
                            break;
                        case { } op when op.StartsWith("probe", StringComparison.Ordinal):
                            // The runtime's native library loads in this process, and this PC has the device named.
                            using (new OgaHandle())
                                answer = Has(op) ? WindowsMlWire.Answer(op) : WindowsMlWire.Failure("no such device here: " + op);
                            break;
                        default:
                            answer = WindowsMlWire.Failure("unknown op");
                            break;
                    }
                }
                catch (Exception error) when (error is not OutOfMemoryException)
                {
                    answer = WindowsMlWire.Failure(error.GetType().Name + ": " + error.Message);
                }
                output.WriteLine(answer);
                output.Flush();
            }
            return 0;
        }
        finally
        {
            tokenizer?.Dispose();
            model?.Dispose();
        }
    }

    /// <summary>Whether ONNX Runtime finds the device a probe names (probe_npu, probe_gpu) on this PC; a bare probe asks for none.</summary>
    private static bool Has(string op)
    {
        var named = op.Length > "probe_".Length ? op["probe_".Length..] : null;
        return named is null || OrtEnv.Instance().GetHardwareDevices()
            .Any(device => string.Equals(device.Type.ToString(), named, StringComparison.OrdinalIgnoreCase));
    }

    private static string Complete(Model model, Tokenizer tokenizer, JsonObject request)
    {
        using var sequences = tokenizer.Encode(WindowsMlWire.PromptOf(request));
        using var parameters = new GeneratorParams(model);
        var maxTokens = request["max_tokens"]?.GetValue<int>() ?? DefaultMaxTokens;
        parameters.SetSearchOption("max_length", sequences[0].Length + maxTokens);
        if (request["temperature"]?.GetValue<double>() is { } temperature)
            parameters.SetSearchOption("temperature", temperature);
        using var generator = new Generator(model, parameters);
        generator.AppendTokenSequences(sequences);
        while (!generator.IsDone())
            generator.GenerateNextToken();
        var all = generator.GetSequence(0);
        return tokenizer.Decode(all[sequences[0].Length..]);
    }
}
