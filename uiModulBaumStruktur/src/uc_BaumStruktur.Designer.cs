using System;
using System.Drawing;
using System.Windows.Forms;

namespace uiModulBaumStruktur
{
    partial class uc_BaumStruktur
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // tv_BaumStruktur
            // 
            this.AllowDrop = true;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.FullRowSelect = true;
            this.HotTracking = true;
            this.ItemHeight = 32;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "tv_BaumStruktur";
            this.ShowNodeToolTips = true;
            this.Size = new System.Drawing.Size(269, 492);
            this.TabIndex = 0;
            this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tv_BaumStruktur_ItemDrag);
            this.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.tv_BaumStruktur_NodeMouseHover);
            this.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tv_BaumStruktur_NodeMouseClick);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.tv_BaumStruktur_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.tv_BaumStruktur_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.tv_BaumStruktur_DragOver);
            this.DragLeave += new System.EventHandler(this.tv_BaumStruktur_DragLeave);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.tv_BaumStruktur_GiveFeedback);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tv_BaumStruktur_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tv_BaumStruktur_MouseUp);
            this.DoubleClick += new System.EventHandler(this.uc_BaumStruktur_DoubleClick);
            // 
            // uc_BaumStruktur
            // 
            this.Name = "uc_BaumStruktur";
            this.Size = new System.Drawing.Size(269, 492);
            this.Enter += new System.EventHandler(this.uc_BaumStruktur_Enter);
            this.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
