/*
 * Shows menu and operation permissions for one role in two checkbox trees and hands all editing to
 * a SysRole object. The constructor stores the role number. On load the header label shows it and
 * SysRole is built over treMenu and treRole. The confirm, clear and reset buttons each call one
 * SysRole method.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obdalin.ClientLibrary;

namespace Obdalin.Forms
{
    public class SYS06B : Obdalin.Controls.BaseForm
    {
        #region 画面部品定义

        private IContainer components;
        private SplitContainer splitContainer1;
        private GroupBox grpMENU;
        private TreeView treMenu;
        private GroupBox grpOP;
        private Panel panel1;
        private Label lblRole_no;
        private CheckBox chkRf;
        private Button btnOK;
        private Button btnExit;
        private Button btnClear;
        private Button btnReset;
        private TreeView treRole;
        private ImageList imgList;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 生成代码

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grpMENU = new System.Windows.Forms.GroupBox();
            this.treMenu = new System.Windows.Forms.TreeView();
            this.grpOP = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.chkRf = new System.Windows.Forms.CheckBox();
            this.lblRole_no = new System.Windows.Forms.Label();
            this.treRole = new System.Windows.Forms.TreeView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.grpMENU.SuspendLayout();
            this.grpOP.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 69);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grpMENU);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grpOP);
            this.splitContainer1.Size = new System.Drawing.Size(792, 497);
            this.splitContainer1.SplitterDistance = 262;
            this.splitContainer1.TabIndex = 1;
            // 
            // grpMENU
            // 
            this.grpMENU.Controls.Add(this.treMenu);
            this.grpMENU.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpMENU.Location = new System.Drawing.Point(0, 0);
            this.grpMENU.Name = "grpMENU";
            this.grpMENU.Size = new System.Drawing.Size(262, 497);
            this.grpMENU.TabIndex = 1;
            this.grpMENU.TabStop = false;
            this.grpMENU.Text = "菜单权限";
            // 
            // treMenu
            // 
            this.treMenu.CheckBoxes = true;
            this.treMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treMenu.Location = new System.Drawing.Point(3, 17);
            this.treMenu.Name = "treMenu";
            this.treMenu.Size = new System.Drawing.Size(256, 477);
            this.treMenu.TabIndex = 0;
            // 
            // grpOP
            // 
            this.grpOP.Controls.Add(this.treRole);
            this.grpOP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpOP.Location = new System.Drawing.Point(0, 0);
            this.grpOP.Name = "grpOP";
            this.grpOP.Size = new System.Drawing.Size(526, 497);
            this.grpOP.TabIndex = 1;
            this.grpOP.TabStop = false;
            this.grpOP.Text = "操作权限";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.chkRf);
            this.panel1.Controls.Add(this.lblRole_no);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 69);
            this.panel1.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(541, 18);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(84, 31);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "返回(&R)";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(451, 18);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(84, 31);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "清除(&C)";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(361, 18);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(84, 31);
            this.btnReset.TabIndex = 3;
            this.btnReset.Text = "复位(&S)";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(271, 18);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(84, 31);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确认(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkRf
            // 
            this.chkRf.AutoSize = true;
            this.chkRf.Location = new System.Drawing.Point(193, 28);
            this.chkRf.Name = "chkRf";
            this.chkRf.Size = new System.Drawing.Size(72, 16);
            this.chkRf.TabIndex = 1;
            this.chkRf.Text = "自动刷新";
            this.chkRf.UseVisualStyleBackColor = true;
            // 
            // lblRole_no
            // 
            this.lblRole_no.AutoSize = true;
            this.lblRole_no.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRole_no.Location = new System.Drawing.Point(12, 28);
            this.lblRole_no.Name = "lblRole_no";
            this.lblRole_no.Size = new System.Drawing.Size(116, 16);
            this.lblRole_no.TabIndex = 0;
            this.lblRole_no.Text = "ROLE_NO     ";
            // 
            // treRole
            // 
            this.treRole.CheckBoxes = true;
            this.treRole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treRole.Location = new System.Drawing.Point(3, 17);
            this.treRole.Name = "treRole";
            this.treRole.Size = new System.Drawing.Size(520, 477);
            this.treRole.TabIndex = 1;
            // 
            // SYS06B
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.ControlBox = true;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Name = "SYS06B";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "权限设置";
            this.Load += new System.EventHandler(this.SYS06B_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.grpMENU.ResumeLayout(false);
            this.grpOP.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 退出按钮
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Disposal follows Close, so the form instance cannot be shown again after this.
            this.Close();
            this.Dispose();
        }
        /// <summary>
        /// 确认按钮
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //保存权限
            sysRole.SaveRole();
        }

        /// <summary>
        /// 清除按钮
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            sysRole.ClearRole();
        }
        /// <summary>
        /// 复位按钮
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            sysRole.ResetRole();
        }
        #region 变量定义
        private String role_no = "";
        /// <summary>
        /// Null until SYS06B_Load runs, so the button handlers rely on the form having loaded
        /// first.
        /// </summary>
        private SysRole sysRole;

        #endregion

        public SYS06B()
        {
            init();
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before role_no is stored;
        /// role_no is read only at load.
        /// </summary>
        public SYS06B(String role_no): this()
        {
            this.role_no = role_no;
        }

        private void init()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 窗体标签设定
        /// </summary>
        private String DespRole
        {
            set
            {
                lblRole_no.Text = value;
            }
        }
        /// <summary>
        /// 窗口加载
        /// </summary>
        private void SYS06B_Load(object sender, EventArgs e)
        {
            //图片资源
            imgList = new ImageList();
            // The images are added in a fixed order, so they get indexes 0, 1 and 2 in this
            // sequence.
            imgList.Images.Add(Properties.Resources.App_bmp_Power_Yes);
            imgList.Images.Add(Properties.Resources.App_bmp_Power_No);
            imgList.Images.Add(Properties.Resources.App_bmp_Power_Modul);

            // Replaces the designer placeholder text with the role number and a caption.
            lblRole_no.Text = role_no + " 群组权限设定";
            sysRole = new SysRole(role_no, treMenu, treRole);

        }
    }
}
