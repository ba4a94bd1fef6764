using Cortex.App.Pages.Personalize.VoiceStyle;
using Cortex.App.Settings;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Personalize.AITools;

/// <summary>
/// The Developer leaf's voice and intelligence tools: the thinking model picked from the list this PC offers, and the
/// local speech server and voice runtime panels when this run has them.
/// </summary>
public sealed class AIToolsViewModel : ObservableObject
{
    private readonly Action<ChoiceOption> pickThinkingModel;
    private ChoiceOption? selectedThinkingModel;

    /// <param name="pickThinkingModel">Keeps a newly picked thinking model.</param>
    public AIToolsViewModel(
        IReadOnlyList<ChoiceOption> thinkingModels,
        ChoiceOption? thinkingModel,
        Action<ChoiceOption> pickThinkingModel,
        SpeechServerSetupViewModel? speechServer = null,
        VoiceRuntimeViewModel? runtime = null)
    {
        ThinkingModels = thinkingModels;
        selectedThinkingModel = thinkingModel;
        this.pickThinkingModel = pickThinkingModel;
        SpeechServer = speechServer;
        Runtime = runtime;
    }

    public IReadOnlyList<ChoiceOption> ThinkingModels { get; }

    public bool ShowsThinkingModel => ThinkingModels.Count > 0;

    /// <summary>The thinking model in use; picking another keeps it. Picking the one in use changes nothing.</summary>
    public ChoiceOption? SelectedThinkingModel
    {
        get => selectedThinkingModel;
        set
        {
            if (value is null || !Set(ref selectedThinkingModel, value)) return;
            pickThinkingModel(value);
        }
    }

    /// <summary>The local speech server's files and process; null when this run has none.</summary>
    public SpeechServerSetupViewModel? SpeechServer { get; }

    public bool ShowsSpeechServer => SpeechServer is not null;

    /// <summary>The local voice runtime; null when this run has none.</summary>
    public VoiceRuntimeViewModel? Runtime { get; }

    public bool ShowsRuntime => Runtime is not null;
}
