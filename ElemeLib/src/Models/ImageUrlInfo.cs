/*
 * Wraps a single image link string in a get/set property with no checks.
 */
namespace ElemeLib.Models
{
    /// <summary>
    /// 图片链接
    /// </summary>
    public class ImageUrlInfo
    {
        private string _image_url;
        /// <summary>
        /// 图片链接
        /// </summary>
        public string Image_url
        {
            get { return _image_url; }
            set { _image_url = value; }
        }
    }
}
