namespace Cortex.Core.Sessions.Translate;

/// <summary>What the person can ask of one translated line.</summary>
public enum TranslationLineAction
{
    /// <summary>Speak the translation again.</summary>
    SayAgain,

    /// <summary>Translate the line into the other language instead.</summary>
    TranslateOtherWay,

    /// <summary>Say the translation again, slower and plainer.</summary>
    SayClearer,
}
