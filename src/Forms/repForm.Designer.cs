namespace WELRIVAN.Forms
{
    partial class repForm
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
            this.groupBox_rdcdc = new System.Windows.Forms.GroupBox();
            this.label_rdcdc_0x = new System.Windows.Forms.Label();
            this.label_rdrout_0x = new System.Windows.Forms.Label();
            this.button_rd_report = new System.Windows.Forms.Button();
            this.label_rd_noti = new System.Windows.Forms.Label();
            this.numericUpDown_rdcdc = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_rdrout = new System.Windows.Forms.NumericUpDown();
            this.label_rdcdc_cdc = new System.Windows.Forms.Label();
            this.label_rdcdc_rout = new System.Windows.Forms.Label();
            this.trackBar_rdcdc_cdc = new CustomTrackBar();
            this.trackBar_rdcdc_rout = new CustomTrackBar();
            this.chart_rdcdc = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBox_wrcdc = new System.Windows.Forms.GroupBox();
            this.label_wrcdc_0x = new System.Windows.Forms.Label();
            this.label_wrrout_0x = new System.Windows.Forms.Label();
            this.button_wr_report = new System.Windows.Forms.Button();
            this.label_wr_noti = new System.Windows.Forms.Label();
            this.numericUpDown_wrcdc = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_wrrout = new System.Windows.Forms.NumericUpDown();
            this.label_wrcdc_cdc = new System.Windows.Forms.Label();
            this.label_wrcdc_rout = new System.Windows.Forms.Label();
            this.trackBar_wrcdc_cdc = new CustomTrackBar();
            this.trackBar_wrcdc_rout = new CustomTrackBar();
            this.chart_wrcdc = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBox_info = new System.Windows.Forms.GroupBox();
            this.textBox_info = new System.Windows.Forms.TextBox();
            this.button_diag = new System.Windows.Forms.Button();
            this.groupBox_rdcdc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_rdcdc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_rdrout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_rdcdc_cdc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_rdcdc_rout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_rdcdc)).BeginInit();
            this.groupBox_wrcdc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_wrcdc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_wrrout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_wrcdc_cdc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_wrcdc_rout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_wrcdc)).BeginInit();
            this.groupBox_info.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_rdcdc
            // 
            this.groupBox_rdcdc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_rdcdc.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox_rdcdc.Controls.Add(this.label_rdcdc_0x);
            this.groupBox_rdcdc.Controls.Add(this.label_rdrout_0x);
            this.groupBox_rdcdc.Controls.Add(this.button_rd_report);
            this.groupBox_rdcdc.Controls.Add(this.label_rd_noti);
            this.groupBox_rdcdc.Controls.Add(this.numericUpDown_rdcdc);
            this.groupBox_rdcdc.Controls.Add(this.numericUpDown_rdrout);
            this.groupBox_rdcdc.Controls.Add(this.label_rdcdc_cdc);
            this.groupBox_rdcdc.Controls.Add(this.label_rdcdc_rout);
            this.groupBox_rdcdc.Controls.Add(this.trackBar_rdcdc_cdc);
            this.groupBox_rdcdc.Controls.Add(this.trackBar_rdcdc_rout);
            this.groupBox_rdcdc.Controls.Add(this.chart_rdcdc);
            this.groupBox_rdcdc.Location = new System.Drawing.Point(221, 7);
            this.groupBox_rdcdc.Name = "groupBox_rdcdc";
            this.groupBox_rdcdc.Size = new System.Drawing.Size(799, 339);
            this.groupBox_rdcdc.TabIndex = 0;
            this.groupBox_rdcdc.TabStop = false;
            this.groupBox_rdcdc.Text = "Write Scan";
            // 
            // label_rdcdc_0x
            // 
            this.label_rdcdc_0x.AutoSize = true;
            this.label_rdcdc_0x.Location = new System.Drawing.Point(486, 74);
            this.label_rdcdc_0x.Name = "label_rdcdc_0x";
            this.label_rdcdc_0x.Size = new System.Drawing.Size(18, 13);
            this.label_rdcdc_0x.TabIndex = 10;
            this.label_rdcdc_0x.Text = "0x";
            // 
            // label_rdrout_0x
            // 
            this.label_rdrout_0x.AutoSize = true;
            this.label_rdrout_0x.Location = new System.Drawing.Point(487, 23);
            this.label_rdrout_0x.Name = "label_rdrout_0x";
            this.label_rdrout_0x.Size = new System.Drawing.Size(18, 13);
            this.label_rdrout_0x.TabIndex = 9;
            this.label_rdrout_0x.Text = "0x";
            // 
            // button_rd_report
            // 
            this.button_rd_report.Location = new System.Drawing.Point(636, 69);
            this.button_rd_report.Name = "button_rd_report";
            this.button_rd_report.Size = new System.Drawing.Size(75, 23);
            this.button_rd_report.TabIndex = 8;
            this.button_rd_report.Text = "Save";
            this.button_rd_report.UseVisualStyleBackColor = true;
            this.button_rd_report.Click += new System.EventHandler(this.button_rd_report_Click);
            // 
            // label_rd_noti
            // 
            this.label_rd_noti.AutoSize = true;
            this.label_rd_noti.BackColor = System.Drawing.Color.Transparent;
            this.label_rd_noti.Location = new System.Drawing.Point(487, 215);
            this.label_rd_noti.Name = "label_rd_noti";
            this.label_rd_noti.Size = new System.Drawing.Size(0, 13);
            this.label_rd_noti.TabIndex = 7;
            // 
            // numericUpDown_rdcdc
            // 
            this.numericUpDown_rdcdc.Hexadecimal = true;
            this.numericUpDown_rdcdc.Location = new System.Drawing.Point(510, 72);
            this.numericUpDown_rdcdc.Name = "numericUpDown_rdcdc";
            this.numericUpDown_rdcdc.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown_rdcdc.TabIndex = 6;
            this.numericUpDown_rdcdc.ValueChanged += new System.EventHandler(this.numericUpDown_rdcdc_ValueChanged);
            // 
            // numericUpDown_rdrout
            // 
            this.numericUpDown_rdrout.Hexadecimal = true;
            this.numericUpDown_rdrout.Location = new System.Drawing.Point(510, 21);
            this.numericUpDown_rdrout.Name = "numericUpDown_rdrout";
            this.numericUpDown_rdrout.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown_rdrout.TabIndex = 5;
            this.numericUpDown_rdrout.ValueChanged += new System.EventHandler(this.numericUpDown_rdrout_ValueChanged);
            // 
            // label_rdcdc_cdc
            // 
            this.label_rdcdc_cdc.AutoSize = true;
            this.label_rdcdc_cdc.Location = new System.Drawing.Point(6, 72);
            this.label_rdcdc_cdc.Name = "label_rdcdc_cdc";
            this.label_rdcdc_cdc.Size = new System.Drawing.Size(36, 13);
            this.label_rdcdc_cdc.TabIndex = 4;
            this.label_rdcdc_cdc.Text = "wrcdc";
            // 
            // label_rdcdc_rout
            // 
            this.label_rdcdc_rout.AutoSize = true;
            this.label_rdcdc_rout.Location = new System.Drawing.Point(6, 21);
            this.label_rdcdc_rout.Name = "label_rdcdc_rout";
            this.label_rdcdc_rout.Size = new System.Drawing.Size(25, 13);
            this.label_rdcdc_rout.TabIndex = 3;
            this.label_rdcdc_rout.Text = "rout";
            // 
            // trackBar_rdcdc_cdc
            // 
            this.trackBar_rdcdc_cdc.HighLightData = null;
            this.trackBar_rdcdc_cdc.Location = new System.Drawing.Point(60, 70);
            this.trackBar_rdcdc_cdc.Name = "trackBar_rdcdc_cdc";
            this.trackBar_rdcdc_cdc.Size = new System.Drawing.Size(420, 45);
            this.trackBar_rdcdc_cdc.TabIndex = 2;
            this.trackBar_rdcdc_cdc.ValueChanged += new System.EventHandler(this.trackBar_rdcdc_cdc_ValueChanged);
            // 
            // trackBar_rdcdc_rout
            // 
            this.trackBar_rdcdc_rout.HighLightData = null;
            this.trackBar_rdcdc_rout.Location = new System.Drawing.Point(60, 20);
            this.trackBar_rdcdc_rout.Name = "trackBar_rdcdc_rout";
            this.trackBar_rdcdc_rout.Size = new System.Drawing.Size(420, 45);
            this.trackBar_rdcdc_rout.TabIndex = 1;
            this.trackBar_rdcdc_rout.ValueChanged += new System.EventHandler(this.trackBar_rdcdc_rout_ValueChanged);
            // 
            // chart_rdcdc
            // 
            this.chart_rdcdc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.chart_rdcdc.BackColor = System.Drawing.Color.LightGray;
            this.chart_rdcdc.Location = new System.Drawing.Point(6, 121);
            this.chart_rdcdc.Name = "chart_rdcdc";
            this.chart_rdcdc.Size = new System.Drawing.Size(787, 212);
            this.chart_rdcdc.TabIndex = 0;
            this.chart_rdcdc.Text = "chart_rdcdc";
            // 
            // groupBox_wrcdc
            // 
            this.groupBox_wrcdc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_wrcdc.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox_wrcdc.Controls.Add(this.label_wrcdc_0x);
            this.groupBox_wrcdc.Controls.Add(this.label_wrrout_0x);
            this.groupBox_wrcdc.Controls.Add(this.button_wr_report);
            this.groupBox_wrcdc.Controls.Add(this.label_wr_noti);
            this.groupBox_wrcdc.Controls.Add(this.numericUpDown_wrcdc);
            this.groupBox_wrcdc.Controls.Add(this.numericUpDown_wrrout);
            this.groupBox_wrcdc.Controls.Add(this.label_wrcdc_cdc);
            this.groupBox_wrcdc.Controls.Add(this.label_wrcdc_rout);
            this.groupBox_wrcdc.Controls.Add(this.trackBar_wrcdc_cdc);
            this.groupBox_wrcdc.Controls.Add(this.trackBar_wrcdc_rout);
            this.groupBox_wrcdc.Controls.Add(this.chart_wrcdc);
            this.groupBox_wrcdc.Location = new System.Drawing.Point(221, 351);
            this.groupBox_wrcdc.Name = "groupBox_wrcdc";
            this.groupBox_wrcdc.Size = new System.Drawing.Size(799, 339);
            this.groupBox_wrcdc.TabIndex = 1;
            this.groupBox_wrcdc.TabStop = false;
            this.groupBox_wrcdc.Text = "Read Scan";
            // 
            // label_wrcdc_0x
            // 
            this.label_wrcdc_0x.AutoSize = true;
            this.label_wrcdc_0x.Location = new System.Drawing.Point(486, 77);
            this.label_wrcdc_0x.Name = "label_wrcdc_0x";
            this.label_wrcdc_0x.Size = new System.Drawing.Size(18, 13);
            this.label_wrcdc_0x.TabIndex = 11;
            this.label_wrcdc_0x.Text = "0x";
            // 
            // label_wrrout_0x
            // 
            this.label_wrrout_0x.AutoSize = true;
            this.label_wrrout_0x.Location = new System.Drawing.Point(487, 23);
            this.label_wrrout_0x.Name = "label_wrrout_0x";
            this.label_wrrout_0x.Size = new System.Drawing.Size(18, 13);
            this.label_wrrout_0x.TabIndex = 10;
            this.label_wrrout_0x.Text = "0x";
            // 
            // button_wr_report
            // 
            this.button_wr_report.Location = new System.Drawing.Point(636, 72);
            this.button_wr_report.Name = "button_wr_report";
            this.button_wr_report.Size = new System.Drawing.Size(75, 23);
            this.button_wr_report.TabIndex = 9;
            this.button_wr_report.Text = "Save";
            this.button_wr_report.UseVisualStyleBackColor = true;
            this.button_wr_report.Click += new System.EventHandler(this.button_wr_report_Click);
            // 
            // label_wr_noti
            // 
            this.label_wr_noti.AutoSize = true;
            this.label_wr_noti.BackColor = System.Drawing.Color.Transparent;
            this.label_wr_noti.Location = new System.Drawing.Point(485, 222);
            this.label_wr_noti.Name = "label_wr_noti";
            this.label_wr_noti.Size = new System.Drawing.Size(0, 13);
            this.label_wr_noti.TabIndex = 8;
            // 
            // numericUpDown_wrcdc
            // 
            this.numericUpDown_wrcdc.Hexadecimal = true;
            this.numericUpDown_wrcdc.Location = new System.Drawing.Point(510, 75);
            this.numericUpDown_wrcdc.Name = "numericUpDown_wrcdc";
            this.numericUpDown_wrcdc.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown_wrcdc.TabIndex = 7;
            this.numericUpDown_wrcdc.ValueChanged += new System.EventHandler(this.numericUpDown_wrcdc_ValueChanged);
            // 
            // numericUpDown_wrrout
            // 
            this.numericUpDown_wrrout.Hexadecimal = true;
            this.numericUpDown_wrrout.Location = new System.Drawing.Point(510, 21);
            this.numericUpDown_wrrout.Name = "numericUpDown_wrrout";
            this.numericUpDown_wrrout.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown_wrrout.TabIndex = 6;
            this.numericUpDown_wrrout.ValueChanged += new System.EventHandler(this.numericUpDown_wrrout_ValueChanged);
            // 
            // label_wrcdc_cdc
            // 
            this.label_wrcdc_cdc.AutoSize = true;
            this.label_wrcdc_cdc.Location = new System.Drawing.Point(6, 72);
            this.label_wrcdc_cdc.Name = "label_wrcdc_cdc";
            this.label_wrcdc_cdc.Size = new System.Drawing.Size(34, 13);
            this.label_wrcdc_cdc.TabIndex = 4;
            this.label_wrcdc_cdc.Text = "rdcdc";
            // 
            // label_wrcdc_rout
            // 
            this.label_wrcdc_rout.AutoSize = true;
            this.label_wrcdc_rout.Location = new System.Drawing.Point(6, 21);
            this.label_wrcdc_rout.Name = "label_wrcdc_rout";
            this.label_wrcdc_rout.Size = new System.Drawing.Size(25, 13);
            this.label_wrcdc_rout.TabIndex = 5;
            this.label_wrcdc_rout.Text = "rout";
            // 
            // trackBar_wrcdc_cdc
            // 
            this.trackBar_wrcdc_cdc.HighLightData = null;
            this.trackBar_wrcdc_cdc.Location = new System.Drawing.Point(60, 70);
            this.trackBar_wrcdc_cdc.Name = "trackBar_wrcdc_cdc";
            this.trackBar_wrcdc_cdc.Size = new System.Drawing.Size(420, 45);
            this.trackBar_wrcdc_cdc.TabIndex = 2;
            this.trackBar_wrcdc_cdc.ValueChanged += new System.EventHandler(this.trackBar_wrcdc_cdc_ValueChanged);
            // 
            // trackBar_wrcdc_rout
            // 
            this.trackBar_wrcdc_rout.HighLightData = null;
            this.trackBar_wrcdc_rout.Location = new System.Drawing.Point(60, 20);
            this.trackBar_wrcdc_rout.Name = "trackBar_wrcdc_rout";
            this.trackBar_wrcdc_rout.Size = new System.Drawing.Size(420, 45);
            this.trackBar_wrcdc_rout.TabIndex = 1;
            this.trackBar_wrcdc_rout.ValueChanged += new System.EventHandler(this.trackBar_wrcdc_rout_ValueChanged);
            // 
            // chart_wrcdc
            // 
            this.chart_wrcdc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.chart_wrcdc.BackColor = System.Drawing.Color.LightGray;
            this.chart_wrcdc.Location = new System.Drawing.Point(6, 121);
            this.chart_wrcdc.Name = "chart_wrcdc";
            this.chart_wrcdc.Size = new System.Drawing.Size(787, 212);
            this.chart_wrcdc.TabIndex = 0;
            this.chart_wrcdc.Text = "chart_wrcdc";
            // 
            // groupBox_info
            // 
            this.groupBox_info.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox_info.Controls.Add(this.textBox_info);
            this.groupBox_info.Controls.Add(this.button_diag);
            this.groupBox_info.Location = new System.Drawing.Point(12, 7);
            this.groupBox_info.Name = "groupBox_info";
            this.groupBox_info.Size = new System.Drawing.Size(203, 683);
            this.groupBox_info.TabIndex = 2;
            this.groupBox_info.TabStop = false;
            this.groupBox_info.Text = "Info";
            // 
            // textBox_info
            // 
            this.textBox_info.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_info.BackColor = System.Drawing.Color.LightGray;
            this.textBox_info.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_info.Location = new System.Drawing.Point(6, 19);
            this.textBox_info.Multiline = true;
            this.textBox_info.Name = "textBox_info";
            this.textBox_info.ReadOnly = true;
            this.textBox_info.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.textBox_info.Size = new System.Drawing.Size(191, 629);
            this.textBox_info.TabIndex = 3;
            this.textBox_info.WordWrap = false;
            // 
            // button_diag
            // 
            this.button_diag.Location = new System.Drawing.Point(81, 654);
            this.button_diag.Name = "button_diag";
            this.button_diag.Size = new System.Drawing.Size(116, 23);
            this.button_diag.TabIndex = 0;
            this.button_diag.Text = "View ref Diagram";
            this.button_diag.UseVisualStyleBackColor = true;
            this.button_diag.Click += new System.EventHandler(this.button_diag_Click);
            // 
            // repForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1030, 702);
            this.Controls.Add(this.groupBox_info);
            this.Controls.Add(this.groupBox_wrcdc);
            this.Controls.Add(this.groupBox_rdcdc);
            this.MaximumSize = new System.Drawing.Size(3000, 740);
            this.MinimumSize = new System.Drawing.Size(1038, 740);
            this.Name = "repForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log Report";
            this.Load += new System.EventHandler(this.repForm_Load);
            this.groupBox_rdcdc.ResumeLayout(false);
            this.groupBox_rdcdc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_rdcdc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_rdrout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_rdcdc_cdc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_rdcdc_rout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_rdcdc)).EndInit();
            this.groupBox_wrcdc.ResumeLayout(false);
            this.groupBox_wrcdc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_wrcdc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_wrrout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_wrcdc_cdc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_wrcdc_rout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_wrcdc)).EndInit();
            this.groupBox_info.ResumeLayout(false);
            this.groupBox_info.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_rdcdc;
        private System.Windows.Forms.GroupBox groupBox_wrcdc;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart_rdcdc;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart_wrcdc;
        private CustomTrackBar trackBar_rdcdc_cdc;
        private CustomTrackBar trackBar_rdcdc_rout;
        private CustomTrackBar trackBar_wrcdc_cdc;
        private CustomTrackBar trackBar_wrcdc_rout;
        private System.Windows.Forms.Label label_rdcdc_rout;
        private System.Windows.Forms.Label label_rdcdc_cdc;
        private System.Windows.Forms.Label label_wrcdc_cdc;
        private System.Windows.Forms.Label label_wrcdc_rout;
        private System.Windows.Forms.NumericUpDown numericUpDown_rdcdc;
        private System.Windows.Forms.NumericUpDown numericUpDown_rdrout;
        private System.Windows.Forms.NumericUpDown numericUpDown_wrcdc;
        private System.Windows.Forms.NumericUpDown numericUpDown_wrrout;
        private System.Windows.Forms.Label label_rd_noti;
        private System.Windows.Forms.Label label_wr_noti;
        private System.Windows.Forms.Button button_rd_report;
        private System.Windows.Forms.Button button_wr_report;
        private System.Windows.Forms.Label label_rdcdc_0x;
        private System.Windows.Forms.Label label_rdrout_0x;
        private System.Windows.Forms.Label label_wrcdc_0x;
        private System.Windows.Forms.Label label_wrrout_0x;
        private System.Windows.Forms.GroupBox groupBox_info;
        private System.Windows.Forms.Button button_diag;
        private System.Windows.Forms.TextBox textBox_info;
    }
}
