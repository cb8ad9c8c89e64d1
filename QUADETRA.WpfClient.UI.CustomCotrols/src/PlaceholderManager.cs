/*
 * An attached Placeholder property that shows hint text as a VisualBrush background on a TextBox,
 * PasswordBox or ComboBox. On the first change for a control, a TextBlock bound to that control's
 * Placeholder is wrapped in a brush, set as the Background and stored in ControlBrushes. The
 * provider for the control's type then hooks content-change events. Providers show the brush while
 * the content is empty and clear it otherwise. Gaining focus clears the background, and losing
 * focus re-evaluates it. On Unloaded the entry and handlers are removed, and the next Loaded
 * builds them again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Threading;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class PlaceholderManager
    {
        public static readonly DependencyProperty PlaceholderProperty = DependencyProperty.RegisterAttached("Placeholder", typeof (string),
            typeof (PlaceholderManager), new PropertyMetadata("请在此处输入", OnPlaceholderChanged));

        /// <summary>
        /// An entry here marks a control as set up. It holds the control until control_Unloaded
        /// removes it.
        /// </summary>
        private static readonly Dictionary<Control, VisualBrush> ControlBrushes = new Dictionary<Control, VisualBrush>();

        private static readonly Dictionary<Type, PlaceholderProviderBase> PlaceholderHostDic =
            new Dictionary<Type, PlaceholderProviderBase>();

        private static readonly Brush PlaceholderBackground = new SolidColorBrush(Color.FromRgb(210, 210, 210));

        public static string GetPlaceholder(DependencyObject obj)
        {
            return (string)obj.GetValue(PlaceholderProperty);
        }

        public static void SetPlaceholder(DependencyObject obj, string value)
        {
            obj.SetValue(PlaceholderProperty, value);
        }

        /// <summary>
        /// Runs on each newly created TextBlock after the default opacity, colour and size are set,
        /// so it can override them.
        /// </summary>
        public static Action<TextBlock> OnTextBlockInitialized { get; set; }
        static PlaceholderManager()
        {
            // Exactly one provider is registered per type; the static constructor runs once, so
            // Add never sees a duplicate key.
            PlaceholderHostDic.Add(typeof (TextBox), new TextBoxPlaceholderProvider());
            PlaceholderHostDic.Add(typeof (PasswordBox), new PasswordBoxPlaceholderProvider());
            PlaceholderHostDic.Add(typeof (ComboBox), new ComboBoxPlaceholderProvider());
            foreach (var placeholderProviderBase in PlaceholderHostDic.Values)
            {
                // Gives every provider read-only lookup of a control's stored brush.
                placeholderProviderBase.GetPlaceholderBrush = GetPlaceholderBrush;
            }
        }

        private static Brush GetPlaceholderBrush(Control control)
        {
            // Returns null for a control that is not registered, and RefershPlaceholder then sets
            // that control's Background to null.
            if (ControlBrushes.ContainsKey(control))
            {
                return ControlBrushes[control];
            }
            return null;
        }

        /// <summary>
        /// 创建单例的使用visualBrush的placeholder.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private static VisualBrush CreatePlaceholder(Control source)
        {

            var textblock = new TextBlock();

            Binding binding = new Binding
            {
                Source = source,
                Path = new PropertyPath("(0)", PlaceholderProperty)
            };
            textblock.SetBinding(TextBlock.TextProperty, binding);
            textblock.Opacity = 0.7;
            textblock.Foreground = PlaceholderBackground;
            textblock.FontSize =18;
            if (OnTextBlockInitialized != null)
            {
                OnTextBlockInitialized(textblock);
            }

            // Left alignment with Stretch.None keeps the text at its natural size at the left, and
            // the transform below shifts it 14 units to the right.
            VisualBrush visualBrush = new VisualBrush
            {
                AlignmentX = AlignmentX.Left,
                Stretch = Stretch.None,
                Visual = textblock,
                Transform = new TranslateTransform(14, 0)
            };
            return visualBrush;
        }

        private static void DoOnControl(Control control, Action<PlaceholderProviderBase> providerAction)
        {
            var type = control.GetType();
            // The lookup uses the exact runtime type, so a subclass of TextBox finds no provider
            // and only gets the initial brush.
            if (PlaceholderHostDic.ContainsKey(type) && providerAction != null)
            {
                var provinder = PlaceholderHostDic[type];
                providerAction(provinder);
            }
        }

        public static void OnPlaceholderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Control;
            // Only the first change for a control creates a brush. Later changes reach the
            // TextBlock through its binding.
            if (control != null && !ControlBrushes.ContainsKey(control))
            {
                var visualBrush = CreatePlaceholder(control);
                control.Background = visualBrush;
                ControlBrushes.Add(control, visualBrush);
                // The provider then checks the current content and may replace the brush just set
                // with null.
                DoOnControl(control, p => p.OnPlaceholderChanged(control));

                // These subscriptions are made once per registration and are removed together in
                // control_Unloaded.
                control.Unloaded += control_Unloaded;
                control.GotFocus += control_GotFocus;
                control.LostFocus += control_LostFocus;
            }
        }

        private static void control_Unloaded(object sender, RoutedEventArgs e)
        {
            var control = sender as Control;
            if (control != null && ControlBrushes.ContainsKey(control))
            {
                // Removing the entry lets the ContainsKey guard in OnPlaceholderChanged pass
                // again.
                ControlBrushes.Remove(control);
                DoOnControl(control, p => p.OnUnload(control));

                // Once the entry is gone, the control gets a brush again when it is loaded again
                // or its placeholder value next changes.
                control.Unloaded -= control_Unloaded;
                control.GotFocus -= control_GotFocus;
                control.LostFocus -= control_LostFocus;
                control.Loaded += control_Loaded;
            }
        }

        private static void control_Loaded(object sender, RoutedEventArgs e)
        {
            var control = sender as Control;
            if (control != null)
            {
                control.Loaded -= control_Loaded;
                // Default event args are enough because OnPlaceholderChanged reads only the
                // control, not the old or new value.
                OnPlaceholderChanged(control, new DependencyPropertyChangedEventArgs());
            }
        }

        private static void control_LostFocus(object sender, RoutedEventArgs e)
        {
            var control = sender as Control;
            DoOnControl(control, p => p.OnLostFocus(control));
        }

        private static void control_GotFocus(object sender, RoutedEventArgs e)
        {
            var control = sender as Control;
            if (control != null)
            {
                // The hint is hidden while the control has focus, whatever its content. LostFocus
                // asks the provider to restore it if the content is empty.
                control.Background = null;
            }
        }
    }

    abstract class PlaceholderProviderBase
    {
        public Func<Control, Brush> GetPlaceholderBrush { get; set; }


        public abstract void OnPlaceholderChanged(Control control);

        public abstract void OnUnload(Control control);
        public abstract void OnLostFocus(Control control);

        public static void RefershPlaceholder<T>(PlaceholderProviderBase placeholderProviderBase, T control,
            Func<T, bool> usePlaceholderJudge) where T : Control
        {
            // Does nothing when the provider or its brush lookup is missing.
            if (placeholderProviderBase != null && placeholderProviderBase.GetPlaceholderBrush != null)
            {
                var placeholderBrush = placeholderProviderBase.GetPlaceholderBrush(control);
                // With no judge, the placeholder is always shown.
                bool usePlaceholder = true;
                if (usePlaceholderJudge != null)
                {
                    usePlaceholder = usePlaceholderJudge(control);
                }
                control.Background = usePlaceholder ? placeholderBrush : null;
            }
        }

        
    }

    class TextBoxPlaceholderProvider : PlaceholderProviderBase
    {
        public override void OnPlaceholderChanged(Control control)
        {
            var txt = control as TextBox;
            if (txt != null)
            {
                // Removing the handler before adding it keeps a single subscription when this runs
                // again for the same box. One provider instance serves every TextBox, so the
                // handler works from its sender.
                txt.TextChanged -= txt_TextChanged;
                txt.TextChanged += txt_TextChanged;
                // Empty or null Text shows the brush; any text sets Background to null.
                RefershPlaceholder(this, txt, p => string.IsNullOrEmpty(p.Text));
            }
        }

        public override void OnUnload(Control control)
        {
            var txt = control as TextBox;
            if (txt != null)
            {
                txt.TextChanged -= txt_TextChanged;
            }
        }

        public override void OnLostFocus(Control control)
        {
            if (control is TextBox)
            {
                RefershPlaceholder(this, control as TextBox, p => string.IsNullOrEmpty(p.Text));
            }
        }

        void txt_TextChanged(object sender, TextChangedEventArgs e)
        {
            RefershPlaceholder(this, sender as TextBox, p => string.IsNullOrEmpty(p.Text));
        }
    }

    class PasswordBoxPlaceholderProvider : PlaceholderProviderBase
    {
        public override void OnPlaceholderChanged(Control control)
        {
            var passwordBox = control as PasswordBox;
            if (passwordBox != null)
            {
                // Same pattern as the TextBox provider, but emptiness is judged by Password
                // instead of Text.
                passwordBox.PasswordChanged -= passwordBox_PasswordChanged;
                passwordBox.PasswordChanged += passwordBox_PasswordChanged;
                RefershPlaceholder(this, passwordBox, p => string.IsNullOrEmpty(p.Password));
            }
        }

        public override void OnUnload(Control control)
        {
            var passwordBox = control as PasswordBox;
            if (passwordBox != null)
            {
                passwordBox.PasswordChanged -= passwordBox_PasswordChanged;
            }
        }

        public override void OnLostFocus(Control control)
        {
            if (control is PasswordBox)
            {
                RefershPlaceholder(this, control as PasswordBox, p => string.IsNullOrEmpty(p.Password));
            }
        }

        void passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            RefershPlaceholder(this, sender as PasswordBox, p => string.IsNullOrEmpty(p.Password));
        }
    }
}
