/*
 * Builds every string the speech server settings row shows: fixed labels and statuses as
 * constants, plus small formatters that splice addresses, percentages, byte sizes, reasons and
 * dates into sentences. Sizes go through LocalModelText.Size, copy errors through
 * OfflinePartText.PlainReason, and each date through the private Day helper. No state is kept;
 * each method builds its result only from its arguments.
 */
using System;
using System.Globalization;
using System.Linq;

using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.Settings;

/// <summary>
/// The words the speech server's settings row shows. A static so a test, and every
/// platform's page, ask what a row says and what its button reads without building one.
/// </summary>
public static class SpeechServerText
{
    /// <summary>The link the row's AMD steps point at.</summary>
    public const string AmdSoftwareUri = "https://ryzenai.docs.amd.com/en/latest/inst.html";

    public const string Name = "Speech server";
    public const string AddFiles = "Add license and models";
    public const string UseThatServer = "Use that server instead";
    public const string UseCortex = "Use the assistant's speech server instead";
    public const string GetRyzenAi = "Get Ryzen AI";
    public const string GetNpuDriver = "Get the driver";

    public const string NeedsFiles = "Needs your license and models";

    public const string ReadyToSetUp = "Ready to set up";

    public const string NotInThisBuild = "Not in this build: it doesn't include the speech server";

    public const string NotOnThisPc = "Not on this PC: it needs a newer AMD NPU, so listening uses the model on this PC";
    public const string NeedsNpuDriver = "Needs AMD's NPU driver";
    public const string NpuNotWorking = "Couldn't start: this PC's NPU isn't working. Reinstall AMD's NPU driver";
    public const string NeedsRyzenAi = "Needs AMD's Ryzen AI Software";
    public const string NoModelsThere = "Needs your models: that folder has no model files from Deepgram";
    public const string Removing = "Removing the copied models…";
    public const string FilesHeader = "Speech server files";
    public const string Replace = "Replace…";
    public const string License = "License file";
    public const string Models = "Models folder";
    public const string NoneChosen = "None chosen";
    public const string Restart = "Restart";
    public const string Stop = "Stop";

    public static string LicenseExpired(DateOnly expiry)
    {
        return "Needs a current license: this one expired on " + Day(expiry);
    }

    public static string CopyingModels(SpeechServerCopyProgress copy)
    {
        // Percent is shown exactly as the progress object reports it; nothing here rounds or
        // clamps it.
        return $"Copying your models · {copy.Percent}%";
    }

    public static string PreparingModels(SpeechServerCopyProgress unpacked)
    {
        return $"Preparing your models · {unpacked.Percent}%";
    }

    public static string CopyStopped(SpeechServerCopyProgress copy)
    {
        return $"Couldn't copy your models: it stopped at {copy.Percent}%";
    }

    public static string NoSpace(string drive, SpeechServerCopyProgress copy)
    {
        // Both figures come from the same progress object and share one size format, so needed and
        // free read alike; the drive appears exactly as the caller passes it.
        return $"Couldn't copy your models: {LocalModelText.Size(copy.Needed)} needed on {drive}, {LocalModelText.Size(copy.Free)} free";
    }

    public static string CopyFailed(string said)
    {
        // If PlainReason finds no plain wording, the message stops after the fixed part and the
        // raw text passed in is not shown.
        string? plain = OfflinePartText.PlainReason(said);
        if (plain == null) return "Couldn't copy your models";
        return "Couldn't copy your models: " + plain;
    }

    public static string Yours(string address)
    {
        return "Using your speech server at " + address;
    }

    public static string YoursNotAnswering(string address)
    {
        return "Your speech server at " + address + " isn't answering. Start it where you run it";
    }

    public static string LicenseValue(string where, DateOnly? expiry, bool expired)
    {
        // A null expiry gives only the location. The caller decides whether the license has
        // expired, so this method never compares the date with today.
        if (expiry is not DateOnly read) return where;
        return expired
            ? where + ", expired " + Day(read)
            : where + ", valid until " + Day(read);
    }

    public static string CopiedTo(string folder) => "Copied to " + folder;

    public static string CopiedModels(string folder, long bytes)
    {
        return "Copied to " + folder + ", " + LocalModelText.Size(bytes);
    }

    public static string RemoveModels(long bytes)
    {
        return "Remove copied models (" + LocalModelText.Size(bytes) + ")";
    }

    /// <summary>
    /// The since text becomes its own sentence, and a period is added after it here, so callers
    /// pass it without one.
    /// </summary>
    public static string Running(string address, string? since)
        => since == null ? $"Running at {address}." : $"Running at {address}. {since}.";

    public static string StoppedByYou(string ago) => "Stopped by you, " + ago + ".";

    public static string PortTakenAt(string address) => "Another program is using " + address + ", so the assistant's server can't start.";

    /// <summary>
    /// A null reason gives a complete generic sentence. Otherwise the reason follows a colon
    /// exactly as passed, with nothing added to its end.
    /// </summary>
    public static string Failed(string? said)
        => said == null ? "The server didn't start." : "The server didn't start: " + said;

    /// <summary>
    /// Maps each start trigger to a past-tense phrase. Any trigger not listed here falls through to
    /// "Started by you".
    /// </summary>
    public static string Why(SpeechServerTrigger why) => why switch
    {
        SpeechServerTrigger.Assistant => "Started when the assistant opened",
        SpeechServerTrigger.WorkOffline => "Started when Work offline turned on",
        SpeechServerTrigger.Woke => "Restarted after the PC woke",
        SpeechServerTrigger.Silent => "Restarted after it stopped answering",
        SpeechServerTrigger.You => "Restarted by you",
        SpeechServerTrigger.Setup => "Started after setup",
        SpeechServerTrigger.TalkHere => "Started for Talk on this PC",
        SpeechServerTrigger.Tour => "Started for a tour",
        _ => "Started by you",
    };

    /// <summary>
    /// The invariant culture keeps English month names in day, month, year order on every locale.
    /// The single "d" drops any leading zero, so the ninth day reads as 9.
    /// </summary>
    private static string Day(DateOnly day) => day.ToString("d MMMM yyyy", CultureInfo.InvariantCulture);
}
