using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

using Microsoft.UI;
using Microsoft.UI.Composition;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Hosting;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;

using Windows.Foundation;

using Cortex.App.Composition;
using Cortex.App.Modes;
using Cortex.App.Theme;
using Cortex.Core.Appearance.Orb;

#pragma warning disable CA1416 // the orb panel is Windows-only

namespace Cortex.App.Island;

/// <summary>
/// The Docked orb's arc of modes: one chip per fanning mode, radiating round the orb, with a caption
/// for the lit one. Picking asks the owner to adopt the mode; folding away says nothing.
/// </summary>
public sealed class DockedOrbModeArcView : Canvas
{
    private const double FocusRing = 1.5;
    private const double Hairline = 0.5;
    private const double Spacing = 2;
    private const double GlyphSize = 18;

    private const double LitFade = 0.12;
    private const double GlowEdge = 0.85;

    private readonly Border _catcher;
    private readonly Border _caption;
    private readonly TextBlock _captionName;
    private readonly TextBlock _captionHowTo;
    private readonly ContentControl _keys;
    private readonly List<Chip> _chips;
    private readonly DispatcherQueueTimer _keysAfter;

    private DockedOrbModeArc? _arc;
    private DockedOrbModeArcChips _state;
    private IReadOnlyList<ModePickerRow> _rows;
    private bool _open;
    private bool _reduceMotion;
    private bool _keysTaken;
    private nint _keysWereWith;
    private int _opens;

    /// <summary>An empty background swallows no clicks.</summary>
    private static readonly Lazy<ControlTemplate> BareTemplate = new(() =>
    {
        const string markup =
            """
            <ControlTemplate xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation" TargetType="Button">
                <ContentPresenter Background="Transparent"/>
            </ControlTemplate>
            """;
        return (ControlTemplate)XamlReader.Load(markup);
    });

    public DockedOrbModeArcView()
    {
        _catcher = new()
        {
            // The background is what draws the input, never a visual: the panel layer reads input
            // regions, not pixels, so a transparent panel paints nothing and takes every click.
            Background = new SolidColorBrush(Colors.Transparent),
        };
        _caption = new();
        _captionName = new();
        _captionHowTo = new();
        // A zero-sized tab stop gives the arc a focus target that draws nothing and shows no focus
        // visual.
        _keys = new() { IsTabStop = true, Width = 0, Height = 0, UseSystemFocusVisuals = false };
        _chips = [];
        _state = new(0);
        _rows = Array.Empty<ModePickerRow>();

        // The canvas takes no layout space. Children are placed absolutely and draw outside its
        // zero bounds.
        Width = 0;
        Height = 0;
        AutomationProperties.SetName(this, "Modes");

        // Every tap on the catcher is marked handled, but it asks to dismiss only while open.
        _catcher.Tapped += (_, e) =>
        {
            e.Handled = true;
            if (_open)
            {
                DismissRequested?.Invoke();
            }
        };
        AutomationProperties.SetAccessibilityView(_catcher, AccessibilityView.Raw);

        _captionName.FontFamily = Font("SagaTextFont");
        _captionName.FontSize = Size("SagaSubheadlineSize", 14);
        _captionName.FontWeight = FontWeights.Medium;
        _captionHowTo.FontFamily = Font("SagaTextFont");
        _captionHowTo.FontSize = Size("SagaCaptionSize", 12);
        foreach (TextBlock text in new[] { _captionName, _captionHowTo })
        {
            text.TextWrapping = TextWrapping.NoWrap;
            text.TextTrimming = TextTrimming.CharacterEllipsis;
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.TextAlignment = TextAlignment.Center;
        }
        _captionName.Foreground = DockedOrbCardInk.Brush(DockedOrbCardInk.TextPrimary);
        _captionHowTo.Foreground = DockedOrbCardInk.Brush(DockedOrbCardInk.TextSecondary);

        _caption.Child = new StackPanel { Children = { _captionName, _captionHowTo } };
        _caption.Background = DockedOrbCardInk.Brush(DockedOrbCardInk.Surface);
        _caption.BorderBrush = DockedOrbCardInk.Brush(DockedOrbCardInk.Border);
        _caption.BorderThickness = new Thickness(Hairline);
        _caption.CornerRadius = new CornerRadius(10);
        _caption.Padding = new Thickness(12, 4, 12, 4);
        _caption.MaxWidth = DockedOrbModeArc.CaptionSize.Width;
        // The caption takes no hit tests, so clicks under it reach the chips or the catcher.
        _caption.IsHitTestVisible = false;
        DockedOrbCardAnimations.VisualOf(_caption).Opacity = 0f;
        AutomationProperties.SetAccessibilityView(_caption, AccessibilityView.Raw);
        AutomationProperties.SetAccessibilityView(_keys, AccessibilityView.Raw);
        // Keys reach the arc through this zero-sized, focusable control.
        _keys.KeyDown += OnKeyDown;

        Children.Add(_catcher);
        Children.Add(_caption);
        Children.Add(_keys);

        _keysAfter = DispatcherQueue.CreateTimer();
        _keysAfter.IsRepeating = false;
        _keysAfter.Tick += (_, _) => TakeKeys();
        // Unloading stops the timer, so a pending TakeKeys never fires on a detached view.
        Unloaded += (_, _) => _keysAfter.Stop();
    }

