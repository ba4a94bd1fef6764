/*
 * Holds every line the tour says or shows. Fixed lines and control labels are constants, and lines
 * that carry a name, a count or a speed are methods that fill it in. Two helpers shape values for
 * display: one splits a shortcut label into lower-case side and key words, and one spells a number
 * from 0 to 99 in words. Nothing here keeps state, so members can be called in any order.
 */
using System.Globalization;

namespace Cortex.App.Shell.Studio.Tour;

/// <summary>
/// The only place a line of the tour lives, so a line is edited once.
/// </summary>
public static class StudioTourText
{
    public const string KeyRight = "right";
    public const string KeyCtrl = "ctrl";

    /// <summary>
    /// A shortcut label split into the side that has to be read before it and the key, both in lower
    /// case. The label itself keeps its written form on screen. With no label, the default Right Ctrl.
    /// </summary>
    /// <remarks><c>("", label)</c>, lower-cased, for a shortcut with no side.</remarks>
    public static (string Key, string Label) KeyCapWords(string? label)
    {
        if (string.IsNullOrEmpty(label))
        {
            // With no label, the words are the two constants below, "right" and "ctrl".
            return (KeyRight, KeyCtrl);
        }

        // For "Right Ctrl", the space is at index 5, so the side is "Right".
        var space = label.IndexOf(' ');
        // A label with no space, or one that starts with a space, has no side.
        var side = space > 0 ? label[..space] : "";

        // Only Right and Left count as sides: "Right Ctrl" gives ("right", "ctrl"), but "Shift
        // Tab" gives ("", "shift tab").
        return side is "Right" or "Left"
            ? (side.ToLowerInvariant(), label[(space + 1)..].ToLowerInvariant())
            : ("", label.ToLowerInvariant());
    }

    /// <summary>
    /// Offers a guessed name, and says what to do about a wrong guess.
    /// </summary>
    public static string AskWithSuggestion(string name)
        => $"Hi, I'm your assistant. Should I call you {name}? Press Enter, or type another name.";

    public static string GotIt(string name) => $"Got it, {name}. I'll use that whenever we talk.";

    public static string KeepVoice(string name) => $"Keep {name}";

    public static string NameCheck(string name) => $"Is it {name}? Say yes or press Enter, or type the fix.";

    public static string NudgeNameCheck(string name) => $"To keep {name}, press Enter, or click Continue.";

    public static string NudgeVoicePickNamed(string name) => $"Click a voice you like, or click Keep {name}.";

    /// <summary>
    /// Invariant culture keeps a period as the decimal mark, and "0.##" drops trailing zeros and
    /// rounds to two places: 1.0 gives "1×", 1.5 gives "1.5×" and 1.333 gives "1.33×".
    /// </summary>
    public static string SpeedValue(double speed) => speed.ToString("0.##", CultureInfo.InvariantCulture) + "×";

    public static string VoiceKeptNamed(string name) => $"{name} it is. You can change voices here any time.";

    /// <summary>
    /// The count is put in as given, so the caller decides between digits and words.
    /// </summary>
    public static string VoicePick(string count)
        => $"Not for you? There are {count} of me. Click the one you like, and I'll sound like that.";

    public static string VoicePlayNamed(string name)
        => $"You've been hearing {name}, my voice on calls. Click Play sample to hear one.";

    /// <summary>
    /// The AnyTime lines differ only in how the assistant is reached: the key in any app, a click
    /// on the notch or the orb with or without the key, the key in this app only, or the Talk
    /// button.
    /// </summary>
    public const string AnyTime
        = "Whenever you want me, press Right Ctrl in any app and talk. Press it again to hang up.";

    public const string AnyTimeClickNotch
        = "Whenever you want me, click me at the top of your screen, from any app.";

    public const string AnyTimeClickNotchAndKey
        = "From any app, click me at the top of your screen to talk. In this app, Right Ctrl works too.";

    public const string AnyTimeClickOrb
        = "Whenever you want me, click me just under the window you're in, from any app.";

    public const string AnyTimeClickOrbAndKey
        = "From any app, click me just under the window you're in to talk. In this app, Right Ctrl works too.";

    public const string AnyTimeInCortexOnly
        = "Whenever you want me, press Right Ctrl in this app and talk. Press it again to hang up.";

    public const string AnyTimeNoKey
        = "Whenever you want me, click Talk to the assistant, at the top right of this window.";

    public const string Apps
        = "Connect the apps you use here any time, and I can read them and act on them for you.";

