/*
 * Drives the screens pass. The constructor only stores the host window, services, shell, root and
 * page lookups and the optional scripted sessions. RunAsync reads the manifest plan, signs in when
 * credentials exist, optionally shows fixed history, then for each width run resizes the window
 * and walks every shot: it switches theme, sends island and standalone-window kinds to their own
 * shooters, and sends main-window pages through ShowPageAsync and RenderAsync. The outcomes go to
 * result.json, the earlier theme choice is reselected, a signed-in CI account is signed out, and
 * the exit code is 0 only if every result is ok.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.UI.Xaml;

using Windows.Graphics;

using WinRT.Interop;

using Cortex.App.Composition;
using Cortex.App.Shared;
using Cortex.App.Shell.Studio;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.Core.Appearance;
using Cortex.Core.Screens;

namespace Cortex.App.Screens;

/// <summary>
/// The <c>screens</c> pass: renders the main window — and the windows it owns — into PNGs, in process,
/// with no screen capture.
/// </summary>
/// <remarks>
/// Runs even with no CI account; without credentials every page is shot signed out.
/// </remarks>
public sealed partial class ScreensRunner
{
    /// <summary>The platform directory this pass writes under.</summary>
    public const string Platform = "windows";

    /// <summary>result.json — how each shot went.</summary>
    public const string ResultsFile = "result.json";

    /// <summary>Set to write each shot's text layout beside its PNG.</summary>
    public const string LayoutVariable = "CORTEX_SCREENS_LAYOUT";

    /// <summary>The client size every shot is taken at when no widths are requested.</summary>
    public static readonly SizeInt32 ContentSize = new(1280, 800);

    /// <summary>
    /// Read once from the environment; absent or unparsable gives 3 s, e.g. "500" gives half a
    /// second.
    /// </summary>
    private static readonly TimeSpan Settle =
        int.TryParse(Environment.GetEnvironmentVariable("CORTEX_SCREENS_SETTLE_MS"), out var settleMs)
            ? TimeSpan.FromMilliseconds(settleMs)
            : TimeSpan.FromSeconds(3);

    /// <summary>
    /// Waited once, right after a successful sign-in.
    /// </summary>
    private static readonly TimeSpan SignedInSettle = TimeSpan.FromSeconds(4);

    private readonly ScreensOptions options;
    private readonly Window window;
    private readonly AppServices services;
    private readonly ShellViewModel shell;
    /// <summary>
    /// A function, not a field, because a theme change replaces the root; DrawInAsync waits for a
    /// different reference.
    /// </summary>
    private readonly Func<FrameworkElement?> currentRoot;
    /// <summary>
    /// A null answer means the port has no such page, which Ported turns into an error.
    /// </summary>
    private readonly Func<ShellDestination, FrameworkElement?> page;
    private readonly Action<string> log;
    /// <summary>
    /// Null when the host gave no scripted session; kinds that need one report "this run has no
    /// scripted call" or note instead of shooting.
    /// </summary>
    private readonly ScriptedCallSession? calls;
    private readonly ScriptedNotetakeSession? notes;
    private readonly ShellPages? pages;

    /// <summary>The root a pass renders — rented from the host per theme, never a copy of the page.</summary>
    private FrameworkElement Root => this.currentRoot()!;

    public ScreensRunner(
        ScreensOptions options,
        Window window,
        AppServices services,
        ShellViewModel shell,
        Func<FrameworkElement?> currentRoot,
        Func<ShellDestination, FrameworkElement?> page,
        Action<string> log,
        ScriptedCallSession? scriptedCall = null,
        ScriptedNotetakeSession? scriptedNotetake = null,
        ShellPages? pages = null)
    {
        this.options = options;
        this.window = window;
        this.services = services;
        this.shell = shell;
        this.currentRoot = currentRoot;
        this.page = page;
        this.log = log;
        this.calls = scriptedCall;
        this.notes = scriptedNotetake;
        this.pages = pages;
    }

    /// <summary>Renders every shot to <c>screens/&lt;platform&gt;/&lt;id&gt;.png</c> plus its results.</summary>
    public async Task<int> RunAsync()
    {
        var directory = this.options.PlatformDirectory(Platform);
        Directory.CreateDirectory(directory);

        var json = await File.ReadAllTextAsync(this.options.ManifestPath);
        // Seeds the results with the plan's problems so they are written to result.json beside the
        // shots.
        var plan = ScreensManifest.Plan(json, Platform, StudioWindow.IsOn);
        var results = new List<ScreenResult>(plan.Problems);

        // Kept for the whole pass: a main-window page shot with no other error reports this
        // sign-in error.
        var signInError = await this.SignInAsync();
        if (signInError == null && this.services.Auth.IsSignedIn && ScreenHistory.On(Environment.GetEnvironmentVariable))
        {
            var fixture = ScreenHistory.Records(ScreensStill.Clock.GetUtcNow());
            // Waits for the calls feature to finish loading before the fixed conversations are
            // shown locally.
            await this.services.Features.Calls.Loaded;
            this.services.Features.Calls.ShowLocally(fixture);
            this.log($"[screens] showing {fixture.Count} fixed conversations");
        }

        // Wait for the window's root to join a XamlRoot.
        for (var waited = 0; this.Root.XamlRoot == null && waited < 50; waited++)
        {
            // Up to 50 polls of 100 ms, five seconds, for the root to join a XamlRoot.
            await Task.Delay(100);
        }

        // Read once for the pass; falls back to 1.0 if the root never joined.
        var scale = this.Root.XamlRoot?.RasterizationScale ?? 1.0;
        // Every shot again at each of the widths the environment names.
        var sizes = ScreenSizes.FromEnvironment(Environment.GetEnvironmentVariable);
        // Screens run their own uncapped handler, so a shot may be larger than the screen allows a
        // shipped window to be. Disposed when the pass ends.
        using var uncapped = sizes.Count != 0 || plan.Shots.Any(shot => shot.Height.HasValue)
            ? new Cortex.Windows.Shell.WindowMessages(WindowNative.GetWindowHandle(this.window), Uncapped)
            : null;
        // Every theme this pass draws in is undone at the end.
        var themeBefore = AppearanceManager.Store.Selected;
        var sweep = new ScreenMouseSweep(this.window, this.log, Path.Combine(directory, "interaction.txt"));
        // With no environment sizes, a single 1280x800 run with no suffix; otherwise one run per
        // size, whose shots gain "-w" and the width, e.g. "-w1024".
        var runs = sizes.Count == 0
            ? new[] { (ContentSize.Width, ContentSize.Height, Suffix: "") }
            : sizes.Select(size => (size.Item1, size.Item2, Suffix: $"-w{size.Item1}")).ToArray();
        for (var pass = 0; pass < runs.Length; pass++)
        {
            var (width, height, suffix) = runs[pass];
            // The requested size is in dips.
            this.window.AppWindow.ResizeClient(new SizeInt32(
                (int)Math.Round(width * scale), (int)Math.Round(height * scale)));
            await Task.Delay(500);
            this.log($"[screens] rasterization scale {scale:0.##}; client "
                     + $"{this.window.AppWindow.ClientSize.Width}x{this.window.AppWindow.ClientSize.Height}, "
                     + $"content {this.Root.ActualWidth:0.##}x{this.Root.ActualHeight:0.##}");

            foreach (var raw in plan.Shots)
            {
                var shot = raw with { Id = raw.Id + suffix };
                AppTheme theme;
                if (ScreenThemes.For(shot.Theme) is { } paint) theme = paint;
                else
                {
                    // An unknown theme is recorded as failed and the shot is skipped without
                    // drawing.
                    results.Add(new(shot.Id, shot.Theme, false, $"unknown theme '{shot.Theme}' (light, dark)"));
                    continue;
                }
                await this.DrawInAsync(theme);

                var target = ScreenPage.Parse(shot.Page);
                DemoFrontScreens.Hide();
                // Island shots are self-contained; the sign-in error is not attached, and an
                // interact flag becomes an error only when the shot succeeded.
                if (target.Kind == "island")
                {
                    var fault = await this.ShootIslandAsync(target.Id, Path.Combine(directory, shot.FileName));
                    if (shot.Interact && fault == null) fault = NoSweep(target.Kind);
                    results.Add(new(shot.Id, shot.Theme, fault == null, fault));
                    this.log($"[screens] {shot.FileName} {fault ?? "ok"}");
                    continue;
                }
                var swept = false;
                string? error;
                if (target.Kind == "task-sheet")
                    error = await this.ShootTaskSheetAsync(target.Id, Path.Combine(directory, shot.FileName));
                else if (target.Kind == "tray-menu")
                    error = await this.ShootTrayMenuAsync(Path.Combine(directory, shot.FileName));
                else if (target.Kind == "tooltip")
                    error = await this.ShootToolTipAsync(Path.Combine(directory, shot.FileName));
                else if (target.Kind == "window-numbers")
                    error = await this.ShootWindowNumbersAsync(Path.Combine(directory, shot.FileName));
                else if (target.Kind == "tour-card")
                    error = await this.ShootTourCardAsync(target.Id, Path.Combine(directory, shot.FileName));
                else if (target.Kind == "photo-booth")
                    error = await this.ShootPhotoBoothAsync(target.Id, Path.Combine(directory, shot.FileName));
                else
                {
                // A per-shot height applies only without environment sizes and when it differs
                // from the run's, e.g. 2000 against 800 resizes to 1280x2000 dips, restored after
                // the render.
                int? tall = sizes.Count == 0 && shot.Height is { } requested && requested != height ? requested : null;
                if (tall != null) await this.ResizeAsync(width, tall.Value, scale);
                error = await this.ShowPageAsync(target);
                Action? undo = null;
                // Only a desktop-control id listed in MethodShots changes the method row; the
                // returned undo restores it after the render and any sweep.
                if (error == null && target is { Kind: "desktop-control", Id: { } method }
                                  && MethodShots.TryGetValue(method, out var title))
                    (undo, error) = await this.ChooseMethodAsync(title);
                await Task.Delay(Settle);
                if (error == null && target.Kind == "call-state" && CallScreens.ReadsBack(target.Id))
                    await ReadBackAsync(this.Root); // see CallView.ReadBack
                // The page is rendered even when opening it failed; that earlier error then
                // outranks the render's.
                var rendered = await this.RenderAsync(Path.Combine(directory, shot.FileName));
                // The mouse sweep runs only on a page that opened cleanly and asks for
                // interaction.
                swept = error == null && shot.Interact;
                if (swept)
                {
                    error = await sweep.RunAsync(this.Root, shot.Id, shot.Theme);
                }
                undo?.Invoke();
                if (tall != null) await this.ResizeAsync(width, height, scale);
                // Precedence: page, method or sweep error first, then the render's, then the
                // sign-in error.
                error ??= rendered ?? signInError;
                }
                // Interact on a standalone shot, or on a page that failed before sweeping, is
                // recorded as not swept; a shot that already failed keeps its own error.
                if (shot.Interact && !swept && error == null) error = NoSweep(target.Kind);
                results.Add(new(shot.Id, shot.Theme, error == null, error));
                this.log($"[screens] {shot.FileName} {error ?? "ok"}");
            }
        }
        // The user's last choice is not a screen.
        AppearanceManager.Store.Select(themeBefore);

        await File.WriteAllTextAsync(
            Path.Combine(directory, ResultsFile), ScreensManifest.ResultsJson(results));

        // Signs out only a CI account still signed in; sign-out is bounded to ten seconds, and a
        // failure is only logged.
        if (this.options.HasCredentials && this.services.Auth.IsSignedIn)
        {
            try
            {
                // Bounded: a sign-out that never answers must not hang the pass.
                await this.services.Auth.SignOutAsync()
                      .WaitAsync(TimeSpan.FromSeconds(10));
            }
            catch (Exception err) { this.log($"[screens] sign-out: {err.Message}"); }
        }

        // Any failed result, a manifest problem included, makes the exit code 1.
        return results.All(result => result.Ok) ? 0 : 1;
    }
}
