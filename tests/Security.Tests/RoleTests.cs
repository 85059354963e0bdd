/*
 * Drives the main window's groups list, with the AddRole and SelectUser dialogs, on a fresh
 * database. Results are checked in the list and on the server. Actions start from the list's
 * context menu or a double-click, and each Drive step works the dialog or answers the message box
 * on top. CreateGroup needs the groups list to be open already, since its Menu click goes through
 * that list.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obdalin.Controls;
using Xunit;

namespace Obdalin.Forms.Tests
{
    public class RoleTests : UiTest
    {
        /// <summary>
        /// Creates the group G1 through 新角色, as the user does.
        /// </summary>
        private void CreateGroup()
        {
            // AddRole stays open after a save, so the step after the 群组已创建 box has to close it.
            Drive(() => Menu("新角色"),
                On<AddRole>(f => { Fill(f, "txtROLE_NO", "G1"); Fill(f, "inputTextBox2", "group one"); Click(f, "btnAdd"); }),
                Box("群组已创建"),
                On<AddRole>(f => Click(f, "btnClose")));
        }

        [Fact]
        public void TreeShowsFoldersAndTheirChildren()
        {
            // A fresh tree has exactly one root, or Single throws.
            Assert.Equal("系统管理", Tree.Nodes.Cast<TreeNode>().Single().Text);
            Open("系统管理");
            // Selecting a folder lists its child folders in List.
            Assert.Equal(new[] { "用户和角色" }, Rows(List));
            Open("系统管理", "用户和角色");
            Assert.Equal(new[] { "角色", "用户" }, Rows(List));
        }

        [Fact]
        public void GroupsListShowsTheGroups()
        {
            Open("系统管理", "用户和角色", "角色");
            Assert.Equal(new[] { "ARREN|系统管理员群组" }, Rows(List));
        }

        [Fact]
        public void NewGroupIsSavedOnlyWithCodeAndDescription()
        {
            Open("系统管理", "用户和角色", "角色");
            Drive(() => Menu("新角色"),
                On<AddRole>(f =>
                {
                    // None of these three incomplete clicks shows a message box. Each tries the
                    // add with either the code or the description missing. A box would block
                    // Click, and the next step only matches 群组已创建, so Drive would time out.
                    Click(f, "btnAdd");
                    Fill(f, "txtROLE_NO", "G1");
                    Click(f, "btnAdd");
                    Fill(f, "txtROLE_NO", "");
                    Fill(f, "inputTextBox2", "group one");
                    Click(f, "btnAdd");
                    // Only ARREN is stored, so none of the incomplete attempts was saved.
                    Assert.Single(SYS06Client.Instance.GetRole_All().DataTable.Rows);
                    Fill(f, "txtROLE_NO", "G1");
                    Click(f, "btnAdd");
                }),
                Box("群组已创建"),
                On<AddRole>(f => Click(f, "btnClose")));
            // After closing, List is reloaded and the new group follows ARREN.
            Assert.Equal(new[] { "ARREN|系统管理员群组", "G1|group one" }, Rows(List));
        }

        /// <summary>
        /// The list reload after 新角色 fails on the server: the error is shown, the list is left
        /// empty and nothing is thrown.
        /// </summary>
        [Fact]
        public void FailedReloadShowsTheErrorAndAnEmptyList()
        {
            Open("系统管理", "用户和角色", "角色");
            Drive(() => Menu("新角色"),
                On<AddRole>(f =>
                {
                    // Replacing sys06.db with plain text makes the next server call fail. Closing
                    // AddRole triggers that reload, and its error text appears in the box.
                    File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sys06.db"), "not a database");
                    Click(f, "btnClose");
                }),
                Box("not a database"));
            // After the error box is answered, List has no items and Drive returns without
            // throwing.
            Assert.Empty(List.Items);
        }

        [Fact]
        public void GroupPropertiesEditTheGroup()
        {
            Open("系统管理", "用户和角色", "角色");
            CreateGroup();
            Drive(() => Menu("属性", "G1"),
                On<AddRole>(f =>
                {
                    // 属性 opens AddRole with the selected group's code filled in.
                    Assert.Equal("G1", Find<InputTextBox>(f, "txtROLE_NO").Text);
                    Fill(f, "inputTextBox2", "renamed");
                    Click(f, "btnAdd");
                }),
                Box("群组已创建"),
                On<AddRole>(f => Click(f, "btnClose")));
            // Saving an existing code updates it and shows the same 群组已创建 text; index 1 is G1
            // because ARREN comes first.
            Assert.Equal("G1|renamed", Rows(List)[1]);
        }

        [Fact]
        public void MembersAreAddedWithSelectUserAndRemoved()
        {
            SaveUser("U1", null);
            // U2 belongs to ARREN, while U1 and U3 belong to no group.
            SaveUser("U2", "ARREN");
            SaveUser("U3", null);
            Open("系统管理", "用户和角色", "角色");
            CreateGroup();
            Pick(List, "G1");
            Drive(() => DoubleClick(List),
                On<AddRole>(f => Click(f, "btnUserAdd")),
                On<SelectUser>(f =>
                {
                    ListView users = Find<ListView>(f, "listUser");
                    // SelectUser lists every user, ADMIN and U2 among them, whatever their group.
                    Assert.Equal(new[] { "ADMIN|系统管理员|系统管理员", "U1|U1 name|U1 remark", "U2|U2 name|U2 remark", "U3|U3 name|U3 remark" }, Rows(users));
                    // Items 1 and 3 are U1 and U3.
                    users.Items[1].Checked = true;
                    users.Items[3].Checked = true;
                    Click(f, "btnOK");
                }),
                On<AddRole>(f =>
                {
                    ListView members = Find<ListView>(f, "listUser");
                    Assert.Equal(new[] { "U1|U1 name|U1 remark", "U3|U3 name|U3 remark" }, Rows(members));
                    Pick(members, "U1");
                    Click(f, "btnUserDel");
                    Assert.Equal(new[] { "U3|U3 name|U3 remark" }, Rows(members));
                    Click(f, "btnClose");
                }));
            // After the removal, only U3 is still stored as a member of G1.
            Assert.Equal(new[] { "U3" }, SYS06Client.Instance.GetUser_Role("G1", "Y").DataTable.Rows.Cast<DataRow>().Select(r => r["user_no"]));
        }

        [Fact]
        public void DeleteGroupAsksThenDeletes()
        {
            Open("系统管理", "用户和角色", "角色");
            CreateGroup();
            // Answering Cancel leaves both groups in place.
            Drive(() => Menu("删除", "G1"), Box("真的要删除组: G1", "Cancel"));
            Assert.Equal(2, List.Items.Count);
            Drive(() => Menu("删除", "G1"), Box("真的要删除组: G1"), Box("群组已删除"));
            Assert.Equal(new[] { "ARREN|系统管理员群组" }, Rows(List));
        }
    }
}