    public const string AppsCalendar
        = "After the tour, connect your calendar here. Then I can tell you what's next, and move meetings.";

    public const string AppsCalendarConnected
        = "Your calendar's connected. Connect more here any time, and I can act on those for you too.";

    public const string AppsCalendarSignIn
        = "After the tour, reconnect your calendar here, and I'll see your day again.";

    public const string AppsConnected
        = "These are the apps you've connected. I can read them, and act on them for you.";

    public const string Ask
        = "Hi, I'm your assistant. What should I call you? Say it, or type it below.";

    /// <summary>"By keyboard" is a way in, not the main way, so it is only offered when it is one.</summary>
    public const string AskByTyping
        = "Hi, I'm your assistant. What should I call you? Type it below, and press Enter.";

    public const string BriefingOff
        = "Daily briefing is off. Turn it on here after the tour, and each morning I'll have your meetings and emails ready.";

    public const string BriefingOn
        = "Your daily briefing is on. Each morning I'll have your meetings and the emails that need you, ready.";

    public const string BuiltBy = "Built by";
    public const string Continue = "Continue";
    public const string ContinueHint = "Goes on with the tour";
    public const string EndCard = "Built by Brilalin";
    public const string FirstName = "First name";
    public const string GotItNoName = "Got it.";

    /// <summary>
    /// There are three home lines: the name is known but not the day, nothing is known, or the day
    /// is known.
    /// </summary>
    public const string Home = "I know your name. Not your day, yet.";
    public const string HomeNoName = "I don't know your day, yet.";
    public const string HomeWithDay = "Here's your day: what's next, and the emails that need you.";
    public const string KeepThisVoice = "Keep this voice";
    public const string LastName = "Last name";
    public const string LastNamePrompt = "Last name (optional)";
    public const string NameLabel = "Your name";
    public const string NameAgain = "Sorry about that. Say it again, or type it.";
    public const string NameSayPrompt = "Say it, or type it";
    public const string Notch = "Now follow me up, to the top of your screen.";
    public const string NotchHome = "That's where I live, even with this window closed. Click me any time to talk, translate, or record a meeting.";
    public const string NotchOrb = "Now follow me down, to just under the window you're in.";
    public const string NudgeName = "I'm listening. Say your first name, or type it in the box.";
    public const string NudgeNameByTyping = "Type your name in the box, then press Enter.";
    public const string NudgeNameReturn = "Press Enter when your name looks right.";
    public const string NudgeVoiceOpen = "Voice is in the sidebar on the left, under Settings. It's the row with the light on it.";
    public const string NudgeVoicePick = "Click a voice you like, or click Keep this voice.";
    public const string NudgeVoicePlay = "It's Play sample, under my name.";
    /// <summary>
    /// Each control label is paired with a Hint line that says what it does.
    /// </summary>
    public const string Skip = "Skip tour";
    public const string SkipHint = "Ends the tour and leaves you where you are";
    public const string SkipScene = "Skip scene";
    public const string SkipSceneHint = "Goes on to the next part of the tour";
    public const string SoundOff = "Sound off";
    public const string SoundOn = "Sound on";
    public const string Speed = "Tour speed";
    public const string VoiceKept = "I'll keep this voice. You can change it here any time.";
    public const string VoiceLikeThis = "Like this? That's how I'll sound on every call now.";
    public const string VoiceOpen = "Next, choose how I sound. Click Voice, on the left.";
    public const string VoicePickNoCount = "Not for you? Click a voice you like, and I'll sound like that.";
    public const string VoicePlay = "This is the voice you'll hear on every call. Click Play sample to hear me.";

    /// <summary>
    /// Spells 0 to 99 in lower-case words, and leaves any other value as invariant digits.
    /// </summary>
    public static string Spelled(int count)
    {
        string[] ones =
        {
            "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven",
            "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen"
        };

        // The first two entries are empty because anything under 20 is taken from ones.
        string[] tens =
            { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };

        // For example -1 gives "-1" and 100 gives "100".
        if (count < 0 || count > 99)
        {
            return count.ToString(CultureInfo.InvariantCulture);
        }

        if (count < 20)
        {
            return ones[count];
        }

        // Whole tens take a single word, so 40 gives "forty".
        if (count % 10 == 0)
        {
            return tens[count / 10];
        }

        // Any other value joins its tens word and its ones word with a hyphen, so 47 gives
        // "forty-seven".
        return tens[count / 10] + "-" + ones[count % 10];
    }
}
