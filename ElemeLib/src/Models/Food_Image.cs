/*
 * Holds one dish image: its raw bytes, a type string and a hash string used to tell whether the
 * image changed.
 */
using System;

namespace ElemeLib.Models
{
    /// <summary>
    /// 餐馆菜品图片
    /// </summary>
    public class Food_Image
    {
        private string _hash;
        private string _type;
        /// <summary>
        /// The setter and getter hand over the array reference without copying it.
        /// </summary>
        private byte[] _image;
        /// <summary>
        ///  HASH：菜品图片加密字符串--用于校验图片是否有变化
        /// </summary>
        public string Hash
        {
            get { return _hash; }
            set { _hash = value; }
        }
        /// <summary>
        /// 类型:图片类型
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// 二进制内容：图片二进制内容
        /// </summary>
        public byte[] Image
        {
            get { return _image; }
            set { _image = value; }
        }
    }
}
