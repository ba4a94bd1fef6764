using System.Text.Json;
using Cortex.Wire;
using Cortex.Wire.Desktop;
using Cortex.Wire.SpeechServer;
using Cortex.Wire.Voice;

namespace Cortex.Tests.Wire;

public class TranslationLanguagesTests
{
    [Fact]
    public void Language_reduces_tags_to_listed_codes()
    {
        Assert.Equal("pt", TranslationLanguages.Language("PT-br"));
        Assert.Equal("no", TranslationLanguages.Language("nb_NO"));
        Assert.Null(TranslationLanguages.Language(TranslationLanguages.Detect));
        Assert.Null(TranslationLanguages.Language(" "));
        Assert.Null(TranslationLanguages.Language(null!));
        Assert.Equal(TranslationVoiceTier.Captions, TranslationLanguages.Find("zu")!.Tier);
        Assert.Equal("German", TranslationLanguages.Find("de")!.Name);
        Assert.Equal(TranslationLanguages.Info.Count, TranslationLanguages.All.Distinct().Count());
    }
}

public class DesktopKeysTests
{
    [Fact]
    public void Chords_are_normalized_checked_and_translated()
    {
        Assert.Equal("cmd+k", DesktopKeys.NormalizeChord(" Command + K ", DesktopPlatform.Mac));
        Assert.True(DesktopKeys.IsAllowedChord("Control+Shift+K", DesktopPlatform.Windows));
        Assert.False(DesktopKeys.IsAllowedChord("shift+ctrl+k", DesktopPlatform.Windows));
        Assert.True(DesktopKeys.IsSubmitChord("cmd+Return", DesktopPlatform.Mac));
        Assert.False(DesktopKeys.IsSubmitChord("cmd+return", DesktopPlatform.Windows));
        Assert.Equal("ctrl+shift+k", DesktopKeys.TranslateChord("cmd+shift+k", DesktopPlatform.Mac, DesktopPlatform.Windows));
        Assert.Equal("ctrl+k", DesktopKeys.TranslateChord("Control+K", DesktopPlatform.Windows, DesktopPlatform.Linux));
    }
}

public class SpeechServerWireTests
{
    [Fact]
    public void Records_read_and_write_their_wire_names()
    {
        var bundle = JsonSerializer.Deserialize<SpeechServerBundle>(
            """{"version":"v1","sha256":"ab","size":68719476736,"url":"https://x/b.zip","expiresAt":"2026-12-14T00:00:00Z"}""")!;
        Assert.Equal(SpeechServerWire.BytesMax, bundle.Size);

        var sent = JsonSerializer.Serialize(new SpeechServerDownloadEventRequest
        {
            Version = "v1", Event = SpeechServerDownloadEvent.Completed, Bytes = 5, Cpu = "x", Npu = "y", Reason = "",
        });
        using var json = JsonDocument.Parse(sent);
        Assert.Equal("completed", json.RootElement.GetProperty("event").GetString());
        Assert.Equal(JsonValueKind.Null, json.RootElement.GetProperty("ms").ValueKind);
    }
}

public class LocalMcpRelayLimitsTests
{
    [Fact]
    public void Job_ids_and_digests_are_matched_exactly()
    {
        Assert.Matches(LocalMcpRelayLimits.JobId, new string('a', LocalMcpRelayLimits.JobIdMax));
        Assert.DoesNotMatch(LocalMcpRelayLimits.JobId, new string('a', LocalMcpRelayLimits.JobIdMax + 1));
        Assert.DoesNotMatch(LocalMcpRelayLimits.JobId, "job id");
        Assert.Matches(LocalMcpRelayLimits.ArgumentsSha256, new string('f', 64));
        Assert.DoesNotMatch(LocalMcpRelayLimits.ArgumentsSha256, new string('F', 64));
    }
}
