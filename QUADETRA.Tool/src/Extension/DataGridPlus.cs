/*
 * Finds the row and cell containers of a WPF DataGrid by index. ContainerFromIndex returns null
 * for items whose containers are not generated, so GetRow retries after UpdateLayout and
 * ScrollIntoView, and GetCell retries after scrolling the column into view. GetCell finds the
 * cells presenter inside the row with a depth-first visual tree search.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace LorveZo.Tool.Extension
{
    public static class DataGridPlus
    {
        /// <summary>
        /// Gets the cell.
        /// </summary>
        public static DataGridCell GetCell(this DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            // Looking up the row may scroll the grid; if no row is found, the method returns null.
            var rowContainer = dataGrid.GetRow(rowIndex);

            if (rowContainer != null)
            {
                var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);

                // A null cell means the column's container is not generated yet; scrolling to that
                // row and column and asking the generator again gives it a second chance, and the
                // result can still be null.
                if (cell == null)
                {
                    dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[columnIndex]);
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                }

                return cell;
            }

            return null;
        }

        /// <summary>
        /// Gets the row.
        /// </summary>
        public static DataGridRow GetRow(this DataGrid dataGrid, int rowIndex)
        {
            var rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);

            if (rowContainer == null)
            {
                dataGrid.UpdateLayout();
                // Scrolling the item into view lets the grid generate its row so the second lookup
                // can find it; rowIndex must be valid for Items or the indexer throws.
                dataGrid.ScrollIntoView(dataGrid.Items[rowIndex]);
                rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            }

            return rowContainer;
        }

        /// <summary>
        /// Depth-first search: each child is tested and then its whole subtree before the next
        /// sibling, and the first match ends the loop; null is returned when nothing matches.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            var child = default(T);
            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (var i = 0; i < numVisuals; i++)
            {
                var childVisual = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = childVisual as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(childVisual);
                }
                if (child != null)
                {
                    break;
                }
            }

            return child;
        }
    }
}
