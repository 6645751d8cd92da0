/*
 * Lays out MFLabelCell children in a row-by-column table, sizing each column to its widest cell
 * and each row to its tallest. Wherever a grid line is switched on, it reserves a 1-pixel gap,
 * then resizes itself to fit. Every change to counts, cells or line flags sets _needsRearrageCells
 * and calls rearrangeCell, which recomputes positions only while that flag is set. OnPaint runs
 * the same layout first and then draws the enabled lines into the gaps it reserved, using the
 * cached column widths and row heights. ColorFlg picks between black and white lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.CustomControls
{
    /// <summary>
    /// ラベルを格子状に配置して表示するためのグリッド。TableLayoutPanelの代替。
    /// </summary>
    public class MFLabelGrid : Control
    {
        /// <summary>
        /// _columnCount and _rowCount always match the sizes of cells; the table starts as 1x1 with
        /// one empty slot.
        /// </summary>
        private int _columnCount = 1;
        public bool ColorFlg
        {
            get { return _ColorFlg; }
            set { _ColorFlg = value; }
        }
        /// <summary>
        /// true draws grid lines in black, false in white; read on every paint.
        /// </summary>
        private bool _ColorFlg = true;
        private int _rowCount = 1;
        /// <summary>
        /// Indexed as cells[row][column], and every row array has _columnCount entries. A null
        /// entry is an empty slot that adds no width or height.
        /// </summary>
        private MFLabelCell[][] cells = { new MFLabelCell[1] };

        /// <summary>
        /// One flag per line: _horizontalGrids[i] is the line above row i and its last entry the
        /// bottom edge, so it has RowCount + 1 entries. _verticalGrids has ColumnCount + 1 entries
        /// for the column lines the same way, and the initial length 2 fits the 1x1 start.
        /// </summary>
        private bool[] _horizontalGrids = new bool[2];
        private bool[] _verticalGrids = new bool[2];

        /// <summary>
        /// Starts true so the first layout or paint computes _widths and _heights before OnPaint
        /// reads them.
        /// </summary>
        private bool _needsRearrageCells = true;

        /// <summary>
        /// Per-column widths and per-row heights cached by rearrangeCell and reused by OnPaint to
        /// place the lines.
        /// </summary>
        private int[] _widths;
        private int[] _heights;

        /// <summary>
        /// 新しいMFLabelGridのインスタンスを初期化する。
        /// </summary>
        public MFLabelGrid()
        {

        }

        /// <summary>
        /// 置き換え対象のコントロールからインスタンスを初期化する。
        /// </summary>
        /// <param name="control">置き換え対象のコントロール。</param>
        public MFLabelGrid(Control control)
        {
            // Takes over the given control's position and parent slot by removing it from its
            // parent and adding this grid. Its Size is not copied, because rearrangeCell sets Size
            // from the cells.
            this.Location = control.Location;
            if (control.Parent != null)
            {
                var parent = control.Parent;
                parent.Controls.Remove(control);
                parent.Controls.Add(this);
            }
        }

        /// <summary>
        /// グリッドの列の数を取得または設定する。
        /// </summary>
        public int ColumnCount
        {
            get { return _columnCount; }
            set
            {
                // The arrays are resized while _columnCount still holds the old count, which
                // rearrangeColumns receives as its bound; only then is the new count stored and
                // the layout rerun.
                rearrangeColumns(_columnCount, value);
                _columnCount = value;
                rearrangeCell();
            }
        }

        /// <summary>
        /// グリッドの行の数を取得または設定する。
        /// </summary>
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
        /// Rebuilds every row array at the new length. Growing copies the old cells and leaves new
        /// slots null; shrinking removes the dropped cells from Controls. Example: going from 2 to
        /// 3 columns gives each row a null slot at [2]. _verticalGrids grows from 3 to 4 entries,
        /// and the old right-edge flag at index 2 now marks the line between columns 1 and 2.
        /// </summary>
        private void rearrangeColumns(int oldColumnCount, int newColumnCount)
        {
            _needsRearrageCells = true;
            this.Invalidate();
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
                bool[] segLines = new bool[newColumnCount + 1];
                // Copies oldColumnCount + 1 flags, all existing lines; the new right edge stays
                // false.
                for (int i = 0; i < oldColumnCount + 1; i++)
                {
                    segLines[i] = _verticalGrids[i];
                }
                _verticalGrids = segLines;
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
                    // Dropped cells leave Controls so they no longer show.
                    for (int j = newColumnCount; j < oldColumnCount; j++)
                    {
                        if (cells[i][j] != null)
                        {
                            this.Controls.Remove(cells[i][j]);
                        }
                    }
                    cells[i] = newCells;
                }
                bool[] segLines = new bool[newColumnCount + 1];
                for (int i = 0; i < newColumnCount + 1; i++)
                {
                    segLines[i] = _verticalGrids[i];
                }
                _verticalGrids = segLines;
            }
        }

        /// <summary>
        /// Growing keeps the existing row arrays and appends empty rows. Shrinking keeps the first
        /// newRowCount rows and the first newRowCount + 1 line flags.
        /// </summary>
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
                    // New rows use the current _columnCount so every row has the same length.
                    newCells[i] = new MFLabelCell[_columnCount];
                }
                cells = newCells;
                bool[] segLines = new bool[newRowCount + 1];
                for (int i = 0; i < oldRowCount + 1; i++)
                {
                    segLines[i] = _horizontalGrids[i];
                }
                _horizontalGrids = segLines;
            }
            else if (newRowCount < oldRowCount)
            {
                MFLabelCell[][] newCells = new MFLabelCell[newRowCount][];
                for (int i = 0; i < newRowCount; i++)
                {
                    newCells[i] = cells[i];
                }
                cells = newCells;
                bool[] segLines = new bool[newRowCount + 1];
                for (int i = 0; i < newRowCount + 1; i++)
                {
                    segLines[i] = _horizontalGrids[i];
                }
                _horizontalGrids = segLines;
            }
        }

        /// <summary>
        /// 指定した位置のセルを取得する。
        /// </summary>
        /// <param name="row">行。</param>
        /// <param name="column">列。</param>
        /// <returns>セル。</returns>
        public MFLabelCell GetCell(int row, int column)
        {
            // Both indexes are checked against the counts before the array is touched. The result
            // is null for an empty slot.
            if (column < 0 || column >= _columnCount)
            {
                throw new IndexOutOfRangeException("column=" + column + " (ColumnCount=" + this.ColumnCount + ")");
            }
            if (row < 0 || row >= _rowCount)
            {
                throw new IndexOutOfRangeException("row=" + row + " (RowCount=" + this.RowCount + ")");
            }

            return cells[row][column];
        }

        /// <summary>
        /// 指定した位置のセルを設定する。
        /// </summary>
        /// <param name="row">行。</param>
        /// <param name="column">列。</param>
        /// <param name="cell">セル。</param>
        public void SetCell(int row, int column, MFLabelCell cell)
        {
            if (column < 0 || column >= _columnCount)
            {
                throw new IndexOutOfRangeException("column=" + column + " (ColumnCount=" + this.ColumnCount + ")");
            }
            if (row < 0 || row >= _rowCount)
            {
                throw new IndexOutOfRangeException("row=" + row + " (RowCount=" + this.RowCount + ")");
            }
            // Nothing changes when the same instance is already in place. Otherwise the old cell
            // leaves Controls and the new one joins, and passing null just empties the slot.
            if (cells[row][column] != cell)
            {
                _needsRearrageCells = true;
                this.Invalidate();

                if (cells[row][column] != null)
                {
                    this.Controls.Remove(cells[row][column]);
                }
                cells[row][column] = cell;
                if (cell != null)
                {
                    this.Controls.Add(cell);
                }
            }
            rearrangeCell();
        }

        /// <summary>
        /// Three passes: widest cell per column, tallest cell per row, then placement. Each
        /// placement step adds 1 pixel before a row or column whose line flag is set. Example: with
        /// rows (50x20, 30x20) and (60x25, empty) and all lines on, widths are [60,30] and heights
        /// [20,25]. Cells land at x=1 and x=62, y=1 and y=22, and the grid becomes 93x48.
        /// </summary>
        private void rearrangeCell()
        {
            if (_needsRearrageCells)
            {

                _widths = new int[_columnCount];
                for (int i = 0; i < _columnCount; i++)
                {
                    int max = 0;
                    for (int j = 0; j < _rowCount; j++)
                    {
                        var cell = cells[j][i];
                        if (cell != null && cell.Width > max)
                        {
                            max = cell.Width;
                        }
                    }
                    _widths[i] = max;
                }

                _heights = new int[_rowCount];
                for (int i = 0; i < _rowCount; i++)
                {
                    int max = 0;
                    for (int j = 0; j < _columnCount; j++)
                    {
                        var cell = cells[i][j];
                        if (cell != null && cell.Height > max)
                        {
                            max = cell.Height;
                        }
                    }
                    _heights[i] = max;
                }

                // cursorLeft is reset for every row, so after the loop it holds the full width;
                // with zero rows it stays 0.
                int cursorLeft = 0;
                int cursorTop = 0;
                for (int i = 0; i <= _rowCount; i++)
                {
                    if (_horizontalGrids[i])
                    {
                        cursorTop += 1;
                    }
                    if (i < _rowCount)
                    {
                        cursorLeft = 0;
                        for (int j = 0; j <= _columnCount; j++)
                        {
                            if (_verticalGrids[j])
                            {
                                cursorLeft += 1;
                            }
                            if (j < _columnCount)
                            {
                                var cell = cells[i][j];
                                if (cell != null)
                                {
                                    cell.Location = new Point(cursorLeft, cursorTop);
                                }
                                cursorLeft += _widths[j];
                            }
                        }
                        cursorTop += _heights[i];
                    }
                }

                // The control sizes itself to its content, so an outside Size assignment lasts
                // only until the next layout.
                base.Size = new System.Drawing.Size(cursorLeft, cursorTop);

                // The flag is cleared before Invalidate so the repaint's call to rearrangeCell
                // does no extra layout.
                _needsRearrageCells = false;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 指定した行の上下に線を描画するかどうかを設定する。
        /// 0行目の上は表の上部、RowCount行目の下は表の下部にあたる。
        /// </summary>
        /// <param name="row">行。</param>
        /// <param name="showsGrid">線を描画する場合true。</param>
        public void SetHorizontalGrid(int row, bool showsGrid)
        {
            // row may equal RowCount for the bottom edge. Toggling a line moves every later row by
            // 1 pixel, so the layout is redone.
            if (row < 0 || row > _rowCount)
            {
                throw new IndexOutOfRangeException("row=" + row + " (RowCount=" + this.RowCount + ")");
            }

            _horizontalGrids[row] = showsGrid;
            _needsRearrageCells = true;

            rearrangeCell();
        }

        /// <summary>
        /// 指定した列の左右に線を描画するかどうかを設定する。
        /// 0列目の左は表の左端、ColmunCount列目の右は表の右端にあたる。
        /// </summary>
        /// <param name="column">列。</param>
        /// <param name="showsGrid">線を描画する場合true。</param>
        public void SetVerticalGrid(int column, bool showsGrid)
        {
            // column may equal ColumnCount for the right edge; as with rows, every later column
            // shifts by 1 pixel.
            if (column < 0 || column > _columnCount)
            {
                throw new IndexOutOfRangeException("column=" + column + " (ColumnCount=" + this.ColumnCount + ")");
            }

            _verticalGrids[column] = showsGrid;
            _needsRearrageCells = true;

            rearrangeCell();
        }

        /// <summary>
        /// コントロールの再描画を行う。
        /// </summary>
        /// <param name="e">PaintEventArgs。</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Layout runs first so _widths and _heights match the lines drawn below.
            rearrangeCell();

            base.OnPaint(e);

            var g = e.Graphics;
            //サイン文白ローカルはグリッド色を変える

            Pen gridPen = new Pen(Color.Black);
            if (ColorFlg == true)
            {
                gridPen = new Pen(Color.Black);
            }
            else
            {
                gridPen = new Pen(Color.White);
            }
            // Each enabled line is drawn at the current offset and the offset then advances by 1,
            // mirroring rearrangeCell. In the 93x48 example, horizontal lines fall at y=0, 21 and
            // 47, each spanning the full width.
            int x1 = 0;
            int x2 = base.Width;
            int top = 0;
            for (int row = 0; row <= _rowCount; row++)
            {
                if (_horizontalGrids[row])
                {
                    g.DrawLine(gridPen, x1, top, x2, top);
                    top += 1;
                }
                if (row < _rowCount)
                {
                    top += _heights[row];
                }
            }

            int y1 = 0;
            int y2 = base.Height;
            int left = 0;
            // Vertical lines follow the same walk over _widths; in the example they fall at x=0,
            // 61 and 92, each spanning the full height.
            for (int column = 0; column <= _columnCount; column++)
            {
                if (_verticalGrids[column])
                {
                    g.DrawLine(gridPen, left, y1, left, y2);
                    left += 1;
                }
                if (column < _columnCount)
                {
                    left += _widths[column];
                }
            }
        }
    }
}
