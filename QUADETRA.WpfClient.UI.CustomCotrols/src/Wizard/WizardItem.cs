/*
 * Defines one page of a wizard as a content control. Each page carries its own title, description
 * and icon, references to a previous and a next page, a per-button visibility for back, next,
 * finish, cancel and help, and nullable flags that say whether each of those actions is allowed. A
 * change to any of the five Can… flags makes WPF re-query command availability, so command-bound
 * buttons refresh. WizardButtonVisibilityConverter resolves the per-button values, and Inherit
 * defers to a coordinating visibility. Loading the page raises the bubbling Enter event and
 * unloading it raises Leave, so an ancestor can react when a page is shown or removed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace LorveZo.WpfClient.UI.CustomCotrols.Wizard
{
    /// <summary>
    /// 向导组件模组
    /// </summary>
    public class WizardItem : ContentControl
    {
        #region 依赖属性

        #region 后退按钮可见性属性

        /// <summary>
        /// 后退按钮可见性
        /// </summary>
        public static readonly DependencyProperty BackButtonVisibilityProperty = DependencyProperty.Register("BackButtonVisibility", typeof(WizardButtonVisibility), typeof(WizardItem), new UIPropertyMetadata(WizardButtonVisibility.Inherit));
        /// <summary>
        /// 后退按钮可见性
        /// </summary>
        public WizardButtonVisibility BackButtonVisibility
        {
            // Defaults to Inherit, which WizardButtonVisibilityConverter turns into whatever
            // visibility its first input supplies instead of fixing one at the page level.
            get { return (WizardButtonVisibility)GetValue(BackButtonVisibilityProperty); }
            set { SetValue(BackButtonVisibilityProperty, value); }
        }

        #endregion

        #region 是否可取消属性

        /// <summary>
        /// 是否可取消
        /// </summary>
        public static readonly DependencyProperty CanCancelProperty = DependencyProperty.Register("CanCancel", typeof(bool?), typeof(WizardItem), new UIPropertyMetadata());
        /// <summary>
        /// 是否可取消
        /// </summary>
        public bool? CanCancel
        {
            // Registered with no default value, so this reads null until set; null stays distinct
            // from false, and the meaning of null is left to whatever reads it.
            get { return (bool?)GetValue(CanCancelProperty); }
            set { SetValue(CanCancelProperty, value); }
        }

        #endregion

        #region 取消按钮可见性属性

        /// <summary>
        /// 取消按钮可见性
        /// </summary>
        public static readonly DependencyProperty CancelButtonVisibilityProperty = DependencyProperty.Register("CancelButtonVisibility", typeof(WizardButtonVisibility), typeof(WizardItem), new UIPropertyMetadata(WizardButtonVisibility.Inherit));
        /// <summary>
        /// 取消按钮可见性
        /// </summary>
        public WizardButtonVisibility CancelButtonVisibility
        {
            // Defaults to Inherit like the other button visibilities; Collapsed removes the button
            // from layout, while Hidden keeps its space.
            get { return (WizardButtonVisibility)GetValue(CancelButtonVisibilityProperty); }
            set { SetValue(CancelButtonVisibilityProperty, value); }
        }

        #endregion

        #region 是否可完成属性

        /// <summary>
        /// 是否可完成
        /// </summary>
        public static readonly DependencyProperty CanFinishProperty = DependencyProperty.Register("CanFinish", typeof(bool?), typeof(WizardItem), new UIPropertyMetadata());
        /// <summary>
        /// 是否可完成
        /// </summary>
        public bool? CanFinish
        {
            // Null by default; changing it, like the other four Can… flags, goes through
            // OnPropertyChanged and asks command sources to re-check CanExecute.
            get { return (bool?)GetValue(CanFinishProperty); }
            set { SetValue(CanFinishProperty, value); }
        }

        #endregion

        #region 是否可帮助属性

        /// <summary>
        /// 是否可帮助
        /// </summary>
        public static readonly DependencyProperty CanHelpProperty = DependencyProperty.Register("CanHelp", typeof(bool?), typeof(WizardItem), new UIPropertyMetadata());
        /// <summary>
        /// 是否可帮助
        /// </summary>
        public bool? CanHelp
        {
            // Also nullable with a null default, and watched for changes in the same way as the
            // other Can… flags.
            get { return (bool?)GetValue(CanHelpProperty); }
            set { SetValue(CanHelpProperty, value); }
        }

        #endregion

        #region 是否可选择下一步属性

        /// <summary>
        /// 是否可选择下一步
        /// </summary>
        public static readonly DependencyProperty CanSelectNextProperty = DependencyProperty.Register("CanSelectNext", typeof(bool?), typeof(WizardItem), new UIPropertyMetadata());
        /// <summary>
        /// 是否可选择下一步
        /// </summary>
        public bool? CanSelectNext
        {
            // CanSelectNext and CanSelectPrevious default to null as well, so a page that never
            // sets them does not itself forbid moving in either direction.
            get { return (bool?)GetValue(CanSelectNextProperty); }
            set { SetValue(CanSelectNextProperty, value); }
        }

        #endregion

        #region 是否可选择上一步属性

        /// <summary>
        /// 是否可选择上一步
        /// </summary>
        public static readonly DependencyProperty CanSelectPreviousProperty = DependencyProperty.Register("CanSelectPrevious", typeof(bool?), typeof(WizardItem), new UIPropertyMetadata());
        /// <summary>
        /// 是否可选择上一步
        /// </summary>
        public bool? CanSelectPrevious
        {
            get { return (bool?)GetValue(CanSelectPreviousProperty); }
            set { SetValue(CanSelectPreviousProperty, value); }
        }

        #endregion

        #region 完成按钮可见性属性

        /// <summary>
        /// 完成按钮可见性
        /// </summary>
        public static readonly DependencyProperty FinishButtonVisibilityProperty = DependencyProperty.Register("FinishButtonVisibility", typeof(WizardButtonVisibility), typeof(WizardItem), new UIPropertyMetadata(WizardButtonVisibility.Inherit));
        /// <summary>
        /// 完成按钮可见性
        /// </summary>
        public WizardButtonVisibility FinishButtonVisibility
        {
            // Defaults to Inherit; setting Visible or Hidden here overrides the coordinating
            // visibility for this page only.
            get { return (WizardButtonVisibility)GetValue(FinishButtonVisibilityProperty); }
            set { SetValue(FinishButtonVisibilityProperty, value); }
        }

        #endregion

        #region 帮助按钮可见性属性

        /// <summary>
        /// 帮助按钮可见性
        /// </summary>
        public static readonly DependencyProperty HelpButtonVisibilityProperty = DependencyProperty.Register("HelpButtonVisibility", typeof(WizardButtonVisibility), typeof(WizardItem), new UIPropertyMetadata(WizardButtonVisibility.Inherit));
        /// <summary>
        /// 帮助按钮可见性
        /// </summary>
        public WizardButtonVisibility HelpButtonVisibility
        {
            // Defaults to Inherit; with Collapsed the help button is resolved to Collapsed
            // whatever the coordinator supplies.
            get { return (WizardButtonVisibility)GetValue(HelpButtonVisibilityProperty); }
            set { SetValue(HelpButtonVisibilityProperty, value); }
        }

        #endregion

        #region 下一步可见性属性

        /// <summary>
        /// 下一步可见性
        /// </summary>
        public static readonly DependencyProperty NextButtonVisibilityProperty = DependencyProperty.Register("NextButtonVisibility", typeof(WizardButtonVisibility), typeof(WizardItem), new UIPropertyMetadata(WizardButtonVisibility.Inherit));
        /// <summary>
        /// 下一步可见性
        /// </summary>
        public WizardButtonVisibility NextButtonVisibility
        {
            // Defaults to Inherit, so this page follows the coordinating visibility for the next
            // button unless it is set explicitly.
            get { return (WizardButtonVisibility)GetValue(NextButtonVisibilityProperty); }
            set { SetValue(NextButtonVisibilityProperty, value); }
        }

        #endregion

        #region 下一个向导项属性

        /// <summary>
        /// 下一个向导项
        /// </summary>
        public static readonly DependencyProperty NextItemProperty = DependencyProperty.Register("NextItem", typeof(WizardItem), typeof(WizardItem), new UIPropertyMetadata());
        /// <summary>
        /// 下一个向导项
        /// </summary>
        public WizardItem NextItem
        {
            // This only stores the reference: nothing in this class follows NextItem or
            // PreviousItem, so the page order is whatever the consumer links here, and null is
            // allowed.
            get { return (WizardItem)GetValue(NextItemProperty); }
            set { SetValue(NextItemProperty, value); }
        }

        #endregion

        #region 上一个向导项属性

        /// <summary>
        /// 上一个向导项
        /// </summary>
        public static readonly DependencyProperty PreviousItemProperty = DependencyProperty.Register("PreviousItem", typeof(WizardItem), typeof(WizardItem), new UIPropertyMetadata());
        /// <summary>
        /// 上一个向导项
        /// </summary>
        public WizardItem PreviousItem
        {
            // Null by default; an unlinked first page simply has no previous item.
            get { return (WizardItem)GetValue(PreviousItemProperty); }
            set { SetValue(PreviousItemProperty, value); }
        }
        #endregion

        #region 标题属性

        /// <summary>
        /// 标题
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(WizardItem));
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            // Registered without metadata, so Title and Description default to null rather than to
            // an empty string.
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        #endregion

        #region 图标属性

        /// <summary>
        /// 图标
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(WizardItem), new UIPropertyMetadata());
        /// <summary>
        /// 图标
        /// </summary>
        public ImageSource Icon
        {
            // Null by default, so a page shows no icon until one is set.
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        #endregion

        #region 描述属性

        /// <summary>
        /// 描述
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(WizardItem));
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        #endregion

        #region 是否通过

        /// <summary>
        /// 是否通过
        /// </summary>
        public static readonly DependencyProperty IsPassProperty = DependencyProperty.Register("IsPass", typeof(bool), typeof(WizardItem), new PropertyMetadata(false));
        /// <summary>
        /// 是否通过
        /// </summary>
        public bool IsPass
        {
            // Defaults to false and, unlike the Can… flags, is neither nullable nor watched by
            // OnPropertyChanged, so setting it causes no command requery.
            get { return (bool)GetValue(IsPassProperty); }
            set { SetValue(IsPassProperty, value); }
        }

        #endregion

        #endregion

        static WizardItem()
        {
            // Points the default style key at WizardItem so WPF looks up a theme style keyed by
            // this type; without this override the page would use ContentControl's default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardItem), new FrameworkPropertyMetadata(typeof(WizardItem)));
        }

        /// <summary>
        /// 向导组件模组实例化
        /// </summary>
        public WizardItem()
            : base()
        {
            // Loaded and Unloaded are hooked in the constructor, so every instance raises Enter
            // and Leave without the consumer subscribing to anything.
            this.Loaded += new RoutedEventHandler(Wizard_Loaded);
            this.Unloaded += new RoutedEventHandler(Wizard_Unloaded);
        }

        /// <summary>
        /// 重写属性变改事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base call runs first, so normal dependency property handling finishes before the
            // requery is requested.
            base.OnPropertyChanged(e);
            // Matching is by the registered name string, so renaming one of the five registrations
            // without updating this list silently stops its requery; the visibility, item and text
            // properties are deliberately not in the list.
            if (e.Property.Name == "CanSelectNext" || e.Property.Name == "CanHelp" || e.Property.Name == "CanFinish" || e.Property.Name == "CanCancel" || e.Property.Name == "CanSelectPrevious")
            {
                // Asks CommandManager to raise RequerySuggested, so command sources re-evaluate
                // CanExecute; for example, a Next button re-checks itself after CanSelectNext
                // changes from null to false.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        #region 事件

        /// <summary>
        /// 组件卸载
        /// </summary>
        /// <param name="sender">参数</param>
        /// <param name="e">参数</param>
        private void Wizard_Unloaded(object sender, RoutedEventArgs e)
        {
            // Leave is raised on every unload, with this page as the source, and it bubbles to
            // ancestors.
            this.RaiseEvent(new RoutedEventArgs(LeaveEvent, this));
        }

        /// <summary>
        /// 组件加载
        /// </summary>
        /// <param name="sender">参数</param>
        /// <param name="e">参数</param>
        private void Wizard_Loaded(object sender, RoutedEventArgs e)
        {
            // Enter is raised only if the page is visible when it loads, so a page that loads
            // while hidden later raises Leave with no matching Enter.
            if (this.IsVisible)
            {
                this.RaiseEvent(new RoutedEventArgs(EnterEvent, this));
            }
        }

        /// <summary>
        /// Enter事件
        /// </summary>
        public event RoutedEventHandler Enter
        {
            add
            {
                // Handlers go into the routed event store, so a handler here also receives Enter
                // events that bubble up from nested WizardItem pages.
                this.AddHandler(EnterEvent, value);
            }
            remove
            {
                // Removal must pass the same delegate that was added; a different delegate leaves
                // the original handler attached.
                this.RemoveHandler(EnterEvent, value);
            }
        }

        /// <summary>
        /// Enter事件
        /// </summary>
        public static readonly RoutedEvent EnterEvent = EventManager.RegisterRoutedEvent("Enter", RoutingStrategy.Bubble, typeof(EventHandler), typeof(WizardItem));

        /// <summary>
        /// Leave事件
        /// </summary>
        public event RoutedEventHandler Leave
        {
            add
            {
                // Leave uses the same routed store, so handlers see Leave from this page and from
                // any nested page beneath it.
                this.AddHandler(LeaveEvent, value);
            }
            remove
            {
                // Mirrors the Enter remove accessor: the routed store drops the handler only if
                // the same delegate is passed.
                this.RemoveHandler(LeaveEvent, value);
            }
        }

        /// <summary>
        /// Leave事件
        /// </summary>
        public static readonly RoutedEvent LeaveEvent = EventManager.RegisterRoutedEvent("Leave", RoutingStrategy.Bubble, typeof(EventHandler), typeof(WizardItem));

        #endregion
    }
}
