/*
 * Fills the controls of two home-page row templates, a recent call and a suggested prompt, from
 * their row objects. Both static binders copy row text into text blocks and switch visibility from
 * the row's flags. A null row is tolerated: row-driven fields keep their previous values, while
 * fixed labels and menu tags are still written.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Home
{
    public sealed partial class HomeView
    {
        // Recent-call entry. The button carries the heading as tooltip and
        // accessible name; both menu items carry the row for their handlers.
        private static void BindCallRow(
            CallRow row,
            Button button,
            MenuFlyoutItem copyTranscriptItem,
            MenuFlyoutItem deleteItem,
            TextBlock whenText,
            TextBlock outcomeText,
            StackPanel runningJobsPanel,
            TextBlock runningJobsText,
            TextBlock glyphText,
            TextBlock headingText)
        {
            // When row is null, every row-driven field keeps whatever it showed before; only the
            // tags and fixed labels below change.
            if (row is not null)
            {
                // Only the button is null-checked; the text blocks and panel are dereferenced
                // directly and must be supplied.
                if (button is not null)
                {
                    ToolTipService.SetToolTip(button, row.Heading);
                    AutomationProperties.SetName(button, row.Heading);
                }
                headingText.Text = row.Heading;
                whenText.Text = row.When;
                outcomeText.Text = row.Outcome;
                outcomeText.Visibility = row.HasOutcome ? Visibility.Visible : Visibility.Collapsed;
                runningJobsPanel.Visibility = row.HasRunningJobs ? Visibility.Visible : Visibility.Collapsed;
                runningJobsText.Text = row.RunningJobsLabel;
                glyphText.Text = row.Glyph;
            }

            // Set even when row is null, so the menu items can then carry a null tag that their
            // handlers receive.
            copyTranscriptItem.Tag = row;
            deleteItem.Tag = row;
            copyTranscriptItem.Text = "Copy Transcript";
            deleteItem.Text = "Delete";

            if (row is not null)
            {
                // Glyph colour comes from GlyphInk using the row's tone and is skipped for a null
                // row, leaving the previous colour.
                glyphText.Foreground = GlyphInk(row.GlyphTone);
            }
        }

        // Suggested prompt. The "set up" marker shows while setup is needed;
        // the other text shows only once it is not.
        private static void BindSuggestion(
            SuggestionRow row,
            Button button,
            TextBlock symbolText,
            TextBlock promptText,
            TextBlock unlessSetUpText,
            TextBlock setUpText,
            bool promptAsToolTip)
        {
            if (row is not null)
            {
                if (button is not null)
                {
                    // With promptAsToolTip false, the button still gets its accessible name but no
                    // tooltip.
                    if (promptAsToolTip)
                    {
                        ToolTipService.SetToolTip(button, row.Prompt);
                    }
                    AutomationProperties.SetName(button, row.Prompt);
                }
                promptText.Text = row.Prompt;
                symbolText.Text = row.Symbol;
                setUpText.Visibility = row.IsSetup ? Visibility.Visible : Visibility.Collapsed;
            }

            // Fixed label, written whether or not row is null.
            setUpText.Text = "set up";

            if (row is not null)
            {
                // With a null row the other text's visibility is left unchanged.
                unlessSetUpText.Visibility = Show.IfNot(row.IsSetup);
            }
        }
    }
}
