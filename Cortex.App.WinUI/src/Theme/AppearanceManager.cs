using System;
using System.Collections.Generic;
using System.Globalization;
using Cortex.Core.Appearance;
using Cortex.Core.Desktop;
using Microsoft.UI.Dispatching;
using Windows.UI.ViewManagement;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Cortex.Windows.Shell;

namespace Cortex.App.Theme;

/// <summary>
/// Installs the type ramp and swaps the entire colour layer between the two modes
/// at runtime. Theme/BrushPalette.cs holds the role-to-key tables.
/// </summary>
public static class AppearanceManager
{
    private const string AppResources = "ms-appx:///Theme/Appearance.xaml";

    /// <summary>Font sizes, scaled by <see cref="TextScale"/> when installed.</summary>
    private static readonly (string Key, double Size)[] Ramp =
    [
        ("SagaLargeTitleSize", 44),
        ("SagaTitleSize", 32),
        ("SagaTitle2Size", 24),
        ("SagaTitle3Size", 20),
        ("SagaHeadlineSize", 17),
        ("SagaBodySize", 16),
        ("SagaCalloutSize", 16),
        ("SagaSubheadlineSize", 14),
        ("SagaFootnoteSize", 13),
        ("SagaCaptionSize", 12),
        ("SagaCaption2Size", 11),
        ("PillLabelSize", 13),
        ("TagSize", 12),
        ("SectionHeaderSize", 16),
        ("SettingsTitleSize", 16),
        ("RebrandDisplaySize", 28),
        ("RebrandDisplayCompactSize", 20),
        ("StudioHeroHeadlineSize", 62),
        ("StudioHeroEyebrowSize", 11),
        ("StudioCtaSize", 11),
        ("StudioMetaSize", 10),
    ];

    private static readonly BrushPainter<SolidColorBrush> Solids = new();
    private static readonly BrushPainter<LinearGradientBrush> Gradients = new();

    /// <summary>
    /// Placeholder with no values until Initialize replaces it.
    /// </summary>
    public static AppearanceStore Store { get; private set; } = new(null, null);

    /// <summary>The OS text-size factor.</summary>
    public static double TextScale { get; private set; } = 1.0;

    /// <summary>Fires after every Apply, so resources cooked once can be recooked.</summary>
    public static event Action? Changed;

    public static AppTheme Theme => Store.Effective;
    public static bool IsDark => Theme == AppTheme.Dark;

    /// <summary>
    /// Builds the store and does the first paint. The system mode is watched
    /// unless a test fixes it. <paramref name="fixedTextScale"/> and
    /// <paramref name="fixedSystemDark"/> are for tests, which must not depend on
    /// the test machine's own.
    /// </summary>
    public static void Initialize(IKeyValueStore values, double? fixedTextScale = null, bool? fixedSystemDark = null)
    {
        _fixedSystemDark = fixedSystemDark;
        // The lambda reads _fixedSystemDark on every call, so SetFixedSystemDark takes effect as
        // soon as the store re-reads it.
        Store = new AppearanceStore(values, () => _fixedSystemDark ?? WindowsAppMode.IsDark());
        // Every store change repaints through Apply.
        Store.Changed += Apply;
        // Text scale follows the setting on its own event.
        if (fixedTextScale is { } scale)
        {
            TextScale = scale;
        }
        else
        {
            WatchTextScale();
        }

        if (fixedSystemDark is null)
        {
            WatchAppMode();
        }

        // First paint, after the store and the text scale are in place.
        Apply();
    }

    /// <summary>Replaces the system answer and has the store re-read it.</summary>
    public static void SetFixedSystemDark(bool dark)
    {
        _fixedSystemDark = dark;
        Store.SystemChanged();
    }

    /// <summary>The raw OS answer the test injected; null while real.</summary>
    private static bool? _fixedSystemDark;

    /// <summary>
    /// Holds the last UISettings so its events keep firing: a locally
    /// referenced one is collectible the moment the method returns, which
    /// left System mode following the OS only until the next GC.
    /// </summary>
    private static UISettings? _systemText;
    private static UISettings? _systemColors;

    /// <summary>
    /// Follows the OS light/dark app mode: each colour change asks the store
    /// to re-read the system setting on the UI thread.
    /// </summary>
    private static void WatchAppMode()
    {
        try
        {
            _systemColors = new UISettings();
            // Captured on the calling thread. UISettings events arrive elsewhere, and with no
            // queue they are dropped.
            var queue = DispatcherQueue.GetForCurrentThread();
            _systemColors.ColorValuesChanged += (_, __) => queue?.TryEnqueue(
                DispatcherQueuePriority.Normal,
                () => Store.SystemChanged());
        }
        catch
        {
            // Without UISettings, System simply stays where it is.
            _systemColors = null;
        }
    }

