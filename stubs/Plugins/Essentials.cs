// Stand-in for Xamarin.Essentials: the phone shares text, picks a photo from its gallery and knows its last location.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FeatureNotEnabledException : InvalidOperationException { }

    public class FeatureNotSupportedException : NotSupportedException { }

    public class PermissionException : UnauthorizedAccessException { }

    public class FileBase
    {
        readonly byte[] content;

        internal FileBase(byte[] content) => this.content = content;

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(new MemoryStream(content));
    }

    public class FileResult : FileBase
    {
        internal FileResult(byte[] content) : base(content) { }
    }

    public class MediaPickerOptions { }

    public static class MediaPicker
    {
        /// <summary>
        /// Returns the same photo at once and ignores the options, unlike Xamarin.Essentials, which
        /// opens the gallery and gives null when the user cancels.
        /// </summary>
        public static Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) =>
            Task.FromResult(new FileResult(Plugin.Media.Abstractions.MediaFile.Photo));
    }

    public class Location
    {
        internal Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(new Location(-12.0464, -77.0428));
    }

    public class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareTextRequest : ShareRequestBase
    {
        public string Text { get; set; }
    }

    // The phone's share sheet: it shows the request until the user does something else.
    public static class Share
    {
        internal static ShareTextRequest Open;

        public static Task RequestAsync(ShareTextRequest request)
        {
            Open = request;
            return Task.CompletedTask;
        }
    }
}
