namespace WELRIVAN.Forms
{
    partial class mainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.basePanel = new System.Windows.Forms.Panel();
            this.groupBox_report = new System.Windows.Forms.GroupBox();
            this.button_analyse = new System.Windows.Forms.Button();
            this.label_rep_status = new System.Windows.Forms.Label();
            this.label_logsel = new System.Windows.Forms.Label();
            this.button_repSelect = new System.Windows.Forms.Button();
            this.textBox_logpath = new System.Windows.Forms.TextBox();
            this.groupBox_run = new System.Windows.Forms.GroupBox();
            this.button_clear = new System.Windows.Forms.Button();
            this.checkBox_enableOut = new System.Windows.Forms.CheckBox();
            this.label_choose_port = new System.Windows.Forms.Label();
            this.button_run = new System.Windows.Forms.Button();
            this.comboBox_choose_port = new System.Windows.Forms.ComboBox();
            this.progressBar_run = new System.Windows.Forms.ProgressBar();
            this.textBox_path = new System.Windows.Forms.TextBox();
            this.button_load = new System.Windows.Forms.Button();
            this.comboBox_type = new System.Windows.Forms.ComboBox();
            this.label_type = new System.Windows.Forms.Label();
            this.label_pars = new System.Windows.Forms.Label();
            this.screen = new System.Windows.Forms.TextBox();
            this.openFileDialog_repPar = new System.Windows.Forms.OpenFileDialog();
            this.helpProvider_main = new System.Windows.Forms.HelpProvider();
            this.basePanel.SuspendLayout();
            this.groupBox_report.SuspendLayout();
            this.groupBox_run.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog
            // 
            this.openFileDialog.InitialDirectory = global::WELRIVAN.Properties.Settings.Default.LastBinPath;
            this.openFileDialog.Title = "Choose Test Bin";
            // 
            // basePanel
            // 
            this.basePanel.AutoSize = true;
            this.basePanel.Controls.Add(this.groupBox_report);
            this.basePanel.Controls.Add(this.groupBox_run);
            this.basePanel.Controls.Add(this.screen);
            this.basePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basePanel.Location = new System.Drawing.Point(0, 0);
            this.basePanel.Name = "basePanel";
            this.basePanel.Size = new System.Drawing.Size(695, 475);
            this.basePanel.TabIndex = 0;
            // 
            // groupBox_report
            // 
            this.groupBox_report.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_report.Controls.Add(this.button_analyse);
            this.groupBox_report.Controls.Add(this.label_rep_status);
            this.groupBox_report.Controls.Add(this.label_logsel);
            this.groupBox_report.Controls.Add(this.button_repSelect);
            this.groupBox_report.Controls.Add(this.textBox_logpath);
            this.groupBox_report.Location = new System.Drawing.Point(417, 302);
            this.groupBox_report.Name = "groupBox_report";
            this.groupBox_report.Size = new System.Drawing.Size(272, 146);
            this.groupBox_report.TabIndex = 16;
            this.groupBox_report.TabStop = false;
            this.groupBox_report.Text = "Reporting";
            // 
            // button_analyse
            // 
            this.button_analyse.Location = new System.Drawing.Point(193, 117);
            this.button_analyse.Name = "button_analyse";
            this.button_analyse.Size = new System.Drawing.Size(75, 23);
            this.button_analyse.TabIndex = 5;
            this.button_analyse.Text = "Analyse";
            this.button_analyse.UseVisualStyleBackColor = true;
            this.button_analyse.Click += new System.EventHandler(this.button_analyse_Click);
            // 
            // label_rep_status
            // 
            this.label_rep_status.AutoSize = true;
            this.label_rep_status.Location = new System.Drawing.Point(6, 61);
            this.label_rep_status.Name = "label_rep_status";
            this.label_rep_status.Size = new System.Drawing.Size(40, 13);
            this.label_rep_status.TabIndex = 4;
            this.label_rep_status.Text = "No File";
            // 
            // label_logsel
            // 
            this.label_logsel.AutoSize = true;
            this.label_logsel.Location = new System.Drawing.Point(6, 18);
            this.label_logsel.Name = "label_logsel";
            this.label_logsel.Size = new System.Drawing.Size(85, 13);
            this.label_logsel.TabIndex = 3;
            this.label_logsel.Text = "Choose log file...";
            // 
            // button_repSelect
            // 
            this.button_repSelect.Location = new System.Drawing.Point(193, 35);
            this.button_repSelect.Name = "button_repSelect";
            this.button_repSelect.Size = new System.Drawing.Size(75, 23);
            this.button_repSelect.TabIndex = 2;
            this.button_repSelect.Text = "Browse";
            this.button_repSelect.UseVisualStyleBackColor = true;
            this.button_repSelect.Click += new System.EventHandler(this.button_repSelect_Click);
            // 
            // textBox_logpath
            // 
            this.textBox_logpath.Location = new System.Drawing.Point(6, 35);
            this.textBox_logpath.Name = "textBox_logpath";
            this.textBox_logpath.Size = new System.Drawing.Size(169, 20);
            this.textBox_logpath.TabIndex = 1;
            // 
            // groupBox_run
            // 
            this.groupBox_run.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_run.Controls.Add(this.button_clear);
            this.groupBox_run.Controls.Add(this.checkBox_enableOut);
            this.groupBox_run.Controls.Add(this.label_choose_port);
            this.groupBox_run.Controls.Add(this.button_run);
            this.groupBox_run.Controls.Add(this.comboBox_choose_port);
            this.groupBox_run.Controls.Add(this.progressBar_run);
            this.groupBox_run.Controls.Add(this.textBox_path);
            this.groupBox_run.Controls.Add(this.button_load);
            this.groupBox_run.Controls.Add(this.comboBox_type);
            this.groupBox_run.Controls.Add(this.label_type);
            this.groupBox_run.Controls.Add(this.label_pars);
            this.groupBox_run.Location = new System.Drawing.Point(417, 7);
            this.groupBox_run.Name = "groupBox_run";
            this.groupBox_run.Size = new System.Drawing.Size(274, 289);
            this.groupBox_run.TabIndex = 15;
            this.groupBox_run.TabStop = false;
            this.groupBox_run.Text = "Testing";
            // 
            // button_clear
            // 
            this.button_clear.Location = new System.Drawing.Point(6, 260);
            this.button_clear.Name = "button_clear";
            this.button_clear.Size = new System.Drawing.Size(85, 23);
            this.button_clear.TabIndex = 16;
            this.button_clear.Text = "Clear Screen";
            this.button_clear.UseVisualStyleBackColor = true;
            this.button_clear.Click += new System.EventHandler(this.button_clear_Click);
            // 
            // checkBox_enableOut
            // 
            this.checkBox_enableOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_enableOut.AutoSize = true;
            this.checkBox_enableOut.Location = new System.Drawing.Point(9, 237);
            this.checkBox_enableOut.Name = "checkBox_enableOut";
            this.checkBox_enableOut.Size = new System.Drawing.Size(129, 17);
            this.checkBox_enableOut.TabIndex = 15;
            this.checkBox_enableOut.Text = "Disable screen output";
            this.checkBox_enableOut.UseVisualStyleBackColor = true;
            this.checkBox_enableOut.CheckedChanged += new System.EventHandler(this.checkBox_enableOut_CheckedChanged);
            // 
            // label_choose_port
            // 
            this.label_choose_port.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_choose_port.AutoSize = true;
            this.label_choose_port.Location = new System.Drawing.Point(6, 16);
            this.label_choose_port.Name = "label_choose_port";
            this.label_choose_port.Size = new System.Drawing.Size(89, 13);
            this.label_choose_port.TabIndex = 4;
            this.label_choose_port.Text = "Choose Target ...";
            // 
            // button_run
            // 
            this.button_run.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_run.Location = new System.Drawing.Point(193, 260);
            this.button_run.Name = "button_run";
            this.button_run.Size = new System.Drawing.Size(75, 23);
            this.button_run.TabIndex = 10;
            this.button_run.Text = "Run";
            this.button_run.UseVisualStyleBackColor = true;
            this.button_run.Click += new System.EventHandler(this.button_run_Click);
            // 
            // comboBox_choose_port
            // 
            this.comboBox_choose_port.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_choose_port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_choose_port.FormattingEnabled = true;
            this.comboBox_choose_port.Location = new System.Drawing.Point(6, 33);
            this.comboBox_choose_port.Name = "comboBox_choose_port";
            this.comboBox_choose_port.Size = new System.Drawing.Size(260, 21);
            this.comboBox_choose_port.TabIndex = 0;
            this.comboBox_choose_port.SelectedIndexChanged += new System.EventHandler(this.comboBox_choose_port_SelectedIndexChanged);
            // 
            // progressBar_run
            // 
            this.progressBar_run.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar_run.Location = new System.Drawing.Point(6, 206);
            this.progressBar_run.Name = "progressBar_run";
            this.progressBar_run.Size = new System.Drawing.Size(262, 25);
            this.progressBar_run.TabIndex = 12;
            // 
            // textBox_path
            // 
            this.textBox_path.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_path.Location = new System.Drawing.Point(6, 62);
            this.textBox_path.Name = "textBox_path";
            this.textBox_path.Size = new System.Drawing.Size(169, 20);
            this.textBox_path.TabIndex = 1;
            this.textBox_path.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_path_KeyDown);
            // 
            // button_load
            // 
            this.button_load.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_load.Location = new System.Drawing.Point(193, 59);
            this.button_load.Name = "button_load";
            this.button_load.Size = new System.Drawing.Size(75, 25);
            this.button_load.TabIndex = 0;
            this.button_load.Text = "Load";
            this.button_load.UseVisualStyleBackColor = true;
            this.button_load.Click += new System.EventHandler(this.button_load_Click);
            // 
            // comboBox_type
            // 
            this.comboBox_type.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_type.FormattingEnabled = true;
            this.comboBox_type.Location = new System.Drawing.Point(6, 101);
            this.comboBox_type.Name = "comboBox_type";
            this.comboBox_type.Size = new System.Drawing.Size(262, 21);
            this.comboBox_type.TabIndex = 9;
            this.comboBox_type.SelectedIndexChanged += new System.EventHandler(this.comboBox_type_SelectedIndexChanged);
            // 
            // label_type
            // 
            this.label_type.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_type.AutoSize = true;
            this.label_type.Location = new System.Drawing.Point(6, 85);
            this.label_type.Name = "label_type";
            this.label_type.Size = new System.Drawing.Size(102, 13);
            this.label_type.TabIndex = 8;
            this.label_type.Text = "Choose Test Item ...";
            // 
            // label_pars
            // 
            this.label_pars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_pars.AutoSize = true;
            this.label_pars.Location = new System.Drawing.Point(6, 125);
            this.label_pars.Name = "label_pars";
            this.label_pars.Size = new System.Drawing.Size(0, 13);
            this.label_pars.TabIndex = 14;
            // 
            // screen
            // 
            this.screen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.screen.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.screen.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.screen.Location = new System.Drawing.Point(3, 7);
            this.screen.Multiline = true;
            this.screen.Name = "screen";
            this.screen.ReadOnly = true;
            this.screen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.screen.Size = new System.Drawing.Size(409, 463);
            this.screen.TabIndex = 3;
            this.screen.WordWrap = false;
            // 
            // openFileDialog_repPar
            // 
            this.openFileDialog_repPar.InitialDirectory = global::WELRIVAN.Properties.Settings.Default.LastLogPath;
            this.openFileDialog_repPar.Title = "Choose Log File";
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(695, 475);
            this.Controls.Add(this.basePanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(685, 490);
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.Disposed += new System.EventHandler(this.mainForm_Disposed);
            this.basePanel.ResumeLayout(false);
            this.basePanel.PerformLayout();
            this.groupBox_report.ResumeLayout(false);
            this.groupBox_report.PerformLayout();
            this.groupBox_run.ResumeLayout(false);
            this.groupBox_run.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Panel basePanel;
        private System.Windows.Forms.TextBox textBox_path;
        private System.Windows.Forms.Button button_load;
        private System.Windows.Forms.TextBox screen;
        private System.Windows.Forms.Label label_choose_port;
        private System.Windows.Forms.ComboBox comboBox_choose_port;
        private System.Windows.Forms.Label label_type;
        private System.Windows.Forms.ComboBox comboBox_type;
        private System.Windows.Forms.Button button_run;
        private System.Windows.Forms.ProgressBar progressBar_run;
        private System.Windows.Forms.Label label_pars;
        private System.Windows.Forms.GroupBox groupBox_run;
        private System.Windows.Forms.GroupBox groupBox_report;
        private System.Windows.Forms.TextBox textBox_logpath;
        private System.Windows.Forms.Button button_repSelect;
        private System.Windows.Forms.Label label_logsel;
        private System.Windows.Forms.OpenFileDialog openFileDialog_repPar;
        private System.Windows.Forms.Label label_rep_status;
        private System.Windows.Forms.Button button_analyse;
        private System.Windows.Forms.CheckBox checkBox_enableOut;
        private System.Windows.Forms.Button button_clear;
        private System.Windows.Forms.HelpProvider helpProvider_main;
    }
}
