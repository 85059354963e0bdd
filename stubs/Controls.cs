// Stand-in for Obdalin.Controls, part of the forms framework that is not in the repository: only
// the members that Security uses. Designer properties with no behaviour here are stored.
namespace Obdalin.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Obdalin.Applib.APSYS06;
    using Obdalin.Framework;

    public class BaseForm : Form
    {
        public bool Security { get; set; }
        public bool Usersize { get; set; }
        public DataContainer SelectDataConH { get; set; }
    }

    public class LoadBlockEventArgs : EventArgs
    {
    }

    public delegate void LoadBlockEventHandler(object sender, LoadBlockEventArgs e);

    /// <summary>
    /// A panel whose InputTextBoxes show and edit the current row of its ExchTable, each the column
    /// named by its DataColumnName.
    /// </summary>
    public class DataContainer : Panel
    {
        private DataRow m_row;

        public event LoadBlockEventHandler LoadBlock;

        public ExchTable ExchTable { get; set; }

        public void DBMove()
        {
            DBMove(TagDBMoveMethod.First);
        }

        public void DBMove(TagDBMoveMethod method)
        {
            if (LoadBlock != null)
            {
                LoadBlock(this, new LoadBlockEventArgs());
            }
        }

        public void PreInsert()
        {
            m_row = ExchTable.DataTable.NewRow();
            ExchTable.DataTable.Rows.Add(m_row);
            ShowRow();
        }

        public void PreUpdate()
        {
            m_row = ExchTable.DataTable.Rows[0];
            ShowRow();
        }

        /// <summary>
        /// What the bound box shows now; the current row's value for a column with no box.
        /// </summary>
        public object this[string column]
        {
            get
            {
                InputTextBox box = Boxes().FirstOrDefault(b => b.DataColumnName == column);
                return box != null ? box.Text : m_row[column];
            }
        }

        public void DataUpdate()
        {
            foreach (InputTextBox box in Boxes().Where(b => m_row.Table.Columns.Contains(b.DataColumnName)))
            {
                m_row[box.DataColumnName] = box.Text;
            }
        }

        public ExchTable PackRow()
        {
            DataUpdate();
            ExchTable exch = new ExchTable();
            exch.DataTable = m_row.Table.Clone();
            exch.DataTable.ImportRow(m_row);
            return exch;
        }

        public void DataSave()
        {
            ExchTable.DataTable.AcceptChanges();
        }

        private void ShowRow()
        {
            foreach (InputTextBox box in Boxes())
            {
                box.Text = m_row.Table.Columns.Contains(box.DataColumnName) ? m_row[box.DataColumnName].ToString() : "";
            }
        }

        private IEnumerable<InputTextBox> Boxes()
        {
            return Controls.OfType<InputTextBox>();
        }
    }

    /// <summary>
    /// A caption and a text box. With SelectMode OnlySelect the value is not typed but chosen, with
    /// the small button, from the rows of WinSelectSource.
    /// </summary>
    public class InputTextBox : UserControl
    {
        private Label m_caption = new Label();
        private TextBox m_text = new TextBox();
        private Button m_select = new Button();

        public InputTextBox()
        {
            m_caption.Dock = DockStyle.Left;
            m_caption.Width = 90;
            m_caption.TextAlign = ContentAlignment.MiddleLeft;
            m_text.Dock = DockStyle.Fill;
            m_select.Dock = DockStyle.Right;
            m_select.Width = 24;
            m_select.Text = "...";
            m_select.Visible = false;
            m_select.Click += new EventHandler(m_select_Click);
            Controls.Add(m_text);
            Controls.Add(m_select);
            Controls.Add(m_caption);
        }

        public string DataCaption
        {
            get { return m_caption.Text; }
            set { m_caption.Text = value; }
        }

        public string DataColumnName { get; set; }

        public TagKeyInType DataKeyInType
        {
            get { return m_text.CharacterCasing == CharacterCasing.Upper ? TagKeyInType.UpperCase : TagKeyInType.Normal; }
            set { m_text.CharacterCasing = value == TagKeyInType.UpperCase ? CharacterCasing.Upper : CharacterCasing.Normal; }
        }

        public char PasswordChar
        {
            get { return m_text.PasswordChar; }
            set { m_text.PasswordChar = value; }
        }

        public override string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }

        public TagSelectMode SelectMode
        {
            get { return m_text.ReadOnly ? TagSelectMode.OnlySelect : TagSelectMode.Normal; }
            set
            {
                m_text.ReadOnly = value == TagSelectMode.OnlySelect;
                m_select.Visible = m_text.ReadOnly;
            }
        }

        public string WinSelectSource { get; set; }
        public string WinOrderKey { get; set; }
        public string WinTitle { get; set; }
        public string WinColumnWidth { get; set; }
        public string WinSelectKey { get; set; }
        public string WinSelectVal { get; set; }
        public string DisplayColumnName { get; set; }
        public string ChkValueMsg { get; set; }
        public bool DataAllowBlank { get; set; }
        public string DataText { get; set; }
        public string Expression { get; set; }
        public NumberFormatInfo FormatInt { get; set; }
        public NumberFormatInfo FormatNumber { get; set; }
        public string FormatValue { get; set; }

        public void SetFocus()
        {
            m_text.Focus();
        }

        /// <summary>
        /// Lists the rows of WinSelectSource, ordered by WinOrderKey; the first column of the row
        /// chosen becomes the value.
        /// </summary>
        private void m_select_Click(object sender, EventArgs e)
        {
            DataTable table = AppProxy.Select(WinSelectSource + " order by " + WinOrderKey);
            string[] titles = (WinTitle ?? "").Split(',');
            string[] widths = (WinColumnWidth ?? "").Split(',');

            ListView list = new ListView();
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.MultiSelect = false;
            for (int i = 0; i < table.Columns.Count; i++)
            {
                int width;
                list.Columns.Add(i < titles.Length ? titles[i] : table.Columns[i].ColumnName, i < widths.Length && int.TryParse(widths[i], out width) ? width : 100);
            }
            foreach (DataRow row in table.Rows)
            {
                list.Items.Add(new ListViewItem(row.ItemArray.Select(v => v.ToString()).ToArray()));
            }

            Button btnOK = new Button();
            btnOK.Text = "确认(&O)";
            btnOK.Dock = DockStyle.Bottom;
            btnOK.DialogResult = DialogResult.OK;

            using (Form form = new Form())
            {
                form.Text = DataCaption;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Controls.Add(list);
                form.Controls.Add(btnOK);
                form.AcceptButton = btnOK;
                list.DoubleClick += delegate { btnOK.PerformClick(); };
                if (form.ShowDialog(this) == DialogResult.OK && list.SelectedItems.Count > 0)
                {
                    Text = list.SelectedItems[0].Text;
                }
            }
        }
    }
}
