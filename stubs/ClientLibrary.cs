// Stand-in for Obdalin.ClientLibrary, part of the forms framework that is not in the repository:
// only the members that Security uses.
namespace Obdalin.ClientLibrary
{
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// The request and the reply of the last server call, shared by the whole process.
    /// </summary>
    public static class ClientParam
    {
        /// <summary>
        /// The key under which the server puts its error text.
        /// </summary>
        public const string ErrorKey = "ErrorMessage";

        public static Hashtable SendParam = new Hashtable();
        public static Hashtable GetParam = new Hashtable();

        public static void InitilizeParam()
        {
            SendParam = new Hashtable();
            GetParam = new Hashtable();
        }

        public static bool IsSuccess
        {
            get { return GetParam[ErrorKey] == null; }
        }
    }

    public static class Clientlib
    {
        /// <summary>
        /// Shows the reply's error text once: SYS06Client shows it, and its callers call this again.
        /// </summary>
        public static void ErrorShow(Hashtable param)
        {
            if (param[ClientParam.ErrorKey] != null)
            {
                MessageBox.Show(param[ClientParam.ErrorKey] as string, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                param.Remove(ClientParam.ErrorKey);
            }
        }
    }
}