    /// <summary>The fanning modes and the query persisted and saved flags the chips are drawn from.</summary>
    public ModesPickerViewModel? Picker { get; set; }

    /// <summary>The one window that may take the keyboard; absent, or declining once a pick is in flight, this panel's own focus is the fallback.</summary>
    public Func<bool>? TakeKeyboard { get; set; }

    /// <summary>Gives the keyboard back to whichever window held it before <see cref="TakeKeyboard"/>.</summary>
    public Action? HandKeyboardBack { get; set; }

    /// <summary>Raised with the hit area before the arc shows, so the panel layer already reads it.</summary>
    public event Action<IslandRect>? Opening;

    /// <summary>Raised when a chip is chosen, once the arc has begun to fold, with the fold's time.</summary>
    public event Action<CortexMode, double>? Picked;
    public event Action? DismissRequested;
    public event Action? Folded;

    public bool IsOpen => _open;
    public DockedOrbModeArc? Arc => _arc;

    /// <summary>Opens the arc round the orb and takes the keyboard once the chips are up.</summary>
    public void Open(IslandPoint orbCenter, IslandRect? room, TaskbarEdge taskbar, bool reduceMotion)
    {
        Open(orbCenter, room, taskbar, reduceMotion, takesKeys: true);
    }

    private void Open(IslandPoint orbCenter, IslandRect? room, TaskbarEdge taskbar, bool reduceMotion, bool takesKeys)
    {
        if (_open || Picker is not { } picker)
        {
            return;
        }
        picker.IsOpen = true;
        // Only modes that fan get chips. Row indices from here on refer to this filtered list, not
        // picker.Rows.
        _rows = picker.Rows.Where(row => DockedOrbModeArcChips.Fans(row.Mode)).ToList();

        _open = true;
        _reduceMotion = reduceMotion;
        // Each open takes a new serial, so a fold still animating from the previous open sees a
        // mismatch and does not remove or raise Folded.
        ++_opens;
        _arc = new(_rows.Count, orbCenter, room, taskbar);
        // The chip state learns from the row which indices can be picked.
        _state = new(_rows.Count, index => _rows[index].CanBePicked);
        Build(_arc);
        Opening?.Invoke(_arc.HitArea);
        AppLog.Write(FormattableString.Invariant(
            $"[island] docked orb mode arc opened modes={_rows.Count} below={(_arc.OpensBelow ? "true" : "false")} shift={Whole(_arc.Shift.Width)},{Whole(_arc.Shift.Height)}"));
        FanOut();
        Reflect();

        if (!takesKeys)
        {
            return;
        }

        /// Keys are taken once the chips are up, so the arrow that opened the arc is not stolen back.
        double keys = new DockedOrbModeArcMotion(reduceMotion).OpenTime(_rows.Count);
        // A zero open time, as with reduced motion if OpenTime returns 0, takes the keyboard at
        // once instead of starting a zero-length timer.
        if (keys <= 0)
        {
            TakeKeys();
            return;
        }
        _keysAfter.Interval = TimeSpan.FromSeconds(keys);
        _keysAfter.Start();
    }

