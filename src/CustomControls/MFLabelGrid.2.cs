/*
 * Arranges MFLabelCell children in a jagged rows-by-columns array and sizes the grid to fit them.
 * Each column is as wide as its widest cell and each row as tall as its tallest. An optional
 * one-pixel line can sit on each row or column boundary. Changing RowCount or ColumnCount resizes
 * the cell array and the boundary flag arrays, then lays the grid out again. SetCell swaps child
 * controls, and rearrangeCell positions every cell and sets the grid's own Size. OnPaint repeats
 * the layout and then draws the lines with the same arithmetic, so each line falls in the pixel
 * reserved for it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MaskFit.CustomControls
{
    public class MFLabelGrid : Control
    {
        private int _columnCount = 1;
        public int ColumnCount 
        {
            get { return _columnCount; }
            set 
            {
                // rearrangeColumns receives the old count explicitly, and rearrangeCell runs after
                // the field update so it lays out with the new count.
                rearrangeColumns(_columnCount, value);
                _columnCount = value;
                rearrangeCell();
            }
        }

        private bool _ColorFlg = true;
        public bool ColorFlg
        {
            get { return _ColorFlg; }
            set { _ColorFlg = value; }
        }

        private int _rowCount = 1;
        public int RowCount
        {
            get { return _rowCount; }
            set 
            {
                rearrangeRows(_rowCount, value);
                _rowCount = value;
                rearrangeCell();
            }
        }

        /// <summary>
        /// Dirty flag checked by rearrangeCell, which does nothing while it is false. Structural
        /// changes set it and a finished layout clears it, so a cell that changes its own size is
        /// not picked up until something else sets the flag.
        /// </summary>
        private bool _needsRearrageCells = true;


        /// <summary>
        /// Starts as one row holding one empty slot, matching the default counts of 1 by 1.
        /// </summary>
        private MFLabelCell[][] cells = new MFLabelCell[][] { new MFLabelCell[1] };
        private int[] _widths;
        private int[] _heights;
        /// <summary>
        /// Boundary flags hold count+1 entries: entry i is the line above row i (or left of column
        /// i), and the last entry is the bottom (or right) edge.
        /// </summary>
        private bool[] _horizontalGrids = new bool[2];
        private bool[] _verticalGrids = new bool[2];

        public MFLabelGrid() 
            : base()
        {
        }
        /// <summary>
        /// Only Location is taken from the given control; the grid then replaces that control in
        /// its parent's Controls collection.
        /// </summary>
        public MFLabelGrid(Control control)
            : base()
        {
            Location = control.Location;
            if (control.Parent != null)
            {
                var parent = control.Parent;
                parent.Controls.Remove(control);
                parent.Controls.Add(this);
            }
        }

        private void rearrangeColumns(int oldColumnCount, int newColumnCount)
        {
            _needsRearrageCells = true;
            this.Invalidate();

            // When growing, each row gets a longer array with its old cells copied over; new slots
            // stay null.
            if (newColumnCount > oldColumnCount)
            {
                for (int i = 0; i < _rowCount; i++)
                {
                    MFLabelCell[] newCells = new MFLabelCell[newColumnCount];
                    for (int j = 0; j < oldColumnCount; j++)
                    {
                        newCells[j] = cells[i][j];
                    }
                    cells[i] = newCells;
                }
                bool[] newVerticalGrids = new bool[newColumnCount+1];
                // The old right-edge flag keeps its index, so it now lies between the old last
                // column and the first new one: going from 2 to 3 columns turns [a,b,c] into
                // [a,b,c,false].
                for (int j = 0; j < oldColumnCount+1; j++)
                {
                    newVerticalGrids[j] = _verticalGrids[j];
                }
                _verticalGrids = newVerticalGrids;
            }
            else if (newColumnCount < oldColumnCount)
            {
                for (int i = 0; i < _rowCount; i++)
                {
                    MFLabelCell[] newCells = new MFLabelCell[newColumnCount];
                    for (int j = 0; j < newColumnCount; j++)
                    {
                        newCells[j] = cells[i][j];
                    }
                    // Cells in dropped columns are removed from this control's children before the
                    // shorter row array replaces the old one.
                    for (int j = newColumnCount; j < oldColumnCount; j++)
                    {
                        if (cells[i][j] != null)
                        {
                            this.Controls.Remove(cells[i][j]);
                        }
                    }
                    cells[i] = newCells;
                }
                bool[] newVerticalGrids = new bool[newColumnCount+1];
                for (int j = 0; j < newColumnCount+1; j++)
                {
                    newVerticalGrids[j] = _verticalGrids[j];
                }
                _verticalGrids = newVerticalGrids;
            }
        }

        private void rearrangeRows(int oldRowCount, int newRowCount)
        {
            _needsRearrageCells = true;
            this.Invalidate();

            if (newRowCount > oldRowCount)
            {
                MFLabelCell[][] newCells = new MFLabelCell[newRowCount][];
                for (int i = 0; i < oldRowCount; i++)
                {
                    newCells[i] = cells[i];
                }
                for (int i = oldRowCount; i < newRowCount; i++)
                {
                    // New rows are sized by the current _columnCount, which stays valid because
                    // RowCount changes never touch columns.
                    newCells[i] = new MFLabelCell[_columnCount];
                }
                cells = newCells;
                bool[] newHorizontalGrids = new bool[newRowCount + 1];
                for (int i = 0; i < oldRowCount+1; i++)
                {
                    newHorizontalGrids[i] = _horizontalGrids[i];
                }
                _horizontalGrids = newHorizontalGrids;
            }
            else if (newRowCount < oldRowCount)
            {
                MFLabelCell[][] newCells = new MFLabelCell[newRowCount][];
                for (int i = 0; i < newRowCount; i++)
                {
                    newCells[i] = cells[i];
                }
                cells = newCells;
                bool[] newHorizontalGrids = new bool[newRowCount + 1];
                for (int i = 0; i < newRowCount + 1; i++)
                {
                    newHorizontalGrids[i] = _horizontalGrids[i];
                }
                _horizontalGrids = newHorizontalGrids;
            }
        }

        /// <summary>
        /// Returns null for an empty slot; out-of-range indices throw IndexOutOfRangeException with
        /// the bad index and the current count.
        /// </summary>
        public MFLabelCell GetCell(int row, int column)
        {
            if (column < 0 || column >= _columnCount)
            {
                throw new IndexOutOfRangeException("column=" + column + " (ColumnCount=" + ColumnCount + ")");
            }
            else if (row < 0 || row >= _rowCount)
            {
                throw new IndexOutOfRangeException("row=" + row + " (RowCount=" + RowCount + ")");
            }
            else
            {
                return cells[row][column];
            }
        }

        public void SetCell(int row, int column, MFLabelCell cell)
        {
            if (column < 0 || column >= _columnCount)
            {
                throw new IndexOutOfRangeException("column=" + column + " (ColumnCount=" + ColumnCount + ")");
            }
            else if (row < 0 || row >= _rowCount)
            {
                throw new IndexOutOfRangeException("row=" + row + " (RowCount=" + RowCount + ")");
            }
            else if (cells[row][column] != cell)
            {
                _needsRearrageCells = true;
                this.Invalidate();
                if (cells[row][column] != null)
                {
                    Controls.Remove(cells[row][column]);
                }
                cells[row][column] = cell;
                if (cell != null)
                {
                    Controls.Add(cell);
                }
            }
            // Runs even when nothing changed, but it is then a no-op because the dirty flag was
            // not set.
            rearrangeCell();
        }

        private void rearrangeCell()
        {
            if (_needsRearrageCells)
            {
                // calculate width & height
                _widths = new int[_columnCount];
                // An empty column gets width 0; rows are treated the same way below.
                for (int c = 0; c < _columnCount; c++)
                {
                    int width = 0;
                    for (int r = 0; r < _rowCount; r++)
                    {
                        MFLabelCell cell = cells[r][c];
                        if (cell != null && cell.Width > width)
                        {
                            width = cell.Width;
                        }
                    }
                    _widths[c] = width;
                }
                _heights = new int[_rowCount];
                for (int r = 0; r < _rowCount; r++)
                {
                    int height = 0;
                    for (int c = 0; c < _columnCount; c++)
                    {
                        MFLabelCell cell = cells[r][c];
                        if (cell != null && cell.Height > height)
                        {
                            height = cell.Height;
                        }
                    }
                    _heights[r] = height;
                }

                // arrange cells
                int y = 0;
                int width2 = 0;

                // Runs up to _rowCount inclusive so the bottom boundary flag is counted. With
                // heights 20 and 30 and all three flags on, the rows start at y = 1 and y = 22,
                // and the total height is 53.
                for (int r = 0; r <= _rowCount; r++)
                {

                    if (_horizontalGrids[r])
                    {
                        y++;
                    }
                    if (r < _rowCount)
                    {
                        int x = 0;
                        for (int c = 0; c <= _columnCount; c++)
                        {
                            // A shown vertical line takes one pixel before the column it precedes,
                            // mirroring the horizontal case.
                            if (_verticalGrids[c])
                            {
                                x++;
                            }
                            if (c < _columnCount)
                            {
                                MFLabelCell cell = cells[r][c];
                                if (cell != null)
                                {
                                    cell.Location = new Point(x, y);
                                }
                                x += _widths[c];
                            }
                        }
                        // Every row uses the same column widths, so the last row's x is the total
                        // width; with zero rows it stays 0.
                        width2 = x;
                        y += _heights[r];
                    }

                }

                // The grid resizes itself to its content, so any size set from outside is
                // overwritten at the next layout.
                Size = new Size(width2, y);

                _needsRearrageCells = false;
                this.Invalidate();

            }
        }


        public void SetHorizontalGrid(int row, bool showsGrid)
        {
            // Accepts row == RowCount to address the bottom edge; the same holds for columns
            // below.
            if (row < 0 || row > _rowCount)
            {
                throw new IndexOutOfRangeException("row=" + row + " (RowCount=" + RowCount + ")");
            }

            _horizontalGrids[row] = showsGrid;
            _needsRearrageCells = true;
            rearrangeCell();
        }


        public void SetVerticalGrid(int column, bool showsGrid)
        {
            if (column < 0 || column > _columnCount)
            {
                throw new IndexOutOfRangeException("column=" + column + " (ColumnCount=" + ColumnCount + ")");
            }

            _verticalGrids[column] = showsGrid;
            _needsRearrageCells = true;
            rearrangeCell();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Layout runs first so _heights and _widths match the current cells before lines are
            // drawn from them.
            rearrangeCell();
            base.OnPaint(e);

            Graphics g = e.Graphics;
            Pen pen = new Pen(Color.Black);
            // ColorFlg picks black lines when true and white ones when false.
            if (ColorFlg)
            {
                pen = new Pen(Color.Black);
            }
            else
            {
                pen = new Pen(Color.White);
            }
            int x1 = 0;
            int x2 = Width;
            int y = 0;
            // Same walk as the layout: each line is drawn at the current y and y then advances one
            // pixel, so lines sit in the gaps between rows and span the full width.
            for (int r = 0; r <= _rowCount; r++)
            {
                if (_horizontalGrids[r])
                {
                    g.DrawLine(pen, x1, y, x2, y);
                    y++;
                }
                if (r < _rowCount)
                {
                    y += _heights[r];
                }
            }
            int y1 = 0;
            int y2 = Height;
            int x = 0;
            // Vertical lines are placed the same way, each running the full height of the control.
            for (int c = 0; c <= _columnCount; c++)
            {
                if (_verticalGrids[c])
                {
                    g.DrawLine(pen, x, y1, x, y2);
                    x++;
                }
                if (c < _columnCount)
                {
                    x += _widths[c];
                }
            }
        }


    }
}
