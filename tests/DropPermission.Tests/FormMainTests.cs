/*
 * Tests the main window by showing it and driving it as a user would, then checking its size,
 * label text, opacity, position and drag effect. The TestForm subclass calls the form's protected
 * On… handlers directly, so each test can raise mouse and drag events with chosen coordinates. The
 * first test pumps the message loop until the timer has filled the file-count label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DropPermission.Properties;
using Xunit;

namespace DropPermission.Tests {
    // Raises the form's events as the framework does, through its protected On… methods.
    class TestForm : FormMain {
        public void RaiseMouseEnter() { this.OnMouseEnter(EventArgs.Empty); }
        public void RaiseMouseLeave() { this.OnMouseLeave(EventArgs.Empty); }
        public void RaiseMouseDown(Int32 x, Int32 y) { this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        public void RaiseMouseMove(Int32 x, Int32 y) { this.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0)); }
        public DragDropEffects RaiseDragEnter(IDataObject data) {
            // Allowed effects are All and the starting Effect is None, so the returned Effect is
            // whatever the form's DragEnter handler set.
            DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            this.OnDragEnter(e);
            return e.Effect;
        }
    }

    public class FormMainTests {
        [Fact]
        public void LabelsShowTheCountsOnceTheTimerHasTicked() {
            using (FormMain form = new FormMain()) {
                form.Show();
                DateTime end = DateTime.Now.AddSeconds(5);
                // The labels start empty until the timer's first tick; DoEvents lets that tick
                // run, and the five-second deadline keeps the test from hanging if it never fills.
                while (form.Controls["lblFileNum"].Text == "" && DateTime.Now < end) {
                    Application.DoEvents();
                }
                Assert.Equal(new Size(80, 80), form.Size);
                Assert.Equal(String.Format(Resources.strFileNum, 0), form.Controls["lblFileNum"].Text);
                Assert.Equal(String.Format(Resources.strFolderNum, 0), form.Controls["lblFolderNum"].Text);
            }
        }

        [Fact]
        public void HoverMakesTheWindowOpaqueUntilThePointerLeavesIt() {
            using (TestForm form = new TestForm()) {
                form.Show();
                form.Location = new Point(100, 100);
                form.RaiseMouseEnter();
                Assert.Equal(1, form.Opacity);
                // (120,120) lies inside the 80-by-80 window placed at (100,100), so the leave
                // event that follows must keep the window fully opaque.
                Cursor.Position = new Point(120, 120);
                form.RaiseMouseLeave();
                Assert.Equal(1, form.Opacity);
                // (5,5) is outside the window, so this leave event drops opacity to 0.75.
                Cursor.Position = new Point(5, 5);
                form.RaiseMouseLeave();
                Assert.Equal(0.75, form.Opacity);
            }
        }

        [Fact]
        public void DraggingMovesTheWindowByThePointersDelta() {
            using (TestForm form = new TestForm()) {
                form.Show();
                form.Location = new Point(100, 100);
                form.RaiseMouseDown(10, 5);
                form.RaiseMouseMove(25, 12);
                // The press at (10,5) and the move to (25,12) give a delta of (15,7), so the
                // window moves from (100,100) to (115,107).
                Assert.Equal(new Point(115, 107), form.Location);
            }
        }

        [Fact]
        public void OnlyFileDropDataIsAccepted() {
            using (TestForm form = new TestForm()) {
                // FileDrop data is answered with Link, and plain text with None.
                Assert.Equal(DragDropEffects.Link, form.RaiseDragEnter(new DataObject(DataFormats.FileDrop, new String[] { "/tmp" })));
                Assert.Equal(DragDropEffects.None, form.RaiseDragEnter(new DataObject(DataFormats.Text, "/tmp")));
            }
        }
    }
}
