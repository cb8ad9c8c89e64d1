/*
 * Encodes a string as a QR code in byte mode with the highest error correction level. One overload
 * renders at scale 4, saves a PNG in a qrcode folder under the current working directory, returns
 * the file's path and reports the bitmap size through the ref arguments. The other overload
 * renders at scale 8 and returns the bitmap without saving it.
 */
using System;
using ThoughtWorks.QRCode.Codec;
using System.Drawing;

namespace LorveZo.Tool.Common
{
    public class BuildQrCode
    {
        /// <summary>
        /// 生成二维码
        /// </summary>
        /// <param name="strLine">二维码内容</param>
        ///<param name="width">宽</param>
        ///<param name="height">高</param>
        /// <returns></returns>
        public static string BuildQrCodeImage(string strLine,ref int width,ref int height)
        {
            // The folder follows Environment.CurrentDirectory, so it moves if the process changes
            // its working directory; it is created on first use.
            string qrCodeDir = System.Environment.CurrentDirectory + "\\qrcode";
            if (!System.IO.Directory.Exists(qrCodeDir))
            {
                System.IO.Directory.CreateDirectory(qrCodeDir);
            }
            QRCodeEncoder qrEncoder = new QRCodeEncoder();
            qrEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            qrEncoder.QRCodeScale = 4;//大小
            qrEncoder.QRCodeVersion = 0;
            qrEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
            Bitmap image = qrEncoder.Encode(strLine);
            width = image.Width;
            height = image.Height;
            // A fresh GUID plus a timestamp to the second keeps file names unique even when
            // several codes are made within the same second.
            string name = string.Format("{0}_{1}.png", Guid.NewGuid().ToString("N"), DateTime.Now.ToString("yyyyMMddHHmmss"));
            image.Save(qrCodeDir + "\\" + name);
            return qrCodeDir + "\\" + name;
        }
        /// <summary>
        /// 生成二维码
        /// </summary>
        /// <param name="strLine">二维码内容</param>
        /// <returns></returns>
        public static Bitmap BuildQrCodeImage(string strLine)
        {
            string qrCodeDir = System.Environment.CurrentDirectory + "\\qrcode";
            if (!System.IO.Directory.Exists(qrCodeDir))
            {
                System.IO.Directory.CreateDirectory(qrCodeDir);
            }
            QRCodeEncoder qrEncoder = new QRCodeEncoder();
            qrEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            qrEncoder.QRCodeScale = 8;//大小
            qrEncoder.QRCodeVersion = 0;
            qrEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
            // The caller owns the returned Bitmap and should dispose it.
            return qrEncoder.Encode(strLine);
        }
    }
}
