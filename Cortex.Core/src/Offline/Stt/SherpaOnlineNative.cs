/*
 * P/Invoke bindings to the sherpa-onnx C library for two engines: the streaming recognizer and the
 * keyword spotter. Each engine is built from a config struct passed by reference and comes back as
 * an opaque handle. Streams made from either engine are fed through AcceptWaveform and freed with
 * DestroyStream. Results are native memory, each freed by its own engine's destroy call after
 * TextOf reads it. TextOf reads the pointer stored at the start of a result and decodes it as
 * UTF-8, giving "" for a zero result or a null string. Every struct is sequential, so its field
 * order and types must stay in step with the native layout.
 */
using System.Runtime.InteropServices;

namespace Cortex.Core.Offline.Stt;

/// <summary>The sherpa-onnx C API (sherpa-onnx-c-api) calls of its streaming recognizer and of its keyword
/// spotter (the wake word on Windows), which share the online model config and stream, and their config structs.</summary>
public static class SherpaOnlineNative
{
    /// <summary>
    /// The runtime resolves this name through its usual native library probing, adding the
    /// platform's prefix and extension.
    /// </summary>
    private const string Library = "sherpa-onnx-c-api";

    /// <summary>
    /// Each struct marshals field by field in declared order; changing a field's type or position
    /// shifts the offsets the native side reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FeatureConfig
    {
        public int SampleRate;
        public int FeatureDim;
    }

    /// <summary>
    /// Strings marshal as UTF-8 pointers, so model paths with non-ASCII characters reach the native
    /// side intact.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TransducerConfig
    {
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string Encoder;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string Decoder;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string Joiner;
    }

