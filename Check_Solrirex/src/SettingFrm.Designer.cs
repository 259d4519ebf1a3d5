namespace Check_Solrirex
{
    partial class SettingFrm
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingFrm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox_Plus = new System.Windows.Forms.PictureBox();
            this.label_Situation = new System.Windows.Forms.Label();
            this.pictureBox_Minus = new System.Windows.Forms.PictureBox();
            this.button_save = new System.Windows.Forms.Button();
            this.textBox_hours = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_selectdirectory = new System.Windows.Forms.Button();
            this.folderBrowserDialog_year = new System.Windows.Forms.FolderBrowserDialog();
            this.button_passChange = new System.Windows.Forms.Button();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_FyearSelection = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Plus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Minus)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.groupBox1.Controls.Add(this.pictureBox_Plus);
            this.groupBox1.Controls.Add(this.label_Situation);
            this.groupBox1.Controls.Add(this.pictureBox_Minus);
            this.groupBox1.Controls.Add(this.button_save);
            this.groupBox1.Controls.Add(this.textBox_hours);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox1.Size = new System.Drawing.Size(565, 179);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "تنظمات بازه زمانی بروز رسانی (به دقیقه)";
            // 
            // pictureBox_Plus
            // 
            this.pictureBox_Plus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_Plus.Image = global::Check_Solrirex.Properties.Resources._07_plus_512;
            this.pictureBox_Plus.Location = new System.Drawing.Point(355, 56);
            this.pictureBox_Plus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pictureBox_Plus.Name = "pictureBox_Plus";
            this.pictureBox_Plus.Size = new System.Drawing.Size(81, 79);
            this.pictureBox_Plus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Plus.TabIndex = 7;
            this.pictureBox_Plus.TabStop = false;
            this.pictureBox_Plus.Click += new System.EventHandler(this.pictureBox_Plus_Click);
            // 
            // label_Situation
            // 
            this.label_Situation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Situation.AutoSize = true;
            this.label_Situation.Location = new System.Drawing.Point(-281, 17);
            this.label_Situation.Name = "label_Situation";
            this.label_Situation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Situation.Size = new System.Drawing.Size(155, 17);
            this.label_Situation.TabIndex = 1;
            this.label_Situation.Text = "عدم اتصال به نرم افزار پارسیان";
            // 
            // pictureBox_Minus
            // 
            this.pictureBox_Minus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_Minus.Image = global::Check_Solrirex.Properties.Resources._07_minus_256;
            this.pictureBox_Minus.Location = new System.Drawing.Point(116, 56);
            this.pictureBox_Minus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pictureBox_Minus.Name = "pictureBox_Minus";
            this.pictureBox_Minus.Size = new System.Drawing.Size(81, 79);
            this.pictureBox_Minus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Minus.TabIndex = 6;
            this.pictureBox_Minus.TabStop = false;
            this.pictureBox_Minus.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // button_save
            // 
            this.button_save.Location = new System.Drawing.Point(442, 125);
            this.button_save.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_save.Name = "button_save";
            this.button_save.Size = new System.Drawing.Size(10, 10);
            this.button_save.TabIndex = 4;
            this.button_save.Text = "ذخیره";
            this.button_save.UseVisualStyleBackColor = true;
            this.button_save.Visible = false;
            this.button_save.Click += new System.EventHandler(this.button_save_Click);
            // 
            // textBox_hours
            // 
            this.textBox_hours.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_hours.Location = new System.Drawing.Point(251, 70);
            this.textBox_hours.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBox_hours.Name = "textBox_hours";
            this.textBox_hours.ReadOnly = true;
            this.textBox_hours.Size = new System.Drawing.Size(53, 22);
            this.textBox_hours.TabIndex = 2;
            this.textBox_hours.Text = "1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-157, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 17);
            this.label1.TabIndex = 0;
            // 
            // button_selectdirectory
            // 
            this.button_selectdirectory.Font = new System.Drawing.Font("Benyamin", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_selectdirectory.Location = new System.Drawing.Point(426, 185);
            this.button_selectdirectory.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_selectdirectory.Name = "button_selectdirectory";
            this.button_selectdirectory.Size = new System.Drawing.Size(134, 82);
            this.button_selectdirectory.TabIndex = 2;
            this.button_selectdirectory.Text = "محل نصب پارسیان";
            this.button_selectdirectory.UseVisualStyleBackColor = true;
            this.button_selectdirectory.Click += new System.EventHandler(this.button_selectdirectory_Click);
            // 
            // button_passChange
            // 
            this.button_passChange.Font = new System.Drawing.Font("Benyamin", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_passChange.Image = global::Check_Solrirex.Properties.Resources.pass;
            this.button_passChange.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_passChange.Location = new System.Drawing.Point(146, 185);
            this.button_passChange.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_passChange.Name = "button_passChange";
            this.button_passChange.Padding = new System.Windows.Forms.Padding(5, 0, 2, 0);
            this.button_passChange.Size = new System.Drawing.Size(134, 82);
            this.button_passChange.TabIndex = 6;
            this.button_passChange.Text = "تغییر رمز";
            this.button_passChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_passChange.UseVisualStyleBackColor = true;
            this.button_passChange.Click += new System.EventHandler(this.button_passChange_Click);
            // 
            // button_ok
            // 
            this.button_ok.Font = new System.Drawing.Font("Benyamin", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_ok.Image = global::Check_Solrirex.Properties.Resources.ok_mini;
            this.button_ok.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_ok.Location = new System.Drawing.Point(6, 185);
            this.button_ok.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_ok.Name = "button_ok";
            this.button_ok.Padding = new System.Windows.Forms.Padding(20, 0, 2, 0);
            this.button_ok.Size = new System.Drawing.Size(134, 82);
            this.button_ok.TabIndex = 4;
            this.button_ok.Text = "تایید";
            this.button_ok.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_FyearSelection
            // 
            this.button_FyearSelection.Font = new System.Drawing.Font("Benyamin", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_FyearSelection.Location = new System.Drawing.Point(286, 185);
            this.button_FyearSelection.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_FyearSelection.Name = "button_FyearSelection";
            this.button_FyearSelection.Size = new System.Drawing.Size(134, 82);
            this.button_FyearSelection.TabIndex = 7;
            this.button_FyearSelection.Text = "انتخاب سال مالی";
            this.button_FyearSelection.UseVisualStyleBackColor = true;
            this.button_FyearSelection.Click += new System.EventHandler(this.button_FyearSelection_Click);
            // 
            // SettingFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.RoyalBlue;
            this.ClientSize = new System.Drawing.Size(565, 273);
            this.Controls.Add(this.button_FyearSelection);
            this.Controls.Add(this.button_passChange);
            this.Controls.Add(this.button_selectdirectory);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "SettingFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تنظیمات";
            this.Load += new System.EventHandler(this.SettingFrm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Plus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Minus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_selectdirectory;
        private System.Windows.Forms.Label label_Situation;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog_year;
        private System.Windows.Forms.Button button_passChange;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.PictureBox pictureBox_Plus;
        private System.Windows.Forms.PictureBox pictureBox_Minus;
        private System.Windows.Forms.Button button_save;
        private System.Windows.Forms.TextBox textBox_hours;
        private System.Windows.Forms.Button button_FyearSelection;
    }
}
