/*
 * Attached to a window, this behavior shows the main window's template part named Part_GRID
 * whenever that window is activated, and hides it when the window starts closing. Both handlers
 * share one lookup, and any exception it raises is caught and discarded.
 */
namespace WpfClient.UI.Resources.Behaviour
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;

    public class ShowModeWindowBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Activated += this.AssociatedObject_Activated;
            this.AssociatedObject.Closing += this.AssociatedObject_Closing;
        }

        private void AssociatedObject_Closing(object sender, EventArgs e)
        {
            // Hidden keeps the grid's layout space reserved; the other window behavior collapses
            // it instead.
            this.SetBlackBackgroud(Visibility.Hidden);
        }

        private void AssociatedObject_Activated(object sender, EventArgs e)
        {
            this.SetBlackBackgroud(Visibility.Visible);
        }

        private void SetBlackBackgroud(Visibility visibility)
        {
            try
            {
                // FindName searches the main window's control template, not its content, so
                // Part_GRID must be named inside that template. An element that is not a Grid
                // gives null, and nothing changes.
                var part = Application.Current.MainWindow.Template.FindName("Part_GRID", Application.Current.MainWindow);
                Grid part_GRID = part as Grid;

                if (part_GRID != null)
                {
                    part_GRID.Visibility = visibility;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
