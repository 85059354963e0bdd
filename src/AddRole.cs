/*
 * Lets the user create a role, or edit an existing one and manage which users belong to it. The
 * constructor chosen sets the mode: the parameterless one means add mode with the member buttons
 * disabled, and the string overload means edit mode for that role number. On Load the list columns
 * are built, the container is handed to the base form, and DBMove is called. The container's
 * LoadBlock handler fetches the role row, then either prepares an insert or loads the members and
 * prepares an update. Adding or removing members calls SYS06Client directly and then refreshes or
 * trims the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Obdalin.Framework;
using Obdalin.ClientLibrary;

namespace Obdalin.Forms
{
    public partial class AddRole : Obdalin.Controls.BaseForm
    {
        /// <summary>
        /// True only through the parameterless constructor; the LoadBlock handler reads it to
        /// choose between PreInsert and PreUpdate.
        /// </summary>
        private bool m_flgAdd = false;
        /// <summary>
        /// Role number used to fetch the role row, list its members and delete memberships; it
        /// stays empty in add mode.
        /// </summary>
        private string m_role = "";

        public AddRole()
        {
            init();
            this.m_role = "";
            this.m_flgAdd = true;

            // The role has no saved row yet in add mode, so the member buttons start disabled.
            this.btnUserAdd.Enabled = false;
            this.btnUserDel.Enabled = false;

        }

        public AddRole(string role_no)
        {
            init();
            this.m_role = role_no;
            this.m_flgAdd = false;
        }

        private void init()
        {
            InitializeComponent();
        }

        private void AddRole_Load(object sender, EventArgs e)
        {
            InitUserView();
            SelectDataConH = this.dataSYS05H;
            this.dataSYS05H.DBMove();
        }

        private void dataSYS05H_LoadBlock(object sender, Obdalin.Controls.LoadBlockEventArgs e)
        {
            // In add mode m_role is empty, so the fetched table only gives the container its row
            // layout.
            this.dataSYS05H.ExchTable = SYS06Client.Instance.GetRole_Single(m_role);
            if(m_flgAdd)
            {
                this.dataSYS05H.PreInsert();
            }else
            {
                // Members are loaded before PreUpdate, while the edited role's number is in
                // m_role.
                GetUser();
                this.dataSYS05H.PreUpdate();
            }
            
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The input boxes allow blanks, so role_no and remark are checked here; either one
            // empty makes the click do nothing, with no message.
            if (this.dataSYS05H["role_no"].ToString().Length == 0)
            {
                return;
            }

            if (this.dataSYS05H["remark"].ToString().Length == 0)
            {
                return;
            }

            bool flg = SYS06Client.Instance.SaveRole(this.dataSYS05H.PackRow());

            if(flg)
            {
                // After a successful save the container moves from insert to update mode.
                this.dataSYS05H.PreUpdate();
                MessageBox.Show("   群组已创建          ",
                "提示",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Returns OK even though the designer gives this button Cancel; the pending row is
            // saved before the form closes.
            this.DialogResult = DialogResult.OK;
            this.dataSYS05H.DataSave();
            this.Close();
        }

        private void btnUserAdd_Click(object sender, EventArgs e)
        {
            if(this.dataSYS05H["role_no"].ToString() != "")
            {
                SelectUser su = new SelectUser(this.dataSYS05H["role_no"].ToString());
                if (su.ShowDialog() == DialogResult.OK)
                {
                    
                        bool flg = SYS06Client.Instance.SaveUser_ChangeRole(this.dataSYS05H["role_no"].ToString(),su.SelectUsers);
                        if (flg)
                        {
                            GetUser();
                        }
                        else
                        {
                            Clientlib.ErrorShow(ClientParam.GetParam);
                        }
                }

                // The picker is disposed whether or not it was confirmed.
                su.Dispose();
            }else
            {
                MessageBox.Show("群组资料不得为空!!");
                this.txtROLE_NO.SetFocus();
                
            }
        }

        private void GetUser()
        {
            ExchTable returntable = SYS06Client.Instance.GetUser_Role(m_role, "Y");
            this.listUser.Items.Clear();
            // A result with no columns leaves the list empty, because it was cleared above.
            if (returntable.DataTable.Columns.Count > 0)
            {
                foreach (System.Data.DataRow rowtemp in returntable.DataTable.Rows)
                {
                    ListViewItem view = new ListViewItem(rowtemp["user_no"].ToString());
                    view.SubItems.Add(rowtemp["user_name"].ToString());
                    view.SubItems.Add(rowtemp["remark"].ToString());
                    this.listUser.Items.Add(view);
                }
            }
        }

        private void InitUserView()
        {
            this.listUser.Items.Clear();
            // Columns are appended on every call, so this runs once, on Load; their order matches
            // the sub-items added in GetUser.
            this.listUser.Columns.Add("用户", 80, HorizontalAlignment.Left);
            this.listUser.Columns.Add("名称", 100, HorizontalAlignment.Left);
            this.listUser.Columns.Add("描述", 200, HorizontalAlignment.Left);
        }

        private void btnUserDel_Click(object sender, EventArgs e)
        {
            if(this.listUser.SelectedItems.Count > 0)
            {
                // Walks backward so that removing an item does not shift the selected items not
                // yet visited; with three selected, i goes 2, 1, 0. A failed delete leaves its
                // item in the list.
                for (int i = this.listUser.SelectedItems.Count - 1; i >= 0; i--)
                {
                   
                        string user = this.listUser.SelectedItems[i].Text;
                        bool flg = SYS06Client.Instance.DeleteUser_Role(user, m_role);

                        if (flg)
                        {
                            this.listUser.Items[this.listUser.SelectedItems[i].Index].Remove();
                        }
                        else
                        {
                            Clientlib.ErrorShow(ClientParam.GetParam);
                        }
                }
            }
        }

       
    }
}
