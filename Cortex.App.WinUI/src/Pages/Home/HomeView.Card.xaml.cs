namespace Cortex.App.Pages.Home;

using Cortex.App.Controls;
using Cortex.App.Shell;
using Cortex.App.Theme;
using Cortex.Contracts;
using Cortex.Core.Prefs;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.System;
using Windows.UI;

public sealed partial class HomeView : UserControl {
  // One-breath window over which the connection line syncs in/out as
  // the speaker flips. ~120 ms is fast enough to feel live but slow
  // enough that the eye reads the handoff rather than missing it.
  const int SyncMs = 120;

  I18n I;
  bool lineLit = true;
  // Tracks whether the connection line is actually painted. Once Hide
  // has flattened the strokes, extra Shows are skipped so we don't
  // churn the brush, ThicknessAnimation, or opacity fade on every
  // session event in a stretch where the line already agrees with
  // the state.
  bool lineVisible = false;
  // Pivot Y (px) converting the wire bay's top-origin Y to the canvas's
  // CENTER-origin Cartesian. Measured on Loaded.
  float pivotY;
  // Monotonically increasing token; each call to Show(fromAbove) or
  // Hide() bumps it. A pending timer whose captured generation has
  // been superseded returns silently, so a rapid Show→Hide or
  // Show(above)→Show(below) within the sync window can't deframe the
  // line into the wrong position.
  int phaseGen = 0;
  // Most recent speaker flag, cached so a layout-driven endpoint
  // recompute (NeedsLineRedraw) redraws the line toward the correct
  // target instead of falling back to its initial from-below state.
  bool lastSpeakerIsUs = false;
  // Tracks whether the user has interacted with the Recent list since
  // the last full data load. Lets us reset the cursor when the data
  // changes shape (refresh) but preserve it across bridge stale wakes
  // (display changes, etc.) so focus stays where the user left it.
  bool navActive = false;
  ListRow alertRow;
  TodayVM todayVM;
  ListVM recentVM;
  ListVM recentCrossDayVM;
  I18nVM i18nVM;
  IBridge bridge;
  I18n i18n;
  int pivotPollAttempts = 0;
  bool pivotPollScheduled;
  readonly Random pivotPollRandom = new();
  readonly HashSet<string> renderedRowNames = new(StringComparer.Ordinal);
  bool rowNamesInitialized;

  public HomeView() {
    this.InitializeComponent();

    // Hook the shell title layer's notification-icon double click (raised on
    // its event source thread) to bring the window forward. The Action it
    // invokes marshals onto the XAML thread via DispatcherQueue.
    App.Windows.AppIcon.DoubleClicked += () =>
      Dq.Enqueue(() => this.bringUs.Invoke(null, null));
    App.Windows.WindowDrawer.SurfaceEvent += args => {
      this.Dq.Enqueue(() => this.activityE(args));
    };

    // The returned task is discarded, so the constructor never waits for the bridge and finishes
    // before any state is pushed.
    _ = Load();
    this.titleBar.BackdropChanged += (_, _) => ApplyThemeBackground();
    // Speaker flips can arrive off the UI thread, so SetSpeaker is queued onto the view's
    // dispatcher like the other external events here.
    Hook.SpeakerE += us => this.Dq.Enqueue(() => this.SetSpeaker(us));
    // Sync the dashed handoff line to the dot's live world position.
    // The old version poll-read the dot's frame each step, which is how
    // a mid-canvas turn smeared a ray across the room; the propagation
    // core's crossing event drives it now.
    App.vortex.Sun.ThinkCrossingE += c => Dq.Enqueue(() => {
      if(c)
        Show(fromAbove: true);
      else
        this.Hide();
    });
    // Re-measure when the canvas actually resizes (end of a turn) and
    // resolve initial endpoint geometry.
    this.offsetPanel.SizeChanged += (_, _) => {
      this.NeedsLineRedraw();
      this.ApplySiderConnectionLayout();
    };
    // Tracks the tray/system theme so the wire dusk shifts between
    // color-bleached night and warm dusk. Setting Theme to a named theme
    // (or Default) fires this; the poll below closes the gap when the
    // shell theme switcher flips us, since that path sets Theme directly
    // in code and doesn't raise the system event. Held as a field so
    // Dispose() can detach it cleanly.
    this.Loaded += (_, _) => {
      // Runs on every Loaded, so a view that is unloaded and loaded again subscribes and reapplies
      // theme and layout each time.
      I18nVM.Init.Subscribe(this);  
      this.ApplyThemeBackground();
      this.ApplySiderConnectionLayout();
      // The poll starts on Loaded and stops on Unloaded, so it only runs while the view is in the
      // live tree.
      this.navPoll.Start();
      this.NeedsLineRedraw();
    };
    this.Unloaded += (_, _) => {
      this.navPoll.Stop();
      Autostart.PendingChanged -= OnAutostartPendingChanged;
      BridgeE -= OnBridgeEvent;
      NavCollopseStateE -= OnNavCollapseStateEvent;
      PeekCompactionDrawer.ModeChanged -= this.OnPeekModeChanged;
      if(i18nVM != null) {
        i18nVM.PropertyChanged -= OnI18nVMChanged;
        // Cleared after detaching so the null check makes a second Unloaded skip this block.
        i18nVM = null!;
      }
      i18n = null!;
      this.alertPanel.Closed -= this.OnAlertClosed;
      this.crossDayFlyout.Closed -= this.OnCrossDayClosed;
      UnsubscribeRecentItems();
      this.recentList.SelectionChanged -= this.OnRecentSelChanged;
      this.todayList.SelectionChanged -= this.OnTodaySelChanged;
      this.recentCrossDayList.SelectionChanged -= this.OnRecentCrossDaySelChanged;
      // The int cast drops the fraction of the blur radius, e.g. 7.9 is stored as 7.
      this.CardVM.Shadow = (int)this.card.Shadow.BlurRadius;
    };
  }