    /// <summary>
    /// Shared two-path shape; a null field marshals as a null pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TwoFiles
    {
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? First;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? Second;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OneFile
    {
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? Model;
    }

    /// <summary>
    /// Nested structs are laid inline, so the three model families sit in this exact sequence ahead
    /// of Tokens; inserting or removing any field moves everything after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ModelConfig
    {
        public TransducerConfig Transducer;
        public TwoFiles Paraformer;
        public OneFile Zipformer2Ctc;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string Tokens;
        public int NumThreads;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string Provider;
        /// <summary>
        /// An int rather than a bool, because the native field is a plain int: 0 is off, nonzero is
        /// on.
        /// </summary>
        public int Debug;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? ModelType;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? ModelingUnit;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? BpeVocab;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? TokensBuf;
        public int TokensBufSize;
        public OneFile NemoCtc;
        public OneFile ToneCtc;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FstDecoderConfig
    {
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? Graph;
        public int MaxActive;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HomophoneConfig
    {
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? DictDir;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? Lexicon;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? RuleFsts;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RecognizerConfig
    {
        public FeatureConfig Features;
        public ModelConfig Model;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string DecodingMethod;
        public int MaxActivePaths;
        /// <summary>
        /// Switches like this stay ints for the same reason as Debug; the floats that follow keep
        /// their declared order too.
        /// </summary>
        public int EnableEndpoint;
        public float Rule1MinTrailingSilence;
        public float Rule2MinTrailingSilence;
        public float Rule3MinUtteranceLength;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? HotwordsFile;
        public float HotwordsScore;
        public FstDecoderConfig CtcFstDecoder;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? RuleFsts;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? RuleFars;
        public float BlankPenalty;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? HotwordsBuf;
        public int HotwordsBufSize;
        public HomophoneConfig Homophones;
    }

    /// <summary>
    /// Reuses FeatureConfig and ModelConfig, which lets the spotter describe its model exactly as
    /// the recognizer does.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KeywordSpotterConfig
    {
        public FeatureConfig Features;
        public ModelConfig Model;
        public int MaxActivePaths;
        public int NumTrailingBlanks;
        public float KeywordsScore;
        public float KeywordsThreshold;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string KeywordsFile;
        [MarshalAs(UnmanagedType.LPUTF8Str)] public string? KeywordsBuf;
        public int KeywordsBufSize;
    }

    /// <summary>
    /// The config is passed by ref and marshaled for the call; the returned handle is released only
    /// through DestroyRecognizer.
    /// </summary>
    [DllImport(Library, EntryPoint = "SherpaOnnxCreateOnlineRecognizer")]
    public static extern nint CreateRecognizer(ref RecognizerConfig config);

    [DllImport(Library, EntryPoint = "SherpaOnnxDestroyOnlineRecognizer")]
    public static extern void DestroyRecognizer(nint recognizer);

    [DllImport(Library, EntryPoint = "SherpaOnnxCreateOnlineStream")]
    public static extern nint CreateStream(nint recognizer);

    /// <summary>
    /// The hotwords string is marshaled as UTF-8 for this one call.
    /// </summary>
    [DllImport(Library, EntryPoint = "SherpaOnnxCreateOnlineStreamWithHotwords")]
    public static extern nint CreateStreamWithHotwords(nint recognizer, [MarshalAs(UnmanagedType.LPUTF8Str)] string hotwords);

    [DllImport(Library, EntryPoint = "SherpaOnnxDestroyOnlineStream")]
    public static extern void DestroyStream(nint stream);

    /// <summary>
    /// count is the number of floats to read from samples, so it must not exceed samples.Length;
    /// sampleRate states the rate of these samples.
    /// </summary>
    [DllImport(Library, EntryPoint = "SherpaOnnxOnlineStreamAcceptWaveform")]
    public static extern void AcceptWaveform(nint stream, int sampleRate, float[] samples, int count);

    [DllImport(Library, EntryPoint = "SherpaOnnxOnlineStreamInputFinished")]
    public static extern void InputFinished(nint stream);

    /// <summary>
    /// Returns an int: nonzero means enough audio is queued for another Decode.
    /// </summary>
    [DllImport(Library, EntryPoint = "SherpaOnnxIsOnlineStreamReady")]
    public static extern int IsReady(nint recognizer, nint stream);

    [DllImport(Library, EntryPoint = "SherpaOnnxDecodeOnlineStream")]
    public static extern void Decode(nint recognizer, nint stream);

    /// <summary>
    /// The returned pointer is owned by the caller until it is passed to DestroyResult.
    /// </summary>
    [DllImport(Library, EntryPoint = "SherpaOnnxGetOnlineStreamResult")]
    public static extern nint GetResult(nint recognizer, nint stream);

    [DllImport(Library, EntryPoint = "SherpaOnnxDestroyOnlineRecognizerResult")]
    public static extern void DestroyResult(nint result);

    [DllImport(Library, EntryPoint = "SherpaOnnxCreateKeywordSpotter")]
    public static extern nint CreateKeywordSpotter(ref KeywordSpotterConfig config);

    [DllImport(Library, EntryPoint = "SherpaOnnxDestroyKeywordSpotter")]
    public static extern void DestroyKeywordSpotter(nint spotter);

    /// <summary>A stream for the spotter; destroyed with <see cref="DestroyStream"/>, fed with <see cref="AcceptWaveform"/>.</summary>
    [DllImport(Library, EntryPoint = "SherpaOnnxCreateKeywordStream")]
    public static extern nint CreateKeywordStream(nint spotter);

    [DllImport(Library, EntryPoint = "SherpaOnnxIsKeywordStreamReady")]
    public static extern int IsKeywordStreamReady(nint spotter, nint stream);

    [DllImport(Library, EntryPoint = "SherpaOnnxDecodeKeywordStream")]
    public static extern void DecodeKeywordStream(nint spotter, nint stream);

    /// <summary>
    /// A spotter result is freed with DestroyKeywordResult, not DestroyResult.
    /// </summary>
    [DllImport(Library, EntryPoint = "SherpaOnnxGetKeywordResult")]
    public static extern nint GetKeywordResult(nint spotter, nint stream);

    [DllImport(Library, EntryPoint = "SherpaOnnxDestroyKeywordResult")]
    public static extern void DestroyKeywordResult(nint result);

    /// <summary>The text a result holds (its first field: a recognizer's text, the spotter's keyword), empty when none.</summary>
    public static string TextOf(nint result)
        => result == 0 ? "" : Marshal.PtrToStringUTF8(Marshal.ReadIntPtr(result)) ?? "";
}
