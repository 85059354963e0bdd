/*
 * Lists, with check boxes, the users that SYS06Client returns for the group with the flag "N". On
 * OK it stores the user numbers of the checked rows in SelectUsers and closes with
 * DialogResult.OK. Cancel leaves SelectUsers null.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Obdalin.Forms
{
    /// <summary>
    /// Lists the users outside a group with check boxes; on OK SelectUsers holds the checked user
    /// numbers.
    /// </summary>
    public class SelectUser : Obdalin.Controls.BaseForm
    {
        private ListView listUser;
        private Button btnOK;
        private Button btnCancel;
        private string m_role = "";

        public string[] SelectUsers { get; private set; }

        public SelectUser(string role_no)
        {
            InitializeComponent();
            this.m_role = role_no;
        }

        private void InitializeComponent()
        {
            this.listUser = new System.Windows.Forms.ListView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listUser
            // 
            this.listUser.CheckBoxes = true;
            this.listUser.FullRowSelect = true;
            this.listUser.Location = new System.Drawing.Point(23, 12);
            this.listUser.Name = "listUser";
            this.listUser.Size = new System.Drawing.Size(344, 300);
            this.listUser.TabIndex = 0;
            this.listUser.UseCompatibleStateImageBehavior = false;
            this.listUser.View = System.Windows.Forms.View.Details;
            this.listUser.Columns.Add("用户", 80, HorizontalAlignment.Left);
            this.listUser.Columns.Add("名称", 100, HorizontalAlignment.Left);
            this.listUser.Columns.Add("描述", 140, HorizontalAlignment.Left);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(193, 318);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(84, 31);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确认(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(283, 318);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 31);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 361);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.listUser);
            this.Name = "SelectUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择用户";
            this.Load += new System.EventHandler(this.SelectUser_Load);
            this.ResumeLayout(false);
        }

        private void SelectUser_Load(object sender, EventArgs e)
        {
            foreach (DataRow row in SYS06Client.Instance.GetUser_Role(m_role, "N").DataTable.Rows)
            {
                this.listUser.Items.Add(new ListViewItem(new string[] { row["user_no"].ToString(), row["user_name"].ToString(), row["remark"].ToString() }));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An item's Text is its first column, user_no. If nothing is checked, SelectUsers is
            // an empty array, not null.
            this.SelectUsers = this.listUser.CheckedItems.Cast<ListViewItem>().Select(item => item.Text).ToArray();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
