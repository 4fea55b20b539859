/*
 * Imitates transparency for a panel laid over other controls. After the normal background paint,
 * each visible sibling that lies behind it in z-order and overlaps it is rendered to a bitmap and
 * drawn under it. The panel adds itself to a designer container and double-buffers to limit
 * flicker.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace update2
{
    /// <summary>
    /// 뒤에 있는 컨트롤(배경 그림)이 비치는 투명 패널 (클릭 영역, 회사 정보 표시)
    /// </summary>
    public class TransPanel : Panel
    {
        public TransPanel(IContainer container)
        {
            container.Add(this);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (this.Parent == null)
            {
                return;
            }
            // 아래쪽(뒤)에 겹친 형제 컨트롤을 뒤에서부터 그린다
            for (int i = this.Parent.Controls.Count - 1; i > this.Parent.Controls.GetChildIndex(this); i--)
            {
                Control behind = this.Parent.Controls[i];
                if (!behind.Visible || !behind.Bounds.IntersectsWith(this.Bounds))
                {
                    continue;
                }
                using (Bitmap bmp = new Bitmap(behind.Width, behind.Height))
                {
                    behind.DrawToBitmap(bmp, new Rectangle(Point.Empty, behind.Size));
                    // Sibling bounds are in the parent's coordinates, so subtracting this panel's
                    // position places the image. For example, a sibling at (0,0) under a panel at
                    // (30,20) is drawn at (-30,-20).
                    e.Graphics.DrawImage(bmp, behind.Left - this.Left, behind.Top - this.Top);
                }
            }
        }
    }
}
