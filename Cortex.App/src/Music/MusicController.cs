namespace Cortex.App.Music;

/// <summary>
/// The music control the services hand to the pages. The first commit names it only as the type
/// of <c>AppServices.Music</c>; no caller reads a member of it yet.
/// </summary>
public sealed class MusicController
{
}
