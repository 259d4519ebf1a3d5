/*
 * Shows the rows of the FYear table in a read-only grid and lets the user pick one of them. On
 * load, updateFyear reads the Directory value from the first Company row and passes it to
 * Fyear.SolrirexFYearUpdate. load_data then refills the grid from FYear, putting a check image on
 * rows whose third column is "1". Enter (through ProcessDialogKey or the grid's KeyDown) and a
 * double-click all go through dataGridView_Fyear_CellDoubleClick. That handler passes the current
 * row's hidden ID to Fyear.SolrirexFyearSelect and then reloads the grid, and Escape closes the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Check_Solrirex.Properties;

namespace Check_Solrirex
{
    public partial class SelectFYearFrm : Form
    {
        /// <summary>
        /// Escape and Enter are caught here only when no modifier key is held, so combinations such
        /// as Shift+Enter fall through to the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            //Button Close 
            if (Control.ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            if (Control.ModifierKeys == Keys.None && keyData == Keys.Return)
            {
                // Passing null sender and args works because the handler reads the current row
                // from the grid itself, never from its arguments.
                dataGridView_Fyear_CellDoubleClick(null, null);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        public SelectFYearFrm()
        {
            InitializeComponent();
        }

        private void SelectFYearFrm_Load(object sender, EventArgs e)
        {
            // Each top-level control gets the font, which here is only the docked grid.
            foreach (Control c in this.Controls)
            {
                c.Font = new Font("Benyamin", 12);
            }

            // load_data reads FYear only after the company Directory has been passed to
            // Fyear.SolrirexFYearUpdate.
            updateFyear();

            load_data();
        }

        private void updateFyear()
        {
            // Only SqlException is caught below, so any other failure escapes out of the Load
            // handler.
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [Company]";

            DataTable dt = new DataTable();
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = cmd;
            try
            {
                conn.Open();
                da.Fill(dt);
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                MessageBox.Show(ex.Message, "خطای دیتابیس");
                this.Close();
                return;
            }
            if (dt == null) { MessageBox.Show("مشکل در قفل نرم افزاری"); Application.Exit(); return; }
            // An empty Company table exits the whole application, not just this form.
            if (dt.Rows.Count == 0) { MessageBox.Show("مشکل در قفل نرم افزاری"); Application.Exit(); return; }

            // Only the first Company row is read, and a DBNull Directory turns into an empty
            // string, which the next check rejects.
            string directory = dt.Rows[0]["Directory"].ToString();

            if (directory == "")
            {
                MessageBox.Show("عدم اتصال به پارسیان");
                this.Close();
                return;
            }

            if (!Fyear.SolrirexFYearUpdate(directory))
            {
                MessageBox.Show("خطا در خواندن اطلاعات از دیتابیس");
                this.Close();
            }
        }

        private void load_data()
        {
            // The rows are removed from a copied list because removing them while enumerating the
            // live collection would throw.
            foreach (DataGridViewRow row in dataGridView_Fyear.Rows.Cast<DataGridViewRow>().ToList())
            {
                try
                {
                    dataGridView_Fyear.Rows.Remove(row);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }

            dataGridView_Fyear.Rows.Clear();
            dataGridView_Fyear.Refresh();

            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "SELECT * FROM [FYear]";

            DataTable dt = new DataTable();
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = cmd;
            try
            {
                conn.Open();
                da.Fill(dt);
                conn.Close();
            }
            catch (SqlException ex)
            {
                conn.Close();
                // A read failure is only logged, so the grid stays empty and the user sees no
                // message.
                LogWriter.Write(ex.Message + "خطای دیتابیس در موقع خواندن اطلاعات سال مالی");
                return;
            }

            // Each visible column gets a third of the grid width, replacing the designer widths,
            // and integer division drops the remainder: at the 442 px design width each column is
            // 147 px.
            dataGridView_Fyear.Columns["Row"].Width = dataGridView_Fyear.Width / 3;
            dataGridView_Fyear.Columns["FName"].Width = dataGridView_Fyear.Width / 3;
            dataGridView_Fyear.Columns["Select"].Width = dataGridView_Fyear.Width / 3;

            // New rows are addressed by i, which holds because the grid was emptied and cannot add
            // rows itself. FYear columns are read by position: 0 goes to the hidden ID, 1 to
            // FName, and 2 is compared with "1" for the check image. Row shows a 1-based count.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dataGridView_Fyear.Rows.Add();
                dataGridView_Fyear.Rows[i].Cells["ID"].Value = dt.Rows[i][0].ToString();
                dataGridView_Fyear.Rows[i].Cells["Row"].Value = (i + 1).ToString();
                dataGridView_Fyear.Rows[i].Cells["FName"].Value = dt.Rows[i][1].ToString();
                if (dt.Rows[i][2].ToString() == "1")
                {
                    dataGridView_Fyear.Rows[i].Cells["Select"].Value = Resources.ok_mini;
                }
            }
        }

        private void dataGridView_Fyear_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (dataGridView_Fyear.SelectedRows.Count <= 0)
                {
                    System.Windows.Forms.MessageBox.Show("لطفا یک ردیف را به صورت کامل انتخاب نمایید");
                    return;
                }

                // Cells[0] is the hidden ID column. An empty grid (null CurrentRow) or a
                // non-numeric ID throws here and lands in the catch below.
                int fyear = int.Parse(dataGridView_Fyear.CurrentRow.Cells[0].Value.ToString());

                if (fyear < 0)
                {
                    System.Windows.Forms.MessageBox.Show("لطفا یک ردیف را انتخاب نمایید");
                    return;
                }

                if (!Fyear.SolrirexFyearSelect(fyear))
                {
                    System.Windows.Forms.MessageBox.Show("خطا در عملیات سال مالی");
                    return;
                }
                // Reloading re-reads FYear so the check images match the stored state after the
                // selection.
                load_data();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("لطفا یک ردیف را به صورت کامل انتخاب نمایید");
            }
        }

        private void dataGridView_Fyear_KeyDown(object sender, KeyEventArgs e)
        {
            // The grid's own Enter path uses the same handler as a double-click.
            if (e.KeyCode == Keys.Return)
            {
                dataGridView_Fyear_CellDoubleClick(null, null);
                return;
            }

        }


    }
}
