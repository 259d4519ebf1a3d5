namespace Check_Solrirex
{
    partial class MainFrm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this.USerDGV = new System.Windows.Forms.DataGridView();
            this.timer_process_running = new System.Windows.Forms.Timer(this.components);
            this.button_emergenysend = new System.Windows.Forms.Button();
            this.button_service = new System.Windows.Forms.Button();
            this.button_setting = new System.Windows.Forms.Button();
            this.button_delete = new System.Windows.Forms.Button();
            this.button_edite = new System.Windows.Forms.Button();
            this.button_new = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.USerDGV)).BeginInit();
            this.SuspendLayout();
            // 
            // USerDGV
            // 
            this.USerDGV.AllowUserToAddRows = false;
            this.USerDGV.AllowUserToDeleteRows = false;
            this.USerDGV.AllowUserToOrderColumns = true;
            this.USerDGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.USerDGV.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.USerDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.USerDGV.Dock = System.Windows.Forms.DockStyle.Top;
            this.USerDGV.Location = new System.Drawing.Point(0, 0);
            this.USerDGV.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.USerDGV.MultiSelect = false;
            this.USerDGV.Name = "USerDGV";
            this.USerDGV.ReadOnly = true;
            this.USerDGV.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.USerDGV.RowTemplate.Height = 24;
            this.USerDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.USerDGV.Size = new System.Drawing.Size(970, 214);
            this.USerDGV.TabIndex = 0;
            // 
            // timer_process_running
            // 
            this.timer_process_running.Interval = 5000;
            this.timer_process_running.Tick += new System.EventHandler(this.timer_process_running_Tick);
            // 
            // button_emergenysend
            // 
            this.button_emergenysend.Font = new System.Drawing.Font("Benyamin", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_emergenysend.Image = global::Check_Solrirex.Properties.Resources.emsend1;
            this.button_emergenysend.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_emergenysend.Location = new System.Drawing.Point(346, 343);
            this.button_emergenysend.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_emergenysend.Name = "button_emergenysend";
            this.button_emergenysend.Padding = new System.Windows.Forms.Padding(2, 0, 5, 0);
            this.button_emergenysend.Size = new System.Drawing.Size(277, 100);
            this.button_emergenysend.TabIndex = 5;
            this.button_emergenysend.Text = "بروزرسانی اطلاعات";
            this.button_emergenysend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_emergenysend.UseVisualStyleBackColor = true;
            this.button_emergenysend.Click += new System.EventHandler(this.button_emergenysend_Click);
            // 
            // button_service
            // 
            this.button_service.Font = new System.Drawing.Font("Benyamin", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_service.Image = global::Check_Solrirex.Properties.Resources.stopservice;
            this.button_service.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_service.Location = new System.Drawing.Point(662, 343);
            this.button_service.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_service.Name = "button_service";
            this.button_service.Padding = new System.Windows.Forms.Padding(10, 0, 5, 0);
            this.button_service.Size = new System.Drawing.Size(277, 100);
            this.button_service.TabIndex = 4;
            this.button_service.Text = "شروع سرویس";
            this.button_service.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_service.UseVisualStyleBackColor = true;
            this.button_service.Click += new System.EventHandler(this.button_service_Click);
            // 
            // button_setting
            // 
            this.button_setting.Font = new System.Drawing.Font("Benyamin", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_setting.Image = global::Check_Solrirex.Properties.Resources.settingn;
            this.button_setting.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_setting.Location = new System.Drawing.Point(34, 343);
            this.button_setting.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_setting.Name = "button_setting";
            this.button_setting.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.button_setting.Size = new System.Drawing.Size(277, 100);
            this.button_setting.TabIndex = 3;
            this.button_setting.Text = "تنظیمات";
            this.button_setting.UseVisualStyleBackColor = true;
            this.button_setting.Click += new System.EventHandler(this.button_setting_Click);
            // 
            // button_delete
            // 
            this.button_delete.Font = new System.Drawing.Font("Benyamin", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_delete.Image = global::Check_Solrirex.Properties.Resources.delete1;
            this.button_delete.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_delete.Location = new System.Drawing.Point(34, 224);
            this.button_delete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_delete.Name = "button_delete";
            this.button_delete.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.button_delete.Size = new System.Drawing.Size(277, 100);
            this.button_delete.TabIndex = 2;
            this.button_delete.Text = "حذف";
            this.button_delete.UseVisualStyleBackColor = true;
            this.button_delete.Click += new System.EventHandler(this.button_delete_Click);
            // 
            // button_edite
            // 
            this.button_edite.Font = new System.Drawing.Font("Benyamin", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_edite.Image = global::Check_Solrirex.Properties.Resources.edit;
            this.button_edite.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_edite.Location = new System.Drawing.Point(346, 224);
            this.button_edite.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_edite.Name = "button_edite";
            this.button_edite.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.button_edite.Size = new System.Drawing.Size(277, 100);
            this.button_edite.TabIndex = 1;
            this.button_edite.Text = "ویرایش";
            this.button_edite.UseVisualStyleBackColor = true;
            this.button_edite.Click += new System.EventHandler(this.button_edite_Click);
            // 
            // button_new
            // 
            this.button_new.BackColor = System.Drawing.SystemColors.Control;
            this.button_new.Font = new System.Drawing.Font("Benyamin", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.button_new.Image = global::Check_Solrirex.Properties.Resources.add;
            this.button_new.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_new.Location = new System.Drawing.Point(662, 224);
            this.button_new.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_new.Name = "button_new";
            this.button_new.Size = new System.Drawing.Size(277, 100);
            this.button_new.TabIndex = 0;
            this.button_new.Text = "جدید";
            this.button_new.UseVisualStyleBackColor = false;
            this.button_new.Click += new System.EventHandler(this.button_new_Click);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.DodgerBlue;
            this.ClientSize = new System.Drawing.Size(970, 453);
            this.Controls.Add(this.button_emergenysend);
            this.Controls.Add(this.button_service);
            this.Controls.Add(this.button_setting);
            this.Controls.Add(this.button_delete);
            this.Controls.Add(this.button_edite);
            this.Controls.Add(this.button_new);
            this.Controls.Add(this.USerDGV);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "فرم اصلی";
            this.Load += new System.EventHandler(this.MainFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.USerDGV)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView USerDGV;
        private System.Windows.Forms.Button button_new;
        private System.Windows.Forms.Button button_edite;
        private System.Windows.Forms.Button button_delete;
        private System.Windows.Forms.Button button_setting;
        private System.Windows.Forms.Button button_service;
        private System.Windows.Forms.Timer timer_process_running;
        private System.Windows.Forms.Button button_emergenysend;
    }
}
