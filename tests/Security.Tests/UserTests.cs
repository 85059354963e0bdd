/*
 * Drives the users list of the main window and the AddUser dialog on a fresh database, checking
 * List and the rows on the server. New users are checked field by field, and each failed check is
 * answered as a message box before the next fill. Look-ups open from the button inside an input
 * box and are answered by matching the window caption. The final test shows that a server failure
 * is reported in a box while the SYS06Client call returns null or false.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obdalin.Controls;
using Obdalin.Framework;
using Xunit;

namespace Obdalin.Forms.Tests
{
    public class UserTests : UiTest
    {
        private void OpenUsers()
        {
            Open("系统管理", "用户和角色", "用户");
        }

        /// <summary>
        /// Opens a look-up of AddUser; the step after it answers the list.
        /// </summary>
        private static Step LookUp(string caption, string[] rows, string pick)
        {
            // The match is on the exact caption, spaces included. The step checks the rows, picks
            // one, and presses the look-up's AcceptButton so that its choice goes back to AddUser.
            return new Step
            {
                Match = f => f.Text == caption,
                Act = f =>
                {
                    ListView list = f.Controls.OfType<ListView>().Single();
                    Assert.Equal(rows, Rows(list));
                    Pick(list, pick);
                    f.AcceptButton.PerformClick();
                }
            };
        }

        private static void OpenLookUp(Form form, string box)
        {
            // Each look-up box holds exactly one button, which opens its list; Single throws
            // otherwise.
            Find<InputTextBox>(form, box).Controls.OfType<Button>().Single().PerformClick();
        }

        [Fact]
        public void UsersListShowsTheUsers()
        {
            OpenUsers();
            Assert.Equal(new[] { "ADMIN|系统管理员|系统管理员" }, Rows(List));
        }

        [Fact]
        public void NewUserIsCheckedInOrderThenSavedAndCleared()
        {
            OpenUsers();
            // The checks run in a fixed order: user code, full name, password, then the
            // confirmation. Each Box must appear in that order, or Drive times out.
            Drive(() => Menu("新用户"),
                On<AddUser>(f => Click(f, "btnAdd")),
                Box("用户名不能为空"),
                On<AddUser>(f => { Fill(f, "txtUSER_NO", "U1"); Click(f, "btnAdd"); }),
                Box("全名不能为空"),
                On<AddUser>(f => { Fill(f, "txtUSER_NAME", "User One"); Click(f, "btnAdd"); }),
                Box("密码不能为空"),
                On<AddUser>(f => { Fill(f, "txtPASSWORD", "secret"); Fill(f, "txtCHECKPASS", "Secret"); Click(f, "btnAdd"); }),
                Box("确认密码不一致"),
                On<AddUser>(f =>
                {
                    // After the mismatch, nothing is stored for U1.
                    Assert.Null(SYS06Client.Instance.GetUser_Single("U1").DataTable.Rows.Cast<DataRow>().FirstOrDefault());
                    Fill(f, "txtCHECKPASS", "secret");
                    Click(f, "btnAdd");
                }),
                Box("用户已创建"),
                On<AddUser>(f =>
                {
                    // After a save, the form is cleared and stays open for another user.
                    Assert.Equal("", Find<InputTextBox>(f, "txtUSER_NO").Text);
                    Click(f, "btnClose");
                }));
            // The third column is empty because no remark was filled in.
            Assert.Equal(new[] { "ADMIN|系统管理员|系统管理员", "U1|User One|" }, Rows(List));
            // The password is stored as typed.
            Assert.Equal("secret", SYS06Client.Instance.GetUser_Single("U1").DataTable.Rows[0]["user_pwd"]);
        }

        [Fact]
        public void LookUpsListTheRowsOfTheirQuery()
        {
            // G1 is seeded through the server; the look-up shows only its code and name.
            ExchTable group = SYS06Client.Instance.GetRole_Single("");
            group.DataTable.Rows.Add("G1", "Group one", "first");
            Assert.True(SYS06Client.Instance.SaveRole(group));
            OpenUsers();
            Drive(() => Menu("新用户"),
                On<AddUser>(f => OpenLookUp(f, "txtROLE_NO")),
                LookUp(" 群  组 (&G)", new[] { "G1|Group one" }, "G1"),
                On<AddUser>(f => OpenLookUp(f, "txtCU_SALE")),
                LookUp("所属厂区(&S)", new[] { "A1|一厂", "A2|二厂", "B1|仓库" }, "A2"),
                On<AddUser>(f => OpenLookUp(f, "inputTextBox1")),
                LookUp(" 岗  位 (&W)", new[] { "P10|裁剪", "P20|缝制", "P30|包装" }, "P20"),
                On<AddUser>(f =>
                {
                    Fill(f, "txtUSER_NO", "U1");
                    Fill(f, "txtUSER_NAME", "User One");
                    Fill(f, "txtPASSWORD", "pw");
                    Fill(f, "txtCHECKPASS", "pw");
                    Click(f, "btnAdd");
                }),
                Box("用户已创建"),
                On<AddUser>(f => Click(f, "btnClose")));
            DataRow user = SYS06Client.Instance.GetUser_Single("U1").DataTable.Rows[0];
            // Each look-up stores its picked code, and the 厂区 and 岗位 look-ups store the picked
            // name as well: A2 with 二厂, P20 with 缝制.
            Assert.Equal("G1|A2|二厂|P20|缝制", string.Join("|", user["role_no"], user["wa_no"], user["r_wa_no"], user["dp_no"], user["r_dp_no"]));
        }

        [Fact]
        public void UserPropertiesEditTheUser()
        {
            SaveUser("U1", null);
            OpenUsers();
            // No close step follows the box, so editing an existing user closes AddUser after the
            // save message, unlike creating one.
            Drive(() => Menu("属性", "U1"),
                On<AddUser>(f =>
                {
                    Assert.Equal("U1 name", Find<InputTextBox>(f, "txtUSER_NAME").Text);
                    Fill(f, "txtUSER_NAME", "renamed");
                    Click(f, "btnAdd");
                }),
                Box("用户已创建"));
            Assert.Equal("renamed", SYS06Client.Instance.GetUser_Single("U1").DataTable.Rows[0]["user_name"]);
        }

        [Fact]
        public void DeleteUserAsksThenDeletes()
        {
            SaveUser("U1", null);
            OpenUsers();
            // Deleting asks first, then reports.
            Drive(() => Menu("删除", "U1"), Box("真的要删除用户: U1"), Box("用户已删除"));
            Assert.Equal(new[] { "ADMIN|系统管理员|系统管理员" }, Rows(List));
        }

        [Fact]
        public void AdminIsNeitherOpenedNorDeleted()
        {
            // Each Drive has no steps, so any dialog that opened would stay unanswered until the
            // deadline and fail the test. Properties, double-click and delete all leave ADMIN
            // alone.
            OpenUsers();
            Drive(() => Menu("属性", "ADMIN"));
            Drive(() => DoubleClick(List));
            Drive(() => Menu("删除", "ADMIN"));
            Assert.Single(Application.OpenForms);
            Assert.Single(SYS06Client.Instance.GetUser_Single("ADMIN").DataTable.Rows);
        }

        [Fact]
        public void FailedCallShowsTheErrorAndReturnsNullOrFalse()
        {
            // Replacing sys06.db with text makes every following server call fail.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sys06.db"), "not a database, not a database, not a database");
            // Both start at values the calls must change, so the asserts show that a failure
            // returns null and false.
            ExchTable groups = new ExchTable();
            bool deleted = true;
            // The error box has to be answered before the call returns.
            Drive(() => groups = SYS06Client.Instance.GetRole_All(), Box("not a database"));
            Drive(() => deleted = SYS06Client.Instance.DeleteRole("ARREN"), Box("not a database"));
            Assert.Null(groups);
            Assert.False(deleted);
        }
    }
}
