/*
 * A parsed SQL statement kept as an ordered list of tokens: its kind comes from the first token,
 * and its text is rebuilt by joining the token texts in order. Exception, Name, Time and Records
 * are read-only in a property grid. SQLObject stays null until InitializeSQLObject is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using DaldaTra.Database;

namespace DaldaTra.SQL
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class clsSQLStatement
    {
        private clsSQLObject _sqlObject = null;
        private string _sql = string.Empty;

        public List<clsSQLStatementToken> Tokens { get; } = new List<clsSQLStatementToken>();

        // for use with the editor
        [ReadOnly(true)]
        public string Exception { get; set; } = string.Empty;
        [ReadOnly(true)]
        public string Name { get; set; } = string.Empty;
        [ReadOnly(true)]
        public TimeSpan Time { get; set; } = new TimeSpan(0);

        public clsSQLStatement()
        {
        }

        /// <summary>
        /// Only the first token decides the type. A statement whose first token is whitespace, a
        /// comment or anything other than a statement-start token comes back as Unknown. An empty
        /// token list also gives Unknown.
        /// </summary>
        public SqlStatementTypeEnum Type
        {
            get
            {
                if (Tokens.Count == 0)
                    return SqlStatementTypeEnum.Unknown;
                if (Tokens[0].IsStatementStartAction)
                    return SqlStatementTypeEnum.Action;
                if (Tokens[0].IsStatementStartDataset)
                    return SqlStatementTypeEnum.Dataset;
                if (Tokens[0].IsStatementStartExport)
                    return SqlStatementTypeEnum.Export;
                if (Tokens[0].IsStatementStartImport)
                    return SqlStatementTypeEnum.Import;
                return SqlStatementTypeEnum.Unknown;
            }
        }
        public string SQL
        {
            // Each read rebuilds _sql from the tokens, so a value set through the setter is
            // overwritten on the next get. For example, the tokens "SELECT", " ", "1" give "SELECT
            // 1", and no tokens give an empty string.
            get
            {
                if (Tokens.Count == 0)
                    _sql = string.Empty;
                else
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (clsSQLStatementToken t in Tokens)
                        sb.Append(t.Text);
                    _sql = sb.ToString();
                }
                return (_sql);
            }
            set
            {
                _sql = value;
            }
        }

        public int TokenCount { get { return (Tokens.Count); } }


        /// <summary>
        /// Builds a new object from this statement each time it is called, replacing any earlier
        /// one. Tokens should be in place first.
        /// </summary>
        public void InitializeSQLObject()
        {
            _sqlObject = new clsSQLObject(this);
        }
        public clsSQLObject SQLObject { get { return _sqlObject; } }


        [ReadOnly(true)]
        public int Records { get; set; }

    }
}
