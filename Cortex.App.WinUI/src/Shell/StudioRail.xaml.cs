/*
 * Code-behind for the studio sidebar rail. It animates the rail between open and compact widths
 * with a spring, supplies static helpers that turn row state into brushes, visibility, tooltips
 * and automation views for bindings, and runs a press-and-hold timer on the demo exit button.
 * Attach must run first: it stores the view models, snaps the spring to the current collapsed
 * state and subscribes to shell changes, and Detach undoes this. A collapse change either snaps
 * the spring or steps it on each rendered frame, raising RailMoved each time so listeners can read
 * RailWidth again.
 */
using System;
using System.ComponentModel;
using Windows.System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Cortex.App.Call;
using Cortex.App.DemoMode;
using Cortex.App.Shell.Studio;
using Cortex.App.Shell.Studio.Tour;
using Cortex.App.ViewModels;
using Cortex.Core.Screens;

namespace Cortex.App.Shell {

	public sealed partial class StudioRail : global::Microsoft.UI.Xaml.Controls.UserControl {
		public const double OpenWidth = 232;
		public const double CompactWidth = 64;

		/// <summary>
		/// Guards the Rendering subscription so OnFrame is never attached twice.
		/// </summary>
		bool ticking;
		/// <summary>
		/// TimeSpan.Zero marks the first frame after StartTicking, when there is no previous time
		/// to subtract.
		/// </summary>
		TimeSpan lastFrame;
		DispatcherTimer demoHold;
		Storyboard demoWipe;
		/// <summary>
		/// The spring's target is 0 for open and 1 for collapsed, as set in Attach and
		/// OnShellChanged.
		/// </summary>
		readonly SpringFollower spring = new(0.45, 0.82, 0);

		public StudioRail() {
			InitializeComponent();
			Logo.Data = (Geometry)XamlBindingHelper.ConvertValue(typeof(Geometry), BrilalinWordmark.Whole);
			ListenForDemoHold();
			Unloaded += (_, _) => StopTicking();
		}

		public ShellViewModel Shell {
			get;
			private set;
		}

		public StudioRailViewModel Rail {
			get;
			private set;
		}

		public string AccountRowGlyph => "";

		public event Action RailMoved;

		/// <summary>The smoothed width. Reads whatever the spring last produced.</summary>
		public double RailWidth => RailMotion.Mix(OpenWidth, CompactWidth, spring.Value);

		/// <summary>
		/// Read again on every call, so a change to the system animation setting applies to the
		/// next toggle or hold.
		/// </summary>
		static bool ReduceMotion =>
			ScreensStill.On
			|| !new global::Windows.UI.ViewManagement.UISettings().AnimationsEnabled;

		/// <summary>
		/// Bindings.Update re-evaluates the x:Bind expressions, because Shell and Rail raise no
		/// change notice when set. Snapping, rather than animating, shows the current state at
		/// once, and RailMoved lets listeners take the starting width.
		/// </summary>
		public void Attach(ShellViewModel shell, StudioRailViewModel rail) {
			Shell = shell;
			Rail = rail;
			Bindings.Update();
			shell.PropertyChanged += OnShellChanged;
			spring.Snap(shell.IsSidebarCollapsed ? 1 : 0);
			ReflectToggle();
			RailMoved?.Invoke();
		}

		/// <summary>
		/// Precondition: Attach has run, since Shell is dereferenced. This also ends any frame loop
		/// and any demo hold in progress.
		/// </summary>
		public void Detach() {
			Shell.PropertyChanged -= OnShellChanged;
			Bindings.StopTracking();
			StopTicking();
			StopDemoHold();
		}

		public static Brush Ink(bool selected) =>
			(Brush)Application.Current.Resources[selected ? "TextPrimaryBrush" : "TextSecondaryBrush"];

		public static string Upper(string text) => text?.ToUpperInvariant() ?? string.Empty;

		public static string NavTarget(StudioPage page) => StudioTourTarget.Nav(page).ToString();

