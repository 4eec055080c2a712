/*
 * Builds one import statement by hand from a fixed list of token type and text pairs, giving each
 * token running character offsets. It puts the statement in a statement set, validates the set,
 * and initializes the set's SQL objects. It then prints the statement's SQL and the settings that
 * were parsed into the statement's SQLObject. The statement object is shared, so the settings read
 * from it after initialization are the ones the set produced.
 */
using System;

using DaldaTra.SQL;

namespace DaldaTra.SQL.Example
{
    public class Program
    {
        // The tokens of one import statement, as the editor's tokenizer hands them in: type name, then text.
        private static readonly string[] ImportTokens =
        {
            "StatementStartImport", "import", "Whitespace", "\n    ",
            "ImportExportKeyWord", "src_type", "Whitespace", " ", "Operator", "=", "Whitespace", " ", "TextString", "'text_delimited'", "Whitespace", "\n    ",
            "ImportExportKeyWord", "src_file", "Whitespace", " ", "Operator", "=", "Whitespace", " ", "TextString", "'people.csv'", "Whitespace", "\n    ",
            "ImportExportKeyWord", "src_file_field_separator", "Whitespace", " ", "Operator", "=", "Whitespace", " ", "TextString", "','", "Whitespace", "\n    ",
            "ImportExportKeyWord", "src_file_header_rows", "Whitespace", " ", "Operator", "=", "Whitespace", " ", "Number", "1", "Whitespace", "\n    ",
            "ImportExportKeyWord", "src_file_field_list", "Whitespace", " ", "Operator", "=", "Whitespace", " ",
            "TextString", "'name=id; type=int; nulls=false'", "CommaChar", ",", "Whitespace", " ",
            "TextString", "'name=full_name; type=varchar(50)'", "CommaChar", ",", "Whitespace", " ",
            "TextString", "'name=born; type=datetime; dateformat=yyyyMMdd'", "Whitespace", "\n    ",
            "ImportExportKeyWord", "tgt_table", "Whitespace", " ", "Operator", "=", "Whitespace", " ", "TextString", "'dbo.people'",
            "StatementEnd", ";"
        };

        public static void Main(string[] args)
        {
            clsSQLStatement statement = new clsSQLStatement();
            int offset = 0;
            // The array holds pairs, so the index steps by two: even indexes hold the token type
            // and odd indexes hold the text. An odd-length array would read past its end at i + 1.
            for (int i = 0; i < ImportTokens.Length; i += 2)
            {
                string text = ImportTokens[i + 1];
                // Each token ends where the next one starts. For example, "import" spans 0 to 6,
                // and the following "\n    " spans 6 to 11.
                statement.Tokens.Add(new clsSQLStatementToken(ImportTokens[i], text, offset, offset + text.Length));
                offset += text.Length;
            }

            clsSQLStatementSet set = new clsSQLStatementSet();
            set.SQLStatements.Add(statement);
            // Validation runs first, so the Type and IsValid values printed below come from the
            // checked set.
            set.Validate();
            set.InitializeSQLObjects();

            Console.WriteLine(statement.SQL);
            Console.WriteLine();
            Console.WriteLine("set type       : {0}", set.Type);
            Console.WriteLine("valid          : {0}", set.IsValid);
            // This object's properties are read only after InitializeSQLObjects has parsed the
            // statement's tokens into it.
            clsSQLObject settings = statement.SQLObject;
            Console.WriteLine("source type    : {0}", settings.SourceDatastoreType);
            Console.WriteLine("source file    : {0}", settings.SourceFileName);
            Console.WriteLine("separator      : '{0}'", settings.SourceFileFieldSeparatorChar);
            Console.WriteLine("header rows    : {0}", settings.SourceFileHeaderRowCount);
            // Lists the three definitions given in src_file_field_list: id, full_name and born.
            foreach (clsTextFileFieldDefinition field in settings.SourceFileFieldDefinitions)
                Console.WriteLine("field          : {0} ({1})", field.Name, field.Datatype);
            Console.WriteLine("target table   : {0}", settings.TargetTable);
            // When a setting is rejected, the other values can still print, and the error message
            // explains the rejection.
            if (settings.IsParsingError)
                Console.WriteLine("parsing error  : {0}", settings.ParsingErrorMsg);
        }
    }
}
