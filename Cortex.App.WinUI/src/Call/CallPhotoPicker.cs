/*
 * Shows a file-open picker for common image types, then decodes the chosen file. It re-encodes the
 * image as JPEG in an in-memory stream and copies that stream into a byte array. A cancelled
 * picker returns null. Errors from opening, decoding or encoding are not caught here.
 */
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Windows.Graphics.Imaging;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;

namespace Cortex.App.Call;

/// <summary>Picks a photo to send into the call and hands it on as JPEG bytes; null when nothing was picked.</summary>
public static class CallPhotoPicker
{
    public static async Task<byte[]?> PickAsync(XamlRoot? root)
    {
        var picker = new FileOpenPicker { SuggestedStartLocation = PickerLocationId.PicturesLibrary, ViewMode = PickerViewMode.Thumbnail };
        foreach (var type in new[] { ".jpg", ".jpeg", ".png", ".bmp", ".gif" })
        {
            picker.FileTypeFilter.Add(type);
        }

        // An unpackaged app's picker needs the window it belongs to.
        if (root?.ContentIslandEnvironment is { } environment)
        {
            // The window handle comes from the XamlRoot's AppWindowId. When the root or its
            // environment is null, the picker is not associated with any window.
            WinRT.Interop.InitializeWithWindow.Initialize(picker, Win32Interop.GetWindowFromWindowId(environment.AppWindowId));
        }

        var file = await picker.PickSingleFileAsync();
        if (file is null)
        {
            return null;
        }

        using var source = await file.OpenReadAsync();
        var decoder = await BitmapDecoder.CreateAsync(source);
        // Every input format is decoded to the same BGRA8 premultiplied layout before it is handed
        // to the encoder.
        var pixels = await decoder.GetSoftwareBitmapAsync(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied);
        using var output = new InMemoryRandomAccessStream();
        var encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.JpegEncoderId, output);
        encoder.SetSoftwareBitmap(pixels);
        // FlushAsync writes the encoded JPEG into the stream and leaves its position at the end.
        await encoder.FlushAsync();

        var bytes = new byte[output.Size];
        // Seeking back to 0 is needed because the reader starts at the stream's current position.
        output.Seek(0);
        using var reader = new DataReader(output);
        // The byte count is narrowed to uint for LoadAsync, and ReadBytes then fills the whole
        // array.
        await reader.LoadAsync((uint)output.Size);
        reader.ReadBytes(bytes);
        return bytes;
    }
}
