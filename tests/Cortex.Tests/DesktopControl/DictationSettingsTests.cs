/*
 * Tests DictationSettingsViewModel. The cleanup row is shown only when more than Off is offered,
 * and a pick is written back to the row. Cleanup downloads list the catalog models whose files sit
 * in the store's models folder. Removing the only one empties the list and offers Download again.
 */
using Cortex.App.Settings;
using Cortex.Core.Analytics;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.PushToTalk;

namespace Cortex.Tests.DesktopControl;

public class DictationSettingsTests
{
    private sealed class Row(params (PushToTalkCleanupChoice, string)[] offered) : IPushToTalkCleanupRow
    {
        public PushToTalkCleanupChoice Choice { get; private set; } = PushToTalkCleanupChoice.Off;

        public void Choose(PushToTalkCleanupChoice choice) => Choice = choice;

        public IReadOnlyList<(PushToTalkCleanupChoice Choice, string Label)> Offered => offered;
    }

    [Fact]
    public void Cleanup_shows_only_with_a_model_to_choose_and_a_pick_is_kept_by_the_row()
    {
        var gpu = new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Gpu, "qwen3-1.7b");
        var row = new Row((PushToTalkCleanupChoice.Off, "Off"));
        var settings = new InMemoryDesktopControlSettings { PushToTalkCleanup = row };
        Assert.False(new DictationSettingsViewModel(settings, NullAnalytics.Instance).IsCleanupVisible);

        // The new row adds a GPU choice next to Off, so there is something to pick and the row
        // shows.
        settings.PushToTalkCleanup = row = new Row((PushToTalkCleanupChoice.Off, "Off"), (gpu, "Qwen3 1.7B on the graphics card"));
        var model = new DictationSettingsViewModel(settings, NullAnalytics.Instance);
        Assert.True(model.IsCleanupVisible);
        Assert.Equal("Off", model.CleanupSelected?.Label);

        // Selecting the second option calls Choose on the row, which the test then reads back as
        // the GPU choice.
        model.CleanupSelected = model.CleanupOptions[1];

        Assert.Equal(gpu, row.Choice);
        Assert.Equal("Qwen3 1.7B on the graphics card", model.CleanupSelected?.Label);
    }

    [Fact]
    public void The_cleanup_downloads_list_the_catalog_models_on_this_pc_and_a_removed_one_can_be_downloaded_again()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var files = new LocalModelDownloads(new LocalModelStore(root), LocalModelCatalog.Sources, new HttpClient());
            Directory.CreateDirectory(Path.Combine(root, "models"));
            // A .gguf file named after the small model's id in root/models is what makes the model
            // count as present; its text is only a marker.
            File.WriteAllText(Path.Combine(root, "models", LocalModelCatalog.Small.Id + ".gguf"), "GGUF");
            var settings = new InMemoryDesktopControlSettings
            {
                CleanupModelFiles = files,
                CleanupModel = new OfflineModelRow(LocalModelCatalog.Offers, files, new MemoryStore()),
            };
            var page = new DictationSettingsViewModel(settings, NullAnalytics.Instance);

            Assert.Equal([LocalModelCatalog.Small.Name], page.CleanupDownloads.Select(download => download.Label));
            Assert.False(page.HasCleanupAction);

            page.CleanupDownloads[0].RemoveCommand.Execute(null);

            Assert.False(page.HasCleanupDownloads);
            Assert.Equal("Download", page.CleanupActionLabel);
        }
        finally
        {
            // A recursive delete clears the temporary tree whether or not the model file was
            // removed.
            Directory.Delete(root, true);
        }
    }
}
