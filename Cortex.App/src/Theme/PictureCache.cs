namespace Cortex.App.Theme;

/// <summary>
/// Pictures by address, so that panels showing the same picture share one load. A picture whose
/// load failed is dropped, and the next ask loads it again.
/// </summary>
public sealed class PictureCache<T> where T : class
{
    private readonly Dictionary<Uri, T> pictures = [];

    public T Get(Uri source, Func<Uri, T> load)
    {
        if (!pictures.TryGetValue(source, out var picture))
        {
            picture = load(source);
            pictures[source] = picture;
        }

        return picture;
    }

    public void Loaded(Uri source, T picture, bool loaded)
    {
        if (!loaded && pictures.TryGetValue(source, out var kept) && ReferenceEquals(kept, picture))
        {
            pictures.Remove(source);
        }
    }
}
