using System.Runtime.InteropServices;

namespace Cortex.Windows.WakeWord;

/// <summary>The sherpa-onnx C API (sherpa-onnx-c-api.dll) calls the keyword spotter makes, and its config structs.</summary>
internal static class SherpaNative
{
    private const string Library = "sherpa-onnx-c-api";

    [StructLayout(LayoutKind.Sequential)]
    public struct FeatureConfig
    {
        public int SampleRate;
        public int FeatureDim;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TransducerConfig
    {
        [MarshalAs(UnmanagedType.LPStr)] public string Encoder;
        [MarshalAs(UnmanagedType.LPStr)] public string Decoder;
        [MarshalAs(UnmanagedType.LPStr)] public string Joiner;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ParaformerConfig
    {
        [MarshalAs(UnmanagedType.LPStr)] public string Encoder;
        [MarshalAs(UnmanagedType.LPStr)] public string Decoder;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OneModelConfig
    {
        [MarshalAs(UnmanagedType.LPStr)] public string Model;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OnlineModelConfig
    {
        public TransducerConfig Transducer;
        public ParaformerConfig Paraformer;
        public OneModelConfig Zipformer2Ctc;
        [MarshalAs(UnmanagedType.LPStr)] public string Tokens;
        public int NumThreads;
        [MarshalAs(UnmanagedType.LPStr)] public string Provider;
        public int Debug;
        [MarshalAs(UnmanagedType.LPStr)] public string ModelType;
        [MarshalAs(UnmanagedType.LPStr)] public string ModelingUnit;
        [MarshalAs(UnmanagedType.LPStr)] public string BpeVocab;
        [MarshalAs(UnmanagedType.LPStr)] public string TokensBuf;
        public int TokensBufSize;
        public OneModelConfig NemoCtc;
        public OneModelConfig ToneCtc;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct KeywordSpotterConfig
    {
        public FeatureConfig Features;
        public OnlineModelConfig Model;
        public int MaxActivePaths;
        public int NumTrailingBlanks;
        public float KeywordsScore;
        public float KeywordsThreshold;
        [MarshalAs(UnmanagedType.LPStr)] public string KeywordsFile;
        [MarshalAs(UnmanagedType.LPStr)] public string KeywordsBuf;
        public int KeywordsBufSize;
    }

    /// <summary>The config for a model: 16 kHz, 80 mel bins, one thread on the CPU, the model's own keywords file.</summary>
    public static KeywordSpotterConfig ConfigFor(SherpaKwsModel model) => new()
    {
        Features = new FeatureConfig { SampleRate = 16_000, FeatureDim = 80 },
        Model = new OnlineModelConfig
        {
            Transducer = new TransducerConfig { Encoder = model.Encoder, Decoder = model.Decoder, Joiner = model.Joiner },
            Paraformer = new ParaformerConfig { Encoder = "", Decoder = "" },
            Zipformer2Ctc = new OneModelConfig { Model = "" },
            Tokens = model.Tokens,
            NumThreads = 1,
            Provider = "cpu",
            ModelType = "",
            ModelingUnit = "",
            BpeVocab = "",
            TokensBuf = "",
            NemoCtc = new OneModelConfig { Model = "" },
            ToneCtc = new OneModelConfig { Model = "" },
        },
        MaxActivePaths = 4,
        NumTrailingBlanks = 1,
        KeywordsScore = 1.0f,
        KeywordsThreshold = 0.25f,
        KeywordsFile = model.Keywords,
        KeywordsBuf = "",
    };

    [DllImport(Library)]
    public static extern nint CreateKeywordSpotter(ref KeywordSpotterConfig config);

    [DllImport(Library)]
    public static extern void DestroyKeywordSpotter(nint spotter);

    [DllImport(Library)]
    public static extern nint CreateKeywordStream(nint spotter);

    [DllImport(Library)]
    public static extern void DestroyOnlineStream(nint stream);

    [DllImport(Library)]
    public static extern void AcceptWaveform(nint stream, int sampleRate, float[] samples, int count);

    [DllImport(Library)]
    public static extern int IsKeywordStreamReady(nint spotter, nint stream);

    [DllImport(Library)]
    public static extern void DecodeKeywordStream(nint spotter, nint stream);

    [DllImport(Library)]
    public static extern nint GetKeywordResult(nint spotter, nint stream);

    [DllImport(Library)]
    public static extern void DestroyKeywordResult(nint result);

    /// <summary>The keyword a result names (its first field), empty when none was heard.</summary>
    public static string KeywordOf(nint result)
        => result == 0 ? "" : Marshal.PtrToStringUTF8(Marshal.ReadIntPtr(result)) ?? "";
}