    /// <summary>The one documented text-size source. ColorValuesChanged does not carry it.</summary>
    private static void WatchTextScale()
    {
        try
        {
            _systemText = new UISettings();
            TextScale = _systemText.TextScaleFactor;
            var queue = DispatcherQueue.GetForCurrentThread();
            _systemText.TextScaleFactorChanged += (settings, _) =>
            {
                // Read the value here, then apply it on the UI thread.
                var scale = settings.TextScaleFactor;
                queue?.TryEnqueue(DispatcherQueuePriority.Normal, () =>
                {
                    TextScale = scale;
                    Apply();
                });
            };
        }
        catch
        {
            // A headless test host has no UISettings to ask.
            TextScale = 1.0;
        }
    }

    /// <summary>
    /// Rewrites every role in place. Nothing is rebound: a view's control keeps
    /// the same brush object and reads its new colour.
    /// </summary>
    private static void Apply()
    {
        var resources = Application.Current.Resources;
        var palette = AppearancePalette.For(Theme);

        // Each palette colour is also published as Appearance plus its role.
        foreach (var (name, value) in palette)
        {
            // For example, a role "Surface" is published as "AppearanceSurface". These top-level
            // keys survive Load, which only removes merged dictionaries.
            resources["Appearance" + name] = ParseColor(value);
        }
        Load(resources);
        // Runs after Load, so brushes in the freshly merged appearance file are found and painted
        // too.
        Paint(resources, palette);
        Changed?.Invoke();
    }

    /// <summary>
    /// Points the dictionary at the appearance file: every merged dictionary
    /// but the control resources is removed first, so swaps do not pile up.
    /// Then installs the scaled type ramp.
    /// </summary>
    private static void Load(ResourceDictionary resources)
    {
        var merged = resources.MergedDictionaries;
        // Walks backwards so RemoveAt does not shift items still to be checked.
        for (var i = merged.Count - 1; i >= 0; i--)
        {
            if (merged[i] is not XamlControlsResources)
            {
                merged.RemoveAt(i);
            }
        }

        merged.Add(new ResourceDictionary { Source = new Uri(AppResources) });

        foreach (var (key, size) in Ramp)
        {
            // For example, a 17 headline at text scale 1.5 becomes 25.5.
            resources[key] = Math.Round(size * TextScale, 1);
        }
    }

    /// <summary>
    /// Re-paints the brushes that already exist, so views that took them at
    /// startup show the new colours: solid brushes by their role, gradient
    /// stops one by one.
    /// </summary>
    private static void Paint(ResourceDictionary resources, IReadOnlyDictionary<string, string> palette)
    {
        Solids.Paint(
            BrushPalette.Solids.Keys,
            key => Find(resources, key) as SolidColorBrush,
            (key, brush) =>
            {
                // Keys with no role, or a role missing from the palette, keep their current
                // colour.
                if (BrushPalette.Solids.TryGetValue(key, out var role) && palette.TryGetValue(role, out var hex))
                {
                    brush.Color = ParseColor(hex);
                }
            });

        Gradients.Paint(
            BrushPalette.Gradients.Keys,
            key => Find(resources, key) as LinearGradientBrush,
            (key, gradient) =>
            {
                var stops = BrushPalette.Gradients[key];
                // Bounded by the shorter of the role list and the brush's stops. Extra stops keep
                // their colours.
                for (var index = 0; index < stops.Length && index < gradient.GradientStops.Count; index++)
                {
                    if (palette.TryGetValue(stops[index], out var hex))
                    {
                        gradient.GradientStops[index].Color = ParseColor(hex);
                    }
                }
            });
    }

    /// <summary>Looks a key up in the dictionary, then in its merged dictionaries, last first.</summary>
    private static object? Find(ResourceDictionary resources, string key)
    {
        // A local key wins over merged ones. Later merged dictionaries are searched first, because
        // they take precedence.
        if (resources.TryGetValue(key, out var local))
        {
            return local;
        }

        for (var i = resources.MergedDictionaries.Count - 1; i >= 0; i--)
        {
            if (Find(resources.MergedDictionaries[i], key) is { } value)
            {
                return value;
            }
        }

        return null;
    }

    internal static global::Windows.UI.Color ParseColor(string hex)
    {
        var s = hex.TrimStart('#');
        // Six digits get opaque alpha, so "#336699" becomes FF336699. Eight digits are read as
        // AARRGGBB, so "#80FFFFFF" has alpha 0x80.
        if (s.Length == 6)
        {
            s = "FF" + s;
        }

        var value = uint.Parse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        return global::Windows.UI.Color.FromArgb(
            (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
    }
}
