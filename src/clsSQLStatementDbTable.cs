/*
 * A table reference inside a SQL statement, holding its table, its alias and the identifier tokens
 * that name it. Name puts the identifier tokens together into a dotted name.
 */
using System.Collections.Generic;
using System.ComponentModel;

using DaldaTra.Database;

namespace DaldaTra.SQL
{
    /*-------------------------------------------------
     * 
     * This class represents a reference to a Db object (currently only tables) within a SQL statement.
     * 
     * ------------------------------------------------ */
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class clsSQLStatementDbTable
    {
        [ReadOnly(true)]
        public clsTable DbTable { get; }

        [ReadOnly(true)]
        public string Alias { get; set; } = string.Empty;
        [ReadOnly(true)]
        public List<clsSQLStatementToken> Identifiers { get; } = new List<clsSQLStatementToken>();

        [ReadOnly(true)]
        public string Name
        {
            get
            {
                string t = string.Empty;
                // Identifiers are read from last to first, with a period between each. For
                // example, Identifiers ["Orders", "dbo"] gives "dbo.Orders". An empty list gives
                // "".
                for (int i = Identifiers.Count - 1; i >= 0; i--)
                {
                    t += Identifiers[i].Text;
                    if (i > 0)
                        t += ".";
                }
                return (t);
            }
        }
    }
}