		/// <summary>
		/// A null tooltip means none, so the title only appears as a tip when the label is hidden.
		/// </summary>
		public static string TipWhenCollapsed(string title, bool showsLabel) =>
			showsLabel ? null : title;

		public static Microsoft.UI.Xaml.Visibility Both(bool a, bool b) =>
			a && b ? Microsoft.UI.Xaml.Visibility.Visible : Microsoft.UI.Xaml.Visibility.Collapsed;

		public static string StepStatus(bool hasNextStep) => hasNextStep ? "Next step" : string.Empty;

		/// <summary>The next-step mark rides the glyph once the labels leave the rail.</summary>
		public static Microsoft.UI.Xaml.Visibility MarkOnGlyph(bool mark, bool showsLabel) =>
			DotOnGlyph(mark, false, showsLabel);

		public static double Drawn(bool shown) => shown ? 1 : 0;

		/// <summary>A title that is not drawn leaves the automation tree.</summary>
		public static AccessibilityView Read(bool shown) => shown ? AccessibilityView.Content : AccessibilityView.Raw;

		/// <summary>What a collapsed row wears on its glyph when it has a warning or a count.
		/// Collapsed whenever there is a label.</summary>
		public static Visibility DotOnGlyph(bool warning, bool count, bool showsLabel) =>
			showsLabel || !(warning || count) ? Visibility.Collapsed : Visibility.Visible;

		void OnShellChanged(object sender, PropertyChangedEventArgs e) {
			// Only the collapse flag moves the rail; other shell properties are ignored.
			if (e.PropertyName != nameof(ShellViewModel.IsSidebarCollapsed)) return;
			ReflectToggle();
			// When collapsing while the search box holds focus, focus moves to the toggle instead.
			if (Shell.IsSidebarCollapsed && SearchBox.FocusState != FocusState.Unfocused)
				Toggle.Focus(FocusState.Programmatic);
			spring.Target = Shell.IsSidebarCollapsed ? 1 : 0;
			// With reduced motion, or before the control is loaded, the rail jumps to the target
			// and notifies listeners once.
			if (ReduceMotion || !IsLoaded) {
				spring.Snap(spring.Target);
				RailMoved?.Invoke();
			} else {
				StartTicking();
			}
		}

		void ReflectToggle() {
			ToolTipService.SetToolTip(Toggle, Shell.SidebarToggleTitle);
			AutomationProperties.SetName(Toggle, Shell.SidebarToggleTitle);
		}

		void StartTicking() {
			if (ticking) return;
			ticking = true;
			lastFrame = TimeSpan.Zero;
			CompositionTarget.Rendering += OnFrame;
		}

		void StopTicking() {
			if (!ticking) return;
			ticking = false;
			CompositionTarget.Rendering -= OnFrame;
		}

		void OnFrame(object sender, object e) {
			var now = ((RenderingEventArgs)e).RenderingTime;
			// The first frame assumes one 60 Hz frame; later frames use the real gap, e.g. 33 ms
			// between renders steps the spring by 0.033 s.
			var seconds = lastFrame == TimeSpan.Zero ? 1.0 / 60.0 : (now - lastFrame).TotalSeconds;
			lastFrame = now;
			spring.Step(seconds);
			// Once both the distance to the target and the velocity fall below 0.001, the spring
			// is snapped exactly and the loop ends. RailMoved still fires afterwards, so listeners
			// see the final width.
			if (Math.Abs(spring.Value - spring.Target) < 0.001 && Math.Abs(spring.Velocity) < 0.001) {
				spring.Snap(spring.Target);
				StopTicking();
			}
			RailMoved?.Invoke();
		}

		void OnWordmark(object sender, RoutedEventArgs e) => Rail.Open(StudioPage.Home);

		void OnToggle(object sender, RoutedEventArgs e) => Shell.ToggleSidebarCommand.Execute(null);

		void OnRow(object sender, RoutedEventArgs e) {
			// Rows come from a template whose DataContext is the row; any other sender is ignored.
			if (sender is FrameworkElement element && element.DataContext is StudioRailRow row)
				Rail.OpenCommand.Execute(row);
		}