    /// <summary>Rounds to a whole number for the log, printing negative zero as zero.</summary>
    private static double Whole(double value) => Math.Round(value) + 0d;

    /// <summary>Folds the arc away without choosing anything. No-op when already closed.</summary>
    public void Close()
    {
        if (!_open)
        {
            return;
        }
        /// Any close folds the picker too, so reopening is never stranded in a menu nobody opened.
        if (Picker is { IsOpen: true } picker)
        {
            picker.IsOpen = false;
        }
        Fold(picked: null);
    }

    /// <summary>
    /// One key, fed the same way from a real window's keyboard or a test harness; <see cref="DockedOrbModeArcChips"/>
    /// reads it alone, so the harness drives the panel without synthesizing keystrokes.
    /// </summary>
    public void Press(DockedOrbArcKey key)
    {
        // Keys count only while open and after the keyboard was taken. Before the open delay ends,
        // presses are dropped.
        if (!_open || !_keysTaken)
        {
            return;
        }
        if (key == DockedOrbArcKey.Enter)
        {
            if (_state.Press(key) is { } picked)
            {
                // The chip state already recorded this pick when it read Enter. alreadyPicked
                // skips a second _state.Pick for the same press.
                Pick(picked, alreadyPicked: true);
            }
            Reflect();
            return;
        }

        _state.Press(key);
        Reflect();
    }

    /// <summary>
    /// Opens without motion and without taking the keyboard, for the test harness. <paramref name="lit"/> names
    /// a chip already hovered and <paramref name="ringed"/> the chip the key ring has been moved to.
    /// </summary>
    public void Hold(IslandPoint orbCenter, IslandRect? room, TaskbarEdge taskbar, int? lit = null, int? ringed = null)
    {
        Open(orbCenter, room, taskbar, reduceMotion: true, takesKeys: false);
        if (lit is { } name)
        {
            _state.Hover(name, inside: true);
        }
        if (ringed is { } under)
        {
            // The loop is inclusive, so NextKey is pressed under + 1 times. For example, ringed =
            // 2 presses it three times.
            for (int key = 0; key <= under; key++)
            {
                _state.Press(DockedOrbArcKey.NextKey);
            }
        }
        /// The chips show at once instead of fading in.
        foreach (Chip chip in _chips)
        {
            // FanOut has already started an opacity animation. Stopping it before setting 1 keeps
            // the fade from overriding the value.
            Visual visual = DockedOrbCardAnimations.VisualOf(chip.Slot);
            visual.StopAnimation("Opacity");
            visual.Opacity = 1f;
        }
        Reflect();
    }

    /// <summary>Lays out the hit area and one chip per fanning mode, beneath the caption.</summary>
    private void Build(DockedOrbModeArc arc)
    {
        // Chips left from an open whose fold was overtaken are removed here, so Build always
        // starts from none.
        foreach (Chip chip in _chips)
        {
            Children.Remove(chip.Slot);
        }
        _chips.Clear();

        var bounds = arc.HitArea;
        _catcher.Width = bounds.Width;
        _catcher.Height = bounds.Height;
        SetLeft(_catcher, bounds.X);
        SetTop(_catcher, bounds.Y);
        _catcher.IsHitTestVisible = true;

        for (int index = 0; index < _rows.Count; index++)
        {
            var chip = new Chip(this, index, _rows[index], arc.ChipCenter(index));
            _chips.Add(chip);
            // Inserting ahead of the caption keeps the caption drawn above every chip, since later
            // children draw on top.
            Children.Insert(Children.IndexOf(_caption), chip.Slot);
        }
        PlaceCaption(arc);
    }

