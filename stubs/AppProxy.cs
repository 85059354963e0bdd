// Stand-in for the application server's client side, Obdalin.Applib.APSYS06.AppProxy, which is not
// in the repository: the 20 calls that SYS06Client makes, done in process on SQLite. The database
// is sys06.db beside the program, made from sys06.sql when it is missing.
namespace Obdalin.Applib.APSYS06
{
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Linq;
    using Mono.Data.Sqlite;
    using Obdalin.ClientLibrary;
    using Obdalin.Framework;

    public class AppProxy
    {
        private static readonly string[] Rights = { "is_browse", "is_add", "is_edit", "is_del", "is_print", "is_sure", "is_field", "is_right" };
        private static readonly string[] UserColumns = { "user_no", "user_name", "remark", "dp_no", "role_no", "wa_no", "mail_add", "user_pwd" };
        private static readonly string[] GridColumns = { "role_no", "prog_no", "col_no", "caption", "is_browse", "is_edit" };

        public Hashtable GetRoleRight(Hashtable param)
        {
            string flags = string.Join(",", Rights.Select(r => "coalesce(d." + r + ",'N') " + r));
            return Call((con, reply) => reply["messys06h"] = Table(con,
                "select h.modul_no,h.modul_nm,h.prog_no,h.prog_nm,h.obj_no,h.caption,h.obj_ty,@p0 role_no," + flags +
                " from messys06h h left join messys06d1 d on d.role_no=@p0 and d.prog_no=h.prog_no and d.obj_no=h.obj_no" +
                " order by h.modul_no,h.prog_no,h.obj_no", param["role_no"]));
        }

        public Hashtable GetRole_Menu(Hashtable param)
        {
            return Call((con, reply) => reply["messys06h"] = Table(con,
                "select distinct h.modul_no,h.modul_nm,h.prog_no,h.prog_nm from messys06h h join messys06d1 d" +
                " on d.prog_no=h.prog_no and d.obj_no=h.obj_no where d.role_no=@p0 and d.is_browse='Y' order by h.modul_no,h.prog_no",
                param["role_no"]));
        }

        public Hashtable GetRole_Prog(Hashtable param)
        {
            return Call((con, reply) => reply["messys06d1"] = Table(con,
                "select * from messys06d1 where role_no=@p0 and prog_no=@p1 order by obj_no", param["role_no"], param["prog_no"]));
        }

        public Hashtable SaveRole_Power(Hashtable param)
        {
            string[] columns = new[] { "role_no", "prog_no", "obj_no" }.Concat(Rights).ToArray();
            return Call((con, reply) =>
            {
                foreach (DataRow row in ((ExchTable)param["messys06d1"]).DataTable.Rows)
                {
                    Save(con, "messys06d1", columns, c => c == "role_no" ? param["role_no"] : row[c]);
                }
            });
        }

        public Hashtable ClearRole(Hashtable param)
        {
            return Call((con, reply) => Exec(con,
                "update messys06d1 set " + string.Join(",", Rights.Select(r => r + "='N'")) + " where role_no=@p0", param["role_no"]));
        }

        public Hashtable ResetRole(Hashtable param)
        {
            return Call((con, reply) => Exec(con,
                "insert or replace into messys06d1 select @p0,prog_no,obj_no," + string.Join(",", Rights.Select(r => "'Y'")) + " from messys06h",
                param["role_no"]));
        }

        public Hashtable GetSYS06D5(Hashtable param)
        {
            return GetGrid("messys06d5", param);
        }

        public Hashtable GetSYS06D6(Hashtable param)
        {
            return GetGrid("messys06d6", param);
        }

        /// <summary>
        /// Added rows are inserted, changed rows replaced and deleted rows deleted, by their
        /// original key.
        /// </summary>
        public Hashtable SaveSYS06D5(Hashtable param)
        {
            return Call((con, reply) =>
            {
                foreach (DataRow row in ((ExchTable)param["messys06d5"]).DataTable.Rows)
                {
                    if (row.RowState == DataRowState.Modified || row.RowState == DataRowState.Deleted)
                    {
                        Exec(con, "delete from messys06d5 where role_no=@p0 and prog_no=@p1 and col_no is @p2",
                            row["role_no", DataRowVersion.Original], row["prog_no", DataRowVersion.Original], row["col_no", DataRowVersion.Original]);
                    }
                    if (row.RowState == DataRowState.Modified || row.RowState == DataRowState.Added)
                    {
                        Save(con, "messys06d5", GridColumns, c => row[c]);
                    }
                }
            });
        }

        public Hashtable GetUser_Single(Hashtable param)
        {
            return Call((con, reply) => reply["messys04h"] = Exch(Table(con,
                "select u.*,u.user_pwd chk_pwd,w.wa_na r_wa_no,p.pt_name r_dp_no from messys04h u" +
                " left join mespb02h w on w.wa_no=u.wa_no left join mesbo02h p on p.pt_no=u.dp_no where u.user_no=@p0",
                param["user_no"])));
        }

