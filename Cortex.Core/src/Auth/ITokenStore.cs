namespace Cortex.Core.Auth;

/// <summary>Where the signed-in person's tokens are kept between runs, as one opaque text (the serialized token set).</summary>
public interface ITokenStore
{
    /// <summary>The saved tokens, or null when none are saved or they can't be read back.</summary>
    string? Load();

    void Save(string tokens);

    /// <summary>Forgets the tokens (signing out).</summary>
    void Clear();
}
