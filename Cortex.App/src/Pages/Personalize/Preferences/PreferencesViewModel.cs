/*
 * Backs a preferences panel with two settings: how the user is reached, held in ReachStore, and a
 * default ride app, saved in the profile through ProfileStore. Every property reads live from the
 * two stores rather than keeping copies. Setters hand an async store call to the base Run and
 * change nothing locally. The view picks up the result when a store raises Changed, which
 * Subscribe wires to the base OnStoreChanged. Refresh starts one combined load the first time it
 * is called, and on every call re-raises all properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Cortex.Core.Features.Profile;
using Cortex.Core.Features.Reach;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Personalize.Preferences;

/// <summary>A way to be reached; a drop-down shows its title.</summary>
public sealed record ReachOption(ReachChannel Channel, string Title)
{
    public override string ToString() => Title;
}

/// <summary>A ride app; a drop-down shows its title.</summary>
public sealed record RideAppOption(string Value, string Title, string Glyph)
{
    public override string ToString() => Title;
}

public sealed class PreferencesViewModel : PersonalizeViewModel
{
    /// <summary>
    /// ReachOptions exposes this list unchanged, and SelectedReach's getter expects the store's
    /// current channel to be one of these four entries.
    /// </summary>
    public static readonly IReadOnlyList<ReachOption> ReachChoices =
    [
        new ReachOption(ReachChannel.BriefingOnly, ReachChannels.Title(ReachChannel.BriefingOnly)),
        new ReachOption(ReachChannel.MobileApp, ReachChannels.Title(ReachChannel.MobileApp)),
        new ReachOption(ReachChannel.TextMessage, ReachChannels.Title(ReachChannel.TextMessage)),
        new ReachOption(ReachChannel.Both, ReachChannels.Title(ReachChannel.Both))
    ];

    /// <summary>
    /// Value is the string stored in the profile's DefaultRideApp. The first entry doubles as the
    /// fallback when the profile has no matching value.
    /// </summary>
    public static readonly IReadOnlyList<RideAppOption> RideAppChoices =
    [
        new RideAppOption("uber", "Uber", "\uE804"),
        new RideAppOption("lyft", "Lyft", "\uE804"),
        new RideAppOption("waymo", "Waymo", "\uE804")
    ];

    private readonly ReachStore reach;
    private readonly ProfileStore profile;
    private readonly INavigator? navigator;
    /// <summary>
    /// Makes Refresh start Load only once per instance; later calls only re-raise properties.
    /// RetryCommand calls Load directly, so a retry is not blocked by this flag.
    /// </summary>
    private bool loadRequested;

    public PreferencesViewModel(ReachStore reach, ProfileStore profile, Action<Action>? marshal = null, INavigator? navigator = null) : base(marshal)
    {
        this.reach = reach;
        this.profile = profile;
        this.navigator = navigator;
        this.RetryCommand = new RelayCommand(() => { this.Run(this.Load); });
        // With no navigator, both navigation commands do nothing. ShowsVerifyPhone and
        // ShowsOpenSms are then false, so their buttons stay hidden.
        this.VerifyPhoneCommand = new RelayCommand(() => this.navigator?.Open(new NavTarget("verify-phone")));
        this.OpenSmsCommand = new RelayCommand(() => this.navigator?.Open(new NavTarget("personalize", "sms")));
    }

    public IReadOnlyList<ReachOption> ReachOptions => ReachChoices;

    public IReadOnlyList<RideAppOption> RideAppOptions => RideAppChoices;

    public ICommand RetryCommand { get; }

    public ICommand VerifyPhoneCommand { get; }

    public ICommand OpenSmsCommand { get; }

    public ReachOption SelectedReach
    {
        get => ReachChoices.First(o => o.Channel == this.reach.Channel);
        set
        {
            // A binding that writes back the channel already in the store triggers no save. A new
            // value reaches the view only after the store updates and raises Changed.
            if (value == null || value.Channel == this.reach.Channel)
            {
                return;
            }
            this.Run(() => this.reach.SetChannelAsync(value.Channel));
        }
    }

    public string? ReachHint => this.reach.HintCopy;

    public bool HasReachHint => this.reach.HintCopy != null;

    /// <summary>Whether the reach hint has an in-app nudge behind it to verify the phone number. False with no navigator.</summary>
    public bool ShowsVerifyPhone =>
        this.navigator != null &&
        this.reach.Hint is Cortex.Core.Features.Reach.ReachHint.PhoneNeedsVerification or Cortex.Core.Features.Reach.ReachHint.PhoneUnverified;

    public string VerifyPhoneLabel => "Verify phone number";

    /// <summary>Only with a navigator and the SMS-not-enabled hint.</summary>
    public bool ShowsOpenSms => this.navigator != null && this.reach.Hint == Cortex.Core.Features.Reach.ReachHint.SmsNotEnabled;

    public string OpenSmsLabel => "Open SMS settings";

    /// <summary>Render only once reach is loaded and a texting channel is selected.</summary>
    public bool ShowsReachDisclosure => this.reach.IsLoaded && this.reach.Channel.SendsTexts();

    public string ReachDisclosure =>
        "Cortex will text your daily briefing and results of things you asked for, up to a few texts a day. Msg & data rates may apply. Reply STOP to opt out, HELP for help.";

    public bool IsReachSaving => this.reach.IsSaving;

    public bool IsReachLoaded => this.reach.IsLoaded;

    /// <summary>The preferred ride app, saved to the profile; the first choice when none is set.</summary>
    public RideAppOption? SelectedRideApp
    {
        // Never yields null: with no profile loaded, or with an unknown DefaultRideApp, it falls
        // back to the first choice.
        get => RideAppChoices.FirstOrDefault(o => o.Value == this.profile.Profile?.DefaultRideApp) ?? RideAppChoices[0];
        set
        {
            var current = this.profile.Profile;
            // Comparing against SelectedRideApp includes that fallback. When nothing is saved,
            // picking "uber" matches the fallback and saves nothing. With no profile loaded, no
            // update is attempted.
            if (value == null || current == null || value.Value == this.SelectedRideApp?.Value)
            {
                return;
            }
            this.Run(() => this.profile.UpdateAsync(new ProfileUpdate().DefaultRideApp(value.Value)));
        }
    }

    public bool IsRideAppLoaded => this.profile.Profile != null;

    public string? RideAppSummary => this.SelectedRideApp?.Title;

    /// <summary>
    /// Both load flags require that reach is not loaded and no profile exists; only the profile's
    /// error counts. If reach loaded but the profile failed, neither flag is true.
    /// </summary>
    public bool IsLoading => !this.reach.IsLoaded && this.profile.Profile == null && this.profile.LastError == null;

    public bool HasLoadError => !this.reach.IsLoaded && this.profile.Profile == null && this.profile.LastError != null;

    public string LoadError => "Couldn't load your profile. Pull to refresh or try again.";

    /// <summary>
    /// An error shows here only once a profile exists. An error before the first load surfaces
    /// through HasLoadError instead.
    /// </summary>
    public string? SaveError => this.profile.LastError != null && this.profile.Profile != null ? this.profile.LastError : null;

    public bool HasSaveError => this.SaveError != null;

    public override void Refresh()
    {
        if (!this.loadRequested)
        {
            this.loadRequested = true;
            this.Run(this.Load);
        }
        this.RaiseAll();
    }

    protected override void Subscribe()
    {
        this.reach.Changed += this.OnStoreChanged;
        this.profile.Changed += this.OnStoreChanged;
    }

    protected override void Unsubscribe()
    {
        this.reach.Changed -= this.OnStoreChanged;
        this.profile.Changed -= this.OnStoreChanged;
    }

    /// <summary>
    /// Reach is always reloaded, but the profile only when none is cached. WhenAll completes after
    /// both tasks, and a fault in either surfaces through the combined task.
    /// </summary>
    private Task Load() => Task.WhenAll(
        this.reach.LoadAsync(),
        this.profile.Profile == null ? this.profile.LoadAsync() : Task.CompletedTask);
}
