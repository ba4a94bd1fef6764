/*
 * Keeps a single token string in a file encrypted with Windows DPAPI under the current user's key,
 * plus fixed extra entropy. Load returns null for a missing file, an unreadable one, or one DPAPI
 * won't decrypt. Save encrypts the tokens, writes them to a temporary file beside the target and
 * moves that file over the target, so the target is replaced in one move rather than rewritten in
 * place. Crypt pins the managed buffers for the native call and frees the output DPAPI allocated.
 */
using System.Runtime.InteropServices;
using System.Text;
using Cortex.Core.Auth;

namespace Cortex.Windows.Storage;

/// <summary>
/// The tokens in a file that only this Windows user can read back: encrypted with the user's
/// data protection key (DPAPI). A file another user or machine wrote reads as no tokens.
/// </summary>
public sealed class DpapiTokenStore(string? path = null) : ITokenStore
{
    /// <summary>
    /// Extra entropy that decrypting must supply as well, so data sealed without these exact bytes
    /// does not decrypt here.
    /// </summary>
    private static readonly byte[] Entropy = "Cortex.Tokens.v1"u8.ToArray();

    /// <summary>The token file, by default tokens.bin under the data root.</summary>
    public string Path { get; } = path ?? System.IO.Path.Combine(CortexPaths.Root, "tokens.bin");

    public string? Load()
    {
        try
        {
            // When Unprotect returns null, Load returns null instead of throwing.
            return File.Exists(Path) && Unprotect(File.ReadAllBytes(Path)) is { } plain ? Encoding.UTF8.GetString(plain) : null;
        }
        catch (IOException)
        {
            return null;
        }
    }

    public void Save(string tokens)
    {
        // Creates the parent folder first; GetFullPath makes a bare file name resolve under the
        // working directory.
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path))!);
        var sealedBytes = Protect(Encoding.UTF8.GetBytes(tokens))
            ?? throw new IOException($"Windows could not protect the tokens (error {Marshal.GetLastWin32Error()}).");
        // The temporary file sits beside the target, so the move stays within one folder.
        var temporary = Path + ".tmp";
        File.WriteAllBytes(temporary, sealedBytes);
        File.Move(temporary, Path, overwrite: true);
    }

    /// <summary>
    /// File.Delete does nothing when the file is already gone.
    /// </summary>
    public void Clear() => File.Delete(Path);

    private static byte[]? Protect(byte[] plain) => Crypt(plain, protect: true);

    private static byte[]? Unprotect(byte[] sealedBytes) => Crypt(sealedBytes, protect: false);

    private static byte[]? Crypt(byte[] input, bool protect)
    {
        // Pinned so the garbage collector can't move the arrays while native code reads them
        // through raw addresses.
        var inputHandle = GCHandle.Alloc(input, GCHandleType.Pinned);
        var entropyHandle = GCHandle.Alloc(Entropy, GCHandleType.Pinned);
        try
        {
            var data = new Blob { Size = input.Length, Data = inputHandle.AddrOfPinnedObject() };
            var entropy = new Blob { Size = Entropy.Length, Data = entropyHandle.AddrOfPinnedObject() };
            // UiForbidden stops DPAPI from prompting; on success either call fills output with a
            // block DPAPI allocated.
            var ok = protect
                ? CryptProtectData(ref data, null, ref entropy, 0, 0, UiForbidden, out var output)
                : CryptUnprotectData(ref data, 0, ref entropy, 0, 0, UiForbidden, out output);
            if (!ok) return null;
            try
            {
                var bytes = new byte[output.Size];
                Marshal.Copy(output.Data, bytes, 0, output.Size);
                return bytes;
            }
            finally
            {
                // The output block was allocated by DPAPI, so it is released with LocalFree once
                // it has been copied.
                LocalFree(output.Data);
            }
        }
        finally
        {
            inputHandle.Free();
            entropyHandle.Free();
        }
    }

    private const int UiForbidden = 0x1;

    /// <summary>
    /// Laid out like DATA_BLOB: a 32-bit length followed by a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct Blob
    {
        public int Size;
        public nint Data;
    }

    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool CryptProtectData(ref Blob input, string? description, ref Blob entropy, nint reserved, nint prompt, int flags, out Blob output);

    [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool CryptUnprotectData(ref Blob input, nint description, ref Blob entropy, nint reserved, nint prompt, int flags, out Blob output);

    [DllImport("kernel32.dll")]
    private static extern nint LocalFree(nint memory);
}
