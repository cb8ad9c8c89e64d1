/*
 * Implements IMessageBoxService with three kinds of prompt. Overloads taking an icon or an owner
 * window forward to the WPF MessageBox; the text-caption-button overload and ShowWin use
 * SCMessageBox; the text-only Show, also reached through the text-caption overload, shows a
 * two-second toast in the main window's PromptWin border, or in an SCMessageTip window when the
 * main window is inactive. VisualTreeEx adds helpers that walk the visual tree up to an ancestor
 * or down to a descendant of a given type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using LorveZo.WpfClient.UI.CustomCotrols.MessageBox;
using System.Reactive.Linq;
using LorveZo.Tool.ViewTool;


namespace LorveZo.Tool.ViewTool
{
    /// <summary>
    /// 消息提示框正常使用方法
    /// </summary>
    public sealed class MessageBoxService : IMessageBoxService
    {
        public void ShowMessageBox()
        {
        }

        #region IMessageBoxService 成员

        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon, defaultResult, options);
        }

        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);
        }

        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
        }

        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            // From here on, this overload and ShowWin go to SCMessageBox instead of the WPF
            // MessageBox.
            return SCMessageBox.Show(messageBoxText, caption, button);
        }

        public MessageBoxResult ShowWin(string messageBoxText, string caption = "提示")
        {
            return SCMessageBox.Show(messageBoxText, caption);
        }

        public MessageBoxResult Show(string messageBoxText, string caption)
        {
            // Passes only the text on, to the toast overload below.
            return Show(messageBoxText);
        }

        public MessageBoxResult Show(string messageBoxText)
        {
            // Returns OK at once without waiting for the toast; returns None when the main
            // window's template has no Border named PromptWin or when setup throws.
            Window mainWin = Application.Current.MainWindow;
            Border border = null;
            SCMessageTip win=null;
            try
            {
                object objBorder = null;
                // PromptWin is looked up as a named part of the main window's control template, so
                // the toast needs a template that defines it.
                if (mainWin.Template != null)
                {
                    objBorder = mainWin.Template.FindName("PromptWin", mainWin);
                }
                border = objBorder as Border;
                if (border == null)
                {
                    return MessageBoxResult.None;
                }
                #region 界面是否是活动状态
                if (mainWin != null)
                {
                    // The fallback window is created here, on the calling thread, only when the
                    // main window is inactive at call time.
                    if (!mainWin.IsActive)
                    {
                        win = new SCMessageTip();
                        win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        win.StrMessage = messageBoxText;
                    }
                }
               #endregion
               
                // Observable.Start runs the show step off the calling thread, and Delay moves the
                // hide step in Subscribe to two seconds after it finishes.
                Observable.Start(() =>
                {
                    // Dispatcher.Invoke runs the body on the UI thread, since WPF elements may
                    // only be changed by the thread that owns them.
                    Application.Current.Dispatcher.Invoke(
                                new Action(() =>
                                 {
                                     #region 界面是否是活动状态
                                     // IsActive is read again on the UI thread: an active main
                                     // window gets the inline border, whose Child must be a
                                     // TextBlock, plus the Prompt_BorStoryBeginMargin storyboard;
                                     // otherwise the prepared SCMessageTip, if any, is shown.
                                     if (mainWin.IsActive)
                                     {
                                         border.Visibility = Visibility.Visible;
                                         (border.Child as TextBlock).Text = messageBoxText;
                                         (mainWin.FindResource("Prompt_BorStoryBeginMargin") as Storyboard).Begin(border);
                                     }
                                     else
                                     {
                                         if (win != null)
                                         {
                                             win.Show();
                                         }
                                     }
                                     #endregion
                                 }));
                
                }).Delay(TimeSpan.FromSeconds(2))
                .Subscribe(s =>
                {
                    // After the delay the border is always collapsed and the fallback window, when
                    // one was created, is closed.
                    Application.Current.Dispatcher.Invoke(
                               new Action(() =>
                                 {
                                     border.Visibility = Visibility.Collapsed;
                                     if (win != null)
                                     {
                                         win.Close();
                                     }
                                 }));
                });
            }
            catch (Exception ex)
            {
                // Catches only errors raised during setup; exceptions inside the dispatched
                // callbacks happen later and are not caught here.
                return MessageBoxResult.None;
            }
            return MessageBoxResult.OK;
        }

        #endregion

        public MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            // All owner overloads forward to the WPF MessageBox, which shows the dialog owned by
            // that window.
            return System.Windows.MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult, options);
        }

        public MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return System.Windows.MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult);
        }

        public MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(owner, messageBoxText, caption, button, icon);
        }

        public MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            return System.Windows.MessageBox.Show(owner, messageBoxText, caption, button);
        }

        public MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            return System.Windows.MessageBox.Show(owner, messageBoxText, caption);
        }

        public MessageBoxResult Show(Window owner, string messageBoxText)
        {
            return System.Windows.MessageBox.Show(owner, messageBoxText);
        }

        public void Dispose()
        {
        }

    }

    public static class VisualTreeEx
    {
                /// <summary>
        /// 返回控件的某个指定类型的父类
        /// </summary>
        /// <typeparam name="T">指定的类型</typeparam>
        /// <param name="source">控件</param>
        /// <returns></returns>
        public static T GetAncestor<T>(this DependencyObject source) where T : DependencyObject
        {
            // Starts from the parent, so source itself is never returned even when it is a T; null
            // means no ancestor is a T.
            do
            {
                source = VisualTreeHelper.GetParent(source);
            }
            while (source != null && !(source is T));
            return source as T;
        }

        /// <summary> 
        /// 在可视化树中查询指定的子元素 
        /// </summary> 
        /// <param name="parentObj">元素对象</param> 
        /// <returns></returns> 
        public static T FindSingleVisualChildren<T>(this DependencyObject parentObj) where T : DependencyObject
        {
            try
            {
                T resultObj = default(T);
                if (parentObj != null)
                {
                    //找到第一个子元素  
                    for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parentObj); i++)
                    {
                        // Depth-first search in child order, each child tested before its own
                        // subtree: for a Grid holding a Border that holds a TextBlock, a search
                        // for TextBlock recurses into the Border and returns its TextBlock;
                        // parentObj itself is never tested.
                        var obj = VisualTreeHelper.GetChild(parentObj, i);
                        if (obj != null && obj is T)
                        {
                            resultObj = obj as T;
                            break;
                        }
                        else
                        {
                            resultObj = FindSingleVisualChildren<T>(obj);
                            if (resultObj != null)
                            {
                                break;
                            }
                        }
                    }
                }
                return resultObj;
            }
            catch (Exception ex)
            {
                // Any exception during the walk gives default(T), null here, the same result as
                // not found.
                return default(T);
            }
        }
    }
}
