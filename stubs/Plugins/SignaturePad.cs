// Stand-in for SignaturePad.Forms: a pad that is blank until the user draws on it (on the device: a tap).
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat { Png, Jpeg }

    public class SignaturePadView : View
    {
        public Color StrokeColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public float StrokeWidth { get => Get(2f); set => Set(value, 2f); }
        public string CaptionText { get => Get<string>(); set => Set(value); }
        public string ClearText { get => Get<string>(); set => Set(value); }

        public bool IsBlank { get; private set; } = true;

        internal void Draw() => IsBlank = false;

        public void Clear() => IsBlank = true;

        /// <summary>
        /// Ignores every argument and returns one fixed image for any drawing; SignaturePad.Forms
        /// renders the actual strokes.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, bool shouldCrop = true, bool keepAspectRatio = true) =>
            Task.FromResult<Stream>(IsBlank ? null : new MemoryStream(MediaFile.Photo));
    }
}
