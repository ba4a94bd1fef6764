namespace Cortex.App.Shell.Studio;

/// <summary>A page the Studio serves; the order is the order the rail shows them in.</summary>
public enum StudioPage
{
    Home,
    Activity,
    Apps,
    Voice,
    Island,
    ModesAndKeys,
    Everyday,
    CortexComputer,
    Desktop,
    Dictation,
    Privacy,
    Developer,
    DemoSettings,
    Account,
}
