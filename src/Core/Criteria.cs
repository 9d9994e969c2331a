using System.Collections.Generic;
using System.Text;

namespace Cylaza.Sysatro.CAS.Core
{
    /// <summary>
    /// Conditions of a lookup. The BLL appends WhereClause to its query and passes Values as
    /// its parameters @p0, @p1, ... in the order the conditions were added.
    /// </summary>
    public class Criteria
    {
        private StringBuilder strWhere = new StringBuilder();
        internal List<object> Values = new List<object>();

        /// <summary>
        /// Adds "field operator @pN". strJoin joins it to the condition before it; empty means AND.
        /// </summary>
        public void Add(string strField, string strOperator, object objValue, string strJoin)
        {
            strWhere.Append(Values.Count == 0 ? " WHERE " : " " + (strJoin == "" ? "AND" : strJoin) + " ");
            strWhere.Append(strField + " " + strOperator + " @p" + Values.Count);
            Values.Add(objValue);
        }

        internal string WhereClause
        {
            get { return strWhere.ToString(); }
        }
    }
}
