/*
 * Lays its children out in row-major order in equal-width columns. Measure gives each child one
 * cell's width, then sums the rows' heights. Arrange sets each child to its row's full height.
 * Rows reads the children's DesiredSize, so it is only correct after they have been measured.
 */
using System.Windows;
using System.Windows.Controls;

namespace MeldaFen;

/// <summary>Cells in rows of equal columns: every cell as wide as the others, every row as tall
/// as its tallest cell, the gaps between them fixed.</summary>
internal sealed class EvenGrid : Panel
{
    int _columns = 1;
    double _columnGap;
    double _rowGap;

    public int Columns { get => _columns; set { _columns = Math.Max(1, value); InvalidateMeasure(); } }
    public double ColumnGap { get => _columnGap; set { _columnGap = value; InvalidateMeasure(); } }
    public double RowGap { get => _rowGap; set { _rowGap = value; InvalidateMeasure(); } }

    /// <summary>
    /// One column's width once the gaps are taken out. For example, a width of 300 with 3 columns
    /// and a gap of 10 gives (300 − 20) / 3 ≈ 93.3. The result never goes below 0.
    /// </summary>
    double Cell(double width) => Math.Max(0, (width - _columnGap * (_columns - 1)) / _columns);

    protected override Size MeasureOverride(Size available)
    {
        // With unbounded width each child is measured at its natural width, and the panel asks for
        // the widest child times the column count, plus the gaps.
        double cell = double.IsInfinity(available.Width) ? double.PositiveInfinity : Cell(available.Width);
        double widest = 0;
        foreach (UIElement child in InternalChildren)
        {
            child.Measure(new Size(cell, double.PositiveInfinity));
            widest = Math.Max(widest, child.DesiredSize.Width);
        }
        double width = double.IsInfinity(cell) ? widest * _columns + _columnGap * (_columns - 1) : available.Width;
        return new Size(width, Rows().Sum() + _rowGap * Math.Max(0, Rows().Count - 1));
    }

    protected override Size ArrangeOverride(Size final)
    {
        double cell = Cell(final.Width);
        List<double> rows = Rows();
        double y = 0;
        for (int i = 0; i < InternalChildren.Count; i++)
        {
            int row = i / _columns, column = i % _columns;
            // Moving to a new row adds the row above's height and the row gap.
            if (column == 0 && row > 0) y += rows[row - 1] + _rowGap;
            InternalChildren[i].Arrange(new Rect(column * (cell + _columnGap), y, cell, rows[row]));
        }
        return final;
    }

    /// <summary>Each row's height: its tallest cell.</summary>
    List<double> Rows()
    {
        List<double> rows = [];
        for (int i = 0; i < InternalChildren.Count; i++)
        {
            if (i % _columns == 0) rows.Add(0);
            rows[^1] = Math.Max(rows[^1], InternalChildren[i].DesiredSize.Height);
        }
        return rows;
    }
}
