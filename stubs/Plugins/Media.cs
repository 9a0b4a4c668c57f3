// Stand-in for Plugin.Media: the phone's camera and gallery, which give a small photo.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new Camera();

        sealed class Camera : IMedia
        {
            /// <summary>
            /// Fixed at true here; Plugin.Media reports whether the device actually has a camera.
            /// </summary>
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;

            /// <summary>
            /// Always returns a file here, ignoring options and token; Plugin.Media gives null when
            /// the user cancels.
            /// </summary>
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default) =>
                Task.FromResult(new MediaFile());

            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default) =>
                Task.FromResult(new MediaFile());
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default);
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default);
    }

    public sealed class MediaFile : IDisposable
    {
        // A 1x1 PNG: what the stand-in camera, gallery and signature pad produce.
        internal static readonly byte[] Photo = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        public Stream GetStream() => new MemoryStream(Photo);

        public void Dispose() { }
    }

    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class StoreMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
    }

    public class StoreCameraMediaOptions : StoreMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public bool SaveToAlbum { get; set; }
    }
}
