using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Hands;

namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>
/// Puts a dictation's words where the person is typing. They are typed into the front window once
/// the dictation key is up (typing with it held would turn letters into shortcuts); they go on the
/// clipboard instead when nothing or Cortex itself is in front, when the key stays down, or when
/// the typing is refused.
/// </summary>
public sealed class PushToTalkLanding(
    IHandsFront front,
    IHandsKeyboard keyboard,
    Func<string, bool> isOwnApp,
    IHandsClipboard clipboard,
    CaptureKeyGate dictationAllowed,
    TimeProvider? time,
    Action<string> log)
{
    /// <summary>How long the words wait for the dictation key to come up before they are copied.</summary>
    public static readonly TimeSpan KeyUpWait = TimeSpan.FromSeconds(3);

    /// <summary>How often the key is looked at while the words wait.</summary>
    public static readonly TimeSpan KeyLook = TimeSpan.FromMilliseconds(20);

    private readonly TimeProvider time = time ?? TimeProvider.System;

    /// <summary>Lands <paramref name="words"/>: typed, copied, or null when neither worked.</summary>
    public async Task<LandingOutcome?> LandAsync(string words, CancellationToken ct)
    {
        var app = front.FrontApp();
        if (string.IsNullOrEmpty(app) || isOwnApp(app))
        {
            return Copy(words, string.IsNullOrEmpty(app) ? "nothing_in_front" : "cortex_in_front");
        }
        if (!await KeyUpAsync(ct).ConfigureAwait(false))
        {
            return Copy(words, "key_held");
        }
        if (await keyboard.TypeAsync(words, ct).ConfigureAwait(false))
        {
            log($"[ptt] landed outcome=applied app={app} chars={words.Length}");
            return LandingOutcome.Applied;
        }
        return Copy(words, "typing_refused");
    }

    /// <summary>Waits for the dictation key to come up; false when it stayed down.</summary>
    private async Task<bool> KeyUpAsync(CancellationToken ct)
    {
        var until = time.GetTimestamp() + (long)(KeyUpWait.TotalSeconds * time.TimestampFrequency);
        while (dictationAllowed.IsClosed)
        {
            if (time.GetTimestamp() >= until)
            {
                return false;
            }
            await Task.Delay(KeyLook, time, ct).ConfigureAwait(false);
        }
        return true;
    }

    private LandingOutcome? Copy(string words, string why)
    {
        if (clipboard.CopyText(words))
        {
            log($"[ptt] landed outcome=copied why={why} chars={words.Length}");
            return LandingOutcome.Copied;
        }
        log($"[ptt] landed outcome=none why={why} clipboard=refused");
        return null;
    }
}
