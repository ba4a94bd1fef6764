using Cortex.Core.Desktop.Offline;

namespace Cortex.Core.Desktop.Vision;

/// <summary>
/// The Vision method's model, UI-TARS, with its vision projector: kept in the local models'
/// <c>models/</c> folder as <c>ui-tars-1.5-7b.gguf</c> and <c>ui-tars-1.5-7b.mmproj.gguf</c>, and served
/// by the installed llama.cpp build.
/// </summary>
public static class UiTarsModel
{
    /// <summary>The model's id, which is also its file's name in the models folder.</summary>
    public const string Id = "ui-tars-1.5-7b";

    /// <summary>Where the model's files are fetched from.</summary>
    public const string Source = "https://huggingface.co/mradermacher/UI-TARS-1.5-7B-GGUF/resolve/main/";

    /// <summary>The model and its projector as the local models' downloads fetch them, with their sizes in bytes.</summary>
    public static readonly LocalModel Model = new(Id, "UI-TARS 1.5 7B", 4_680_000_000);
    public static readonly LocalModel Projector = new(Id + ".mmproj", "UI-TARS 1.5 7B vision projector", 1_350_000_000);

    /// <summary>Both files, in the order they are fetched.</summary>
    public static readonly IReadOnlyList<LocalModel> Parts = [Model, Projector];

    /// <summary>Bytes of the whole download.</summary>
    public static long Bytes => Model.Bytes + Projector.Bytes;

    /// <summary>Each file's address.</summary>
    public static readonly IReadOnlyDictionary<string, Uri> Sources = new Dictionary<string, Uri>
    {
        [Model.Id] = new(Source + "UI-TARS-1.5-7B.Q4_K_M.gguf"),
        [Projector.Id] = new(Source + "UI-TARS-1.5-7B.mmproj-f16.gguf"),
    };

    /// <summary>What the Vision server starts with: UI-TARS and its projector from the models folder; null until both
    /// and a build are there.</summary>
    public static LlamaFiles? Files(LocalModelStore models)
    {
        var model = models.ReadyModel(Id);
        var projector = models.ModelPath(new LocalModelFile(Projector.Id, Projector.Id + ".gguf"));
        if (model is null || !File.Exists(projector))
            return null;
        return new LlamaFiles(models.ServerPath(model.Runtime), models.ModelPath(model.Model), Id,
            LocalModelStore.DefaultContextTokens)
        {
            Extra = ["--mmproj", projector],
        };
    }
}
