using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obdalin.Controls;
using Obdalin.Framework;
using Xunit;

namespace Obdalin.Forms.Tests
{
    /// <summary>
    /// What to do when a form opens: Match tells the form waited for, Act works it.
    /// </summary>
    internal class Step
    {
        public Func<Form, bool> Match;
        public Action<Form> Act;
    }

    /// <summary>
    /// Each test starts from a fresh database with the main window open, as Program opens it, and
    /// works the screens as a user would; a timer answers the dialogs and message boxes that block.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        protected readonly SYS06A MainForm;
        protected readonly TreeView Tree;
        protected readonly ListView List;

        protected UiTest()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sys06.db"));
            MainForm = new SYS06A();
            MainForm.Show();
            Tree = Find<TreeView>(MainForm, "treSys");
            List = Find<ListView>(MainForm, "lstSys");
        }

        public void Dispose()
        {
            MainForm.Dispose();
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static void Click(Control parent, string button)
        {
            Find<Button>(parent, button).PerformClick();
        }

        internal static void Fill(Form form, string box, string text)
        {
            Find<InputTextBox>(form, box).Text = text;
        }

        internal static void DoubleClick(Control control)
        {
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The node at this path of texts.
        /// </summary>
        internal static TreeNode Node(TreeView tree, params string[] path)
        {
            TreeNode node = null;
            foreach (string text in path)
            {
                node = (node == null ? tree.Nodes : node.Nodes).Cast<TreeNode>().Single(n => n.Text == text);
            }
            return node;
        }

        /// <summary>
        /// Each row of a list view as its texts joined by '|'.
        /// </summary>
        internal static string[] Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        internal static void Pick(ListView list, string text)
        {
            foreach (ListViewItem item in list.Items)
            {
                item.Selected = item.Text == text;
            }
        }

        protected void Open(params string[] path)
        {
            Tree.SelectedNode = Node(Tree, path);
        }

        /// <summary>
        /// Selects the item, then clicks the list's context menu item.
        /// </summary>
        protected void Menu(string text, string item = null)
        {
            Pick(List, item);
            List.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();
        }

        internal static void SaveUser(string user_no, string role_no)
        {
            ExchTable user = SYS06Client.Instance.GetUser_Single("");
            user.DataTable.Rows.Add(user_no, user_no + " name", user_no + " remark", null, role_no, null, null, "pw");
            Assert.True(SYS06Client.Instance.SaveUser(user));
        }

        internal static Step On<T>(Action<T> act) where T : Form
        {
            return new Step { Match = f => f is T, Act = f => act((T)f) };
        }

        /// <summary>
        /// A message box whose text holds text, answered with the button named.
        /// </summary>
        internal static Step Box(string text, string button = "OK")
        {
            return new Step
            {
                Match = f => (f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? "").Contains(text),
                Act = f => f.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick()
            };
        }

        /// <summary>
        /// Runs start, which may block in a dialog; meanwhile each step in turn waits for its form
        /// on top and works it. A failing step, or a step not reached in time, closes the dialogs
        /// and fails the test.
        /// </summary>
        internal static void Drive(Action start, params Step[] steps)
        {
            int next = 0;
            bool busy = false;
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(10);
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (!busy && failure == null && next < steps.Length && top != null && steps[next].Match(top))
                {
                    Step step = steps[next++];
                    busy = true;
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        busy = false;
                        try
                        {
                            step.Act(top);
                        }
                        catch (Exception e)
                        {
                            failure = e;
                        }
                    });
                }
                else if (failure != null || DateTime.Now > deadline)
                {
                    failure = failure ?? new TimeoutException("step " + next + " was not reached");
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        form.BeginInvoke((MethodInvoker)form.Close);
                    }
                }
            };
            timer.Start();
            try
            {
                start();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
            {
                throw failure;
            }
            Assert.Equal(steps.Length, next);
        }
    }
}