  void OnNavCollapseStateEvent(bool isShutting, bool? handled) {
    this.Dq.Enqueue(() => {
      // A null handled flag counts as not handled; only an explicit true outside shutdown requests
      // the collapse.
      if(!isShutting && handled == true)
        this.NavCollopseRequested.Invoke(null, null);
    });
  }

  public void ApplySiderConnectionLayout() {
    var p = this.offsetPanel;
    // SiderCollapsed is true only when IsShutting is exactly false.
    p.SiderCollapsed = App.Windows.PeekCompaction.IsShutting == false;
    p.IsLhsLayout = App.V.CollapsedNav;
  }
  /// <summary>
  /// Both widths are fixed at zero, so callers sizing against this view get no sider width.
  /// </summary>
  public double SiderContentWidth => 0;
  public double SiderExpandedWidth => 0;
  public void PlaySiderButtonVSAnimation(Cortex.Contracts.SystemLayoutButtonVisualStateType type) {
    // Only SideNavClose is acted on; every other button state is ignored, and the close task is
    // not awaited.
    if(type == SystemLayoutButtonVisualStateType.SideNavClose)
      _ = this.controller.SideNavClose();
  }

  // alpha 0.12 → black at 0.12 over the dark card backdrop, a faint
  // breath above black. The pale path intentionally skips Hide and
  // leaves the line visible against the light canvas, so it only
  // ever renders along the dark path.
  static readonly Color LineColor = Color.FromArgb(0x1F, 255, 255, 255);

  // Wait for WebView2 to warm and post its bridge-ready event before
  // pushing initial state. Without this the controller's Push goes
  // through PostWebMessageAsJson before WebView2 is ready and the
  // script's addEventListener hasn't run yet, so the JSON disappears
  // silently. Startup and displayed-view refreshes retry briefly for
  // the same reason: bridge-ready can signal before the web app has
  // finished normalizing prefs or before a newly projected call's
  // participants have landed in the current model.
  async Task Load() {
    // Colloid mix per group: a hand-ordered primary/mix pair from
    // StudioLook picked by theme — near-opaque dark fill for dark
    // leans, translucent white for light. (ColloidPale carries the
    // light-mode counterpart for …/Calling/IfCapturedContent.)
    CardVM.Colloid = StudioLook.Colloid;
    CardVM.ColloidMix = StudioLook.ColloidMix;
    CardVM.ColloidPale = StudioLook.ColloidPale;
    CardVM.Shadow = StudioLook.ShadowRadius;
    await this.bridge.Ready();
    // Queued rather than run inline, so this runs on the view's dispatcher whatever thread the
    // await resumed on.
    this.DispatcherQueue.TryEnqueue(() => {
      App.Log.Information("Home.Load: bridge ready, subscribing modal bridge, starting rewire follower, applying prefs");
      this.bridge.Subscribe(Nav.Modal);
      App.vortex.Rewire.Start();
      this.ApplyPrefs();
    });
    // PushState is queued only after this pause. Entries on the same queue at the same priority
    // run in order, so subscribe, rewire start and prefs come first.
    await Task.Delay(600);
    this.DispatcherQueue.TryEnqueue(() => {
      this.PushState();
    });
  }

