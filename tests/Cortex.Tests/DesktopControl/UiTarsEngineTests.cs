/*
 * Tests UiTarsEngine through a LlamaServer backed by a fake model. The screenshot and the step go
 * out in the request, and the click answer comes back as a fractional target. An answer later than
 * the engine's time limit gives null.
 */
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Vision;

namespace Cortex.Tests.DesktopControl;

public class UiTarsEngineTests
{
    static readonly LlamaFiles Files = new("llama-server", "ui-tars.gguf", UiTarsModel.Id, 4096);

    [Fact]
    public async Task UiTars_is_asked_with_the_screenshot_and_the_step_and_says_where_to_act_in_time()
    {
        var model = new FakeLlama();
        // The click at (250,800) is expected back as (0.25, 0.8), which means the answer's
        // coordinates are read on a 1000 scale.
        model.Lines.Enqueue("Thought: Save is at the bottom left.\nAction: click(start_box='(250,800)')");
        await using var server = new LlamaServer(() => Files, model);

        Assert.Equal(new VisionTarget(0.25, 0.8), await new UiTarsEngine(server, TimeSpan.FromSeconds(30)).LocateAsync([1, 2, 3], "Press Save", default));
        var asked = model.Asked!.ToJsonString();
        // The bytes 1, 2, 3 base64-encode to AQID inside a JPEG data URL.
        Assert.Contains("data:image/jpeg;base64,AQID", asked);
        Assert.Contains("Press Save", asked);

        // An answer that does not come within the time the engine is given: nowhere to act.
        model.LateClips = 2;
        Assert.Null(await new UiTarsEngine(server, TimeSpan.FromMilliseconds(100)).LocateAsync([1, 2, 3], "Press Save", default));
    }
}
