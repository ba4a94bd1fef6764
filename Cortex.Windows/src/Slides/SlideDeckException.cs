namespace Cortex.Windows.Slides;

/// <summary>The deck could not do what was asked; the message is said to the person as it is.</summary>
public sealed class SlideDeckException(string message, Exception? inner = null) : Exception(message, inner);
