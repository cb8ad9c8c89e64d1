// Stand-in for ThoughtWorks.QRCode.Codec.QRCodeEncoder: draws a real QR code bitmap of a text, with the
// error-correction level, version (0 = smallest that fits) and pixels-per-module scale that callers set.
// The encoding is done by the QRCoder package, which picks the data mode itself from the text.
namespace ThoughtWorks.QRCode.Codec
{
    using System;
    using System.Drawing;
    using QRCoder;

    /// <summary>Encodes a text as a QR code image.</summary>
    public class QRCodeEncoder
    {
        /// <summary>Data mode of the encoded text.</summary>
        public enum ENCODE_MODE
        {
            ALPHA_NUMERIC,
            NUMERIC,
            BYTE
        }

        /// <summary>Error-correction level, from L (about 7% recoverable) to H (about 30%).</summary>
        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        public QRCodeEncoder()
        {
            this.QRCodeEncodeMode = ENCODE_MODE.BYTE;
            this.QRCodeErrorCorrect = ERROR_CORRECTION.M;
            this.QRCodeScale = 4;
            this.QRCodeVersion = 0;
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        /// <summary>Pixels per module.</summary>
        public int QRCodeScale { get; set; }

        /// <summary>Symbol version 1-40, or 0 for the smallest version that holds the text.</summary>
        public int QRCodeVersion { get; set; }

        /// <summary>Returns a black-on-white bitmap of the QR code for <paramref name="content"/>.</summary>
        public virtual Bitmap Encode(string content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            var level = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), this.QRCodeErrorCorrect.ToString());
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(content, level, false, false, QRCodeGenerator.EciMode.Default, this.QRCodeVersion > 0 ? this.QRCodeVersion : -1))
            using (var code = new QRCode(data))
            {
                return code.GetGraphic(Math.Max(1, this.QRCodeScale), Color.Black, Color.White, true);
            }
        }
    }
}
