/*
 * Sends plain text, a web link, or text saved as a cache file to the platform share sheet. Each
 * public method builds a MAUI share request and awaits Share.RequestAsync inside
 * MainThread.InvokeOnMainThreadAsync, so callers can await from any thread. ShareTextAsFile writes
 * and flushes the file before it hands the file's path to the share request.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Storage;

namespace Pelridex.VA.Helpers
{
    internal static class ShareHelper
    {
        public static async Task ShareText(string text, string title)
        {
            // Share.RequestAsync shows platform UI, so it is marshalled onto the main thread;
            // ConfigureAwait(false) stops the caller's continuation from returning to a captured
            // context.
            await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(async () =>
            {
                var request = new ShareTextRequest
                {
                    Text = text,
                    Title = title
                };
                await Share.RequestAsync(request).ConfigureAwait(false);
            }).ConfigureAwait(false);


        }

        public static async Task ShareUri(string uri)
        {
            // The link goes in the Uri property and the dialog title is fixed, so callers can't
            // change it.
            await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(async () =>
            {
                var request = new ShareTextRequest
                {
                    Uri = uri,
                    Title = "Share Web Link"
                };
                await Share.RequestAsync(request).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        public static async Task ShareTextAsFile(string text, string title, string filename)
        {
            string cacheDir = FileSystem.CacheDirectory;
            // FileMode.Create below replaces any earlier cache file with the same name, so
            // repeated shares reuse one path.
            string filePath = System.IO.Path.Combine(cacheDir, filename);
            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(fs))
            {
                await streamWriter.WriteAsync(text).ConfigureAwait(false);
                await fs.FlushAsync().ConfigureAwait(false);
                await streamWriter.FlushAsync().ConfigureAwait(false);
                // The share request carries only the file path, so the receiving app reads the
                // file that was just written to the cache directory.
                await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    var request = new ShareFileRequest
                    {
                        Title = title,
                        File = new ShareFile(filePath)
                    };
                    await Share.RequestAsync(request).ConfigureAwait(false);
                }).ConfigureAwait(false);

            }
        }
    }
}
