/*
 * Checks small rules used by the photo booth: camera access derived from two privacy switches, the
 * note that remembers a replaced scheme, and how process names and window classes are sorted.
 */
using Cortex.Windows.Hands;
using Cortex.Windows.PhotoBooth;

namespace Cortex.Tests.WindowsDevices;

public sealed class PhotoBoothRuleTests
{
    [Fact]
    public void CameraAccessFollowsBothPrivacySwitches()
    {
        // A Deny from either switch refuses. Allow on the first with nothing on the second allows,
        // and with neither known, access is Unknown.
        Assert.Equal(CameraAccess.Refused, PhotoBoothCamera.AccessFrom("Allow", "Deny"));
        Assert.Equal(CameraAccess.Refused, PhotoBoothCamera.AccessFrom("Deny", null));
        Assert.Equal(CameraAccess.Allowed, PhotoBoothCamera.AccessFrom("Allow", null));
        Assert.Equal(CameraAccess.Unknown, PhotoBoothCamera.AccessFrom(null, null));
    }

    [Fact]
    public void BoostNoteGivesBackTheReplacedScheme()
    {
        var balanced = new Guid("381b4222-f694-41f0-9685-ff5bb260df2e");
        // Note and Previous round-trip a scheme GUID. Torn JSON, or a previous value that isn't a
        // GUID, gives null instead of throwing.
        Assert.Equal(balanced, PhotoBoothBoost.Previous(PhotoBoothBoost.Note(balanced)));
        Assert.Null(PhotoBoothBoost.Previous("{ torn"));
        Assert.Null(PhotoBoothBoost.Previous("{\"previous\":\"not a guid\"}"));
    }

    [Fact]
    public void ProcessesAndWindowsAreSorted()
    {
        // Process names fall into browser, model or system, and anything else counts as app.
        Assert.Equal("browser", PhotoBoothMemory.Kind("msedge"));
        Assert.Equal("model", PhotoBoothMemory.Kind("llama-server"));
        Assert.Equal("system", PhotoBoothMemory.Kind("Memory Compression"));
        Assert.Equal("app", PhotoBoothMemory.Kind("Photoshop"));
        // Shell window classes are told apart from ordinary app windows.
        Assert.True(WindowStack.IsShellClass("Shell_TrayWnd"));
        Assert.False(WindowStack.IsShellClass("Chrome_WidgetWin_1"));
    }
}
