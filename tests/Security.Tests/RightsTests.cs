/*
 * Drives the rights screen SYS06B as a user would, on a fresh database, and checks both the menu
 * tree and the rights stored on the server. It is opened from the ARREN row of the groups list
 * through its context menu. Drive runs the opening click, which blocks while the modal screen is
 * up, and each step works the form or answers the message box that is on top at that moment. The
 * helpers read the checked nodes of treMenu, and they read one stored row's eight flags straight
 * from SYS06Client. That row shows what btnOK, btnReset or btnClear actually saved.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Obdalin.Framework;
using Xunit;

namespace Obdalin.Forms.Tests
{
    /// <summary>
    /// The rights screen SYS06B, opened with 权限设定 on the group ARREN.
    /// </summary>
    public class RightsTests : UiTest
    {
        /// <summary>
        /// Selecting the 角色 folder fills List with the groups, and every test needs this so that
        /// Menu can pick the ARREN row.
        /// </summary>
        public RightsTests()
        {
            Open("系统管理", "用户和角色", "角色");
        }

        /// <summary>
        /// Each level of the path is matched with Single through Node, so this throws if a level
        /// has no node with that text or has several.
        /// </summary>
        private static TreeNode MenuNode(Form form, params string[] path)
        {
            return Node(Find<TreeView>(form, "treMenu"), path);
        }

        /// <summary>
        /// Texts come out in pre-order, with a parent before its subtree and siblings in tree
        /// order, so expected arrays list module, program and object in that order.
        /// </summary>
        private static string[] Checked(Form form)
        {
            return All(Find<TreeView>(form, "treMenu").Nodes).Where(n => n.Checked).Select(n => n.Text).ToArray();
        }

        /// <summary>
        /// Flattens recursively, with each node followed by its whole subtree: a root A with
        /// children B (holding C) and D gives A, B, C, D.
        /// </summary>
        private static TreeNode[] All(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes))).ToArray();
        }

        /// <summary>
        /// Reads the server rather than the form, so it shows what was saved; Single throws unless
        /// the group has exactly one row for the program and object pair.
        /// </summary>
        private static string Flags(string prog_no, string obj_no)
        {
            DataRow row = SYS06Client.Instance.GetRoleRight("ARREN").Rows.Cast<DataRow>().Single(r => r["prog_no"].Equals(prog_no) && r["obj_no"].Equals(obj_no));
            // Concatenates the eight flag columns in this fixed order, so a row with every flag
            // set except is_del gives "YYYNYYYY".
            return string.Concat(new[] { "is_browse", "is_add", "is_edit", "is_del", "is_print", "is_sure", "is_field", "is_right" }.Select(c => row[c]));
        }

        /// <summary>
        /// On a fresh database nothing is checked. Checking only the object node and confirming
        /// stores its right. On the second opening, its program and module nodes come back checked
        /// as well.
        /// </summary>
        [Fact]
        public void RightSavedWithConfirmIsThereOnReopening()
        {
            // btnExit closes the screen, so reopening needs a second Drive with its own Menu
            // click.
            Drive(() => Menu("权限设定", "ARREN"),
                On<SYS06B>(f =>
                {
                    Assert.Empty(Checked(f));
                    MenuNode(f, "系统管理", "用户资料", "btnAdd:新增用户").Checked = true;
                    Click(f, "btnOK");
                }),
                Box("权限已归档"),
                On<SYS06B>(f => Click(f, "btnExit")));
            Drive(() => Menu("权限设定", "ARREN"),
                On<SYS06B>(f =>
                {
                    Assert.Equal(new[] { "系统管理", "用户资料", "btnAdd:新增用户" }, Checked(f));
                    Click(f, "btnExit");
                }));
        }

        /// <summary>
        /// Both buttons ask first, and then report. Reset sets every node and every stored flag,
        /// and Clear unsets them all.
        /// </summary>
        [Fact]
        public void ResetAndClearAskThenSetEveryRight()
        {
            Drive(() => Menu("权限设定", "ARREN"),
                On<SYS06B>(f => Click(f, "btnReset")),
                Box("真的要复位 ARREN 群组的权限吗"),
                Box("权限已复位"),
                On<SYS06B>(f =>
                {
                    // Equal counts mean that every node in the tree is checked, since Checked
                    // draws from the same flattened list.
                    Assert.Equal(All(Find<TreeView>(f, "treMenu").Nodes).Length, Checked(f).Length);
                    // One stored row is sampled to show that reset wrote the flags to the server
                    // and not only ticked the tree.
                    Assert.Equal("YYYYYYYY", Flags("PB02", "btnEdit"));
                    Click(f, "btnClear");
                }),
                Box("真的要清除 ARREN 群组的权限吗"),
                Box("权限已清空"),
                On<SYS06B>(f =>
                {
                    Assert.Empty(Checked(f));
                    Assert.Equal("NNNNNNNN", Flags("PB02", "btnEdit"));
                    Click(f, "btnExit");
                }));
        }

        /// <summary>
        /// The tree is built from the rows grouped by module and program; checking a node checks
        /// its subtree and sets all eight rights of each object in it; a right can then be unset
        /// on its own.
        /// </summary>
        [Fact]
        public void TreeGroupsTheRowsAndChecksCascadeToTheEightRights()
        {
            Drive(() => Menu("权限设定", "ARREN"),
                On<SYS06B>(f =>
                {
                    TreeView menu = Find<TreeView>(f, "treMenu");
                    TreeView rights = Find<TreeView>(f, "treRole");
                    // Modules are the roots, and programs sit under them. Under a program, 网格资料
                    // comes first, then the program node, then its objects.
                    Assert.Equal(new[] { "生产管理", "系统管理" }, menu.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(new[] { "用户资料", "权限设定" }, MenuNode(f, "系统管理").Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(new[] { "网格资料", "SYS04:用户资料", "btnAdd:新增用户" }, MenuNode(f, "系统管理", "用户资料").Nodes.Cast<TreeNode>().Select(n => n.Text));

                    MenuNode(f, "系统管理").Checked = true;
                    // The +1 counts 系统管理 itself, which All over its Nodes leaves out.
                    Assert.Equal(All(MenuNode(f, "系统管理").Nodes).Length + 1, Checked(f).Length);

                    // Selecting an object node fills treRole with its eight rights, all of them
                    // checked by the cascade from 系统管理.
                    menu.SelectedNode = MenuNode(f, "系统管理", "用户资料", "btnAdd:新增用户");
                    Assert.Equal(new[] { "浏览", "新增", "修改", "删除", "列印", "确认", "作废", "权限" }, rights.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.All(rights.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
                    // Index 3 is 删除, the fourth right, so only is_del of this object becomes N,
                    // giving "YYYNYYYY" after saving.
                    rights.Nodes[3].Checked = false;

                    // A program node has no rights of its own, so treRole is emptied.
                    menu.SelectedNode = MenuNode(f, "系统管理", "用户资料", "SYS04:用户资料");
                    Assert.Empty(rights.Nodes);
                    Click(f, "btnOK");
                }),
                Box("权限已归档"),
                On<SYS06B>(f => Click(f, "btnExit")));
            Assert.Equal("YYYNYYYY", Flags("SYS04", "btnAdd"));
            // SYS06/btnOK lies under the checked 系统管理, so all of its flags are Y, while
            // PB02/btnEdit was never checked and stays all N.
            Assert.Equal("YYYYYYYY", Flags("SYS06", "btnOK"));
            Assert.Equal("NNNNNNNN", Flags("PB02", "btnEdit"));
        }

        [Fact]
        public void GridRightsAreSavedInSYS06C()
        {
            // One grid row for C1 is seeded through the server before the screen opens, with both
            // of its flags N.
            ExchTable grid = SYS06Client.Instance.GetSYS06D5("ARREN", "SYS04");
            grid.DataTable.Rows.Add("ARREN", "SYS04", "C1", "栏位一", "N", "N");
            Assert.True(SYS06Client.Instance.SaveSYS06D5(grid));
            // This step is reused for both openings. Double-clicking an object node opens no
            // SYS06C, and only the 网格资料 node opens it.
            Step openGrid = On<SYS06B>(f =>
            {
                TreeView menu = Find<TreeView>(f, "treMenu");
                menu.SelectedNode = MenuNode(f, "系统管理", "用户资料", "btnAdd:新增用户");
                DoubleClick(menu);
                Assert.Empty(Application.OpenForms.OfType<SYS06C>());
                menu.SelectedNode = MenuNode(f, "系统管理", "用户资料", "网格资料");
                DoubleClick(menu);
            });
            Drive(() => Menu("权限设定", "ARREN"),
                openGrid,
                On<SYS06C>(f =>
                {
                    DataGridView view = Find<DataGridView>(f, "grdSYS06D5");
                    // Sets is_browse of C1 to Y.
                    view.Rows[0].Cells["is_browse"].Value = "Y";
                    DataTable table = (DataTable)view.DataSource;
                    // Adds C2 with only its column code, plus a fully blank row. After reopening,
                    // only C1 and C2 are listed, and C2 has the group and program filled in and
                    // its other fields empty.
                    DataRow row = table.NewRow();
                    row["col_no"] = "C2";
                    table.Rows.Add(row);
                    table.Rows.Add(table.NewRow());
                    Click(f, "btnOK");
                }),
                Box("网格权限已归档"),
                On<SYS06C>(f => Click(f, "btnExit")),
                openGrid,
                On<SYS06C>(f =>
                {
                    DataTable table = (DataTable)Find<DataGridView>(f, "grdSYS06D5").DataSource;
                    Assert.Equal(new[] { "ARREN|SYS04|C1|栏位一|Y|N", "ARREN|SYS04|C2|||" }, table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
                    Click(f, "btnExit");
                }),
                On<SYS06B>(f => Click(f, "btnExit")));
        }
    }
}
