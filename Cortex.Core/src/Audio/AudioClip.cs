namespace Cortex.Core.Audio;

/// <summary>A piece of sound ready to play: its bytes, how they are encoded, and its sample rate.</summary>
public sealed record AudioClip(byte[] Bytes, AudioEncoding Encoding, int SampleRate);
