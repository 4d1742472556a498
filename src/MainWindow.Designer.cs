using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScanDemo
{
    partial class MainWindow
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
            if (disposing)
            {
                // A running fake CPU load ends with the window; its threads would keep the process alive.
                m_cpuEater.Stop();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.StartScnBtn = new System.Windows.Forms.Button();
            this.scanedImage = new System.Windows.Forms.PictureBox();
            this.partScanBtn = new System.Windows.Forms.Button();
            this.nextImageBtn = new System.Windows.Forms.Button();
            this.paperLbl = new System.Windows.Forms.Label();
            this.paperStatusTm = new System.Windows.Forms.Timer(this.components);
            this.rejectBtn = new System.Windows.Forms.Button();
            this.loadBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.scanedImage)).BeginInit();
            this.SuspendLayout();
            // 
            // StartScnBtn
            // 
            this.StartScnBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StartScnBtn.Location = new System.Drawing.Point(401, 396);
            this.StartScnBtn.Name = "StartScnBtn";
            this.StartScnBtn.Size = new System.Drawing.Size(93, 36);
            this.StartScnBtn.TabIndex = 0;
            this.StartScnBtn.Text = "Ready for Scan";
            this.StartScnBtn.UseVisualStyleBackColor = true;
            this.StartScnBtn.Click += new System.EventHandler(this.StartScnBtn_Click);
            // 
            // scanedImage
            // 
            this.scanedImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scanedImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.scanedImage.Location = new System.Drawing.Point(12, 38);
            this.scanedImage.Name = "scanedImage";
            this.scanedImage.Size = new System.Drawing.Size(482, 352);
            this.scanedImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.scanedImage.TabIndex = 1;
            this.scanedImage.TabStop = false;
            // 
            // partScanBtn
            // 
            this.partScanBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.partScanBtn.Location = new System.Drawing.Point(295, 396);
            this.partScanBtn.Name = "partScanBtn";
            this.partScanBtn.Size = new System.Drawing.Size(100, 36);
            this.partScanBtn.TabIndex = 2;
            this.partScanBtn.Text = "Start Part Scan";
            this.partScanBtn.UseVisualStyleBackColor = true;
            this.partScanBtn.Click += new System.EventHandler(this.partScanBtn_Click);
            // 
            // nextImageBtn
            // 
            this.nextImageBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextImageBtn.Enabled = false;
            this.nextImageBtn.Location = new System.Drawing.Point(214, 396);
            this.nextImageBtn.Name = "nextImageBtn";
            this.nextImageBtn.Size = new System.Drawing.Size(75, 36);
            this.nextImageBtn.TabIndex = 3;
            this.nextImageBtn.Text = "Next Image";
            this.nextImageBtn.UseVisualStyleBackColor = true;
            this.nextImageBtn.Click += new System.EventHandler(this.nextImageBtn_Click);
            // 
            // paperLbl
            // 
            this.paperLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.paperLbl.Location = new System.Drawing.Point(12, 9);
            this.paperLbl.Name = "paperLbl";
            this.paperLbl.Size = new System.Drawing.Size(482, 26);
            this.paperLbl.TabIndex = 4;
            this.paperLbl.Text = "No Paper";
            this.paperLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // paperStatusTm
            // 
            this.paperStatusTm.Tick += new System.EventHandler(this.paperStatusTm_Tick);
            // 
            // rejectBtn
            // 
            this.rejectBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rejectBtn.Location = new System.Drawing.Point(113, 396);
            this.rejectBtn.Name = "rejectBtn";
            this.rejectBtn.Size = new System.Drawing.Size(95, 36);
            this.rejectBtn.TabIndex = 5;
            this.rejectBtn.Text = "Reject Paper";
            this.rejectBtn.UseVisualStyleBackColor = true;
            this.rejectBtn.Click += new System.EventHandler(this.rejectBtn_Click);
            // 
            // loadBtn
            // 
            this.loadBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loadBtn.Location = new System.Drawing.Point(12, 396);
            this.loadBtn.Name = "loadBtn";
            this.loadBtn.Size = new System.Drawing.Size(95, 36);
            this.loadBtn.TabIndex = 6;
            this.loadBtn.Text = "Fake CPU  Load";
            this.loadBtn.UseVisualStyleBackColor = true;
            this.loadBtn.Click += new System.EventHandler(this.loadBtn_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 444);
            this.Controls.Add(this.loadBtn);
            this.Controls.Add(this.rejectBtn);
            this.Controls.Add(this.paperLbl);
            this.Controls.Add(this.nextImageBtn);
            this.Controls.Add(this.partScanBtn);
            this.Controls.Add(this.scanedImage);
            this.Controls.Add(this.StartScnBtn);
            this.Name = "MainWindow";
            this.Text = "ScanPrint Scanner";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.scanedImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button StartScnBtn;
        private System.Windows.Forms.PictureBox scanedImage;
        private System.Windows.Forms.Button partScanBtn;
        private System.Windows.Forms.Button nextImageBtn;
        private System.Windows.Forms.Label paperLbl;
        private System.Windows.Forms.Timer paperStatusTm;
        private System.Windows.Forms.Button rejectBtn;
        private System.Windows.Forms.Button loadBtn;
    }
}
