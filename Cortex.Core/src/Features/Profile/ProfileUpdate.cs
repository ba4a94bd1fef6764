namespace Cortex.Core.Features.Profile;

/// <summary>
/// A partial profile change: only the fields set here are sent. Each setter returns a new
/// update, so <c>new ProfileUpdate().Name("Ada")</c> reads as one expression.
/// </summary>
public sealed class ProfileUpdate
{
    private readonly Dictionary<string, object?> fields;

    public ProfileUpdate() : this(new Dictionary<string, object?>(StringComparer.Ordinal)) { }

    private ProfileUpdate(Dictionary<string, object?> fields) => this.fields = fields;

    /// <summary>The server field names and values to send.</summary>
    public IReadOnlyDictionary<string, object?> Fields => fields;

    public ProfileUpdate Name(string name) => With("name", name);

    public ProfileUpdate DefaultRideApp(string app) => With("default_ride_app", app);

    /// <summary>How fast the assistant speaks (1 is its normal pace).</summary>
    public ProfileUpdate SpeechSpeed(double speed) => With("speech_speed", speed);

    /// <summary>The persona the assistant takes on for this user.</summary>
    public ProfileUpdate PersonaRoles(string persona) => With("persona_roles", persona);

    /// <summary>How expressively the assistant speaks ("low", "normal", "high").</summary>
    public ProfileUpdate Expressivity(string level) => With("expressivity", level);

    private ProfileUpdate With(string field, object? value) =>
        new(new Dictionary<string, object?>(fields, StringComparer.Ordinal) { [field] = value });
}
