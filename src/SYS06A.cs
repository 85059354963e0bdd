/*
 * Lays out the main window as a splitter with a tree view on the left, 220 pixels wide, and a list
 * view filling the right. Once the form loads, it hands both controls to a SysTools object.
 */
using System;
using System.Windows.Forms;

namespace Obdalin.Forms
{
    /// <summary>
    /// The main window: the navigation tree on the left and the list of the selected node on the
    /// right; SysTools joins the two.
    /// </summary>
    public class SYS06A : Obdalin.Controls.BaseForm
    {
        private SplitContainer splitContainer1;
        private TreeView treSys;
        private ListView lstSys;
        private SysTools m_sysTools;

        public SYS06A()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treSys = new System.Windows.Forms.TreeView();
            this.lstSys = new System.Windows.Forms.ListView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treSys);
            this.splitContainer1.Panel2.Controls.Add(this.lstSys);
            this.splitContainer1.Size = new System.Drawing.Size(792, 566);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 0;
            // 
            // treSys
            // 
            this.treSys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treSys.HideSelection = false;
            this.treSys.Name = "treSys";
            this.treSys.TabIndex = 0;
            // 
            // lstSys
            // 
            this.lstSys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSys.Name = "lstSys";
            this.lstSys.TabIndex = 1;
            this.lstSys.UseCompatibleStateImageBehavior = false;
            // 
            // SYS06A
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.splitContainer1);
            this.Name = "SYS06A";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户和角色管理";
            this.Load += new System.EventHandler(this.SYS06A_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void SYS06A_Load(object sender, EventArgs e)
        {
            // This runs in Load rather than in the constructor, so that both controls already
            // exist and are laid out.
            m_sysTools = new SysTools(treSys, lstSys);
        }
    }
}
