namespace Check_Solrirex
{
    partial class SelectFYearFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFYearFrm));
            this.dataGridView_Fyear = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Row = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Select = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Fyear)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView_Fyear
            // 
            this.dataGridView_Fyear.AllowUserToAddRows = false;
            this.dataGridView_Fyear.AllowUserToDeleteRows = false;
            this.dataGridView_Fyear.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Fyear.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView_Fyear.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Fyear.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.Row,
            this.FName,
            this.Select});
            this.dataGridView_Fyear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Fyear.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Fyear.Name = "dataGridView_Fyear";
            this.dataGridView_Fyear.ReadOnly = true;
            this.dataGridView_Fyear.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dataGridView_Fyear.RowTemplate.Height = 24;
            this.dataGridView_Fyear.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_Fyear.Size = new System.Drawing.Size(442, 630);
            this.dataGridView_Fyear.TabIndex = 0;
            this.dataGridView_Fyear.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Fyear_CellDoubleClick);
            this.dataGridView_Fyear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView_Fyear_KeyDown);
            // 
            // ID
            // 
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            // 
            // Row
            // 
            this.Row.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.Row.HeaderText = "";
            this.Row.MinimumWidth = 10;
            this.Row.Name = "Row";
            this.Row.ReadOnly = true;
            this.Row.Width = 10;
            // 
            // FName
            // 
            this.FName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.FName.HeaderText = "سال مالی";
            this.FName.Name = "FName";
            this.FName.ReadOnly = true;
            this.FName.Width = 78;
            // 
            // Select
            // 
            this.Select.HeaderText = "انتخاب";
            this.Select.Name = "Select";
            this.Select.ReadOnly = true;
            // 
            // SelectFYearFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 630);
            this.Controls.Add(this.dataGridView_Fyear);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectFYearFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "انتخاب سال مالی پارسیان";
            this.Load += new System.EventHandler(this.SelectFYearFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Fyear)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView_Fyear;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Row;
        private System.Windows.Forms.DataGridViewTextBoxColumn FName;
        private System.Windows.Forms.DataGridViewImageColumn Select;
    }
}
