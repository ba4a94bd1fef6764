/*
 * Provides one static read-only flag whose getter always returns false.
 */
namespace Cortex.App;

public static class BuildFlags
{
    public static bool DebugMenuEnabled => false;
}
