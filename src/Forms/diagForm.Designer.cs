namespace WELRIVAN.Forms
{
    partial class diagForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox_diag_00 = new System.Windows.Forms.PictureBox();
            this.pictureBox_diag_01 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_diag_00)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_diag_01)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox_diag_00
            // 
            this.pictureBox_diag_00.Image = global::WELRIVAN.Properties.Resources.ref_diag_00;
            this.pictureBox_diag_00.Location = new System.Drawing.Point(12, 12);
            this.pictureBox_diag_00.Name = "pictureBox_diag_00";
            this.pictureBox_diag_00.Size = new System.Drawing.Size(480, 360);
            this.pictureBox_diag_00.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_diag_00.TabIndex = 0;
            this.pictureBox_diag_00.TabStop = false;
            // 
            // pictureBox_diag_01
            // 
            this.pictureBox_diag_01.Image = global::WELRIVAN.Properties.Resources.ref_diag_01;
            this.pictureBox_diag_01.Location = new System.Drawing.Point(498, 12);
            this.pictureBox_diag_01.Name = "pictureBox_diag_01";
            this.pictureBox_diag_01.Size = new System.Drawing.Size(480, 360);
            this.pictureBox_diag_01.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_diag_01.TabIndex = 1;
            this.pictureBox_diag_01.TabStop = false;
            // 
            // diagForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(990, 384);
            this.Controls.Add(this.pictureBox_diag_00);
            this.Controls.Add(this.pictureBox_diag_01);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "diagForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reference Diagram";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_diag_00)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_diag_01)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox_diag_00;
        private System.Windows.Forms.PictureBox pictureBox_diag_01;
    }
}
