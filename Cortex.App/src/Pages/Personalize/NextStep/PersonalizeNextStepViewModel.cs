/*
 * Drives the "Next step" card on the Personalize pages. It reads the store's next-step state and
 * turns the step and the store's suggestions into the card's title, subtitle and action label,
 * then runs the step's action when tapped. Each store Changed event is posted to the UI thread,
 * where Reflect raises property changes, rechecks whether the action can run and reports the step
 * as shown. A step counts as shown only while its page is on screen, as tracked through Appeared
 * and Disappeared. After a successful server connect, the catalog is reloaded and the steps are
 * checked again.
 */
using Cortex.App.Pages.Personalize.Adapters;
using Cortex.App.Pages.Personalize.Mcp;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Shared;
using Cortex.Core.Features.Connectors;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.PersonalizeNextStep;

/*handles Personalize's next step and keeps the card current while it stays open

 * - reflects the store's state and steps onto the card
*/


namespace Cortex.App.Pages.Personalize.NextStep;

public sealed class PersonalizeNextStepViewModel : ObservableObject
{
   private readonly PersonalizeNextStepStore store;
   private readonly McpCatalogStore catalog;
   private readonly PersonalizeNextStepActions actions;
   private readonly UiThread ui = new();
   /// <summary>
   /// Keeps one entry per Appeared call, and List.Remove drops only the first match, so a page that
   /// appeared twice needs two Disappeared calls to count as off screen.
   /// </summary>
   private readonly List<PersonalizeLeaf> pagesOnScreen = [];


   public PersonalizeNextStepViewModel(PersonalizeNextStepStore store, McpCatalogStore catalog, PersonalizeNextStepActions actions)
   {
      this.store = store;
      this.catalog = catalog;
      this.actions = actions;
      // Changes are posted rather than handled inline, so Reflect and every property raise run on
      // the UI thread.
      store.Changed += () => ui.Post(Reflect);
      // Can-execute reads ActionDisabled, and Reflect calls RaiseCanExecuteChanged so the button
      // follows store changes.
      ActionCommand = new RelayCommand(() => _ = RunAsync(), () => !ActionDisabled);
      NotNowCommand = new RelayCommand(() => { if (Step is { } step) store.Skip(step); });
      RetryCommand = new RelayCommand(Refresh);
   }

   public RelayCommand ActionCommand { get; }
   public RelayCommand NotNowCommand { get; }
   public RelayCommand RetryCommand { get; }


   //State

   public PersonalizeNextStepState State => store.Setup.NextStep;
   public PersonalizeStep? Step => State.Step;


   //Which page the step belongs to

   public PersonalizeLeaf? Page
   {
      get
      {
         // Tools and Connect steps go to Apps and Name goes to You. Checking, Undetermined and any
         // other kind fall to the default (You), while None gives null, so neither ShowsOnYou nor
         // ShowsOnApps is true.
         switch (State.Kind)
         {
            case PersonalizeNextStepKind.None:
               return null;
            case PersonalizeNextStepKind.Step:
               return Step is PersonalizeStep.Tools or PersonalizeStep.Connect
                  ? PersonalizeLeaf.Apps
                  : PersonalizeLeaf.You;
            default:
               return PersonalizeLeaf.You;
         }
      }
   }

   //The page to mark on the preview, while the card is shown
   public PersonalizeLeaf? MarkedPage => HasStep ? Page : null;

   public bool ShowsOnYou => Page == PersonalizeLeaf.You;
   public bool ShowsOnApps => Page == PersonalizeLeaf.Apps;


   //Labels, in reading order

   public bool IsChecking => State.Kind == PersonalizeNextStepKind.Checking;
   public bool IsFailed => State.Kind == PersonalizeNextStepKind.Undetermined;
   public bool HasStep => State.Kind == PersonalizeNextStepKind.Step;

   public string Heading => "Next step";
   public string NotNowLabel => "Not now";

