using Cortex.Core.Updates;
using Cortex.Windows.Updates;

namespace Cortex.Tests.Windows;

public sealed class VelopackUpdateSourceTests
{
    [Fact]
    public async Task A_copy_the_installer_did_not_put_there_leaves_updates_disabled()
    {
        var updates = new UpdateService(new VelopackUpdateSource(Path.GetTempPath()));

        await updates.CheckNowAsync();

        Assert.False(updates.IsEnabled);
        Assert.Equal(UpdatePhase.Disabled, updates.State.Phase);
    }
}
