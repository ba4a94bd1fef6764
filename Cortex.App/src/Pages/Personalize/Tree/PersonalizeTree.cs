namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>The keys the Personalize hub opens each leaf of the tree by.</summary>
public static class PersonalizeTree
{
    /// <summary>The hub key that opens a leaf.</summary>
    public static string LeafKey(PersonalizeLeaf leaf) => leaf switch
    {
        PersonalizeLeaf.You => "personal",
        PersonalizeLeaf.McpConnections => "mcp-connections",
        PersonalizeLeaf.Apps => "connected-apps",
        PersonalizeLeaf.Everyday => "routines",
        PersonalizeLeaf.Desktop => "desktop-control",
        PersonalizeLeaf.WindowMaterial => "window-material",
        PersonalizeLeaf.SoundMode => "sound-mode",
        _ => leaf.ToString().ToLowerInvariant(),
    };

    /// <summary>A leaf's title, in the tree's own labels; a leaf with none is called by its name ("Dictation").</summary>
    public static string Title(PersonalizeLeaf leaf) => leaf switch
    {
        PersonalizeLeaf.You => PersonalizeText.TreeYou,
        PersonalizeLeaf.Account => PersonalizeText.TreeAccount,
        PersonalizeLeaf.Voice => PersonalizeText.Voice,
        PersonalizeLeaf.Modes => PersonalizeText.Modes,
        PersonalizeLeaf.McpConnections => PersonalizeText.McpConnections,
        PersonalizeLeaf.Apps => PersonalizeText.PersonalizeApps,
        PersonalizeLeaf.Everyday => PersonalizeText.TreeEveryday,
        PersonalizeLeaf.Desktop => PersonalizeText.TreeDesktop,
        PersonalizeLeaf.Offline => PersonalizeText.OfflineModel,
        PersonalizeLeaf.Privacy => PersonalizeText.Privacy,
        PersonalizeLeaf.Developer => PersonalizeText.TreeDeveloper,
        PersonalizeLeaf.Visual => PersonalizeText.PersonalizeTreeAppearance,
        _ => leaf.ToString(),
    };

    /// <summary>The title of the page a hub key opens: its leaf's, else the screen's in the texts that name it, else the key.</summary>
    public static string Title(string key) => LeafFor(key) is { } leaf ? Title(leaf) : key switch
    {
        "sms" => PersonalizeText.Sms,
        "roles" => PersonalizeText.YourRoles,
        "apps" => PersonalizeText.ConnectedApps,
        "preferences" => PersonalizeText.Preferences,
        "notifications" => PersonalizeText.Notifications,
        _ => key,
    };

    /// <summary>The hub keys of the pages a leaf shows beside its own: the You leaf's preferences and notifications.</summary>
    public static (string? Second, string? Third) Beside(PersonalizeLeaf leaf) =>
        leaf == PersonalizeLeaf.You ? ("preferences", "notifications") : (null, null);

    /// <summary>The leaf a hub key opens; null for a key that is no leaf.</summary>
    public static PersonalizeLeaf? LeafFor(string? key) =>
        key is null ? null : Enum.GetValues<PersonalizeLeaf>().Where(leaf => LeafKey(leaf) == key).Cast<PersonalizeLeaf?>().FirstOrDefault();
}