    /// <summary>Sends each chip out from the orb after its own delay, fading in and growing to full size.</summary>
    private void FanOut()
    {
        var motion = new DockedOrbModeArcMotion(_reduceMotion);
        var frames = DockedOrbModeArcTravel.OpenFrames();

        foreach (var chip in _chips)
        {
            var visual = DockedOrbCardAnimations.VisualOf(chip.Slot);
            var compositor = visual.Compositor;
            // Translating by minus the spot puts the chip's centre at the canvas origin, where its
            // travel starts and where the fold sends it back.
            var home = new Vector3(-(float)chip.Spot.X, -(float)chip.Spot.Y, 0);
            double at = motion.OpenDelay(chip.Index);

            // 20 is half the 40-unit slot, so the scale grows and shrinks about the chip's centre.
            visual.CenterPoint = new Vector3(20, 20, 0);
            visual.Opacity = 0;
            chip.Slot.IsHitTestVisible = true;

            if (!motion.Travels)
            {
                visual.Scale = Vector3.One;
                // Without travel the chip sits at its spot at full size and only fades in over
                // 0.16s.
                visual.Properties.InsertVector3("Translation", Vector3.Zero);
                visual.StartAnimation("Opacity", DockedOrbCardAnimations.Scalar(
                    compositor, 1f, 0.16, DockedOrbCardAnimations.EaseOut(compositor)));
                continue;
            }

            float start = (float)motion.StartScale;
            visual.Scale = new Vector3(start, start, 1);
            visual.Properties.InsertVector3("Translation", home);
            visual.StartAnimation("Translation", DockedOrbCardAnimations.Sampled(compositor,
                frames.Select(frame => (frame.Travel, home * (float)(1 - frame.Position))).ToList(),
                0.42, at));
            visual.StartAnimation("Scale", DockedOrbCardAnimations.Sampled(compositor,
                frames.Select(frame =>
                {
                    float scale = (float)DockedOrbModeArcTravel.Scale(frame.Position, motion);
                    return (frame.Travel, new Vector3(scale, scale, 1));
                }).ToList(),
                0.42, at));
            visual.StartAnimation("Opacity", DockedOrbCardAnimations.Scalar(
                compositor, 1f, 0.16, DockedOrbCardAnimations.EaseOut(compositor), at));
        }
    }

    /// <summary>Folds the chips back into the orb, each after its own delay, then removes them.</summary>
    private void Fold(int? picked, bool keysBackAfterPick = false)
    {
        // Clearing the flag first matters: TakeKeys checks it, so a timer tick or a queued take
        // that arrives during the fold does nothing.
        _open = false;
        _keysAfter.Stop();
        if (keysBackAfterPick)
        {
            // For Save, the keyboard is handed back from a low-priority queued call. That call
            // runs after Picked and ChooseCommand have run in this turn, not before them.
            DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, GiveKeysBack);
        }
        else
        {
            GiveKeysBack();
        }
        // The catcher stops taking clicks while the chips fold.
        _catcher.IsHitTestVisible = false;
        AppLog.Write("[island] docked orb mode arc closed");

        var motion = new DockedOrbModeArcMotion(_reduceMotion);
        var delays = motion.CloseDelays(_chips.Count, picked);
        int serial = ++_opens;
        Reflect();

        // With no chips there is no animation batch to complete, so Folded is raised straight
        // away.
        if (_chips.Count == 0)
        {
            Folded?.Invoke();
            return;
        }

