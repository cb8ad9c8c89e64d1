/*
 * A panel that places its children along one horizontal line. The first child is centred on the
 * left edge, the last on the right edge, and any others are spaced evenly between them, each
 * centred on its point. Measuring splits the width left after the horizontal margins equally among
 * the children and reports the sum of their desired widths.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class LineSegmentPanel : Panel
    {
        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            double width = 0;

            Size thisConstraint = new Size(constraint.Width - this.Margin.Left - this.Margin.Right, constraint.Height);
            // With no children the divisor is zero, but the loop below then measures nothing, so
            // width stays 0.
            Size childConstraint = new Size(thisConstraint.Width / InternalChildren.Count, constraint.Height);

            foreach (UIElement child in this.Children)
            {
                child.Measure(childConstraint);
                Size sizeRequested = child.DesiredSize;
                width += sizeRequested.Width;
            }
            // The reported height is 0 whatever height the children want.
            return new Size(width, 0);
        }

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size arrangeSize)
        {
            int max = InternalChildren.Count;
            if (max > 0)
            {
                //fist one
                UIElement first = InternalChildren[0];
                // A negative x puts the first child's centre at x = 0, so its left half extends
                // past the panel's edge.
                first.Arrange(new Rect(new Point(-first.DesiredSize.Width / 2, 0), first.DesiredSize));
                //last one:
                if (max > 1)
                {
                    UIElement last = InternalChildren[max - 1];
                    // For example, a width of 300 and a last child 40 wide give x = 280, so the
                    // child's centre sits at 300.
                    double lastOffset = arrangeSize.Width - last.DesiredSize.Width / 2;
                    last.Arrange(new Rect(new Point(lastOffset, 0), last.DesiredSize));
                }
                //middle
                int middle = max - 2;
                if (middle > 0)
                {
                    // For example, 5 children in a width of 400 give middle = 3 and space = 100,
                    // so the inner children are centred at 100, 200 and 300. Together with the
                    // first child at 0 and the last at 400, every gap is 100.
                    double space = arrangeSize.Width / (middle + 1);
                    for (int i = 0; i < middle; i++)
                    {
                        UIElement cur = InternalChildren[i + 1];
                        double x = space * (i + 1) - cur.DesiredSize.Width / 2;
                        cur.Arrange(new Rect(new Point(x, 0), cur.DesiredSize));
                    }
                }
            }
            return arrangeSize;
        }
    }
}
