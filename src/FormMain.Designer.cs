using System;
using System.Windows.Forms;

namespace DropPermission {
    partial class FormMain {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tss1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.lblFileNum = new System.Windows.Forms.Label();
            this.lblFolderNum = new System.Windows.Forms.Label();
            this.tmr = new System.Windows.Forms.Timer();
            this.cmsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsMain
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAbout,
            this.tss1,
            this.tsmiExit});
            this.cmsMain.Name = "cmsMain";
            resources.ApplyResources(this.cmsMain, "cmsMain");
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            resources.ApplyResources(this.tsmiAbout, "tsmiAbout");
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tss1
            // 
            this.tss1.Name = "tss1";
            resources.ApplyResources(this.tss1, "tss1");
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            resources.ApplyResources(this.tsmiExit, "tsmiExit");
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // lblFileNum
            // 
            resources.ApplyResources(this.lblFileNum, "lblFileNum");
            this.lblFileNum.Name = "lblFileNum";
            this.lblFileNum.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.lblFileNum.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.lblFileNum.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            this.lblFileNum.MouseEnter += new System.EventHandler(this.FormMain_MouseEnter);
            this.lblFileNum.MouseLeave += new System.EventHandler(this.FormMain_MouseLeave);
            this.lblFileNum.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseMove);
            this.lblFileNum.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseUp);
            // 
            // lblFolderNum
            // 
            resources.ApplyResources(this.lblFolderNum, "lblFolderNum");
            this.lblFolderNum.Name = "lblFolderNum";
            this.lblFolderNum.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.lblFolderNum.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.lblFolderNum.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            this.lblFolderNum.MouseEnter += new System.EventHandler(this.FormMain_MouseEnter);
            this.lblFolderNum.MouseLeave += new System.EventHandler(this.FormMain_MouseLeave);
            this.lblFolderNum.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseMove);
            this.lblFolderNum.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseUp);
            // 
            // tmr
            // 
            this.tmr.Enabled = true;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.cmsMain;
            this.ControlBox = false;
            this.Controls.Add(this.lblFolderNum);
            this.Controls.Add(this.lblFileNum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMain";
            this.Opacity = 0.75D;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            this.MouseEnter += new System.EventHandler(this.FormMain_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FormMain_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseUp);
            this.cmsMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem tsmiAbout;
        private ToolStripSeparator tss1;
        private ToolStripMenuItem tsmiExit;
        private Label lblFileNum;
        private Label lblFolderNum;
        private Timer tmr;
    }
}