   public string CheckingText => "Checking what's left to set up…";
   public string FailedText => "Couldn't check what's left to set up. Check your connection and try again.";
   public string RetryLabel => "Try again";
   /// <summary>
   /// A Connect suggestion whose Name is Notes gives "Connect Notes", and with no suggestion the
   /// title falls back to the calendar wording.
   /// </summary>
   public string Title => Step switch
   {
      PersonalizeStep.Name => "Add your name",
      PersonalizeStep.Connect => store.SuggestedConnector is ConnectorSuggestion suggestion
         ? $"Connect {suggestion.Name}"
         : "Connect your calendar",
      PersonalizeStep.Tools => store.SuggestedTool switch
      {
         ToolSuggestion.ImportLocal => "Bring over your tools",
         ToolSuggestion.Catalog { Server: var server } => $"Connect {server.Name}",
         _ => "Add tools from apps you use",
      },
      _ => string.Empty,
   };
   public string Subtitle => Step switch
   {
      PersonalizeStep.Name => "So the assistant knows what to call you, and how to introduce you when it calls someone for you.",
      PersonalizeStep.Connect => store.SuggestedConnector is { } suggestion
         ? Example(suggestion.Example)
         : "The assistant can tell you what's next and plan around it. Connect Gmail, Notion and more.",
      PersonalizeStep.Tools => store.SuggestedTool switch
      {
         ToolSuggestion.ImportLocal { Count: var n, Sources: var sources } => n == 1
            ? $"A server you set up in {PersonalizeNextStepText.Joined(sources)} can work in calls on this computer too."
            : $"{n} servers you set up in {PersonalizeNextStepText.Joined(sources)} can work in calls on this computer too.",
         ToolSuggestion.Catalog { Example: var example } => Example(example),
         _ => "Then the assistant can look things up and make changes there when you ask.",
      },
      _ => string.Empty,
   };
   /// <summary>
   /// A null Step also yields "Connect" here, whereas Title and Subtitle give empty strings.
   /// </summary>
   public string ActionLabel => Step switch
   {
      PersonalizeStep.Name => "Add name",
      PersonalizeStep.Tools => store.SuggestedTool switch
      {
         ToolSuggestion.ImportLocal => "Import",
         ToolSuggestion.Catalog => "Connect",
         _ => "Browse apps",
      },
      _ => "Connect",
   };


   //Whether the action applies

   //A server from the catalog can be connected only once the actions allow it; until then the
   //  action stays disabled
   public bool ActionDisabled =>
      Step == PersonalizeStep.Tools
      && store.SuggestedTool is ToolSuggestion.Catalog
      && !actions.CanConnectServer();

   //Checks the steps again
   public void Refresh() => store.RefreshAsync();

   //Tracks which pages are on screen, so a step is reported shown only where it appears
   public void Appeared(PersonalizeLeaf page)
   {
      pagesOnScreen.Add(page);
      // Reporting right away covers a step that was already loaded before its page appeared, which
      // no later Changed event would report.
      ReportShown();
   }

   public void Disappeared(PersonalizeLeaf page) => pagesOnScreen.Remove(page);


   /// <summary>
   /// A blank example falls back to the generic sentence, and otherwise "what's on tomorrow"
   /// becomes Then ask: “what's on tomorrow”.
   /// </summary>
   private static string Example(string example)
      => string.IsNullOrWhiteSpace(example)
         ? "The assistant can tell you what's next and plan around it. Connect Gmail, Notion and more."
         : $"Then ask: “{example}”";

   private void Reflect()
   {
      RaiseAll();
      ActionCommand.RaiseCanExecuteChanged();
      ReportShown();
   }

   private void ReportShown()
   {
      // Nothing here removes duplicates, so store.Shown can be called for the same step on every
      // Reflect and every Appeared.
      if (Step is { } step && Page is { } page && pagesOnScreen.Contains(page))
         store.Shown(step);
   }


   //The step's action

   private async Task RunAsync()
   {
      if (Step is not { } step) return;
      // The tap is recorded before the action runs, even if the action then fails or is cancelled.
      store.Tapped(step);
      switch (step)
      {
         case PersonalizeStep.Name:
            actions.EditName();
            break;

         //Connects the suggested app, or opens the list of apps when that doesn't succeed
         case PersonalizeStep.Connect:
            if (!await store.ConnectSuggestedAsync()) actions.OpenConnectApp();
            break;

         //Imports local tools or connects a server from the catalog
         case PersonalizeStep.Tools:
            await AddToolAsync();
            break;
      }
   }

   private async Task AddToolAsync()
   {
      switch (store.SuggestedTool)
      {
         case ToolSuggestion.ImportLocal:
            actions.ImportLocalTools();
            break;

         case ToolSuggestion.Catalog { Server: var server }:
            var outcome = await actions.ConnectServer(server);
            // Connected reloads the catalog before rechecking the steps, Cancelled does nothing,
            // and any other result opens the app list.
            if (outcome == McpCatalogConnectResult.Connected)
            {
               await catalog.LoadAsync();
               Refresh();
            }
            else if (outcome != McpCatalogConnectResult.Cancelled)
            {
               actions.OpenConnectApp();
            }

            break;

         // Covers a null suggestion or any other suggestion type, and opens the app list to match
         // the "Browse apps" label.
         default:
            actions.OpenConnectApp();
            break;
      }
   }
}
