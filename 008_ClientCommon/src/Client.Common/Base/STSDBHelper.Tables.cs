/*
 * Table listing and deletion on the helper's engine; DeleteTable commits at once and returns true
 * whenever it returns.
 */
using System.Collections.Generic;
using System.Linq;

namespace Client.Common.Base
{
    public partial class STSDBHelper
    {
        public List<string> GetTableNames()
        {
            return engine.Select(T => T.Name).ToList();
        }

        public bool DeleteTable(string tableName)
        {
            engine.Delete(tableName);
            engine.Commit();
            return true;
        }
    }
}
