using System.Collections.Generic;

namespace DaldaTra.SQL.Tests
{
    /*-------------------------------------------------
     * Test helper: builds statements from type names and texts with running
     * offsets, the way the editor's tokenizer hands tokens in.
     * ------------------------------------------------ */
    internal static class clsTokens
    {
        public static clsSQLStatement Statement(int startOffset, params string[] typeAndText)
        {
            clsSQLStatement statement = new clsSQLStatement();
            for (int i = 0; i < typeAndText.Length; i += 2)
            {
                string text = typeAndText[i + 1];
                statement.Tokens.Add(new clsSQLStatementToken(typeAndText[i], text, startOffset, startOffset + text.Length));
                startOffset += text.Length;
            }
            return statement;
        }

        // One setting: keyword, '=' and its values; a quoted value is a TextString, any other a Number.
        public static string[] Setting(string keyword, params string[] values)
        {
            List<string> t = new List<string> { "Whitespace", "\n  ", "ImportExportKeyWord", keyword, "Whitespace", " ", "Operator", "=", "Whitespace", " " };
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                    t.AddRange(new[] { "CommaChar", ",", "Whitespace", " " });
                t.AddRange(new[] { values[i].StartsWith("'") ? "TextString" : "Number", values[i] });
            }
            return t.ToArray();
        }

        // An import or export statement from its settings, then the source select when one is given.
        public static clsSQLStatement Bulk(string keyword, string select, params string[][] settings)
        {
            List<string> t = new List<string> { keyword == "export" ? "StatementStartExport" : "StatementStartImport", keyword };
            foreach (string[] setting in settings)
                t.AddRange(setting);
            if (select != null)
                t.AddRange(new[] { "Whitespace", "\n", "StatementStartDataset", "select", "Whitespace", " ", "Identifier", select });
            t.AddRange(new[] { "StatementEnd", ";" });
            return Statement(100, t.ToArray());
        }

        public static clsSQLObject Parse(clsSQLStatement statement)
        {
            statement.InitializeSQLObject();
            return statement.SQLObject;
        }
    }
}
