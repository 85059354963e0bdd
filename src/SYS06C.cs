/*
 * Edits the grid-data rights rows of one group for one program. Load fetches the rows through
 * SYS06Client, makes the group and program the column defaults, binds the table to the grid and
 * titles the first six columns. OK drops the rows that have no column number, then saves the rest
 * through SYS06Client.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Obdalin.Framework;

namespace Obdalin.Forms
{
    /// <summary>
    /// The grid-data rights of one group for one program; new rows take that group and program.
    /// </summary>
    public class SYS06C : Obdalin.Controls.BaseForm
    {
        private Panel panel1;
        private Label lblProg_no;
        private Button btnOK;
        private Button btnExit;
        private DataGridView grdSYS06D5;
        private string m_role_no = "";
        private string m_prog_no = "";
        private ExchTable m_grid;

        public SYS06C(string role_no, string prog_no)
        {
            InitializeComponent();
            this.m_role_no = role_no;
            this.m_prog_no = prog_no;
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblProg_no = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.grdSYS06D5 = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblProg_no);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 69);
            this.panel1.TabIndex = 0;
            // 
            // lblProg_no
            // 
            this.lblProg_no.AutoSize = true;
            this.lblProg_no.Location = new System.Drawing.Point(12, 28);
            this.lblProg_no.Name = "lblProg_no";
            this.lblProg_no.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(361, 18);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(84, 31);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确认(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(451, 18);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(84, 31);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "返回(&R)";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // grdSYS06D5
            // 
            this.grdSYS06D5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSYS06D5.Name = "grdSYS06D5";
            this.grdSYS06D5.TabIndex = 3;
            // 
            // SYS06C
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 400);
            this.Controls.Add(this.grdSYS06D5);
            this.Controls.Add(this.panel1);
            this.Name = "SYS06C";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "网格资料权限设置";
            this.Load += new System.EventHandler(this.SYS06C_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private void SYS06C_Load(object sender, EventArgs e)
        {
            lblProg_no.Text = m_role_no + " 群组 " + m_prog_no + " 网格资料权限设定";
            m_grid = SYS06Client.Instance.GetSYS06D5(m_role_no, m_prog_no);
            // Column defaults fill role_no and prog_no in each row the grid adds, so the user
            // types only the column and its flags.
            m_grid.DataTable.Columns["role_no"].DefaultValue = m_role_no;
            m_grid.DataTable.Columns["prog_no"].DefaultValue = m_prog_no;
            grdSYS06D5.DataSource = m_grid.DataTable;
            string[] captions = { "群组", "程式", "栏位", "名称", "浏览", "修改" };
            // Captions go by position, so the table needs at least six columns, in this order.
            for (int i = 0; i < captions.Length; i++)
            {
                grdSYS06D5.Columns[i].HeaderText = captions[i];
            }
        }

        /// <summary>
        /// 确认按钮: the edit in progress is ended first, so it is saved too; rows without a 栏位
        /// (such as the defaults row the grid leaves behind) are dropped, not stored.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Validate();
            this.BindingContext[m_grid.DataTable].EndCurrentEdit();
            // Select returns an array, so deleting rows inside the loop does not disturb it. An
            // Added row that is deleted leaves the table at once and is never sent.
            foreach (DataRow row in m_grid.DataTable.Select("col_no is null or col_no = ''"))
            {
                row.Delete();
            }
            if (SYS06Client.Instance.SaveSYS06D5(m_grid))
            {
                // Changes are accepted only after the save succeeds. On failure the row states
                // stay, so pressing OK again sends the same changes.
                m_grid.DataTable.AcceptChanges();
                MessageBox.Show("   网格权限已归档          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 返回按钮
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
