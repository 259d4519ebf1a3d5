namespace Check_Solrirex
{
    partial class PaymentFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentFrm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.button_buy = new System.Windows.Forms.Button();
            this.button_close = new System.Windows.Forms.Button();
            this.button_end = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.SpringGreen;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(505, 157);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(66, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 35);
            this.label1.TabIndex = 0;
            this.label1.Text = "تل";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // button_buy
            // 
            this.button_buy.Location = new System.Drawing.Point(367, 204);
            this.button_buy.Name = "button_buy";
            this.button_buy.Size = new System.Drawing.Size(150, 56);
            this.button_buy.TabIndex = 0;
            this.button_buy.Text = "خرید";
            this.button_buy.UseVisualStyleBackColor = true;
            this.button_buy.Click += new System.EventHandler(this.button_buy_Click);
            // 
            // button_close
            // 
            this.button_close.Location = new System.Drawing.Point(12, 204);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(150, 56);
            this.button_close.TabIndex = 2;
            this.button_close.Text = "انصراف";
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // button_end
            // 
            this.button_end.Enabled = false;
            this.button_end.Location = new System.Drawing.Point(192, 204);
            this.button_end.Name = "button_end";
            this.button_end.Size = new System.Drawing.Size(150, 56);
            this.button_end.TabIndex = 1;
            this.button_end.Text = "پایان خرید";
            this.button_end.UseVisualStyleBackColor = true;
            this.button_end.Click += new System.EventHandler(this.button_end_Click);
            // 
            // PaymentFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 35F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 272);
            this.Controls.Add(this.button_end);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.button_buy);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Benyamin", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.Margin = new System.Windows.Forms.Padding(4, 7, 4, 7);
            this.Name = "PaymentFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "پرداخت اینترنتی";
            this.Load += new System.EventHandler(this.PaymentFrm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_buy;
        private System.Windows.Forms.Button button_close;
        private System.Windows.Forms.Button button_end;
    }
}
