using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obdalin.Forms
{
    partial class AddRole
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRole));
            this.listUser = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.dataSYS05H = new Obdalin.Controls.DataContainer();
            this.inputTextBox2 = new Obdalin.Controls.InputTextBox();
            this.txtROLE_NM = new Obdalin.Controls.InputTextBox();
            this.txtROLE_NO = new Obdalin.Controls.InputTextBox();
            this.btnUserAdd = new System.Windows.Forms.Button();
            this.btnUserDel = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.dataSYS05H.SuspendLayout();
            this.SuspendLayout();
            // 
            // listUser
            // 
            this.listUser.FullRowSelect = true;
            this.listUser.Location = new System.Drawing.Point(23, 187);
            this.listUser.Name = "listUser";
            this.listUser.Size = new System.Drawing.Size(344, 230);
            this.listUser.TabIndex = 20;
            this.listUser.UseCompatibleStateImageBehavior = false;
            this.listUser.View = System.Windows.Forms.View.Details;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 172);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "成员(&M)";
            // 
            // dataSYS05H
            // 
            this.dataSYS05H.Controls.Add(this.inputTextBox2);
            this.dataSYS05H.Controls.Add(this.txtROLE_NM);
            this.dataSYS05H.Controls.Add(this.txtROLE_NO);
            this.dataSYS05H.Location = new System.Drawing.Point(23, 12);
            this.dataSYS05H.Name = "dataSYS05H";
            this.dataSYS05H.Size = new System.Drawing.Size(344, 114);
            this.dataSYS05H.TabIndex = 14;
            this.dataSYS05H.LoadBlock += new Obdalin.Controls.LoadBlockEventHandler(this.dataSYS05H_LoadBlock);
            // 
            // inputTextBox2
            // 
            this.inputTextBox2.ChkValueMsg = null;
            this.inputTextBox2.DataAllowBlank = true;
            this.inputTextBox2.DataCaption = "描述(&D)";
            this.inputTextBox2.DataColumnName = "remark";
            this.inputTextBox2.DataText = "2(remark)";
            this.inputTextBox2.Expression = "";
            this.inputTextBox2.FormatInt = ((System.Globalization.NumberFormatInfo)(resources.GetObject("inputTextBox2.FormatInt")));
            this.inputTextBox2.FormatNumber = ((System.Globalization.NumberFormatInfo)(resources.GetObject("inputTextBox2.FormatNumber")));
            this.inputTextBox2.FormatValue = null;
            this.inputTextBox2.Location = new System.Drawing.Point(22, 76);
            this.inputTextBox2.Name = "inputTextBox2";
            this.inputTextBox2.Size = new System.Drawing.Size(303, 24);
            this.inputTextBox2.TabIndex = 2;
            // 
            // txtROLE_NM
            // 
            this.txtROLE_NM.ChkValueMsg = null;
            this.txtROLE_NM.DataAllowBlank = true;
            this.txtROLE_NM.DataCaption = "全名(&N)";
            this.txtROLE_NM.DataColumnName = "role_nm";
            this.txtROLE_NM.DataText = "1(role_nm)";
            this.txtROLE_NM.Expression = "";
            this.txtROLE_NM.FormatInt = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txtROLE_NM.FormatInt")));
            this.txtROLE_NM.FormatNumber = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txtROLE_NM.FormatNumber")));
            this.txtROLE_NM.FormatValue = null;
            this.txtROLE_NM.Location = new System.Drawing.Point(21, 45);
            this.txtROLE_NM.Name = "txtROLE_NM";
            this.txtROLE_NM.Size = new System.Drawing.Size(303, 24);
            this.txtROLE_NM.TabIndex = 1;
            // 
            // txtROLE_NO
            // 
            this.txtROLE_NO.ChkValueMsg = null;
            this.txtROLE_NO.DataAllowBlank = true;
            this.txtROLE_NO.DataCaption = "群组(&G)";
            this.txtROLE_NO.DataColumnName = "role_no";
            this.txtROLE_NO.DataKeyInType = Obdalin.Framework.TagKeyInType.UpperCase;
            this.txtROLE_NO.DataText = "0(role_no)";
            this.txtROLE_NO.Expression = "";
            this.txtROLE_NO.FormatInt = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txtROLE_NO.FormatInt")));
            this.txtROLE_NO.FormatNumber = ((System.Globalization.NumberFormatInfo)(resources.GetObject("txtROLE_NO.FormatNumber")));
            this.txtROLE_NO.FormatValue = null;
            this.txtROLE_NO.Location = new System.Drawing.Point(22, 14);
            this.txtROLE_NO.Name = "txtROLE_NO";
            this.txtROLE_NO.Size = new System.Drawing.Size(303, 24);
            this.txtROLE_NO.TabIndex = 0;
            // 
            // btnUserAdd
            // 
            this.btnUserAdd.Location = new System.Drawing.Point(193, 423);
            this.btnUserAdd.Name = "btnUserAdd";
            this.btnUserAdd.Size = new System.Drawing.Size(84, 31);
            this.btnUserAdd.TabIndex = 21;
            this.btnUserAdd.Text = "添加(&A)..";
            this.btnUserAdd.UseVisualStyleBackColor = true;
            this.btnUserAdd.Click += new System.EventHandler(this.btnUserAdd_Click);
            // 
            // btnUserDel
            // 
            this.btnUserDel.Location = new System.Drawing.Point(283, 423);
            this.btnUserDel.Name = "btnUserDel";
            this.btnUserDel.Size = new System.Drawing.Size(84, 31);
            this.btnUserDel.TabIndex = 22;
            this.btnUserDel.Text = "删除(&R)";
            this.btnUserDel.UseVisualStyleBackColor = true;
            this.btnUserDel.Click += new System.EventHandler(this.btnUserDel_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(283, 132);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(84, 31);
            this.btnClose.TabIndex = 24;
            this.btnClose.Text = "关闭(&O)";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(193, 132);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(84, 31);
            this.btnAdd.TabIndex = 23;
            this.btnAdd.Text = "创建(&C)";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // AddRole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(394, 467);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnUserDel);
            this.Controls.Add(this.btnUserAdd);
            this.Controls.Add(this.listUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataSYS05H);
            this.Name = "AddRole";
            this.Security = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "群组信息";
            this.Usersize = true;
            this.Load += new System.EventHandler(this.AddRole_Load);
            this.dataSYS05H.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ListView listUser;
        private Label label1;
        private Obdalin.Controls.DataContainer dataSYS05H;
        private Obdalin.Controls.InputTextBox inputTextBox2;
        private Obdalin.Controls.InputTextBox txtROLE_NM;
        private Obdalin.Controls.InputTextBox txtROLE_NO;
        private Button btnUserAdd;
        private Button btnUserDel;
        private Button btnClose;
        private Button btnAdd;

    }
}
