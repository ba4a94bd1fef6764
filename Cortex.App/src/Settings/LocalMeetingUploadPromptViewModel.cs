/*
 * Drives a Settings card that asks one account whether its offline-recorded meetings should be
 * uploaded. Ask stores the account being asked. The card shows only while that account is still
 * the signed-in one and has no saved answer. Either button saves the answer through the choice
 * store at once and re-raises IsVisible. Upload also calls uploadNow. Changes coming from the
 * store and calls to Ask both go through marshal, which runs inline when none is given.
 */
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Settings;

/// <summary>
/// The small card in Settings asking about meetings recorded offline - a sentence and two answers: Upload, or Keep on this PC.
///
/// The answer is saved the moment it's given.
/// </summary>
public sealed class LocalMeetingUploadPromptViewModel : ObservableObject
{
    private readonly LocalMeetingUploadChoice choice;
    private readonly Func<string> signedInAs;
    private readonly Action uploadNow;
    private readonly Action<Action> marshal;
    private string? asking;

    public LocalMeetingUploadPromptViewModel(
        LocalMeetingUploadChoice choice,
        Func<string> signedInAs,
        Action uploadNow,
        Action<Action>? marshal = null)
    {
        this.choice = choice;
        this.signedInAs = signedInAs;
        this.uploadNow = uploadNow;
        this.marshal = marshal ?? (action => action());

        UploadCommand = new RelayCommand(() => Answer(upload: true));
        KeepCommand = new RelayCommand(() => Answer(upload: false));
        choice.Changed += () => this.marshal(Refresh);
    }

    public string Text => "Upload meetings recorded offline to your account?";

    public string UploadLabel => "Upload";
    public string KeepLabel => "Keep on this PC";

    public ICommand UploadCommand { get; }
    public ICommand KeepCommand { get; }

    /// <summary>
    /// Example: Ask("a") while "a" is signed in and choice.For("a") is null shows the card. Signing
    /// in as "b", or any non-null saved answer, hides it.
    /// </summary>
    public bool IsVisible => asking is { } account && account == signedInAs() && choice.For(account) is null;

    public void Ask(string account) => marshal(() =>
    {
        asking = account;
        Refresh();
    });

    private void Answer(bool upload)
    {
        // Answers are ignored if the signed-in account has changed since Ask, so one account's
        // answer is never saved for another.
        if (asking is not { } account || account != signedInAs()) return;
        choice.Set(account, upload);
        Refresh();
        // The upload starts only after the answer is saved and the card has refreshed.
        if (upload) uploadNow();
    }

    private void Refresh() => Raise(nameof(IsVisible));
}
