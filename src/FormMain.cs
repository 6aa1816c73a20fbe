/*
 * Shows a small borderless, topmost, semi-transparent window that accepts dropped files and
 * folders. A drop starts a worker thread that launches this executable elevated in background
 * mode, connected by a named pipe with a random name. The worker sends the paths, then reads
 * progress counts until the child closes the pipe, and a timer copies those counts into the two
 * labels. Mouse handlers, which the labels share with the form, let the user drag the window and
 * make it fully opaque while the cursor is over it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace DropPermission {
    public partial class FormMain : Form {
        public FormMain() {
            InitializeComponent();
        }
        private void FormMain_MouseEnter(object sender, EventArgs e) {
            this.Opacity = 1;
        }

        private void FormMain_MouseLeave(object sender, EventArgs e) {
            // Moving onto a label raises MouseLeave on the form, so opacity stays at 1 while the
            // cursor is still inside the window.
            if (this.Left <= Cursor.Position.X && this.Right > Cursor.Position.X &&
                this.Top <= Cursor.Position.Y && this.Bottom > Cursor.Position.Y) return;
            this.Opacity = 0.75;
        }

        /// <summary>
        /// Pointer position at button press, used as the offset while dragging; null means no drag
        /// is in progress.
        /// </summary>
        Point? windowDragLocation = null;

        private void FormMain_MouseDown(object sender, MouseEventArgs e) {
            windowDragLocation = e.Location;
        }

        private void FormMain_MouseMove(object sender, MouseEventArgs e) {
            if (windowDragLocation != null) {
                Point screenLocation = this.PointToScreen(e.Location);
                this.Left = screenLocation.X - windowDragLocation.Value.X;
                this.Top = screenLocation.Y - windowDragLocation.Value.Y;
            }
        }

        private void FormMain_MouseUp(object sender, MouseEventArgs e) {
            if (windowDragLocation != null) {
                Point screenLocation = this.PointToScreen(e.Location);
                this.Left = screenLocation.X - windowDragLocation.Value.X;
                this.Top = screenLocation.Y - windowDragLocation.Value.Y;
                windowDragLocation = null;
            }
        }

        private void FormMain_Load(object sender, EventArgs e) {
            this.Width = this.Height = 80;
        }

        private void tsmiAbout_Click(object sender, EventArgs e) {
            MessageBox.Show(Properties.Resources.strAbout, "DropPermission");
        }

        private void tsmiExit_Click(object sender, EventArgs e) {
            Application.Exit();
        }

        private void FormMain_DragEnter(object sender, DragEventArgs e) {
            String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null) {
                e.Effect = DragDropEffects.Link;
            }
        }

        private void FormMain_DragDrop(object sender, DragEventArgs e) {
            // Drops are ignored while an earlier run's thread is alive.
            if (currentThread != null && currentThread.IsAlive) {
                return;
            }
            String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
            folderNum = fileNum = 0;
            currentThread = new Thread(StartChange);
            currentThread.Start(files);
        }
        Thread currentThread;

        private void StartChange(Object param) {

            //管道部分
            String[] files = (String[])param;
            // 16 random bytes give 32 hex digits once the dashes from BitConverter are removed, so
            // every run uses a different pipe name.
            Byte[] nonce = new Byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
                rng.GetBytes(nonce);
            }
            String pipeName = "DropPermission_" + BitConverter.ToString(nonce).Replace("-", "");
            Process p = new Process();
            p.StartInfo.FileName = Application.ExecutablePath;
            p.StartInfo.Arguments = "/background " + pipeName;
            // The "runas" verb asks for elevation, so the child can change items the user does not
            // own.
            p.StartInfo.Verb = "runas";
            // Only one server instance is allowed, so a single client can connect.
            using (NamedPipeServerStream pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1)) {
                try {
                    p.Start();
                    // Blocks until the elevated child connects; if starting it fails, for example
                    // when elevation is declined, the catch below ends the run without a message.
                    pipe.WaitForConnection();
                    StreamWriter writer = new StreamWriter(pipe);
                    writer.AutoFlush = true;
                    foreach (String s in files) {
                        writer.WriteLine(s);
                    }
                    // The "End" line tells the child that the path list is complete.
                    writer.WriteLine("End"); //管道终止字符串
                    StreamReader reader = new StreamReader(pipe);
                    while (true) {
                        String read = reader.ReadLine();
                        // ReadLine returns null once the child closes the pipe; the counts from
                        // the last line remain in the fields.
                        if (read == null) break;
                        String[] counts = read.Split(new Char[] { '\t' });
                        this.fileNum = Int32.Parse(counts[0]);
                        this.folderNum = Int32.Parse(counts[1]);
                    }
                    p.WaitForExit();
                } catch {
                    //消掉报错……
                }
            }
        }

        /// <summary>
        /// These fields are written by the worker thread and read by the timer on the UI thread.
        /// </summary>
        Int32 folderNum;
        Int32 fileNum;

        /// <summary>
        /// Each tick rewrites both labels with the resource format strings, so progress appears
        /// without the worker touching any controls.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e) {
            lblFileNum.Text = String.Format(Properties.Resources.strFileNum, this.fileNum);
            lblFolderNum.Text = String.Format(Properties.Resources.strFolderNum, this.folderNum);
        }
    }
}