        var compositor = DockedOrbCardAnimations.VisualOf(this).Compositor;
        DockedOrbCardAnimations.Batch(compositor, () =>
        {
            foreach (Chip chip in _chips)
            {
                // Chips stop taking clicks as soon as the fold starts, so a late click cannot pick
                // during the fold.
                chip.Slot.IsHitTestVisible = false;
                var visual = DockedOrbCardAnimations.VisualOf(chip.Slot);
                double delay = delays[chip.Index];

                visual.StartAnimation("Opacity", DockedOrbCardAnimations.Scalar(
                    compositor, 0f, 0.3,
                    DockedOrbCardAnimations.EaseIn(compositor), delay));
                if (motion.Travels)
                {
                    const float scale = 0.35f;
                    visual.StartAnimation("Translation", DockedOrbCardAnimations.Vector(
                        compositor, new Vector3(-(float)chip.Spot.X, -(float)chip.Spot.Y, 0), 0.3,
                        DockedOrbCardAnimations.EaseIn(compositor), delay));
                    visual.StartAnimation("Scale", DockedOrbCardAnimations.Vector(
                        compositor, new Vector3(scale, scale, 1), 0.3,
                        DockedOrbCardAnimations.EaseIn(compositor), delay));
                }
            }
        }, () =>
        {
            /// A newer open or fold owns the chips now, so only the latest fold removes them.
            if (serial != _opens)
            {
                return;
            }
            foreach (Chip chip in _chips)
            {
                Children.Remove(chip.Slot);
            }
            _chips.Clear();
            Folded?.Invoke();
        });
    }

    private void Pick(int index, bool alreadyPicked = false)
    {
        // Reads as !_open || (!alreadyPicked && !_state.Pick(index)). A click must pass the
        // state's own pick check, which can refuse, but an Enter already passed it.
        if (!_open || !alreadyPicked && !_state.Pick(index))
        {
            return;
        }
        var row = _rows[index];
        double folds = new DockedOrbModeArcMotion(_reduceMotion).FoldTime(_rows.Count);
        Fold(picked: index, keysBackAfterPick: row.Mode == CortexMode.Save);
        Picked?.Invoke(row.Mode, folds);
        Picker?.ChooseCommand.Execute(row);
    }

    private void Hover(int index, bool inside)
    {
        if (!_open)
        {
            return;
        }
        _state.Hover(index, inside);
        Reflect();
    }

    private void Reflect()
    {
        foreach (Chip chip in _chips)
        {
            chip.Reflect(_state.Lit(chip.Index), _state.Ringed(chip.Index), _reduceMotion);
        }

        // The caption shows only while open. Closing fades it out without changing its text.
        int? captioned = _open ? _state.Captioned : null;
        if (captioned is { } name)
        {
            var row = _rows[name];
            _captionName.Text = row.Name;
            string? clause = DockedOrbModeArc.HowTo(row.Row);
            _captionHowTo.Text = clause ?? string.Empty;
            // A mode with no how-to clause collapses the second line, so the caption shrinks to
            // just the name.
            _captionHowTo.Visibility = clause == null ? Visibility.Collapsed : Visibility.Visible;
            if (_arc is { } arc)
            {
                // New text changes the measured size, so the caption is re-seated each time it
                // changes.
                PlaceCaption(arc);
            }
        }

        var caption = DockedOrbCardAnimations.VisualOf(_caption);
        caption.StartAnimation("Opacity", DockedOrbCardAnimations.Scalar(
            caption.Compositor, captioned.HasValue ? 1 : 0,
            LitFade, DockedOrbCardAnimations.EaseOut(caption.Compositor)));
    }

    /// <summary>Seats the caption at its spot, flush with the side the arc faces and centred otherwise.</summary>
    private void PlaceCaption(DockedOrbModeArc arc)
    {
        // The width is capped at the caption's slot and the height is left free, so the desired
        // size matches what the caption will actually draw.
        _caption.Measure(new Size(DockedOrbModeArc.CaptionSize.Width, double.PositiveInfinity));
        var measure = _caption.DesiredSize;
        var seat = DockedOrbRects.Around(arc.CaptionCenter, DockedOrbModeArc.CaptionSize);

        // The caption sits flush with the side the arc faces. For example, with seat MinX 100,
        // width 200 and measured width 120, facing Right gives left = 300 - 120 = 180.
        double left = arc.Faces switch
        {
            DockedOrbFacing.Right => seat.MaxX - measure.Width,
            DockedOrbFacing.Left => seat.MinX,
            _ => seat.MidX - measure.Width / 2d,
        };
        double top = arc.Faces switch
        {
            DockedOrbFacing.Up => seat.MaxY - measure.Height,
            DockedOrbFacing.Down => seat.MinY,
            _ => seat.MidY - measure.Height / 2d,
        };
        SetLeft(_caption, left);
        SetTop(_caption, top);
    }

    private void OnKeyDown(object sender, KeyRoutedEventArgs e)
    {
        // Key mapping depends on which way the arc faces. Unmapped keys stay unhandled and keep
        // routing.
        if (_arc is not { } arc || DockedOrbArcKeys.FromVirtualKey((int)e.Key, arc.Faces) is not { } key)
        {
            return;
        }
        e.Handled = true;
        Press(key);
    }

    /// <summary>
    /// Takes the keyboard through the host's window when the host gave one, otherwise by bringing
    /// this island's own window forward, and focuses the key control when that worked.
    /// </summary>
    private void TakeKeys()
    {
        if (!_open || _keysTaken)
        {
            return;
        }
        // The island's own window is tried only when no TakeKeyboard is set. A host that returns
        // false leaves the keys untaken, and Press then ignores every key.
        _keysTaken = TakeKeyboard?.Invoke() ?? TakeOwnWindow();
        if (_keysTaken)
        {
            _keys.Focus(FocusState.Programmatic);
        }
    }

    /// <summary>Hands the keyboard back to whichever window held it before the arc took it.</summary>
    private void GiveKeysBack()
    {
        if (!_keysTaken)
        {
            return;
        }
        _keysTaken = false;

        // With a host callback, the remembered handle is left untouched, because only
        // TakeOwnWindow ever records it.
        if (HandKeyboardBack is { } give)
        {
            give();
            return;
        }

        nint held = _keysWereWith;
        _keysWereWith = 0;
        // The earlier holder is restored only if this island still owns the foreground. If the
        // user has moved to another window meanwhile, focus is not pulled away from it.
        if (held != 0 && OwnWindow() is not 0 and var own && TopNative.OwnsForeground(own))
        {
            TopNative.Restore(held);
        }
    }

    /// <summary>Brings this island's own window forward, remembering whatever held the keyboard instead.</summary>
    private bool TakeOwnWindow()
    {
        nint own = OwnWindow();
        if (own == 0)
        {
            return false;
        }
        /// A window already holding the keyboard hands nothing over: taking it again must not make that window the one given back to.
        if (!TopNative.OwnsForeground(own) && TopNative.Foreground() is not 0 and var held)
        {
            _keysWereWith = held;
        }
        TopNative.Restore(own);
        return true;
    }

    private nint OwnWindow()
    {
        // A view with no XamlRoot or window id reports 0, and TakeOwnWindow then declines.
        return XamlRoot?.ContentIslandEnvironment?.AppWindowId is { } id
            ? Microsoft.UI.Win32Interop.GetWindowFromWindowId(id)
            : 0;
    }

    private static FontFamily Font(string key) => (FontFamily)Application.Current.Resources[key];

    private static double Size(string key, double fallback)
    {
        // A missing key, or a value that is not a double, falls back to the given size.
        return Application.Current.Resources.TryGetValue(key, out object? value) && value is double size ? size : fallback;
    }

    /// <summary>One chip: its glyph, its own press button, a ring the arrow keys move, and a brand halo.</summary>
    private sealed class Chip
    {
        private readonly DockedOrbModeArcView _arc;
        private readonly Border _disc;
        private readonly TextBlock _glyph;
        private readonly Border _ring;
        private readonly Border _halo;
        private readonly CortexMode _mode;
        private readonly bool _pickable;
        private bool? _lit;

        public Chip(DockedOrbModeArcView arc, int index, ModePickerRow row, IslandPoint spot)
        {
            _arc = arc;
            Index = index;
            Spot = spot;
            _mode = row.Mode;
            _pickable = row.CanBePicked;
            const double slot = 40;
            // 40 + 2 × 1.5 + 2 × 2 = 47. The -3.5 margin centres the ring on the 40-unit slot, so
            // it overflows the grid evenly on every side.
            const double ringed = slot + 2 * FocusRing + 2 * Spacing;

            _glyph = new()
            {
                Text = row.Glyph,
                FontFamily = Font("IconFont"),
                FontSize = GlyphSize,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Opacity = row.CanBePicked ? 1 : 0.4,
            };
            AutomationProperties.SetAccessibilityView(_glyph, AccessibilityView.Raw);

            _disc = new()
            {
                Width = slot,
                Height = slot,
                CornerRadius = new CornerRadius(slot / 2),
                BorderThickness = new Thickness(Hairline),
                Child = _glyph,
                BackgroundTransition = new BrushTransition { Duration = TimeSpan.FromSeconds(LitFade) },
            };

            _ring = new()
            {
                Width = ringed,
                Height = ringed,
                CornerRadius = new CornerRadius(ringed / 2),
                BorderThickness = new Thickness(FocusRing),
                BorderBrush = DockedOrbCardInk.Brush(DockedOrbCardInk.TextPrimary),
                IsHitTestVisible = false,
                Margin = new Thickness(-(ringed - slot) / 2),
                Visibility = Visibility.Collapsed,
            };

            /// Templated bare, so the disc is all the button draws.
            Press = new()
            {
                Width = slot,
                Height = slot,
                Padding = new Thickness(0),
                IsTabStop = false,
                UseSystemFocusVisuals = false,
                Background = new SolidColorBrush(Colors.Transparent),
                BorderThickness = new Thickness(0),
                Template = BareTemplate.Value,
                Content = _disc,
            };
            AutomationProperties.SetName(Press, row.Name);
            AutomationProperties.SetHelpText(Press, DockedOrbModeArc.HowTo(row.Row) ?? string.Empty);
            Press.Click += (_, _) => _arc.Pick(Index);
            Press.PointerEntered += (_, _) => _arc.Hover(Index, inside: true);
            Press.PointerExited += (_, _) => _arc.Hover(Index, inside: false);
            // A cancelled pointer counts as leaving, so the chip does not stay lit.
            Press.PointerCanceled += (_, _) => _arc.Hover(Index, inside: false);

            _halo = Halo(slot, OrbGlows.Glow(row.Mode));
            Slot = new Grid
            {
                Width = slot,
                Height = slot,
                Children = { _halo, _ring, Press },
            };
            SetLeft(Slot, spot.X - slot / 2);
            SetTop(Slot, spot.Y - slot / 2);
            DockedOrbCardAnimations.AllowTranslation(Slot);

            Reflect(lit: false, ringed: false, reduceMotion: true);
        }

        public int Index { get; }
        public IslandPoint Spot { get; }
        public Button Press { get; }
        public Grid Slot { get; }

        /// <summary>Records what this chip is now so the next <see cref="Reflect"/> changes only what differs.</summary>
        public void Reflect(bool lit, bool ringed, bool reduceMotion)
        {
            _ring.Visibility = ringed ? Visibility.Visible : Visibility.Collapsed;
            // _lit starts null, so the first call always applies colours. Ring visibility is
            // updated on every call, even when the lit state is unchanged.
            if (_lit == lit)
            {
                return;
            }
            _lit = lit;

            var glow = DockedOrbArcGlow.For(_mode, lit, _pickable);
            _disc.Background = DockedOrbCardInk.Brush(lit ? DockedOrbCardInk.SurfaceElevated : DockedOrbCardInk.Surface);
            _disc.BorderBrush = glow is { } hued
                ? DockedOrbCardInk.Brush(WithAlpha(RebrandBrand.Of(hued), GlowEdge))
                : DockedOrbCardInk.Brush(lit ? DockedOrbCardInk.TextTertiary : DockedOrbCardInk.Border);
            // A glowing chip gets a 1-unit edge, and any other chip a hairline.
            _disc.BorderThickness = new Thickness(glow == null ? Hairline : 1);
            _glyph.Foreground = DockedOrbCardInk.Brush(lit ? DockedOrbCardInk.TextPrimary : DockedOrbCardInk.TextSecondary);

            var halo = DockedOrbCardAnimations.VisualOf(_halo);
            halo.StartAnimation("Opacity", DockedOrbCardAnimations.Scalar(
                halo.Compositor, glow is { } _ ? 1 : 0, LitFade, DockedOrbCardAnimations.EaseOut(halo.Compositor)));

            var visual = DockedOrbCardAnimations.VisualOf(Press);
            visual.CenterPoint = new Vector3(20, 20, 0);
            float scale = lit ? (float)new DockedOrbModeArcMotion(reduceMotion).HoveredScale : 1;
            visual.StartAnimation("Scale", DockedOrbCardAnimations.Vector(
                visual.Compositor, new Vector3(scale, scale, 1), LitFade, DockedOrbCardAnimations.EaseOut(visual.Compositor)));
        }

        /// <summary>A radial glow in the mode's brand colour round the disc, hidden until the chip lights.</summary>
        private static Border Halo(double size, OrbGlow glow)
        {
            const double Reach = 12;
            // With a 40 slot, square = 40 + 24 = 64 and edge = 40 / 64 = 0.625. That makes the
            // third stop 0.625 + 0.375 × 0.45 ≈ 0.794.
            double square = size + 2 * Reach;
            var halo = new Border { Width = square, Height = square, Margin = new Thickness(-Reach), IsHitTestVisible = false };
            AutomationProperties.SetAccessibilityView(halo, AccessibilityView.Raw);
            var behind = DockedOrbCardAnimations.VisualOf(halo);
            behind.Opacity = 0;

            var compositor = behind.Compositor;
            var brand = RebrandBrand.Of(glow);
            float edge = (float)(size / square);
            var radial = compositor.CreateRadialGradientBrush();
            // Alpha stays at 0.6 out to the disc's edge, drops to 0.24, then falls to clear at the
            // rim.
            radial.ColorStops.Add(compositor.CreateColorGradientStop(0f, WithAlpha(brand, 0.6)));
            radial.ColorStops.Add(compositor.CreateColorGradientStop(edge, WithAlpha(brand, 0.6)));
            radial.ColorStops.Add(compositor.CreateColorGradientStop(edge + (1f - edge) * 0.45f, WithAlpha(brand, 0.24)));
            radial.ColorStops.Add(compositor.CreateColorGradientStop(1f, WithAlpha(brand, 0)));

            var visual = compositor.CreateSpriteVisual();
            visual.Size = new Vector2((float)square);
            visual.Brush = radial;
            ElementCompositionPreview.SetElementChildVisual(halo, visual);
            return halo;
        }

        private static global::Windows.UI.Color WithAlpha(global::Windows.UI.Color colour, double alpha)
        {
            // Alpha is rounded, not truncated. For example, 0.85 × 255 = 216.75 becomes 217, and
            // 0.6 gives 153.
            return global::Windows.UI.Color.FromArgb((byte)Math.Round(alpha * 255), colour.R, colour.G, colour.B);
        }
    }
}
