/*
 * Holds the fixed user-facing text for the Next step card on Personalize, plus a name-joining
 * helper and a record of the callbacks the card's rows invoke. Strings containing {0} or {1} are
 * format templates whose documented placeholders are filled in by callers.
 * PersonalizeNextStepActions bundles those callbacks. ConnectServer is asynchronous and returns a
 * McpCatalogConnectResult, and CanConnectServer returns a bool that callers can check before
 * offering a connect action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cortex.App.Pages.Personalize.Mcp;
using Cortex.Core.Features.Mcp;

namespace Cortex.App.Pages.Personalize.NextStep;

/// <summary>Shared copy for the Next step card on Personalize.</summary>
public static class PersonalizeNextStepText
{
    public const string Title = "Next step";

    public const string Checking = "Checking what's left to set up…";

    public const string Failed =
        "Couldn't check what's left to set up. Check your connection and try again.";

    public const string TryAgain = "Try again";

    public const string NotNow = "Not now";

    public const string NameTitle = "Add your name";

    public const string NameSubtitle =
        "So the assistant knows what to call you, and how to introduce you when it calls someone for you.";

    public const string NameAction = "Add name";

    public const string ConnectTitle = "Connect your calendar";

    public const string ConnectSubtitle =
        "The assistant can tell you what's next and plan around it. Connect Gmail, Notion and more.";

    /// <summary>0 = app name.</summary>
    public const string ConnectNamed = "Connect {0}";

    public const string Connect = "Connect";

    /// <summary>0 = example prompt.</summary>
    public const string Example = "Then ask: “{0}”";

    public const string ImportTitle = "Bring over your tools";

    /// <summary>0 = app name.</summary>
    public const string ImportSubtitleOne =
        "A server you set up in {0} can work in calls on this computer too.";

    /// <summary>0 = count, 1 = app name.</summary>
    public const string ImportSubtitle =
        "{0} servers you set up in {1} can work in calls on this computer too.";

    public const string Import = "Import";

    public const string ToolsTitle = "Add tools from apps you use";

    public const string ToolsSubtitle =
        "Then the assistant can look things up and make changes there when you ask.";

    public const string Browse = "Browse apps";

    /// <summary>
    /// Builds an English list with no serial comma: ["A"] gives "A", ["A","B"] gives "A and B", and
    /// ["A","B","C"] gives "A, B and C", because every name but the last is comma-joined and the
    /// last is appended after " and ". An empty list gives an empty string rather than throwing on
    /// names[^1].
    /// </summary>
    public static string Joined(IReadOnlyList<string> names) =>
        names.Count switch
        {
            0 => string.Empty,
            1 => names[0],
            _ => string.Join(", ", names.Take(names.Count - 1)) + " and " + names[^1],
        };
}

/// <summary>
/// Row actions for the Next step card.
/// </summary>
public sealed record PersonalizeNextStepActions(
    Action EditName,
    Action OpenConnectApp,
    Action ImportLocalTools,
    Func<McpCatalogServer, Task<McpCatalogConnectResult>> ConnectServer,
    Func<bool> CanConnectServer);
