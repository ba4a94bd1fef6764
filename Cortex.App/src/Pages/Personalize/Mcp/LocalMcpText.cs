/*
 * Holds the fixed text for the local MCP servers part of Personalize. It covers the section intro,
 * the hints on the add forms, the consent prompt before a command runs, the import and bundle
 * dialogs, and the badges and review notices shown on each server. Every member is a constant
 * except NeedsRuntime, which builds its text from a runtime name.
 */
namespace Cortex.App.Pages.Personalize.Mcp;

/*Strings shown with local MCP servers.
*/
public static class LocalMcpText
{
   public const string Section = "On this computer";

   public const string Intro = "Connect local MCP servers for calls on this computer. Every action needs your approval. "
      + "Tool descriptions and results are shared with the assistant to answer your request.";

   public const string Empty = "No local servers yet. Add a server URL or a command, or import the servers you already use.";
   /// <summary>
   /// The number 10 is plain text, and nothing in this class checks it against any limit.
   /// </summary>
   public const string Limits = "Up to 10 local servers. Start a new call after connecting.";

   public const string AddUrl = "Add server URL";
   public const string AddCommand = "Add command";
   public const string Import = "Import from…";
   public const string Bundle = "Install .mcpb bundle";

   /// <summary>
   /// Joins the runtime name onto a fixed prefix without checks, so "Python" gives "Needs Python"
   /// and a null runtime gives "Needs " because string concatenation treats null as empty.
   /// </summary>
   public static string NeedsRuntime(string runtime) => "Needs " + runtime;

   public const string UrlHint = "Streamable HTTP on localhost only, such as http://127.0.0.1:7331/mcp.";
   public const string ArgumentsHint = "One argument per line. The assistant starts the program directly, without a shell.";
   public const string FoldersHint = "Folders this server may read and change, one full path per line. A sandboxed server can't see the rest of your home folder.";
   public const string EnvHint = "Only the names are shown again after you save.";
   public const string FullAccess = "Full access (no sandbox)";
   public const string FullAccessWarning = "Full access runs the server as you, with no sandbox: it can read, change and delete your files. "
      + "Choose it only for servers you trust.";

   public const string ConsentTitle = "Allow this command to run?";
   /// <summary>
   /// This promise to ask again pairs with the Changed notice further down, which is the text for
   /// that case.
   /// </summary>
   public const string ConsentHint = "The assistant will start exactly this command on this computer, now and when you sign in. "
      + "If anything below changes, the assistant asks again.";
   public const string Allow = "Allow and start";

   public const string ImportTitle = "Import local servers";
   /// <summary>
   /// ImportHint and ImportNothing each name the same seven sources, so adding or dropping a source
   /// means editing both strings.
   /// </summary>
   public const string ImportHint = "The assistant looks for Claude Code and Codex, and for servers in Claude Code, Claude Desktop, Codex, "
      + "VS Code, Cursor, Windsurf and Zed on this computer and in your servers' folders. Nothing starts until you review each command.";
   public const string ImportNothing = "No Claude Code, Codex, Claude Desktop, VS Code, Cursor, Windsurf or Zed servers were found on this computer.";
   public const string ImportSelected = "Import selected";

   public const string BundleTitle = "Install an .mcpb bundle";
   public const string BundleHint = "Choose a bundle file you downloaded. The assistant unpacks it into its own folder and shows you the command before it runs.";
   /// <summary>
   /// BundleUnsigned and BundleSignedUnverified are two separate warnings for the two ways a
   /// bundle's maker can't be checked.
   /// </summary>
   public const string BundleUnsigned = "Unsigned bundle. The assistant can't check who made it.";
   public const string BundleSignedUnverified = "This bundle is signed, but the assistant can't verify the signature yet.";
   public const string TrustBundle = "I trust this bundle and want to install it";

   public const string Imported = "Imported. Commands start only after you review and allow them.";

   /// <summary>
   /// Sandboxed and FullAccessBadge are short badge forms of the sandbox choice, while FullAccess
   /// above is the longer option label.
   /// </summary>
   public const string Sandboxed = "Sandboxed";
   public const string FullAccessBadge = "Full access";
   public const string NeedsConsent = "Needs your review";
   public const string Changed = "The command, its folders or its sandbox changed since you allowed it. Review it again.";

   public const string Presets = "Common servers";
   public const string PresetSearch = "Search servers";
   /// <summary>
   /// This text sends the user to the Custom option, so it depends on Custom keeping that name.
   /// </summary>
   public const string PresetNoMatch = "No common server matches. Add it as a custom command.";
   public const string Custom = "Custom command";
   public const string CustomDetail = "Type the program, arguments and environment yourself.";
   public const string PresetNeeds = "What it needs";
   public const string EditDetails = "Edit details";
}
