/*
 * Builds QR code images with ZXing, UTF-8 encoded and with a one-module margin. It makes a fixed
 * 200x200 Bitmap for printing and a WPF ImageSource of the caller's size for screens, and plays a
 * short tone after a successful scan.
 */
using System;
using System.Drawing;
using System.Windows.Media;
using ZXing;
using ZXing.QrCode;

namespace MiviDor.Printer
{
    /// <summary>
    /// 二维码生成与扫码提示音
    /// </summary>
    public class QRHandler
    {
        /// <summary>
        /// 生成打印用的二维码图片
        /// </summary>
        /// <param name="text">二维码内容</param>
        public Bitmap qrEncode(string text)
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions { CharacterSet = "UTF-8", Margin = 1, Width = 200, Height = 200 }
            };
            return writer.Write(text);
        }

        /// <summary>
        /// 生成界面显示用的二维码
        /// </summary>
        /// <param name="text">二维码内容</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        public ImageSource CreateQRCode(string text, int width, int height)
        {
            // The Presentation writer returns a WPF image that can be shown in the UI directly,
            // instead of a System.Drawing Bitmap.
            var writer = new ZXing.Presentation.BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions { CharacterSet = "UTF-8", Margin = 1, Width = width, Height = height }
            };
            return writer.Write(text);
        }

        /// <summary>
        /// 扫码成功提示音
        /// </summary>
        public void successBeep()
        {
            try
            {
                // The tone is 2000 Hz for 150 ms. Any exception, for example where console beeps
                // are not supported, is swallowed so the tone never interrupts the caller.
                Console.Beep(2000, 150);
            }
            catch (Exception)
            {
            }
        }
    }
}
