/*
 * Places Label children side by side in a control: each new label starts after a caller-given gap
 * to the right of the previous one. Every label fills the height between TopMargin and
 * BottomMargin, and callers read the labels back in the order they were added.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.CustomControls
{
    /// <summary>
    /// MFLabelGridのセルとして配置するコントロール。
    /// 複数のLabelコントロールをセルの上にその順番で並び、それらの間隔を空けたい時などに使う。
    /// </summary>
    public class MFLabelCell : Control
    {
        /// <summary>
        /// Running x position just past the right edge of the last added label. AddLabel reads it
        /// and advances it, and nothing resets it.
        /// </summary>
        private int _nextLabelLeft;
        private List<Control> _labels = new List<Control>();

        /// <summary>
        /// 最上部のマージン。最も左上に配置されるラベルの表示位置。
        /// </summary>
        public int TopMargin { get; set; }

        /// <summary>
        /// 最下部のマージン。
        /// </summary>
        public int BottomMargin { get; set; }

        /// <summary>
        /// 新しいMFLabelCellのインスタンスを初期化する。
        /// </summary>
        public MFLabelCell()
        {
            TopMargin = 8;
            BottomMargin = 4;
        }

        /// <summary>
        /// セルにラベルを追加する。横に並んでいる時は、最後に追加したラベルの右側に配置される。
        /// </summary>
        /// <param name="leftMargin">ラベル左側のマージン。</param>
        /// <param name="labelWidth">ラベルの幅。</param>
        public void AddLabel(int leftMargin, int labelWidth)
        {
            // Height is read at call time, so the cell's Height must be set before adding labels.
            // With Height 40 and the default margins, each label is 40 - 8 - 4 = 28 high.
            int labelHeight = this.Height - TopMargin - BottomMargin;
            int labelLeft = _nextLabelLeft + leftMargin;
            int labelTop = TopMargin;

            // Example: gaps 5 and 10 with widths 100 and 50 place the labels at x=5 and x=115,
            // leaving 165 as the next start.
            _nextLabelLeft += leftMargin + labelWidth;

            Label label = new Label();
            label.Location = new Point(labelLeft, labelTop);
            label.Size = new System.Drawing.Size(labelWidth, labelHeight);

            _labels.Add(label);
            base.Controls.Add(label);
        }

        /// <summary>
        /// 指定したインデックスのラベルを取得する。
        /// </summary>
        /// <param name="index">インデックス。</param>
        /// <returns>ラベル。</returns>
        public Label GetLabel(int index)
        {
            // The index follows AddLabel order; an index outside the list throws from the list
            // indexer.
            return _labels[index] as Label;
        }

        /// <summary>
        /// コントロールの再描画を行います。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
