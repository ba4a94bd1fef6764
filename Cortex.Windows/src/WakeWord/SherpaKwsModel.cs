namespace Cortex.Windows.WakeWord;

/// <summary>
/// The files of one sherpa-onnx keyword-spotting model in its folder: a streaming transducer
/// (encoder, decoder, joiner), its tokens, and the wake phrase already written as those tokens.
/// </summary>
public sealed record SherpaKwsModel(string Encoder, string Decoder, string Joiner, string Tokens, string Keywords)
{
    /// <summary>
    /// The model in a folder, taking the first file whose name starts with each part's name; null
    /// when the folder or any of the five files is missing.
    /// </summary>
    public static SherpaKwsModel? In(string folder)
    {
        if (!Directory.Exists(folder))
            return null;
        string? Find(string prefix, string extension) => Directory
            .EnumerateFiles(folder, prefix + "*" + extension)
            .OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
            .FirstOrDefault();
        var encoder = Find("encoder", ".onnx");
        var decoder = Find("decoder", ".onnx");
        var joiner = Find("joiner", ".onnx");
        var tokens = Find("tokens", ".txt");
        var keywords = Find("keywords", ".txt");
        return encoder is null || decoder is null || joiner is null || tokens is null || keywords is null
            ? null
            : new SherpaKwsModel(encoder, decoder, joiner, tokens, keywords);
    }
}