        public Hashtable GetUser_All(Hashtable param)
        {
            return Call((con, reply) => reply["messys04h"] = Exch(Table(con, "select * from messys04h order by user_no")));
        }

        /// <summary>
        /// flg_user "Y": the group's members; anything else: the users outside the group.
        /// </summary>
        public Hashtable GetUser_Role(Hashtable param)
        {
            string where = "Y".Equals(param["flg_user"]) ? "role_no is @p0" : "role_no is not @p0";
            return Call((con, reply) => reply["messys04h"] = Exch(Table(con,
                "select * from messys04h where " + where + " order by user_no", param["role_no"])));
        }

        public Hashtable SaveUser(Hashtable param)
        {
            return Call((con, reply) =>
            {
                foreach (DataRow row in ((ExchTable)param["messys04h"]).DataTable.Rows)
                {
                    Save(con, "messys04h", UserColumns, c => row[c]);
                }
            });
        }

        public Hashtable SaveUser_ChangeRole(Hashtable param)
        {
            return Call((con, reply) =>
            {
                foreach (string user_no in (string[])param["users"])
                {
                    Exec(con, "update messys04h set role_no=@p0 where user_no=@p1", param["role_no"], user_no);
                }
            });
        }

        public Hashtable DeleteUser(Hashtable param)
        {
            return Call((con, reply) => Exec(con, "delete from messys04h where user_no=@p0", param["user_no"]));
        }

        public Hashtable DeleteUser_Role(Hashtable param)
        {
            return Call((con, reply) => Exec(con,
                "update messys04h set role_no=null where user_no=@p0 and role_no=@p1", param["user_no"], param["role_no"]));
        }

        public Hashtable GetRole_Single(Hashtable param)
        {
            return Call((con, reply) => reply["messys05h"] = Exch(Table(con, "select * from messys05h where role_no=@p0", param["role_no"])));
        }

        public Hashtable GetRole_All(Hashtable param)
        {
            return Call((con, reply) => reply["messys05h"] = Exch(Table(con, "select * from messys05h order by role_no")));
        }

        public Hashtable SaveRole(Hashtable param)
        {
            return Call((con, reply) =>
            {
                foreach (DataRow row in ((ExchTable)param["messys05h"]).DataTable.Rows)
                {
                    Save(con, "messys05h", new[] { "role_no", "role_nm", "remark" }, c => row[c]);
                }
            });
        }

        /// <summary>
        /// The group goes with its rights rows, and its users are left without a group.
        /// </summary>
        public Hashtable DeleteRole(Hashtable param)
        {
            return Call((con, reply) =>
            {
                foreach (string table in new[] { "messys05h", "messys06d1", "messys06d5", "messys06d6" })
                {
                    Exec(con, "delete from " + table + " where role_no=@p0", param["role_no"]);
                }
                Exec(con, "update messys04h set role_no=null where role_no=@p0", param["role_no"]);
            });
        }

        /// <summary>
        /// Runs a query of the client's own on the database, for the look-up lists.
        /// </summary>
        internal static DataTable Select(string sql)
        {
            using (SqliteConnection con = Open())
            {
                return Table(con, sql);
            }
        }

        private Hashtable GetGrid(string table, Hashtable param)
        {
            return Call((con, reply) => reply[table] = Exch(Table(con,
                "select * from " + table + " where role_no=@p0 and prog_no=@p1 order by col_no", param["role_no"], param["prog_no"])));
        }

        /// <summary>
        /// One connection a call; any exception becomes the reply's error text.
        /// </summary>
        private static Hashtable Call(Action<SqliteConnection, Hashtable> work)
        {
            Hashtable reply = new Hashtable();
            try
            {
                using (SqliteConnection con = Open())
                {
                    work(con, reply);
                }
            }
            catch (Exception e)
            {
                reply[ClientParam.ErrorKey] = e.Message;
            }
            return reply;
        }

        private static SqliteConnection Open()
        {
            string db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sys06.db");
            bool create = !File.Exists(db);
            SqliteConnection con = new SqliteConnection("Data Source=" + db);
            con.Open();
            if (create)
            {
                Exec(con, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sys06.sql")));
            }
            return con;
        }

        private static SqliteCommand Command(SqliteConnection con, string sql, object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }

        private static DataTable Table(SqliteConnection con, string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (SqliteCommand cmd = Command(con, sql, values))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
            {
                adapter.Fill(table);
            }
            return table;
        }

        private static void Exec(SqliteConnection con, string sql, params object[] values)
        {
            using (SqliteCommand cmd = Command(con, sql, values))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts the row, or replaces the one with the same key.
        /// </summary>
        private static void Save(SqliteConnection con, string table, string[] columns, Func<string, object> value)
        {
            Exec(con, "insert or replace into " + table + " (" + string.Join(",", columns) + ") values (" +
                string.Join(",", columns.Select((c, i) => "@p" + i)) + ")", columns.Select(value).ToArray());
        }

        private static ExchTable Exch(DataTable table)
        {
            ExchTable exch = new ExchTable();
            exch.DataTable = table;
            return exch;
        }
    }
}
