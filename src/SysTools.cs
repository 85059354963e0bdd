/*
 * Provides two Windows Forms screens for system administration. SysTools fills a tree view with a
 * fixed hierarchy: root, users-and-roles, roles and users. Selecting a node runs that node's
 * LoadData, which refills the shared list view from its children or from SYS06Client; context-menu
 * actions open dialogs and reload after an OK result. SysRole loads one role's rights table once,
 * builds a module/program/object tree from its rows, and keeps dt_right as the shared state.
 * Checkbox handlers on the menu tree and the right tree write "Y" or "N" into dt_right rows by
 * index, and SaveRole sends a copy of the table back on a worker thread.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using Obdalin.Framework;
using Obdalin.ClientLibrary;

namespace Obdalin.Forms
{
	/// <summary>
	/// Connects a tree view and a list view into the administration browser. The tree holds the
	/// node hierarchy, and the list view shows whatever the selected node loads.
	/// </summary>
	internal class SysTools
	{
		private TreeView 	m_treeView;
		private ListView 	m_listView;
		//==============================================================================
		public SysTools( TreeView treeView, ListView listView )
		{
			m_treeView	 = treeView;
			m_listView 	 = listView;
			//=======================================================
			ImageList	imgList = new ImageList( );

			// The order of adds sets the image indices: 0 is the group bitmap and 1 the user
			// bitmap. So TreeNodeRole shows index 0, and the root, users-and-roles and user nodes
			// show index 1.
			imgList.Images.Add(Obdalin.Forms.Properties.Resources.App_bmp_Group);
			imgList.Images.Add(Obdalin.Forms.Properties.Resources.App_bmp_User);

			// The tree and both list image slots share one image list, so a node's ImageIndex can
			// be used directly as a list item's image index.
			m_treeView.ImageList = imgList;
			m_listView.StateImageList	= imgList;
			m_listView.SmallImageList	=	imgList;
			//=======================================================
			TreeNodeRoot	treeNodeRoot = new TreeNodeRoot( treeView, listView );
			//=======================================================
			m_treeView.Nodes.Clear( );
			// The root builds its children in its own constructor, so adding it attaches the whole
			// fixed hierarchy before ExpandAll runs.
			m_treeView.Nodes.Add( treeNodeRoot );
			m_treeView.ExpandAll( );
			//=======================================================
			m_treeView.AfterSelect	+= new TreeViewEventHandler( m_treeView_AfterSelect );
			m_listView.DoubleClick	+= new System.EventHandler( m_listView_DoubleClick );
		}

		private void m_listView_DoubleClick(object sender, System.EventArgs e)
		{
			if( m_listView.SelectedItems.Count>0 )
			{
				ListItemSys	listItem	= m_listView.SelectedItems[0] as ListItemSys;

				// Only ListItemRole and ListItemUser can return true, after an OK dialog; plain
				// ListItemSys rows return false and do nothing. The reload goes through the tree's
				// selected node because that node filled the list.
				if( listItem!=null && listItem.DoubleClick( ) )
				{
					((TreeNodeSys)m_treeView.SelectedNode).LoadData( );
				}
			}
		}
		private void m_treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				// If the node is not a TreeNodeSys the cast throws, and the empty catch leaves the
				// list view unchanged. The same catch also hides any failure from LoadData or the
				// server.
				TreeNodeSys	node = (TreeNodeSys)e.Node;

				if( node!=null )
				{
					node.LoadData( );
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// List item whose DoubleClick reports whether its row changed; callers reload the list only
	/// when it returns true.
	/// </summary>
	internal class ListItemSys : ListViewItem
	{
		//===============================================================
		public ListItemSys( string text, int imageIndex ) : base( text, imageIndex )
		{
		}
		public virtual bool DoubleClick( )
		{
			return	false;
		}
	}

	/// <summary>
	/// Base node that shows its children in one of two right-hand views. The constructor that ran
	/// decides the target: m_listView for the administration tree, m_rightView for the role menu
	/// tree, with the other left null. Subclasses that have actions set m_cntMenu; otherwise it
	/// stays null.
	/// </summary>
	internal abstract class TreeNodeSys	: TreeNode
	{
		//===============================================================
		protected TreeView			m_treeView			= null;
		protected TreeView			m_rightView			= null;
		protected ListView			m_listView			= null;
		protected ContextMenu		m_cntMenu			= null;
		//===============================================================
		private	  string			m_nodetype			= null;
		/// <summary>
		/// Holds "MENU", "PROG" or "GRID" as set by subclasses; SysRole's handlers branch on it.
		/// </summary>
		public string NodeType
		{
			get{return m_nodetype;}
			set{m_nodetype = value;}
		}
		//===============================================================
		public TreeNodeSys( TreeView treeView, TreeView rightView, string text ) : base( text )
		{
			m_treeView		= treeView;
			m_rightView		= rightView;
			m_listView		= null;
		}
		public TreeNodeSys( TreeView treeView, ListView listView, string text ) : base( text )
		{
			m_treeView		= treeView;
			m_listView		= listView;
			m_rightView		= null;
		}
		/// <summary>
		/// Without an override, lists each direct child node by its text, image and check state.
		/// Example: TreeNodeRandU shows two rows, its role child with image 0 and its user child
		/// with image 1.
		/// </summary>
		public virtual void LoadData( )
		{
			//=========================================================
			if( m_listView!=null )
			{
				//=====================================================
				m_listView.ContextMenu			= m_cntMenu;
				//=====================================================
				m_listView.BeginUpdate( );
				//=====================================================
				m_listView.Items.Clear( );
				// Columns are cleared as well as items because role and user nodes put different
				// column sets into the same list view.
				m_listView.Columns.Clear( );
				//=====================================================
				m_listView.View						= View.Details;
				m_listView.FullRowSelect			= true;

				m_listView.SmallImageList			= m_treeView.ImageList;
				m_listView.StateImageList			= m_treeView.ImageList;

				m_listView.Columns.Add( "名称", 200, HorizontalAlignment.Left );
				//=====================================================
				foreach( TreeNode node in Nodes )
				{
					ListItemSys item = new ListItemSys( node.Text, node.ImageIndex );
					item.Checked     = node.Checked;
					m_listView.Items.Add( item );
				}
				//=====================================================
				m_listView.EndUpdate( );
				//=====================================================
			}
			// For menu-tree nodes the children are copied as new plain TreeNode objects, not
			// TreeNodeRight, so ticking them in the right view changes no data.
			if( m_rightView!=null )
			{
				//=====================================================
				m_rightView.ContextMenu	= m_cntMenu;
				//=====================================================
				m_rightView.BeginUpdate( );
				//=====================================================
				m_rightView.Nodes.Clear( );
				//=====================================================
				m_rightView.ImageList	= m_treeView.ImageList;
				//=====================================================
				foreach( TreeNode node in Nodes )
				{
					TreeNode item = new TreeNode(node.Text, node.ImageIndex, node.SelectedImageIndex);
					item.Checked  = node.Checked;
					m_rightView.Nodes.Add(item);
				}
				//=====================================================
				m_rightView.EndUpdate( );
				//=====================================================
			}
		}
	}

	internal class TreeNodeRoot : TreeNodeSys
	{
		public TreeNodeRoot( TreeView treeView, ListView listView ) : base( treeView, listView, "系统管理" )
		{
			Tag						= "root";
			ImageIndex				= 1;
			SelectedImageIndex		= 1;
			//===============================================================
			TreeNodeRandU randu = new TreeNodeRandU( treeView, listView );
			// The only child is the users-and-roles group, so the root's list shows a single row.
			Nodes.Add( randu );
		}
	}
	//======================================================================
	internal class TreeNodeRandU : TreeNodeSys
	{
		public TreeNodeRandU( TreeView treeView, ListView listView ) : base( treeView, listView, "用户和角色"	)
		{
			Tag						= "root";
			ImageIndex				= 1;
			SelectedImageIndex		= 1;
			//===============================================================
			TreeNodeRole	role = new TreeNodeRole	( treeView, listView );
			// Roles are added before users, which fixes their order in the tree and in the
			// parent's list.
			Nodes.Add( role );
			//===============================================================
			TreeNodeUser	user = new TreeNodeUser	( treeView, listView );
			Nodes.Add( user );
		}
	}
	//=======================================================================
	internal class ListItemRole : ListItemSys
	{
		public ListItemRole( string text, int imageIndex ) : base( text, imageIndex )
		{
		}

		/// <summary>
		/// Opens the role dialog for the role whose number is this item's text. Returns true only
		/// when the dialog closes with OK; any exception is swallowed and gives false.
		/// </summary>
		public override bool DoubleClick()
		{
			bool bFlag = false;
			try
			{
				string role_no	= Text;

				AddRole fAddRole = new AddRole( role_no );
				if( fAddRole.ShowDialog( ) == DialogResult.OK )
				{
					bFlag = true;
				}
				fAddRole.Dispose( );
			}
			catch
			{
			}
			return bFlag;
		}
	}
	internal class TreeNodeRole	: TreeNodeSys
	{
		public TreeNodeRole( TreeView treeView, ListView listView ) : base( treeView, listView, "角色" )
		{
			Tag						= "role";
			ImageIndex				= 0;
			SelectedImageIndex		= 0;
			//===============================================================
			MenuItem	miNewRole	= new MenuItem( "新角色",	new System.EventHandler( miNewRole_Click ) );
			MenuItem	miDelRole	= new MenuItem( "删除",		new System.EventHandler( miDelRole_Click ) );
			MenuItem	miProRole	= new MenuItem( "属性",		new System.EventHandler( miProRole_Click ) );
			MenuItem	miRightRole = new MenuItem( "权限设定", new System.EventHandler( miRightRole_Click ) );
			//===============================================================
			m_cntMenu				= new ContextMenu();

			m_cntMenu.MenuItems.Add( miNewRole		);
			m_cntMenu.MenuItems.Add( miDelRole		);
			m_cntMenu.MenuItems.Add( miProRole		);
			m_cntMenu.MenuItems.Add( new MenuItem( "-" ) );
			m_cntMenu.MenuItems.Add( miRightRole	);
		}
		/// <summary>
		/// Replaces the base listing with one row per role from the server: role_no as the item
		/// text and remark as the second column. The icon is this node's ImageIndex, 0.
		/// </summary>
		public override void LoadData( )
		{
			//=========================================================
			m_listView.ContextMenu			= m_cntMenu;
			//=========================================================
			m_listView.BeginUpdate( );
			//=========================================================
			m_listView.Items.Clear( );
			m_listView.Columns.Clear( );
			//=========================================================
			m_listView.View						= View.Details;
			m_listView.FullRowSelect			= true;

			m_listView.SmallImageList			= m_treeView.ImageList;
			m_listView.StateImageList			= m_treeView.ImageList;

			m_listView.Columns.Add( "名称", 150, HorizontalAlignment.Left );
			m_listView.Columns.Add( "描述", 300, HorizontalAlignment.Left );
			//=========================================================
			ExchTable		et			= SYS06Client.Instance.GetRole_All();
			// BeginUpdate has already run, so the null path must call EndUpdate before it returns.
			// The list is left with its headers and no rows.
			if( et==null )
			{
				m_listView.EndUpdate( );
				return;
			}

			foreach( DataRow dr in et.DataTable.Rows )
			{
				ListItemRole item = new ListItemRole( dr["role_no"].ToString(), ImageIndex );

				item.SubItems.Add( dr["remark"].ToString() );

				m_listView.Items.Add( item );
			}
			//=========================================================
			m_listView.EndUpdate( );
			//=========================================================
		}

		private void miNewRole_Click(object sender, System.EventArgs e)
		{
			AddRole fAddRole = new AddRole();
			if( fAddRole.ShowDialog( ) == DialogResult.OK )
			{
				// A new role only appears through this reload from the server; Cancel leaves the
				// list as it was.
				LoadData( );
			}
			fAddRole.Dispose( );
		}
		private void miDelRole_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With nothing selected the index throws, and the empty catch ends the handler
				// without a prompt. With several rows selected, only the first is used.
				string role_no = m_listView.SelectedItems[0].Text;
				//==============================================================
				DialogResult result	= MessageBox.Show( "真的要删除组: " + role_no + " 吗?        ", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question );

				if( result==DialogResult.OK )
				{
					// The list reloads only when the server reports success; a false result shows
					// nothing.
					bool bRes = SYS06Client.Instance.DeleteRole( role_no );

					if( bRes==true )
					{
						MessageBox.Show( "   群组已删除!          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information );
						//======================================================
						LoadData( );
						//======================================================
					}
				}
			}
			catch{}
		}
		private void miProRole_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( m_listView.SelectedItems.Count>0 )
				{
					// The cast expects role items, which the list holds while this node's menu is
					// attached. The list reloads only after an OK in the role dialog.
					ListItemRole item = (ListItemRole)m_listView.SelectedItems[0];

					if( item.DoubleClick( ) )
					{
						LoadData( );
					}
				}
			}
			catch
			{
			}
		}
		private void miRightRole_Click(object sender, System.EventArgs e)
		{
			try
			{
				string role_no = m_listView.SelectedItems[0].Text;
		
				// The rights dialog is opened with the role number; nothing is reloaded afterward
				// because the list does not show rights.
				SYS06B fUserPow	= new SYS06B( role_no );

				fUserPow.ShowDialog( );
				fUserPow.Dispose( );
			}
			catch{}
		}
	}
	//=======================================================================
	internal class ListItemUser : ListItemSys
	{
		public ListItemUser( string text, int imageIndex ) : base( text, imageIndex )
		{
		}

		public override bool DoubleClick()
		{
			bool bFlag = false;
			try
			{
				string user_no = Text;

				// Example: " admin " becomes " ADMIN " after ToUpper and "ADMIN" after Trim. That
				// account is never opened for editing from here, and the method returns false.
				if( user_no.ToUpper().Trim()=="ADMIN" )
				{
					return false;
				}
				AddUser fAddUser = new AddUser( user_no );
				if( fAddUser.ShowDialog( ) == DialogResult.OK )
				{
					bFlag = true;
				}
				fAddUser.Dispose( );
			}
			catch
			{
			}
			return bFlag;
		}
	}

	internal class TreeNodeUser	: TreeNodeSys
	{
		public TreeNodeUser( TreeView treeView, ListView listView ) : base( treeView, listView, "用户" )
		{
			Tag						= "user";
			ImageIndex				= 1;
			SelectedImageIndex		= 1;
			//===============================================================
			MenuItem	miNewUser	= new MenuItem( "新用户",	new System.EventHandler( miNewUser_Click ) );
			MenuItem	miDelUser	= new MenuItem( "删除",		new System.EventHandler( miDelUser_Click ) );
			MenuItem	miProUser	= new MenuItem( "属性",		new System.EventHandler( miProUser_Click ) );
			//===============================================================
			m_cntMenu				= new ContextMenu();

			m_cntMenu.MenuItems.Add( miNewUser );
			m_cntMenu.MenuItems.Add( miDelUser );
			m_cntMenu.MenuItems.Add( miProUser );
		}
		/// <summary>
		/// Follows the role listing flow but with user_no, user_name and remark columns; a null
		/// server result leaves only the headers.
		/// </summary>
		public override void LoadData( )
		{
			//=========================================================
			m_listView.ContextMenu			= m_cntMenu;
			//=========================================================
			m_listView.BeginUpdate( );
			//=========================================================
			m_listView.Items.Clear( );
			m_listView.Columns.Clear( );
			//=========================================================
			m_listView.View						= View.Details;
			m_listView.FullRowSelect			= true;

			m_listView.SmallImageList			= m_treeView.ImageList;
			m_listView.StateImageList			= m_treeView.ImageList;

			m_listView.Columns.Add( "名称", 150, HorizontalAlignment.Left );
			m_listView.Columns.Add( "全名", 200, HorizontalAlignment.Left );
			m_listView.Columns.Add( "描述", 300, HorizontalAlignment.Left );
			//=========================================================
			ExchTable		et			= SYS06Client.Instance.GetUser_All();
			if( et==null )
			{
				m_listView.EndUpdate( );
				return;
			}

			foreach( DataRow dr in et.DataTable.Rows )
			{
				// ImageIndex is this node's own value, 1, the user bitmap.
				ListItemUser item = new ListItemUser( dr["user_no"].ToString(), ImageIndex );
				item.SubItems.Add( dr["user_name"].ToString() );
				item.SubItems.Add( dr["remark"].ToString() );
				m_listView.Items.Add( item );
			}
			//=========================================================
			m_listView.EndUpdate( );
			//=========================================================
		}

		private void miNewUser_Click(object sender, System.EventArgs e)
		{
			AddUser fAddUser = new AddUser();
			if( fAddUser.ShowDialog( ) == DialogResult.OK )
			{
				// A new user only appears through this reload; Cancel leaves the list untouched.
				LoadData( );
			}
			fAddUser.Dispose( );
		}
		private void miDelUser_Click(object sender, System.EventArgs e)
		{
			try
			{
				string user_no = m_listView.SelectedItems[0].Text;
				// Uses the same ADMIN match as ListItemUser, so that account cannot be deleted
				// here; the handler returns before any prompt.
				if( user_no.ToUpper().Trim()=="ADMIN" )
				{
					return;
				}
				//==============================================================
				DialogResult result	= MessageBox.Show( "真的要删除用户: " + user_no + " 吗?        ", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question );

				if( result==DialogResult.OK )
				{
					bool bRes = SYS06Client.Instance.DeleteUser( user_no );

					if( bRes==true )
					{
						MessageBox.Show( "   用户已删除!          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information );
						//======================================================
						LoadData( );
						//======================================================
					}
				}
			}
			catch{}
		}
		private void miProUser_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( m_listView.SelectedItems.Count>0 )
				{
					// The cast expects user items, which the list holds while this node's menu is
					// attached. The list reloads only after an OK in the user dialog.
					ListItemUser item = (ListItemUser)m_listView.SelectedItems[0];

					if( item.DoubleClick( ) )
					{
						LoadData( );
					}
				}
			}
			catch
			{
			}
		}
	}

	//=======================================================================
	internal class SysRole
	{
		//===============================================================
		private delegate void UpdateMenuViewDelegate( TreeNodeSys node, bool check);
		//===============================================================
		private TreeView	m_menuView;
		private TreeView	m_roleView;
		/// <summary>
		/// Rights table for one role, one row per object. TreeNodeProg and TreeNodeRight keep
		/// integer row indices into it, so its rows must keep their order while the trees are
		/// shown.
		/// </summary>
		public readonly DataTable dt_right;
		private string	m_role_no;
		//===============================================================
		public SysRole( string role_no, TreeView menuView, TreeView roleView )
		{
			m_menuView	= menuView;
			m_roleView  = roleView;
			m_role_no	= role_no;

			m_menuView.Nodes.Clear( );
			//===================================================================
			dt_right	  = SYS06Client.Instance.GetRoleRight(role_no);

			// modul and prog carry over from row to row, so each object is added under the most
			// recent module and program nodes.
			TreeNodeMenu modul  = null;
			TreeNodeMenu prog   = null;
			TreeNodeProg right	= null;

			string modul_no = "";
			string prog_no = "";

			// Grouping relies on rows arriving in key order: a module or program node is made only
			// when its key differs from the previous row's. Example: rows (M1,P1,O1), (M1,P1,O2),
			// (M1,P2,O3) give module M1 with programs P1 (grid, O1, O2) and P2 (grid, O3).
			for(int i =0; i<dt_right.Rows.Count;i++ )
			{
				DataRow dr = dt_right.Rows[i];

				string str_modul_no		= dr["modul_no"].ToString();
				string str_prog_no		= dr["prog_no"].ToString();
				string str_prog_nm		= dr["prog_nm"].ToString();
				string str_obj_no		= dr["obj_no"].ToString();
				string str_caption		= dr["caption"].ToString();
				string str_is_browse	= dr["is_browse"].ToString();

				if( !modul_no.Equals(str_modul_no) )
				{
					modul_no	= str_modul_no;
					string str_modul_nm = dr["modul_nm"].ToString();
					modul = new TreeNodeMenu( m_menuView, m_roleView, str_modul_no, str_modul_nm );
					m_menuView.Nodes.Add( modul );
				}
				if( !prog_no.Equals(str_prog_no) )
				{
					prog_no  = str_prog_no;
					prog	 = new TreeNodeMenu( m_menuView, m_roleView, str_prog_no, str_prog_nm );
					prog.Tag = str_prog_no;

					// Each new program node gets a grid node as its first child. It is a
					// TreeNodeProg with NodeType "GRID", so double-clicking it opens the grid
					// dialog, and its Rows stays 0 and is never used for flags.
					TreeNodeProg grid = new TreeNodeProg( m_menuView, m_roleView, str_prog_no, "网格资料", role_no, this );
					grid.NodeType	  = "GRID";

					try
					{
						prog.Nodes.Add( grid );
						modul.Nodes.Add( prog );
					}
					catch( Exception e )
					{
						MessageBox.Show( e.ToString() );
					}
				}

				// The object node's Rows is the table index i, which is how the tick handlers find
				// the row to write.
				right = new TreeNodeProg( m_menuView, m_roleView, str_obj_no, str_obj_no + ":" + str_caption, role_no, this );
				right.Rows = i;
				// A browse value of "Y" ticks the object and also its program and module. Any
				// other value only unticks the object, so a parent stays ticked if any earlier
				// object under it was browsable.
				if( str_is_browse=="Y" )
				{
					right.Checked = true;
					prog.Checked = true;
					modul.Checked = true;
				}
				else
				{
					right.Checked = false;
				}
				prog.Nodes.Add( right );
			}
			//===================================================================
			m_menuView.AfterCheck	+=new TreeViewEventHandler(m_menuView_AfterCheck);
			m_menuView.AfterSelect	+=new TreeViewEventHandler(m_menuView_AfterSelect);
			m_menuView.DoubleClick	+=new EventHandler(m_menuView_DoubleClick);

			m_roleView.AfterCheck	+=new TreeViewEventHandler(m_roleView_AfterCheck);
		}

		private void m_menuView_DoubleClick(object sender, EventArgs e)
		{
			TreeNodeProg node = m_menuView.SelectedNode as TreeNodeProg;

			// Only GRID nodes respond to a double-click; every other node is ignored.
			if( node!=null && node.NodeType=="GRID" )
			{
				node.LoadGrid( );
			}
		}

		private void m_menuView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// A node with children copies its state to each child, then down through every
			// descendant. A leaf object node writes only its own row, and a GRID leaf writes
			// nothing. LoadData then refreshes the role view for the node.
			TreeNodeSys node = (TreeNodeSys)e.Node;

			if( node.Nodes.Count>0 )
			{
				foreach(TreeNodeSys child in node.Nodes)
				{
					child.Checked = node.Checked;
					TreeNode_Checked( child, node.Checked );
				}
			}
			else if( node.NodeType=="PROG" )
			{
				prog_Checked( node, node.Checked );
			}
			node.LoadData();
		}

		/// <summary>
		/// Ticking an object sets all eight flag columns to the same value. Example: unticking the
		/// object for row 5 writes "N" to is_browse through is_right in row 5. Individual flags are
		/// then set through TreeNodeRight in the role view.
		/// </summary>
		private void prog_Checked(TreeNodeSys node, bool check)
		{
			TreeNodeProg tn = (TreeNodeProg)node;

			string str_isbrowse = check?"Y":"N";

			dt_right.Rows[tn.Rows]["is_browse"] = str_isbrowse;
			dt_right.Rows[tn.Rows]["is_add"	  ] = str_isbrowse;
			dt_right.Rows[tn.Rows]["is_edit"  ] = str_isbrowse;
			dt_right.Rows[tn.Rows]["is_del"	  ] = str_isbrowse;
			dt_right.Rows[tn.Rows]["is_print" ] = str_isbrowse;
			dt_right.Rows[tn.Rows]["is_sure"  ] = str_isbrowse;
			dt_right.Rows[tn.Rows]["is_field" ] = str_isbrowse;
			dt_right.Rows[tn.Rows]["is_right" ] = str_isbrowse;
		}
		/// <summary>
		/// Recurses depth first from module to program to grid and object nodes; object nodes write
		/// their row and stop the recursion.
		/// </summary>
		private void TreeNode_Checked(TreeNodeSys node, bool check)
		{
			foreach(TreeNodeSys subNode in node.Nodes)
			{
				subNode.Checked = check;
				if( subNode.NodeType=="PROG" )
				{
					prog_Checked( subNode, check );
				}
				else
				{
					TreeNode_Checked( subNode, check );
				}
			}
		}

		private void m_roleView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Only TreeNodeRight items change data; the plain nodes mirrored by TreeNodeMenu's
			// LoadData fail the as-cast and are skipped.
			TreeNodeRight node = e.Node as TreeNodeRight;
			if( node!=null )
			{
				node.SetRight( );
			}
		}
		private void m_menuView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				TreeNodeSys	node = (TreeNodeSys)e.Node;

				if( node!=null )
				{
					// A failed cast or load is swallowed and leaves the role view as it was.
					node.LoadData( );
				}
			}
			catch
			{
			}
		}
		//===============================================================
		public void SaveRole( )
		{
			// The save runs off the UI thread, so the window stays responsive while it waits on
			// the server. Its message box is shown from that worker thread, and it saves a copy of
			// the rights taken here, so ticks made meanwhile neither race with it nor get accepted.
			ParameterizedThreadStart delegateCommand = new ParameterizedThreadStart( cmdSaveRole );
			Thread thread = new Thread(delegateCommand);
			thread.Name = "Run Cmmand";
			thread.Start( dt_right.Copy( ) );
		}
		/// <summary>
		/// This runs on a worker thread started by SaveRole, on the copy of dt_right that it hands
		/// over. AcceptChanges runs before the copy is handed on, so every row state becomes
		/// Unchanged, and anything that reads row states instead of values sees no edits.
		/// </summary>
		private void cmdSaveRole( object right )
		{
			//===============================================================
			ExchTable et = new ExchTable();
			((DataTable)right).AcceptChanges();

			et.DataTable = (DataTable)right;
			// Only the worker thread waits on the server. Success shows a confirmation; failure is
			// passed to Clientlib.ErrorShow.
			bool bRes = SYS06Client.Instance.SaveRole_Power( m_role_no, et ); 

			if( bRes==true )
			{
				MessageBox.Show( "   权限已归档          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			else
			{
				Obdalin.ClientLibrary.Clientlib.ErrorShow( ClientParam.GetParam );
			}
		}
		public void ResetRole( )
		{
			// The confirmation, the server call and the message boxes all run on the new thread;
			// only the tree update is passed back through UpdateMenuView.
			ThreadStart delegateCommand = new ThreadStart( cmdResetRole );
			Thread thread = new Thread(delegateCommand);
			thread.Name = "Run Cmmand";
			thread.Start( );
		}
		public void ClearRole( )
		{
			// Same thread pattern as ResetRole, with a clear instead of a reset.
			ThreadStart delegateCommand = new ThreadStart( cmdClearRole );
			Thread thread = new Thread(delegateCommand);
			thread.Name = "Run Cmmand";
			thread.Start( );
		}
		private void cmdClearRole( )
		{
			DialogResult res = MessageBox.Show("真的要清除 " + m_role_no + " 群组的权限吗?        ", "提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Information);

			if(res==DialogResult.OK)
			{
				bool bRes = SYS06Client.Instance.ClearRole( m_role_no ); 
		
				if( bRes==true )
				{
					// Only top-level module nodes are unticked. Setting Checked in code still
					// raises AfterCheck, so m_menuView_AfterCheck carries the value down to every
					// object and writes "N" into dt_right.
					foreach(TreeNodeSys node in m_menuView.Nodes)
					{
						UpdateMenuView( node, false );
					}
					MessageBox.Show( "   权限已清空!          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
			}
		}
		private void cmdResetRole( )
		{
			DialogResult res = MessageBox.Show("真的要复位 " + m_role_no + " 群组的权限吗?        ", "提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Information);

			if(res==DialogResult.OK)
			{
				bool bRes = SYS06Client.Instance.ResetRole( m_role_no ); 

				if( bRes==true )
				{
					foreach(TreeNodeSys node in m_menuView.Nodes)
					{
						// Through the same cascade, every node is ticked and "Y" is written into
						// all eight flags of every object row.
						UpdateMenuView( node, true );
					}
					MessageBox.Show( "   权限已复位!          ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
			}
		}
		private void UpdateMenuView( TreeNodeSys node, bool check)
		{
			// When called from a worker thread, it queues itself with BeginInvoke and returns at
			// once, so the caller's next message box can appear before the tree changes. The
			// queued call runs on the UI thread, where InvokeRequired is false.
			if( m_menuView.InvokeRequired )
			{
				m_menuView.BeginInvoke(
					new UpdateMenuViewDelegate(UpdateMenuView),
					new object[]
					{
						node, 
						check
					});
			}
			else
			{
				node.Checked = check;
			}
		}
	}

	//=======================================================================
	internal class TreeNodeMenu : TreeNodeSys
	{
		/// <summary>
		/// Module and program nodes use the base LoadData, which mirrors their children into the
		/// role view as plain nodes.
		/// </summary>
		private string		m_nodeKey	= null;
		//===============================================================
		public TreeNodeMenu( TreeView menuView, TreeView roleView, string key, string text) : base( menuView, roleView, text )
		{
			Tag			= "menu";
			m_nodeKey	= key;
			NodeType	= "MENU";
		}
	}
	//=======================================================================
	internal class TreeNodeProg : TreeNodeSys
	{
		/// <summary>
		/// Kept so the node can reach dt_right, and pass it on to TreeNodeRight.
		/// </summary>
		private SysRole m_sys_role;
		private string m_role_no;
		private string m_prog_no;
		private int m_rows;
		/// <summary>
		/// Row index into dt_right; only object nodes set it.
		/// </summary>
		public int Rows
		{
			get{return m_rows;}
			set{m_rows = value;}
		}
		//===============================================================
		public TreeNodeProg( TreeView menuView, TreeView roleView, string prog_no, string text, 
							string role_no, SysRole sys_role) : base( menuView, roleView, text )
		{
			Tag				= "prog";
			m_role_no		= role_no;
			m_prog_no		= prog_no;
			NodeType		= "PROG";
			m_sys_role		= sys_role;
		}

		/// <summary>
		/// For an object node whose obj_ty is not "mu", fills the role view with eight
		/// TreeNodeRight boxes bound to its row. GRID nodes and "mu" objects leave the view empty.
		/// The view is always cleared and its context menu removed.
		/// </summary>
		public override void LoadData()
		{
			m_rightView.ContextMenu = null;

			m_rightView.BeginUpdate();

			m_rightView.Nodes.Clear();

			if(NodeType!="GRID")
			{
				DataRow dr = m_sys_role.dt_right.Rows[m_rows];
				string obj_ty = dr["obj_ty"].ToString();
				if(obj_ty!="mu")
				{
					TreeNodeRight nodeRight_1 = new TreeNodeRight(m_sys_role, "is_browse", m_rows);
					TreeNodeRight nodeRight_2 = new TreeNodeRight(m_sys_role, "is_add", m_rows);
					TreeNodeRight nodeRight_3 = new TreeNodeRight(m_sys_role, "is_edit", m_rows);
					TreeNodeRight nodeRight_4 = new TreeNodeRight(m_sys_role, "is_del", m_rows);
					TreeNodeRight nodeRight_5 = new TreeNodeRight(m_sys_role, "is_sure", m_rows);
					TreeNodeRight nodeRight_6 = new TreeNodeRight(m_sys_role, "is_field", m_rows);
					TreeNodeRight nodeRight_7 = new TreeNodeRight(m_sys_role, "is_right", m_rows);
					TreeNodeRight nodeRight_8 = new TreeNodeRight(m_sys_role, "is_print", m_rows);

					// The add order differs from the construction order: is_print goes after
					// is_del. The view reads is_browse, is_add, is_edit, is_del, is_print,
					// is_sure, is_field, is_right.
					m_rightView.Nodes.Add(nodeRight_1);
					m_rightView.Nodes.Add(nodeRight_2);
					m_rightView.Nodes.Add(nodeRight_3);
					m_rightView.Nodes.Add(nodeRight_4);
					m_rightView.Nodes.Add(nodeRight_8);
					m_rightView.Nodes.Add(nodeRight_5);
					m_rightView.Nodes.Add(nodeRight_6);
					m_rightView.Nodes.Add(nodeRight_7);
				}
			}

			m_rightView.EndUpdate();
		}

		public void LoadGrid()
		{
			// The grid dialog receives the role number and this node's program number.
			SYS06C fProgGrid = new SYS06C(m_role_no, m_prog_no);

			fProgGrid.ShowDialog();
			fProgGrid.Dispose();
		}
	}

	/// <summary>
	/// Checkbox bound to one flag column of one dt_right row.
	/// </summary>
	internal class TreeNodeRight : TreeNode
	{
		private SysRole m_sys_role;
		private int m_rows;
		private string m_right;
		public int Rows
		{
			get{return m_rows;}
			set{m_rows = value;}
		}
		public TreeNodeRight(SysRole sys_role, string str_right, int rows) 
		{
			m_rows		= rows;
			m_sys_role	= sys_role;
			m_right		= str_right;

			// Text and the initial state come from the row before the node joins a tree, so no
			// AfterCheck runs here. An unmatched column name leaves the text empty and the box
			// unticked.
			DataRow dr = sys_role.dt_right.Rows[rows];

			switch(str_right)
			{
				case "is_browse":
					Text	= "浏览";
					Checked = dr["is_browse"].ToString()=="Y";				
					break;
				case "is_add":
					Text	= "新增";
					Checked = dr["is_add"].ToString()=="Y";				
					break;
				case "is_edit":
					Text	= "修改";
					Checked = dr["is_edit"].ToString()=="Y";				
					break;
				case "is_del":
					Text	= "删除";
					Checked = dr["is_del"].ToString()=="Y";				
					break;
				case "is_print":
					Text	= "列印";
					Checked = dr["is_print"].ToString()=="Y";				
					break;
				case "is_sure":
					Text	= "确认";
					Checked = dr["is_sure"].ToString()=="Y";				
					break;
				case "is_field":
					Text	= "作废";
					Checked = dr["is_field"].ToString()=="Y";				
					break;
				case "is_right":
					Text	= "权限";
					Checked = dr["is_right"].ToString()=="Y";				
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Writes the box state back to its bound cell. Example: unticking the is_del box for row 3
		/// sets row 3's is_del to "N" and leaves the other seven flags unchanged.
		/// </summary>
		public void SetRight( )
		{
			string str_res = Checked?"Y":"N";

			m_sys_role.dt_right.Rows[ m_rows ][ m_right ] = str_res;
		}
	}
}
