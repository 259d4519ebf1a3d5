namespace Check_Solrirex
{
    partial class SelectFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFrm));
            this.button_Active_by_web = new System.Windows.Forms.Button();
            this.button_active_by_sw = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_Active_by_web
            // 
            this.button_Active_by_web.Location = new System.Drawing.Point(34, 29);
            this.button_Active_by_web.Name = "button_Active_by_web";
            this.button_Active_by_web.Size = new System.Drawing.Size(316, 67);
            this.button_Active_by_web.TabIndex = 0;
            this.button_Active_by_web.Text = "کلید فعال سازی خریداری کرده ام";
            this.button_Active_by_web.UseVisualStyleBackColor = true;
            this.button_Active_by_web.Click += new System.EventHandler(this.button_Active_by_web_Click);
            // 
            // button_active_by_sw
            // 
            this.button_active_by_sw.Location = new System.Drawing.Point(34, 119);
            this.button_active_by_sw.Name = "button_active_by_sw";
            this.button_active_by_sw.Size = new System.Drawing.Size(316, 67);
            this.button_active_by_sw.TabIndex = 1;
            this.button_active_by_sw.Text = "کلید فعال سازی خریداری نکرده ام";
            this.button_active_by_sw.UseVisualStyleBackColor = true;
            this.button_active_by_sw.Click += new System.EventHandler(this.button_active_by_sw_Click);
            // 
            // SelectFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 35F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 205);
            this.Controls.Add(this.button_active_by_sw);
            this.Controls.Add(this.button_Active_by_web);
            this.Font = new System.Drawing.Font("Benyamin", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 7, 4, 7);
            this.Name = "SelectFrm";
            this.Text = "انتخاب نوع فعال سازی";
            this.Load += new System.EventHandler(this.SelectFrm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button_Active_by_web;
        private System.Windows.Forms.Button button_active_by_sw;
    }
}
