/*
 * Wraps a remote role, user and permission service in one client object for the forms. Every
 * public method follows the same sequence. It calls ClientParam.InitilizeParam, puts its arguments
 * into the static SendParam under fixed keys, passes SendParam to the matching AppProxy method,
 * stores the reply in GetParam, then tests IsSuccess. On success, a read returns the table found
 * under a fixed reply key and a write returns true. On failure, the reply goes to
 * Clientlib.ErrorShow and the method returns null or false.
 */
namespace Obdalin.Forms
{
	using Obdalin.Framework;
	using System.Data;
	using Obdalin.ClientLibrary;
	using Obdalin.Applib.APSYS06;

    /// <summary>
    /// Callers reach this class only through Instance, because the constructor is private.
    /// </summary>
    internal class SYS06Client
    {
        /// <summary>
        /// The static initializer creates this once, so every form shares one client and one proxy.
        /// </summary>
        public static readonly SYS06Client Instance = new SYS06Client();

        /// <summary>
        /// It is assigned only in the constructor and never replaced, so every remote call in this
        /// class goes through this single AppProxy.
        /// </summary>
        private AppProxy sys06Proxy;

        private SYS06Client()
        {
            sys06Proxy = new AppProxy();
        }

        /// <summary>
        /// 获取角色权限名称
        /// </summary>
        /// <param name="role_no"></param>
        /// <returns></returns>
        public DataTable GetRoleRight(string role_no)
        {
            // This must run before SendParam is filled. The request and reply live on static
            // ClientParam members that every method here uses, so one call has to finish before
            // another starts, or its parameters and reply can be overwritten.
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;

            // The proxy reply is kept in GetParam, and IsSuccess is tested right after, before
            // anything else touches ClientParam.
            ClientParam.GetParam = sys06Proxy.GetRoleRight(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                // The cast expects a DataTable under messys06h; any other type stored there throws
                // InvalidCastException. GetRole_Menu reads the same key.
                return (DataTable)ClientParam.GetParam["messys06h"];
            }
            else
            {
                // The error is displayed here, so the caller only receives null and needs no
                // message of its own.
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        /// <summary>
        /// 获取角色组权限信息
        /// </summary>
        /// <param name="role_no"></param>
        /// <param name="prog_no"></param>
        /// <returns></returns>
        public ExchTable GetSYS06D6(string role_no, string prog_no)
        {
            // This sends both role_no and prog_no. The reply is read from messys06d6, while
            // GetSYS06D5 sends the same pair but reads messys06d5.
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;
            ClientParam.SendParam["prog_no"] = prog_no;

            ClientParam.GetParam = sys06Proxy.GetSYS06D6(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                // The cast targets ExchTable, not DataTable, so callers of this method and
                // GetRoleRight get different table types.
                return (ExchTable)ClientParam.GetParam["messys06d6"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        /// <summary>
        /// 获取角色专有权限组信息
        /// </summary>
        /// <param name="role_no"></param>
        /// <param name="prog_no"></param>
        /// <returns></returns>
        public ExchTable GetSYS06D5(string role_no, string prog_no)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;
            ClientParam.SendParam["prog_no"] = prog_no;

            ClientParam.GetParam = sys06Proxy.GetSYS06D5(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return (ExchTable)ClientParam.GetParam["messys06d5"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        /// <summary>
        /// 保存角色专有权限组信息
        /// </summary>
        /// <param name="tbl"></param>
        public bool SaveSYS06D5(ExchTable tbl)
        {
            // The flag starts false, so only a successful reply turns it true. The result is the
            // same as the direct returns used by the other save methods.
            bool isSuccess = false;

            ClientParam.InitilizeParam();

            // The whole table is sent under messys06d5, the key GetSYS06D5 reads its reply from.
            ClientParam.SendParam["messys06d5"] = tbl;

            ClientParam.GetParam = sys06Proxy.SaveSYS06D5(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                isSuccess = true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
            }

            return isSuccess;
        }

        /// <summary>
        /// 获取角色菜单目录信息
        /// </summary>
        /// <param name="role_no"></param>
        /// <returns></returns>
        public DataTable GetRole_Menu(string role_no)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;

            ClientParam.GetParam = sys06Proxy.GetRole_Menu(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                // This reads the same reply key as GetRoleRight; only the proxy method called
                // differs.
                return (DataTable)ClientParam.GetParam["messys06h"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        /// <summary>
        /// Only role_no is sent. It returns true on success, or false once the error has been
        /// shown.
        /// </summary>
        public bool ClearRole(string role_no)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;

            ClientParam.GetParam = sys06Proxy.ClearRole(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }

        /// <summary>
        /// The request has the same shape as ClearRole; the two differ only in which proxy method
        /// receives it.
        /// </summary>
        public bool ResetRole(string role_no)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;

            ClientParam.GetParam = sys06Proxy.ResetRole(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }

        public DataTable GetRole_Prog(string role_no, string prog_no)
        {
            ClientParam.InitilizeParam();
            // No reply key is read before IsSuccess is checked, so a failed call never reaches the
            // cast below.
            ClientParam.SendParam["role_no"] = role_no;
            ClientParam.SendParam["prog_no"] = prog_no;

            ClientParam.GetParam = sys06Proxy.GetRole_Prog(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                // It reads messys06d1, the same key that SaveRole_Power writes its table under.
                return (DataTable)ClientParam.GetParam["messys06d1"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        public bool SaveRole_Power(string role_no, ExchTable dtPower)
        {
            ClientParam.InitilizeParam();
            ClientParam.SendParam["role_no"] = role_no;
            // role_no is sent alongside the table, unlike SaveSYS06D5, which sends its table
            // alone.
            ClientParam.SendParam["messys06d1"] = dtPower;

            ClientParam.GetParam = sys06Proxy.SaveRole_Power(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }

        /// <summary>
        /// 获取单个用户的角色的记录
        /// </summary>
        /// <param name="user_no"></param>
        /// <returns></returns>
        public ExchTable GetUser_Single(string user_no)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["user_no"] = user_no;

            ClientParam.GetParam = sys06Proxy.GetUser_Single(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                // The reply is read from messys04h, the key shared by all three user reads and by
                // SaveUser.
                return (ExchTable)ClientParam.GetParam["messys04h"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        /// <summary>
        /// 获取含有角色用户组的记录
        /// </summary>
        public ExchTable GetUser_Role(string role_no, string flg_user)
        {
            ClientParam.InitilizeParam();
            ClientParam.SendParam["role_no"] = role_no;
            // flg_user is passed through unchanged as a string.
            ClientParam.SendParam["flg_user"] = flg_user;

            ClientParam.GetParam = sys06Proxy.GetUser_Role(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return (ExchTable)ClientParam.GetParam["messys04h"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        public ExchTable GetUser_All()
        {
            // No keys of its own are added; SendParam goes to the proxy directly after
            // InitilizeParam.
            ClientParam.InitilizeParam();

            ClientParam.GetParam = sys06Proxy.GetUser_All(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return (ExchTable)ClientParam.GetParam["messys04h"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        public bool SaveUser(ExchTable exch)
        {
            ClientParam.InitilizeParam();

            // The table goes under messys04h, the key the user reads return their table under.
            ClientParam.SendParam["messys04h"] = exch;

            ClientParam.GetParam = sys06Proxy.SaveUser(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }

        public bool SaveUser_ChangeRole(string role_no, string[] users)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;
            // The array reference is stored as given, with no check for null or empty.
            ClientParam.SendParam["users"] = users;

            ClientParam.GetParam = sys06Proxy.SaveUser_ChangeRole(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }

        public bool DeleteUser(string user_no)
        {
            ClientParam.InitilizeParam();

            // Only user_no is sent, unlike DeleteUser_Role, which also sends role_no.
            ClientParam.SendParam["user_no"] = user_no;

            ClientParam.GetParam = sys06Proxy.DeleteUser(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }

        public bool DeleteUser_Role(string user_no, string role_no)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["user_no"] = user_no;
            // Both keys are sent, so the request names a single user and role pair.
            ClientParam.SendParam["role_no"] = role_no;

            ClientParam.GetParam = sys06Proxy.DeleteUser_Role(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }

        public ExchTable GetRole_Single(string role_no)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;

            ClientParam.GetParam = sys06Proxy.GetRole_Single(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                // Role records come back under messys05h, the key also used by GetRole_All and
                // SaveRole.
                return (ExchTable)ClientParam.GetParam["messys05h"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }

        public ExchTable GetRole_All()
        {
            // Like GetUser_All, this adds nothing to SendParam before the proxy call.
            ClientParam.InitilizeParam();

            ClientParam.GetParam = sys06Proxy.GetRole_All(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return (ExchTable)ClientParam.GetParam["messys05h"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return null;
            }
        }


        public bool SaveRole(ExchTable exch)
        {
            ClientParam.InitilizeParam();

            // The table is sent under messys05h, matching the reply key of GetRole_Single and
            // GetRole_All.
            ClientParam.SendParam["messys05h"] = exch;

            ClientParam.GetParam = sys06Proxy.SaveRole(ClientParam.SendParam);

            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }

        public bool DeleteRole(string role_no)
        {
            ClientParam.InitilizeParam();

            ClientParam.SendParam["role_no"] = role_no;

            ClientParam.GetParam = sys06Proxy.DeleteRole(ClientParam.SendParam);

            // The call is made once; when the service reports failure, the method shows the error
            // and returns false.
            if (ClientParam.IsSuccess)
            {
                return true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
                return false;
            }
        }
    }
}
