/*
 * Main MDI window. It calls GetToolInfo and ReadDbugInfo at start, keeps a log child open, opens
 * each tool window from its menu, and calls SaveDbugInfo and SerialPortClose on exit. Menu
 * handlers open modal dialogs inside using, or open MDI children through ShowChild, which keeps
 * one instance per form Name; SourceListForm is shown directly instead. The position helpers work
 * on "x,y,w,h" strings: PositionalCalculation pulls a saved origin back into the client area,
 * NeighborMovePoint snaps a child to a neighbour's edge, and GetChangeFormSize gives the size
 * change that matches that neighbour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DebugMonitor
{
    /// <summary>
    /// デバッグモニタのメイン（MDI 親）フォームです。
    /// 子フォームは静的メンバと Application.OpenForms["DBMparentForm"] を通してこのフォームを使います。
    /// </summary>
    public partial class DBMparentForm : Form
    {
        /// <summary>
        /// 吸着する距離（ピクセル）
        /// </summary>
        private const int iNeighborDistance_imm = 10;
        /// <summary>
        /// Trace data file name, joined to stDebugPath wherever it is used here.
        /// </summary>
        private const string stTraceViewFile_imm = "__Traceview_.info";

        public DBMparentForm()
        {
            InitializeComponent();
            GetToolInfo();
        }

        private void DBMparentForm_Load(object sender, EventArgs e)
        {
            // アプリケーションフォルダ（末尾に \ を付ける）
            stDBCurrentDirectory = Application.StartupPath + "\\";
            ReadDbugInfo();
            GetClientTop();

            // ログ表示は常に開いておく（各フォームが確認せずに LogView を呼ぶ）
            LoggingForm logForm = new LoggingForm();
            // MdiParent is set before Show so that the log opens inside this window.
            logForm.MdiParent = this;
            logForm.Show();
        }

        private void DBMparentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 子フォームのタイマーに終了を知らせる
            bFormClosedRequestFlag = true;
            SaveDbugInfo();
            SerialPortClose();
        }

        private void DBMparentForm_Move(object sender, EventArgs e)
        {
            // Only a normal window updates the saved bounds, so a minimized or maximized size is
            // not kept.
            if (WindowState == FormWindowState.Normal)
            {
                strDBMparentViewPoint = Left.ToString() + "," + Top.ToString() + "," + Width.ToString() + "," + Height.ToString();
            }
            // Moving the window moves the client area on screen, so its origin is recorded again.
            GetClientTop();
        }

        /// <summary>
        /// クライアント領域の左上（画面座標）を記録
        /// </summary>
        private void GetClientTop()
        {
            // ClientRectangle.Location is (0,0), so this gives the screen position of the client
            // area's top-left corner.
            Point p = PointToScreen(ClientRectangle.Location);
            ClientTopX = p.X;
            ClientTopY = p.Y;
        }

        /// <summary>
        /// MDI 子フォームとして開く（既に開いていれば前面に出す）
        /// </summary>
        private Form ShowChild(Form form)
        {
            // OpenForms is looked up by the new instance's Name. If the match is a child of this
            // window, the new instance is disposed unused and the open one is returned. A form of
            // the same name with another parent does not stop a second one from opening.
            Form open = Application.OpenForms[form.Name];
            if (open != null && open.MdiParent == this)
            {
                form.Dispose();
                open.Activate();
                return open;
            }
            form.MdiParent = this;
            form.Show();
            return form;
        }

        #region メニュー
        private void menuItemCompile_Click(object sender, EventArgs e)
        {
            // ビルドは今のプロジェクトツリーで行う（CompilerForm が C のリストを .lis に写す）
            sourceTreeDirArray = ToTreeDirData();
            sourceTreeData = ToTreeFileData();
            // Both tree snapshots are taken before CompilerForm opens.
            using (CompilerForm form = new CompilerForm())
            {
                form.ShowDialog(this);
            }
        }

        private void menuItemRomModule_Click(object sender, EventArgs e)
        {
            // 一覧にする C・アセンブラの拡張子
            GetSourceExtension();
            using (RomModuleSpecifyForm form = new RomModuleSpecifyForm())
            {
                form.ShowDialog(this);
            }
        }

        private void menuItemSourceList_Click(object sender, EventArgs e)
        {
            // Shown without ShowChild, so each click opens another source view.
            SourceListForm form = new SourceListForm();
            form.MdiParent = this;
            form.Show();
        }

        private void menuItemSourceFileList_Click(object sender, EventArgs e)
        {
            // 一覧はプロジェクトのソース（拡張子で並べる）
            GetSourceExtension();
            // The source list is rebuilt before the dialog opens, and the chosen files are opened
            // only after it closes.
            RecordSourceNameArray = MakeSourceFile();
            using (SourceFileList form = new SourceFileList())
            {
                form.ShowDialog(this);
            }
            OpenSelectedSources();
        }

        private void menuItemRegister_Click(object sender, EventArgs e)
        {
            // The register file is read only when no RegisterForm is open.
            if (Application.OpenForms["RegisterForm"] == null)
            {
                ReadRegisterFile();
            }
            ShowChild(new RegisterForm());
            // RX は PSW 表示も開く（RegisterForm.Load の後）
            if (MCUno[0] == RX && Application.OpenForms["PswForm"] == null)
            {
                ShowChild(new PswForm());
            }
        }

        private void menuItemLogging_Click(object sender, EventArgs e)
        {
            // Only brings the log to the front; if it has been closed, nothing is opened.
            Form log = Application.OpenForms["LoggingForm"];
            if (log != null)
            {
                log.Activate();
            }
        }

        private void menuItemMemoryWrite_Click(object sender, EventArgs e)
        {
            bMemWriteFormViewStat = true;
            ShowChild(new memoryWriteForm());
        }

        private void menuItemMemoryCopy_Click(object sender, EventArgs e)
        {
            memoryCopyMoveFormViewStat = true;
            ShowChild(new memoryCopyForm());
        }

        private void menuItemWatchBreak_Click(object sender, EventArgs e)
        {
            ShowChild(new WatchBreakForm());
        }

        private void menuItemTraceSection_Click(object sender, EventArgs e)
        {
            using (TraceSectionForm form = new TraceSectionForm())
            {
                form.ShowDialog(this);
            }
        }

        private void menuItemTraceView_Click(object sender, EventArgs e)
        {
            // トレース結果はトレースデータ（プロジェクトの __Debug_ フォルダ）から作る
            if (stDebugPath == "" || !System.IO.File.Exists(stDebugPath + stTraceViewFile_imm))
            {
                // Reached when stDebugPath is empty or the trace file is missing; the empty check
                // comes first, so a bare file name is never tested.
                MessageBox.Show("トレースデータが有りません。", "Debug Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bTraceViewFormViewStat = true;
            ShowChild(new TraceViewForm());
        }

        private void menuItemCoverage_Click(object sender, EventArgs e)
        {
            bCoverageFormViewStat = true;
            ShowChild(new CoverageForm());
        }

        private void menuItemDebugEnvironment_Click(object sender, EventArgs e)
        {
            using (DebugEnvironmentForm form = new DebugEnvironmentForm())
            {
                form.ShowDialog(this);
            }
        }
        #endregion

        #region 子フォームの位置
        /// <summary>
        /// 位置文字列 "x,y,w,h" を MDI クライアント領域の中に収める
        /// </summary>
        public void PositionalCalculation(ref string data)
        {
            string[] position = data.Split(',');
            // Fewer than four fields leave data unchanged.
            if (position.Length < 4)
            {
                return;
            }
            Size client = ClientSize;
            // Only x and y are clamped, which keeps a 10-pixel strip inside the client area; e.g.
            // client 800x600 with "900, -5, 300, 200" gives "790,0,300,200".
            int x = ClientAreaCheck(client.Width - iNeighborDistance_imm, int.Parse(position[0]));
            int y = ClientAreaCheck(client.Height - iNeighborDistance_imm, int.Parse(position[1]));
            data = x.ToString() + "," + y.ToString() + "," + position[2].Trim() + "," + position[3].Trim();
        }

        /// <summary>
        /// 0 から limit の範囲に値を収める
        /// </summary>
        public int ClientAreaCheck(int limit, int value)
        {
            // The lower bound is applied last, so a negative limit yields 0; e.g. limit -3 with
            // value 5 gives 0.
            if (value > limit) value = limit;
            if (value < 0) value = 0;
            return value;
        }

        /// <summary>
        /// 近くの子フォームの辺に吸着させる。移動したとき true
        /// </summary>
        public bool NeighborMovePoint(int formNo, string point, ref int left, ref int top)
        {
            Rectangle own = PointToRectangle(point);
            bool bMove = false;
            foreach (Form child in MdiChildren)
            {
                Rectangle r = child.Bounds;
                // Hidden children are skipped, and so is any child whose location equals that of
                // the given rectangle.
                if (!child.Visible || r.Location == own.Location)
                {
                    continue;
                }
                // 横に並ぶ（上端が揃う範囲）
                if (Math.Abs(left - r.Right) < iNeighborDistance_imm && left != r.Right && Overlap(top, own.Height, r.Top, r.Height))
                {
                    // Reached when left is less than 10 pixels from the child's right edge but not
                    // on it, and the vertical spans overlap; e.g. left 205 against Right 200
                    // becomes 200 and top takes the child's top. Because of break, the first match
                    // in MdiChildren order wins.
                    left = r.Right; top = r.Top; bMove = true; break;
                }
                // 縦に並ぶ
                if (Math.Abs(top - r.Bottom) < iNeighborDistance_imm && top != r.Bottom && Overlap(left, own.Width, r.Left, r.Width))
                {
                    // The stacking case does the same, testing top against the child's bottom edge
                    // and aligning the left edges.
                    top = r.Bottom; left = r.Left; bMove = true; break;
                }
            }
            return bMove;
        }

        /// <summary>
        /// 吸着後に大きさを合わせる差分（縦に並んだときは幅、横に並んだときは高さを隣に揃える）
        /// </summary>
        public void GetChangeFormSize(int formNo, string point, ref int width, ref int height)
        {
            Rectangle own = PointToRectangle(point);
            // When no child matches, width and height keep the caller's values.
            foreach (Form child in MdiChildren)
            {
                Rectangle r = child.Bounds;
                if (!child.Visible || r.Location == own.Location)
                {
                    continue;
                }
                // Needs the exact alignment that NeighborMovePoint produces; e.g. a neighbour of
                // height 300 and an own height of 250 give height +50.
                if (own.Left == r.Right && own.Top == r.Top)
                {
                    height = r.Height - own.Height;
                    return;
                }
                if (own.Top == r.Bottom && own.Left == r.Left)
                {
                    width = r.Width - own.Width;
                    return;
                }
            }
        }

        private static Rectangle PointToRectangle(string point)
        {
            string[] position = point.Split(',');
            // Expects four integer fields and throws otherwise.
            return new Rectangle(int.Parse(position[0]), int.Parse(position[1]), int.Parse(position[2]), int.Parse(position[3]));
        }

        private static bool Overlap(int a, int aLength, int b, int bLength)
        {
            // The comparison is strict, so spans that only touch do not overlap; e.g. a=0 with
            // length 10 and b=10 gives false.
            return a < b + bLength && b < a + aLength;
        }
        #endregion
    }
}
