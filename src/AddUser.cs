/*
 * Edits one user record through a bound data container: insert mode when the form is built without
 * an id, update mode when it is built with one. On load the form makes the container current and
 * moves to its first row. The container's LoadBlock handler fills it from
 * SYS06Client.GetUser_Single and prepares it for insert or update. Add validates, then sends the
 * packed row to SYS06Client.SaveUser.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obdalin.Controls;
using Obdalin.Framework;
using Obdalin.ClientLibrary;
namespace Obdalin.Forms
{
    public class AddUser : BaseForm
    {
        private IContainer components;
        /// <summary>
        /// Holds the bound input boxes; each box's DataColumnName is the column name btnAdd_Click
        /// uses to read its value.
        /// </summary>
        private DataContainer dataSYS04H;
        private InputTextBox txtUSER_NO;
        private InputTextBox txtCU_SALE;
        private InputTextBox txtROLE_NO;
        private InputTextBox txtREMARK;
        private InputTextBox txtEMAIL;
        private InputTextBox txtCHECKPASS;
        private InputTextBox txtPASSWORD;
        private InputTextBox txtUSER_NAME;
        private Button btnAdd;
        private Button btnClose;
        private InputTextBox inputTextBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddUser));
            this.dataSYS04H = new DataContainer();
            this.txtCHECKPASS = new InputTextBox();
            this.txtPASSWORD = new InputTextBox();
            this.txtEMAIL = new InputTextBox();
            this.txtCU_SALE = new InputTextBox();
            this.txtROLE_NO = new InputTextBox();
            this.txtREMARK = new InputTextBox();
            this.txtUSER_NAME = new InputTextBox();
            this.txtUSER_NO = new InputTextBox();
            this.btnAdd = new Button();
            this.btnClose = new Button();
            this.inputTextBox1 = new InputTextBox();
            this.dataSYS04H.SuspendLayout();
            base.SuspendLayout();
            this.dataSYS04H.Controls.Add(this.inputTextBox1);
            this.dataSYS04H.Controls.Add(this.txtCHECKPASS);
            this.dataSYS04H.Controls.Add(this.txtPASSWORD);
            this.dataSYS04H.Controls.Add(this.txtEMAIL);
            this.dataSYS04H.Controls.Add(this.txtCU_SALE);
            this.dataSYS04H.Controls.Add(this.txtROLE_NO);
            this.dataSYS04H.Controls.Add(this.txtREMARK);
            this.dataSYS04H.Controls.Add(this.txtUSER_NAME);
            this.dataSYS04H.Controls.Add(this.txtUSER_NO);
            this.dataSYS04H.Location = new Point(12, 12);
            this.dataSYS04H.Name = "dataSYS04H";
            this.dataSYS04H.Size = new Size(0x177, 0x14b);
            this.dataSYS04H.TabIndex = 0;
            this.dataSYS04H.LoadBlock += new LoadBlockEventHandler(this.dataSYS04H_LoadBlock);
            this.txtCHECKPASS.ChkValueMsg = null;
            this.txtCHECKPASS.DataAllowBlank = true;
            this.txtCHECKPASS.DataCaption = "确认密码(&R)";
            this.txtCHECKPASS.DataColumnName = "chk_pwd";
            this.txtCHECKPASS.DataText = "8(chk_pwd)";
            this.txtCHECKPASS.Expression = "";
            this.txtCHECKPASS.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("txtCHECKPASS.FormatInt");
            this.txtCHECKPASS.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("txtCHECKPASS.FormatNumber");
            this.txtCHECKPASS.FormatValue = null;
            this.txtCHECKPASS.Location = new Point(0x21, 0x124);
            this.txtCHECKPASS.Name = "txtCHECKPASS";
            this.txtCHECKPASS.PasswordChar = '*';
            this.txtCHECKPASS.Size = new Size(0x135, 0x18);
            this.txtCHECKPASS.TabIndex = 8;
            this.txtPASSWORD.ChkValueMsg = null;
            this.txtPASSWORD.DataAllowBlank = true;
            this.txtPASSWORD.DataCaption = " 密  码 (&P)";
            this.txtPASSWORD.DataColumnName = "user_pwd";
            this.txtPASSWORD.DataText = "7(user_pwd)";
            this.txtPASSWORD.Expression = "";
            this.txtPASSWORD.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("txtPASSWORD.FormatInt");
            this.txtPASSWORD.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("txtPASSWORD.FormatNumber");
            this.txtPASSWORD.FormatValue = null;
            this.txtPASSWORD.Location = new Point(0x21, 0x102);
            this.txtPASSWORD.Name = "txtPASSWORD";
            this.txtPASSWORD.PasswordChar = '*';
            this.txtPASSWORD.Size = new Size(0x135, 0x18);
            this.txtPASSWORD.TabIndex = 7;
            this.txtEMAIL.ChkValueMsg = null;
            this.txtEMAIL.DataCaption = "  Email (&A)";
            this.txtEMAIL.DataColumnName = "mail_add";
            this.txtEMAIL.DataText = "6(mail_add)";
            this.txtEMAIL.Expression = "";
            this.txtEMAIL.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("txtEMAIL.FormatInt");
            this.txtEMAIL.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("txtEMAIL.FormatNumber");
            this.txtEMAIL.FormatValue = null;
            this.txtEMAIL.Location = new Point(0x21, 0xd7);
            this.txtEMAIL.Name = "txtEMAIL";
            this.txtEMAIL.Size = new Size(0x135, 0x18);
            this.txtEMAIL.TabIndex = 6;
            this.txtCU_SALE.ChkValueMsg = null;
            this.txtCU_SALE.DataCaption = "所属厂区(&S)";
            this.txtCU_SALE.DataColumnName = "wa_no";
            this.txtCU_SALE.DataText = "5(wa_no)";
            this.txtCU_SALE.DisplayColumnName = "r_wa_no";
            this.txtCU_SALE.Expression = "";
            this.txtCU_SALE.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("txtCU_SALE.FormatInt");
            this.txtCU_SALE.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("txtCU_SALE.FormatNumber");
            this.txtCU_SALE.FormatValue = null;
            this.txtCU_SALE.Location = new Point(0x21, 0xb5);
            this.txtCU_SALE.Name = "txtCU_SALE";
            this.txtCU_SALE.SelectMode = TagSelectMode.OnlySelect;
            this.txtCU_SALE.Size = new Size(0x135, 0x18);
            this.txtCU_SALE.TabIndex = 5;
            this.txtCU_SALE.WinColumnWidth = "100,200";
            this.txtCU_SALE.WinOrderKey = "wa_no";
            this.txtCU_SALE.WinSelectKey = "wa_no,r_wa_no";
            this.txtCU_SALE.WinSelectSource = "select wa_no,wa_na r_wa_no from mespb02h";
            this.txtCU_SALE.WinSelectVal = "wa_no,r_wa_no";
            this.txtCU_SALE.WinTitle = "代号,名称";
            this.txtROLE_NO.ChkValueMsg = null;
            this.txtROLE_NO.DataCaption = " 群  组 (&G)";
            this.txtROLE_NO.DataColumnName = "role_no";
            this.txtROLE_NO.DataText = "4(role_no)";
            this.txtROLE_NO.Expression = "";
            this.txtROLE_NO.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("txtROLE_NO.FormatInt");
            this.txtROLE_NO.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("txtROLE_NO.FormatNumber");
            this.txtROLE_NO.FormatValue = null;
            this.txtROLE_NO.Location = new Point(0x21, 0x93);
            this.txtROLE_NO.Name = "txtROLE_NO";
            this.txtROLE_NO.SelectMode = TagSelectMode.OnlySelect;
            this.txtROLE_NO.Size = new Size(0x135, 0x18);
            this.txtROLE_NO.TabIndex = 4;
            this.txtROLE_NO.WinColumnWidth = "100,200";
            this.txtROLE_NO.WinOrderKey = "role_no";
            this.txtROLE_NO.WinSelectSource = "select role_no,role_nm from messys05h where role_no != 'ARREN'";
            this.txtROLE_NO.WinTitle = "代号,名称";
            this.txtREMARK.ChkValueMsg = null;
            this.txtREMARK.DataCaption = " 描  述 (&D)";
            this.txtREMARK.DataColumnName = "remark";
            this.txtREMARK.DataText = "2(remark)";
            this.txtREMARK.Expression = "";
            this.txtREMARK.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("txtREMARK.FormatInt");
            this.txtREMARK.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("txtREMARK.FormatNumber");
            this.txtREMARK.FormatValue = null;
            this.txtREMARK.Location = new Point(0x21, 0x55);
            this.txtREMARK.Name = "txtREMARK";
            this.txtREMARK.Size = new Size(0x135, 0x18);
            this.txtREMARK.TabIndex = 2;
            this.txtUSER_NAME.ChkValueMsg = null;
            this.txtUSER_NAME.DataAllowBlank = true;
            this.txtUSER_NAME.DataCaption = " 全  名 (&F)";
            this.txtUSER_NAME.DataColumnName = "user_name";
            this.txtUSER_NAME.DataText = "1(user_name)";
            this.txtUSER_NAME.Expression = "";
            this.txtUSER_NAME.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("txtUSER_NAME.FormatInt");
            this.txtUSER_NAME.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("txtUSER_NAME.FormatNumber");
            this.txtUSER_NAME.FormatValue = null;
            this.txtUSER_NAME.Location = new Point(0x21, 0x33);
            this.txtUSER_NAME.Name = "txtUSER_NAME";
            this.txtUSER_NAME.Size = new Size(0x135, 0x18);
            this.txtUSER_NAME.TabIndex = 1;
            this.txtUSER_NO.ChkValueMsg = null;
            this.txtUSER_NO.DataCaption = "用 户 名(&U)";
            this.txtUSER_NO.DataColumnName = "user_no";
            this.txtUSER_NO.DataKeyInType = TagKeyInType.UpperCase;
            this.txtUSER_NO.DataText = "0(user_no)";
            this.txtUSER_NO.Expression = "";
            this.txtUSER_NO.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("txtUSER_NO.FormatInt");
            this.txtUSER_NO.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("txtUSER_NO.FormatNumber");
            this.txtUSER_NO.FormatValue = null;
            this.txtUSER_NO.Location = new Point(0x21, 0x11);
            this.txtUSER_NO.Name = "txtUSER_NO";
            this.txtUSER_NO.Size = new Size(0x135, 0x18);
            this.txtUSER_NO.TabIndex = 0;
            this.btnAdd.Location = new Point(0xb9, 0x166);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(0x54, 0x1f);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "创建(&E)";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(0x113, 0x166);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x54, 0x1f);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭(&O)";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.inputTextBox1.ChkValueMsg = null;
            this.inputTextBox1.DataCaption = " 岗  位 (&W)";
            this.inputTextBox1.DataColumnName = "dp_no";
            this.inputTextBox1.DataText = "3(dp_no)";
            this.inputTextBox1.DisplayColumnName = "r_dp_no";
            this.inputTextBox1.Expression = "";
            this.inputTextBox1.FormatInt = (System.Globalization.NumberFormatInfo) resources.GetObject("inputTextBox1.FormatInt");
            this.inputTextBox1.FormatNumber = (System.Globalization.NumberFormatInfo) resources.GetObject("inputTextBox1.FormatNumber");
            this.inputTextBox1.FormatValue = null;
            this.inputTextBox1.Location = new Point(0x21, 0x75);
            this.inputTextBox1.Name = "inputTextBox1";
            this.inputTextBox1.SelectMode = TagSelectMode.OnlySelect;
            this.inputTextBox1.Size = new Size(0x135, 0x18);
            this.inputTextBox1.TabIndex = 3;
            this.inputTextBox1.WinColumnWidth = "100,120";
            this.inputTextBox1.WinOrderKey = "pt_no";
            this.inputTextBox1.WinSelectKey = "dp_no,r_dp_no";
            this.inputTextBox1.WinSelectSource = "select pt_no dp_no,pt_name r_dp_no from mesbo02h";
            this.inputTextBox1.WinTitle = "工序代号,工序名称";
            base.AcceptButton = this.btnAdd;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnClose;
            base.ClientSize = new Size(0x18a, 0x191);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.dataSYS04H);
            base.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.Name = "AddUser";
            this.Security = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "用户信息";
            this.Usersize = true;
            base.Load += new EventHandler(this.AddUser_Load);
            this.dataSYS04H.ResumeLayout(false);
            base.ResumeLayout(false);
        }
        /// <summary>
        /// True for a new user and false once the id constructor runs; chooses PreInsert or
        /// PreUpdate, and whether a successful save stays open or closes.
        /// </summary>
        private bool m_flgAdd = true;
        private String m_user = "";

        public AddUser()
        {
            this.init();
            this.m_user = "";
        }
        public AddUser(String user_id)
        {
            this.init();
            this.m_user = user_id;
            this.m_flgAdd = false;
        }
        private void init()
        {
            InitializeComponent();
        }

        private void AddUser_Load(object sender, EventArgs e)
        {
            this.SelectDataConH = dataSYS04H;
            dataSYS04H.DBMove(TagDBMoveMethod.First);
        }

        private void dataSYS04H_LoadBlock(object sender, LoadBlockEventArgs e)
        {
            // In insert mode m_user is still empty, so the lookup is made with an empty id.
            this.dataSYS04H.ExchTable = SYS06Client.Instance.GetUser_Single(m_user);
            if (m_flgAdd)
            {
                this.dataSYS04H.PreInsert();
            }
            else
            {
                this.dataSYS04H.PreUpdate();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The checks run in order and stop at the first failure, so an empty password is
            // reported before any mismatch with the confirmation.
            if (dataSYS04H["user_no"].ToString().Length == 0)
            {
                MessageBox.Show("用户名不能为空          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (dataSYS04H["user_name"].ToString().Length == 0)
            {
                MessageBox.Show("全名不能为空          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (dataSYS04H["user_pwd"].ToString().Length == 0)
            {
                MessageBox.Show("密码不能为空          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (dataSYS04H["user_pwd"].ToString() != dataSYS04H["chk_pwd"].ToString())
            {
                MessageBox.Show("确认密码不一致          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Commits the edited values before the row is packed and sent; DataSave runs only
            // after SaveUser returns true.
            dataSYS04H.DataUpdate();
            bool rtn = SYS06Client.Instance.SaveUser(dataSYS04H.PackRow());
            if (rtn)
            {
                this.dataSYS04H.DataSave();
                MessageBox.Show("   用户已创建          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Insert mode prepares a fresh entry so another user can be added without
                // reopening the form.
                if (m_flgAdd)
                {
                    dataSYS04H.PreInsert();
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                //显示错误
                Clientlib.ErrorShow(ClientParam.GetParam);

            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Returns OK to the caller whether or not a save happened.
            this.DialogResult = DialogResult.OK;
            dataSYS04H.DataSave();
            this.Close();
        }
    }
}
