/*
 * Shrinks logo images so that neither side goes over a limit. The limit comes from a configured
 * percentage and a type argument. CompressImage first checks any file already at the output path:
 * it keeps it if it fits and deletes it otherwise. It then either copies the source as is or calls
 * ResizeImage, which draws a scaled, centered copy onto a canvas of the computed size. Finally it
 * saves the result in a format chosen by the source file's extension.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using LorveZo.Tool.Config;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.ImageSave
{
    public static class LogoCompress
    {
        /// <summary>
        /// 按比例缩放并居中到固定尺寸
        /// </summary>
        public static Bitmap ResizeImage(Bitmap mg, Size newSize)
        {
            double ratio;//缩放比例
            int newHeight, newWidth;//新图的高、宽
            int startX = 0, startY = 0;//原图锁定位置


            // The larger of the two side ratios sets the scale, so the whole image fits inside
            // newSize. For example, 400x200 into 100x100 gives ratios 4 and 2, so the ratio is 4
            // and the drawn size is 100x50.
            if ((mg.Width / Convert.ToDouble(newSize.Width)) > (mg.Height / Convert.ToDouble(newSize.Height)))//按比例大的缩放
                ratio = Convert.ToDouble(mg.Width) / Convert.ToDouble(newSize.Width);
            else
                ratio = Convert.ToDouble(mg.Height) / Convert.ToDouble(newSize.Height);

            newHeight = (int)Math.Ceiling(mg.Height / ratio);
            newWidth = (int)Math.Ceiling(mg.Width / ratio);

            //新建图片    
            Bitmap bp = new Bitmap(newSize.Width, newSize.Height);
            // This centers the drawn image on the canvas. In the 400x200 example, startX is 0 and
            // startY is (100-50)/2 = 25, leaving empty bands above and below.
            startX = (newSize.Width - newWidth) / 2;
            startY = (newSize.Height - newHeight) / 2;      
            
            Graphics graphics = Graphics.FromImage(bp);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            Rectangle rectangle = new Rectangle(startX, startY, newWidth, newHeight);
            // The whole source rectangle is scaled into the target rectangle. The canvas keeps
            // newSize even when the drawn image is smaller.
            graphics.DrawImage(mg, rectangle, 0, 0, mg.Width, mg.Height, GraphicsUnit.Pixel);

            return bp;
        }

        public static void CompressImage(string originalPath, string newPath, int paperType)
        {
            Bitmap newImage = null;
            var pcUnit = 275.33333M;
            var phoneUnit = 181.333328M;
            // A configured percentage above 0.8 or below 0.1 falls back to 0.8, so the rate always
            // stays between 0.1 and 0.8.
            var rate = (ConfigManager.Instance.Config.LogoCompressPercent > 0.8M || ConfigManager.Instance.Config.LogoCompressPercent < 0.1M)
                ? 0.8M : ConfigManager.Instance.Config.LogoCompressPercent;
            // A paperType of 80 selects the larger unit, and any other value selects the smaller
            // one. With a rate of 0.5, the limit is about 137.67 for 80 and about 90.67 otherwise.
            var maxUnit = (paperType == 80 ? pcUnit : phoneUnit) * rate;

            //如果已经存在相应图片，不进行再压缩。
            if (File.Exists(newPath))
            {
                // An existing output that already fits the limit is kept. The using block releases
                // the lock that Image.FromFile holds on the file, and that must happen before the
                // file can be deleted below.
                using (Image image = Image.FromFile(newPath))
                {
                    if (image.Width <= maxUnit && image.Height <= maxUnit)
                    {
                        return;
                    }
                }

                File.Delete(newPath);
            }

            //读文件生成缩略图
            using (Bitmap bitmap = new Bitmap(originalPath))
            {
                // Only sources with a side over the limit are resized. Smaller sources are copied
                // byte for byte.
                if (bitmap.Width > maxUnit || bitmap.Height > maxUnit)
                {
                    bool isPortrait = bitmap.Height > bitmap.Width;
                    int longSide = isPortrait ? bitmap.Height : bitmap.Width;
                    int shortSide = isPortrait ? bitmap.Width : bitmap.Height;

                    // The long side is set to the limit, truncated to int, and the short side
                    // keeps the aspect ratio. For example, a 600x300 source with a limit of 137.67
                    // gives a 137x68 canvas.
                    int newMaxUnit = (int)maxUnit;
                    int newMinUnit = (int)(shortSide * maxUnit / longSide);
                    var newSize = isPortrait ? new Size(newMinUnit, newMaxUnit) : new Size(newMaxUnit, newMinUnit);

                    //压缩
                    newImage = ResizeImage(bitmap, newSize);
                }
                else
                {
                    //拷贝
                    File.Copy(originalPath, newPath);
                    // Returning here keeps the save below from running, since newImage is only set
                    // on the resize path.
                    return;
                }
            }

            //对外存储
            if (originalPath.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || originalPath.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase))
            {
                // The format follows the source path's extension, not newPath's. Anything other
                // than .jpg, .jpeg or .png is written as BMP.
                newImage.Save(newPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            else if (originalPath.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
            {
                newImage.Save(newPath, System.Drawing.Imaging.ImageFormat.Png);
            }
            else
            {
                newImage.Save(newPath, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }
    }

}
