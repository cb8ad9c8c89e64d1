/*
 * Lists the eight window edges and corners used for resizing, numbered from 1, so no member has
 * the value zero.
 */
namespace WpfClient.UI.Resources.Behaviour
{
     using System.Windows;
 
     /// <summary>
     /// 调整窗口方向
     /// </summary>
     public enum ResizeDirection
    {
        Left = 1,
        Right = 2,
        Top = 3,
        TopLeft = 4,
        TopRight = 5,
        Bottom = 6,
        BottomLeft = 7,
        BottomRight = 8,
    }
}
