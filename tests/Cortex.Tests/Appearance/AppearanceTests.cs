/*
 * Tests three pieces of appearance code: the theme store, the fit of a picture under a panel, and
 * the picture cache. The store reads the system's dark setting through a delegate and keeps the
 * chosen theme in a value store. A second store built over the same MemoryStore therefore sees
 * what the first one saved.
 */
using System.Numerics;
using Cortex.App.Theme;
using Cortex.Core.Appearance;

namespace Cortex.Tests.Appearance;

public class AppearanceTests
{
    [Fact]
    public void Automatic_follows_the_system_and_a_change_is_raised_only_when_the_theme_in_effect_moves()
    {
        var systemDark = false;
        var values = new MemoryStore();
        // The lambda captures the local systemDark, so flipping that local changes what the store
        // reads the next time it asks.
        var store = new AppearanceStore(values, () => systemDark);
        var changes = 0;
        store.Changed += () => changes++;

        Assert.Equal(AppTheme.Automatic, store.Selected);
        Assert.Equal(AppTheme.Light, store.Effective);

        systemDark = true;
        // Nothing is picked yet, so the store stays on Automatic and follows the system. Effective
        // moves from Light to Dark here, and that move is the first change counted.
        store.SystemChanged();
        Assert.Equal(AppTheme.Dark, store.Effective);

        // The system is already dark, so picking Dark leaves Effective where it was and the count
        // stays at 1.
        store.Select(AppTheme.Dark);
        Assert.Equal(1, changes);
        // A fresh store whose system reports light still comes out Dark, which shows the pick was
        // written to the shared MemoryStore.
        Assert.Equal(AppTheme.Dark, new AppearanceStore(values, () => false).Effective);

        store.Select(AppTheme.Light);
        Assert.Equal(2, changes);
    }

    [Fact]
    public void A_picture_covers_its_art_centred_and_lies_under_the_panel_at_the_panel_origin()
    {
        // Art of 200×100 covering a 100×100 panel needs scale max(0.5, 1) = 1. Centring leaves
        // (100−200)/2 = −50 across and 0 down. Shifting by the panel origin (10, 20) then gives
        // (−60, −20).
        var fit = ArtWindow.Fill(new Vector2(200, 100), new Vector2(100, 100), new Vector2(10, 20));

        Assert.Equal(new ArtWindow(1, new Vector2(-60, -20)), fit);
        // Art with no size cannot be fitted, so Fill returns null.
        Assert.Null(ArtWindow.Fill(new Vector2(0, 0), new Vector2(100, 100), default));
    }

    [Fact]
    public void A_picture_whose_load_failed_is_loaded_again_on_the_next_ask()
    {
        var cache = new PictureCache<object>();
        var source = new Uri("ms-appx:///Assets/Art.png");
        var first = cache.Get(source, _ => new object());

        Assert.Same(first, cache.Get(source, _ => new object()));
        // Until a failed load is reported, Get keeps returning the cached object. After the
        // report, the next Get runs the factory again.
        cache.Loaded(source, first, loaded: false);
        Assert.NotSame(first, cache.Get(source, _ => new object()));
    }
}