		void OnAccount(object sender, RoutedEventArgs e) => Rail.Open(StudioPage.Account);

		/// <summary>
		/// Thickness order is left, top, right, bottom: 24/16 sides with labels, 17 on both sides
		/// in compact mode.
		/// </summary>
		public static Thickness ExitInset(bool showsLabels) =>
			new(showsLabels ? 24 : 17, 10, showsLabels ? 16 : 17, 14);

		public static Thickness ExitPadding(bool showsLabels) =>
			showsLabels ? new Thickness(16, 0, 16, 0) : new Thickness(8, 0, 8, 0);

		void ListenForDemoHold() {
			// The button marks its pointer events handled, so listen for handled events too.
			DemoExit.AddHandler(UIElement.PointerPressedEvent, new PointerEventHandler(OnDemoExitPressed), true);

			// Each of these events ends the hold, so releasing, cancelling, losing capture or
			// leaving the button before the interval is up never triggers leaving.
			foreach (var let in new[] {
				UIElement.PointerReleasedEvent,
				UIElement.PointerCanceledEvent,
				UIElement.PointerCaptureLostEvent,
				UIElement.PointerExitedEvent,
			}) {
				DemoExit.AddHandler(let, new PointerEventHandler(OnDemoExitLetGo), true);
			}
		}

		void OnDemoExitPressed(object sender, PointerRoutedEventArgs e) {
			// Clearing any earlier hold first means a new press restarts both the timer and the
			// wipe from zero.
			StopDemoHold();

			demoHold = new DispatcherTimer { Interval = DemoModeRules.HoldToLeave };
			demoHold.Tick += (_, _) => {
				// The timer is stopped before the leave request so it fires only once.
				StopDemoHold();
				Rail.RequestLeave();
			};
			demoHold.Start();

			// Under reduced motion the hold still works; only the visual wipe is skipped.
			if (ReduceMotion) return;

			// The wipe scales from 0 to 1 over the same hold interval, so it fills as the timer
			// reaches its tick.
			var anim = new DoubleAnimation { From = 0, To = 1, Duration = new Duration(DemoModeRules.HoldToLeave), EnableDependentAnimation = true };
			Storyboard.SetTarget(anim, DemoExitWipe);
			Storyboard.SetTargetProperty(anim, "ScaleX");
			demoWipe = new Storyboard();
			demoWipe.Children.Add(anim);
			demoWipe.Begin();
		}

		void OnDemoExitLetGo(object sender, PointerRoutedEventArgs e) => StopDemoHold();

		/// <summary>
		/// The clip follows the fill's size, so the wipe stays within the button as it resizes.
		/// </summary>
		void OnDemoExitFillSized(object sender, SizeChangedEventArgs e) =>
			DemoExitWipeArea.Rect = new global::Windows.Foundation.Rect(0, 0, e.NewSize.Width, e.NewSize.Height);

		void StopDemoHold() {
			demoHold?.Stop();
			demoHold = null;
			demoWipe?.Stop();
			demoWipe = null;
			// Resetting the scale leaves the fill empty after a cancelled or finished hold.
			DemoExitWipe.ScaleX = 0;
		}

		void OnSignOut(object sender, RoutedEventArgs e) => Shell.RequestSignOutCommand.Execute(null);

		void OnSearchGlyph(object sender, RoutedEventArgs e) {
			if (Shell.IsSidebarCollapsed) Shell.IsSidebarCollapsed = false;
			// Focus is queued rather than set now, so it runs after the expand change has been
			// handled.
			DispatcherQueue.TryEnqueue(() => SearchBox.Focus(FocusState.Programmatic));
		}

		void OnSearchKeyDown(object sender, KeyRoutedEventArgs e) {
			if (e.Key != VirtualKey.Enter) return;
			// The rail gets the first chance to handle the query; if it returns false, the shell
			// runs its own search. Enter is marked handled in both cases.
			if (!Rail.SubmitSearch(Shell.SearchQuery)) Shell.SubmitSearch();
			e.Handled = true;
		}
	}
}
