namespace Cortex.App.Modes.Tour;

/// <summary>The switches a tour may turn on and later puts back.</summary>
public enum ModeTourSwitch
{
    DictationKey,
    TalkOnThisPc,
    WorkOffline,
}
