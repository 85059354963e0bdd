// Stand-in for Obdalin.Framework, part of the forms framework that is not in the repository:
// only the members that Security uses.
namespace Obdalin.Framework
{
    using System.Data;

    /// <summary>
    /// The table that goes between the client and the server.
    /// </summary>
    public class ExchTable
    {
        public DataTable DataTable { get; set; }
    }

    public enum TagKeyInType
    {
        Normal,
        UpperCase
    }

    public enum TagSelectMode
    {
        Normal,
        OnlySelect
    }

    public enum TagDBMoveMethod
    {
        Normal,
        First
    }
}