  // Drive the card's native backdrop from the settings modal's saved
  // Theme choice. Dark leans use the default Cortex Dark inertia-blurred
  // acrylic card backdrop (the saved ThemeBackdrop setting is ignored)
  // and close down light canvas ink and ink-side indicator color.
  void ApplyThemeBackground() {
    this.rail.Background = StudioLook.RailFill;

    if(StudioLook.Dark) {
      // The background is replaced only when it is not already a BackdropMaterial, so repeated
      // theme applies keep the existing material instead of building a new one.
      if(this.card.Background is not BackdropMaterial)
        this.card.Background = new CortexDarkBackdrop();
      this.card.BorderThickness = default;
    } else {
      this.card.Background = StudioLook.Glass(StudioLook.RailFill);
      this.card.BorderBrush = StudioLook.RuleAbove();
    }

    // IsAlwaysLight stamps the canvas/panel ink brushes and the connection
    // stroke into a settled light palette; otherwise the system canvas is
    // settled dark. Both forms close down a second ThemeMode flip around the
    // initial XAML parse, which is why they are deliberate, synchronous sets
    // rather than reacting to ActualTheme — and why the else branch
    // restores Default instead of leaving a stamped override behind.
    if(App.Windows.IsAlwaysLight) {
      // These keys live in the application-wide dictionary, so setting or removing them changes
      // every element that resolves them, not only this view.
      Application.Current.Resources[StudioLook.PaneInk] = StudioLook.Ink(isActive: true);
      Application.Current.Resources[StudioLook.SoftInk] = StudioLook.Ink(isActive: false);
      Application.Current.Resources[StudioLook.PaneColor] = Color.FromArgb(0xFF, 0xC8, 0xC6, 0xBF);
      Application.Current.Resources[StudioLook.RuleMaceuticalInk] = StudioLook.RuleInk(isActive: true);
      Application.Current.Resources[StudioLook.RuleBlueInk] = StudioLook.RuleInk(isActive: false);
    } else {
      // Removing rather than overwriting lets lookups fall back to whatever theme dictionaries
      // define these keys.
      Application.Current.Resources.Remove(StudioLook.PaneInk);
      Application.Current.Resources.Remove(StudioLook.SoftInk);
      Application.Current.Resources.Remove(StudioLook.PaneColor);
      Application.Current.Resources.Remove(StudioLook.RuleMaceuticalInk);
      Application.Current.Resources.Remove(StudioLook.RuleBlueInk);
    }
    this.connLine.Color = StudioLook.ConnectionInk();

    var tray = App.Windows.TrayNav.ApplyTrayColors(StudioLook.CaptionButtons);
    this.trayButtons.Background = tray.Back;
    this.trayButtons.Foreground = tray.Fore;
    this.trayButtons.Initialise();
  }

  public async Task OnNavCollapsed(bool collapsed) {
    this.debug.LogShouldHandleRequest();
    await Task.Delay(0);
    if(this.NavPreUpdateRequested == null) {
      this.debug.LogNoHandle();
      return;
    }
    var i = await this.NavPreUpdateRequested.Wait(false);
    this.debug.LogShouldHandleRequestAfter();
    if(i.IfPresent(collapsed)) {
      // PostPartial goes out before the collapse is queued, and PostFinal only after
      // NavCollopseRequested has been raised on the dispatcher.
      await this.NavPreUpdateRequested.PostPartial(true);
      this.debug.LogDoubleRequested();
      this.DispatcherQueue.TryEnqueue(async () => {
        this.debug.LogInvokedNavCollapse();
        this.NavCollopseRequested.Invoke(null, null);
        this.debug.LogRequestedForPosting();
        this.NavPreUpdateRequested.PostFinal(true);
      });
      // Returning here means the final log below is written only when the request did not match.
      return;
    }
    this.debug.LogNoHandleSome();
  }

  // Minimal group dimensions (after scale): small enough to visually
  // suggest a stack of papers while still carrying the glass card
  // identity and tier accent.
  const double miniW = 24, miniH = 18;

  public CardVM CardVM { get; } = new();

  // Route tray's radio-style theme change through the same mode-aware
  // applier the saved Theme setting uses, so a Night/Day flip also
  // swaps the native window backdrop rather than inert-ing onto the next
  // reload. The mode table below in ApplyPrefs is the single place that
  // maps a name to backdrop material; this calls it with whatever
  // ThemeMode the Hook just resolved.
  void OnThemeModeApplied(string? mode) {
    // Example: Theme "Paper" gives Canvas and "Dark" gives Card, but a presentedMode of "Yellow"
    // overrides either to Parchment.
    var lean = prefs.Theme is "Light" or "Paper" or "Parchment"
      ? ThemeBackdrop.Canvas
      : ThemeBackdrop.Card;
    // The static Equals is used so a null presentedMode compares as not equal instead of throwing.
    var backdrop = Equals(presentedMode, "Yellow")
      ? ThemeBackdrop.Parchment
      : lean;
    App.Windows.Native.CanvasApplyBackdrop(mode, backdrop);
  }
}
