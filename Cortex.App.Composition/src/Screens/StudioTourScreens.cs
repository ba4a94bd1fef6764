using Cortex.App.Shell.Studio.Tour;
using Cortex.App.ViewModels;

namespace Cortex.App.Screens;

/// <summary>Puts the Studio tour's spotlight on a named region ("nav:voice", "hero"), opening the
/// page the region sits on, so a still can be taken of each step.</summary>
public static class StudioTourScreens
{
    public const string Kind = "studio-tour";

    /// <summary>Spotlights the region <paramref name="state"/> names; null when shown, else why not.</summary>
    public static string? Show(string state, ShellViewModel shell)
    {
        if (StudioTourTarget.Parse(state) is not { } target)
        {
            return $"unknown studio tour state '{state}' (a region such as nav:voice or hero)";
        }
        if (shell.StudioTour is not { } tour)
        {
            return "this run has no Studio tour";
        }
        CallScreens.StepSignInAside(shell);
        if (target.Page is { } page)
        {
            shell.Studio?.Open(page);
        }
        tour.Spotlight(target);
        return null;
    }

    /// <summary>Takes the spotlight off; nothing happens when none is on.</summary>
    public static void Hide(ShellViewModel shell) => shell.StudioTour?.Spotlight(null);
}
