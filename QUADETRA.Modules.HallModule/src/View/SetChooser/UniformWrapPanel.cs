/*
 * Lays children out in cells as wide as the available width divided by Rows. In vertical mode they
 * form columns of Columns children, grouped into blocks of Rows columns. In horizontal mode they
 * form rows of Rows children. Measure mirrors the arrange pass's grouping to report a height, both
 * passes measure every child with the same cell size, and IndexCanBeMod marks the last child of
 * each column, row or block.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WpfClient.Modules.HallModule.View.SetChooser {
    public class UniformWrapPanel : Panel {
        /// <summary>
        /// Both counts default to 5 and 3 and pass through the validator, so SetValue rejects zero
        /// or negative values with an exception before they reach the divisions and modulo below;
        /// any change re-runs measure.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(Int32), typeof(UniformWrapPanel), new FrameworkPropertyMetadata(5, FrameworkPropertyMetadataOptions.AffectsMeasure), new ValidateValueCallback(ValidateGreatterThanZero));
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows", typeof(Int32), typeof(UniformWrapPanel), new FrameworkPropertyMetadata(3, FrameworkPropertyMetadataOptions.AffectsMeasure), new ValidateValueCallback(ValidateGreatterThanZero));
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(UniformWrapPanel), new FrameworkPropertyMetadata(Orientation.Vertical, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public Int32 Columns {
            get { return (Int32)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public Int32 Rows {
            get { return (Int32)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        public Orientation Orientation {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint) {
            Double totalWidth = 0, totalHeight = 0;
            Int32 count = InternalChildren.Count;

            if (Orientation == Orientation.Vertical) {
                // Each child gets a cell as wide as the available width split by Rows, with
                // unlimited height.
                Size size = new Size(constraint.Width / this.Rows, Double.PositiveInfinity);
                Double height = 0, maxWidth = 0;

                for (Int32 i = 0; i < count; i++) {
                    UIElement element = InternalChildren[i];
                    element.Measure(size);
                    Size desiredSize = element.DesiredSize;

                    height += desiredSize.Height;

                    // With Columns 5, a column ends at index 4, 9, 14 and so on, and the tallest
                    // finished column is kept; the i != 0 test only matters when the modulus is 1.
                    if (i != 0 && IndexCanBeMod(i, this.Columns)) {
                        maxWidth = Math.Max(maxWidth, height);

                        // Once Rows columns are filled (index 14 for 5 by 3), the tallest column
                        // of that block is added as the block's height.
                        if (IndexCanBeMod(i, this.Columns * this.Rows)) {
                            totalHeight += maxWidth;
                            maxWidth = 0;
                        }

                        height = 0;
                    }
                }

                // Folds in a final partial column so that trailing children still count toward the
                // height.
                maxWidth = Math.Max(maxWidth, height);
                totalHeight += maxWidth;
            } else if (Orientation == Orientation.Horizontal) {
                // Follows the same row advance as the arrange pass and reports the lowest child edge.
                Size size = new Size(constraint.Width / this.Rows, Double.PositiveInfinity);
                Double y = 0, maxHeight = 0;

                for (Int32 i = 0; i < count; i++) {
                    UIElement element = InternalChildren[i];
                    element.Measure(size);
                    Size desiredSize = element.DesiredSize;

                    totalHeight = Math.Max(totalHeight, y + desiredSize.Height);

                    // With Rows 3 and heights 40, 50, 30, 60, the row ends at index 2 and y
                    // becomes 30, the running maximum of row-ending heights, which is never reset.
                    // The fourth child's bottom at 90 then becomes the height.
                    if (i != 0 && IndexCanBeMod(i, this.Rows)) {
                        maxHeight = Math.Max(maxHeight, desiredSize.Height);
                        y += maxHeight;
                    }
                }
            }

            // totalWidth is still zero here, so the panel asks for the whole available width.
            totalWidth = Math.Max(totalWidth, constraint.Width);
            return new Size(totalWidth, totalHeight);
        }

        protected override Size ArrangeOverride(Size arrangeSize) {
            Double x = 0, y = 0;
            Double width = arrangeSize.Width / this.Rows;
            Size size = new Size(width, Double.PositiveInfinity);
            Int32 count = InternalChildren.Count;

            if (Orientation == Orientation.Vertical) {
                Double startX = 0, totalHeight = 0, maxWidth = 0;

                for (Int32 i = 0; i < count; i++) {
                    UIElement element = InternalChildren[i];
                    element.Measure(size);
                    Size desiredSize = element.DesiredSize;

                    // startX holds the vertical offset of the current block, x picks the column,
                    // and y is the position within that column.
                    element.Arrange(new Rect(new Point(x, startX + y), desiredSize));

                    maxWidth += desiredSize.Height;

                    if (i != 0 && IndexCanBeMod(i, this.Columns)) {
                        // totalHeight is not reset between blocks, so it holds the tallest column
                        // finished so far, and each new block starts that far lower.
                        totalHeight = Math.Max(totalHeight, maxWidth);
                        x += width;
                        y = 0;
                        maxWidth = 0;

                        if (IndexCanBeMod(i, this.Columns * this.Rows)) {
                            startX += totalHeight;
                            x = 0;
                        }
                    } else {
                        y += desiredSize.Height;
                    }
                }
            }

            if (Orientation == Orientation.Horizontal) {
                Double startY = 0, maxHeight = 0;

                for (Int32 i = 0; i < count; i++) {
                    UIElement element = InternalChildren[i];
                    element.Measure(size);
                    Size desiredSize = element.DesiredSize;

                    element.Arrange(new Rect(new Point(x, startY + y), desiredSize));

                    // After every Rows children the cursor returns to the left and moves down by
                    // the running tallest row-ending child, matching the measure pass.
                    if (i != 0 && IndexCanBeMod(i, this.Rows)) {
                        maxHeight = Math.Max(maxHeight, desiredSize.Height);
                        x = 0;
                        y += maxHeight;
                    } else {
                        x += width;
                    }
                }
            }

            return arrangeSize;
        }

        private static Boolean ValidateGreatterThanZero(Object o) {
            return GreatterThanZero((Int32)o);
        }

        private static Boolean GreatterThanZero(Int32 value) {
            return value > 0;
        }

        private static Boolean IndexCanBeMod(Int32 index, Int32 mod) {
            // True for the last index of each group of mod; with mod 5 that is 4, 9, 14.
            return index % mod == (mod - 1);
        }
    }
}
