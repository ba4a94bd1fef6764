/*
 * Checks that TranslationLanguages reduces language tags to the codes it lists and describes each
 * listed language by name and voice tier.
 */
using Cortex.Wire;
using Cortex.Wire.Voice;

namespace Cortex.Tests.Wire;

public class TranslationLanguagesTests
{
    [Fact]
    public void Language_reduces_tags_to_listed_codes()
    {
        // Case and region are dropped, so PT-br gives pt, and nb_NO maps to no. The detect value,
        // blank input and null all give null.
        Assert.Equal("pt", TranslationLanguages.Language("PT-br"));
        Assert.Equal("no", TranslationLanguages.Language("nb_NO"));
        Assert.Null(TranslationLanguages.Language(TranslationLanguages.Detect));
        Assert.Null(TranslationLanguages.Language(" "));
        Assert.Null(TranslationLanguages.Language(null!));
        Assert.Equal(TranslationVoiceTier.Captions, TranslationLanguages.Find("zu")!.Tier);
        Assert.Equal("German", TranslationLanguages.Find("de")!.Name);
        // All must hold no duplicates, with exactly as many distinct codes as Info has entries.
        Assert.Equal(TranslationLanguages.Info.Count, TranslationLanguages.All.Distinct().Count());
    }
}
