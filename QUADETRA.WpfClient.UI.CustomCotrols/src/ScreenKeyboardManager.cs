/*
 * Shows and hides one shared ScreenKeyboard instance next to whichever element asked for it last.
 * Attach records that element, moves the preview-click handler onto its window, works out a screen
 * position and opens the keyboard. A left click in that window outside both the element and the
 * keyboard hides it again. The EnableScreenboard attached property attaches or hides when it
 * changes, and the behaviours read it. Because all state is static, only one element is served at
 * a time.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class ScreenKeyboardManager
	{
		public static readonly ScreenKeyboard ScreenKeyboard = new ScreenKeyboard();

		/// <summary>
		/// Kept so the click handler can be removed from the old window when a different one is
		/// attached.
		/// </summary>
		static Window _previousMonitoredWindow = null;
		static UIElement _attachedElement = null;

		public static readonly DependencyProperty EnableScreenboardProperty =
		  DependencyProperty.RegisterAttached("EnableScreenboard", typeof(bool),
		  typeof(ScreenKeyboardManager), new PropertyMetadata(false, OnEnableScreenboardChanged));

		public static bool GetEnableScreenboard(DependencyObject obj)
		{
			return (bool)obj.GetValue(EnableScreenboardProperty);
		}

		public static void SetEnableScreenboard(DependencyObject obj, bool value)
		{
			obj.SetValue(EnableScreenboardProperty, value);
		}

		public static void Attach(UIElement uiElement)
		{
			if (_previousMonitoredWindow != null)
			{
				_previousMonitoredWindow.PreviewMouseLeftButtonDown -= Window_PreviewMouseLeftButtonDown;
			}
			_attachedElement = uiElement;
			Window currentWindow = uiElement.GetAncestor<Window>();
			_previousMonitoredWindow = currentWindow;
			// Removing before adding keeps one subscription when the same window is attached
			// repeatedly.
			currentWindow.PreviewMouseLeftButtonDown-= Window_PreviewMouseLeftButtonDown;
			currentWindow.PreviewMouseLeftButtonDown += Window_PreviewMouseLeftButtonDown;

			// Works out a position and opens the keyboard there.
			Point point = FindFittestDockPostion(uiElement);
			Show(point.X, point.Y);

		}

		/// <summary>
		/// Below the element if the window has room under its bottom edge, else above it if that
		/// stays below screen top 0, else below anyway. Horizontally it centres on the element when
		/// room allows. Example: window width 1000, keyboard 400, element at x 500 with width 100
		/// gives centre 550 &gt; 200 and 750 &lt; 1000, so x = 350 plus the window's screen origin.
		/// </summary>
		public static Point FindFittestDockPostion(UIElement uiElement)
		{
			Window currentWindow = uiElement.GetAncestor<Window>();
			double xOffset, yOffset;
			Point parentPoint = currentWindow.PointToScreen(new Point(0, 0));
			Rect rectBound = VisualTreeHelper.GetDescendantBounds(uiElement);
			//窗体的坐标位置
			Point pointInParent = uiElement.TranslatePoint(new Point(0, 0), currentWindow);
			// Holds the element's bottom-right corner in window coordinates, not screen
			// coordinates.
			Point posInScreen = pointInParent + new Vector(rectBound.Width, rectBound.Height);
			//输入框中心距离窗体左边的距离
			double inputCenter;
			//屏幕键盘一半的宽度
			double screenKeyHalf;

			//判断Y坐标
			if (currentWindow.ActualHeight - posInScreen.Y > ScreenKeyboard.Height)
			{
				//如何下面足够  为控件的下边
				yOffset = parentPoint.Y + posInScreen.Y;
			}
			else
			{
				//否则为上边
				double topPoint = parentPoint.Y + pointInParent.Y - ScreenKeyboard.Height;
				if (topPoint > 0)
				{
					yOffset = topPoint;
				}
				else
				{
					yOffset = parentPoint.Y + posInScreen.Y;
				}
			}
			//控制X坐标
			inputCenter = pointInParent.X + (rectBound.Width) / 2;
			screenKeyHalf = (ScreenKeyboard.Width) / 2;

			if (inputCenter > screenKeyHalf)
			{
				//如果右边足够
				if (inputCenter + screenKeyHalf < currentWindow.ActualWidth)
				{
					xOffset = inputCenter - screenKeyHalf;
				}
				else
				{
					// inputCenter plus half the element width is the element's right edge, so the
					// keyboard's right edge lines up with it.
					xOffset = inputCenter + (rectBound.Width) / 2 - ScreenKeyboard.Width;
				}
			}
			else
			{
				//左边也不足够  left提前
				if (currentWindow.ActualWidth - pointInParent.X > ScreenKeyboard.Width)
				{
					// Centre too far left: left-align with the element if the keyboard fits from
					// there, else use the window's left edge.
					xOffset = pointInParent.X;
				}
				else
				{
					xOffset = 0;
				}
			}
			xOffset = xOffset + parentPoint.X;
			return new Point(xOffset, yOffset);
		}

		/// <summary>
		/// Ignores its argument and hides the keyboard whichever element is attached.
		/// </summary>
		public static void Detach(UIElement uiElement)
		{
			Hide();
		}

		/// <summary>
		/// Dispatcher.Invoke runs the update on the UI thread and blocks the caller until it is
		/// done.
		/// </summary>
		public static void Show(double xOffset, double yOffset)
		{
			Application.Current.Dispatcher.Invoke(new System.Action(() =>
			{
				ScreenKeyboard.HorizontalOffset = xOffset;
				ScreenKeyboard.VerticalOffset = yOffset;
				ScreenKeyboard.IsOpen = true;
			}));
		}

		public static void Hide()
		{
			Application.Current.Dispatcher.Invoke(new System.Action(() =>
			{
				ScreenKeyboard.IsOpen = false;
			}));
		}

        private static void OnEnableScreenboardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // True focuses the element and attaches it; false hides the keyboard regardless of
            // which element holds it.
            if ((bool)e.NewValue)
            {
                var element = d as UIElement;
                element.Focus();
                Attach(element);
            }
            else
            {
                Hide();
            }
        }

		private static void Window_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A click whose source is not a Visual also hides the keyboard.
			Visual visual = e.OriginalSource as Visual;
			if (visual == null)
			{
				Hide();
			}
			else if (!_attachedElement.IsAncestorOf(visual) && !ScreenKeyboard.IsAncestorOf(visual))
			{
				Hide();
			}
		}
	}
}
