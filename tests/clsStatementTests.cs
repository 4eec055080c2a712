/*
 * xUnit tests for clsSQLStatement, clsSQLStatementSet, clsSQLStatementToken and
 * clsSQLStatementDbTable. Statements are built from token pairs by the clsTokens helpers. The
 * tests check that a statement's type comes from its first token and its SQL from its token texts,
 * that set validation and set type follow the statements, and that the token text helpers, type
 * predicates and table names give the expected results.
 */
using System;
using Xunit;

using static DaldaTra.SQL.Tests.clsTokens;

namespace DaldaTra.SQL.Tests
{
    public class clsStatementTests
    {
        [Fact]
        public void Statement_TypeFromFirstToken_SqlFromTokens()
        {
            // The Dataset type comes from the first token, the SQL is the token texts joined, and
            // the count covers all four tokens.
            clsSQLStatement s = Statement(0, "StatementStartDataset", "select", "Whitespace", " ", "Number", "1", "StatementEnd", ";");

            Assert.Equal(SqlStatementTypeEnum.Dataset, s.Type);
            Assert.Equal("select 1;", s.SQL);
            Assert.Equal(4, s.TokenCount);

            // The SQL assigned here does not survive: with no tokens, SQL reads back empty and
            // Type is Unknown.
            clsSQLStatement empty = new clsSQLStatement { SQL = "select 1" };
            Assert.Equal(SqlStatementTypeEnum.Unknown, empty.Type);
            Assert.Equal(string.Empty, empty.SQL);
        }

        /// <summary>
        /// Only the listed statement-start token types give a known type; a Whitespace first token
        /// gives Unknown.
        /// </summary>
        [Theory]
        [InlineData("StatementStartAction", SqlStatementTypeEnum.Action)]
        [InlineData("StatementStartExport", SqlStatementTypeEnum.Export)]
        [InlineData("StatementStartImport", SqlStatementTypeEnum.Import)]
        [InlineData("Whitespace", SqlStatementTypeEnum.Unknown)]
        public void Statement_TypeRules(string firstTokenType, SqlStatementTypeEnum expected)
        {
            Assert.Equal(expected, Statement(0, firstTokenType, "x", "Identifier", "y").Type);
        }

        private static clsSQLStatementSet Validated(params clsSQLStatement[] statements)
        {
            clsSQLStatementSet set = new clsSQLStatementSet();
            set.SQLStatements.AddRange(statements);
            set.Validate();
            return set;
        }

        [Fact]
        public void Set_OfExports_IsValidAndInitializesEachStatement()
        {
            // The Name of the first statement is expected to become the set's Name.
            clsSQLStatement first = Bulk("export", "a", Setting("tgt_type", "'sqlite'"));
            first.Name = "first";
            clsSQLStatement second = Bulk("export", "b", Setting("tgt_type", "'text_delimited'"));

            clsSQLStatementSet set = Validated(first, second);
            set.InitializeSQLObjects();

            Assert.True(set.IsValid);
            Assert.Equal(SQLStatementSetTypeEnum.Export, set.Type);
            Assert.Equal("first", set.Name);
            Assert.Equal("select a", first.SQLObject.SourceQuery);
            Assert.Equal(DatastoreTypeEnum.TextDelimited, second.SQLObject.TargetDatastoreType);

            // Assigning "{{DATATABLE}}" as the set's SQL is expected to change the set type to
            // DatasetStatic.
            set.SQL = "{{DATATABLE}}";
            Assert.Equal(SQLStatementSetTypeEnum.DatasetStatic, set.Type);
        }

        [Fact]
        public void Set_ValidationFailures()
        {
            string help = "Allowed SQL Statement Set Types:";

            // An empty set is invalid, its message includes the allowed-types help, and its Name
            // is empty rather than null.
            clsSQLStatementSet empty = Validated();
            Assert.False(empty.IsValid);
            Assert.StartsWith("No statements found in passed SQL", empty.ValidationFailureMsg);
            Assert.Contains(help, empty.ValidationFailureMsg);
            Assert.Equal(string.Empty, empty.Name);

            // The message shows the statement's leading " " plus 99 of the 150 characters, then "
            // ...". It is compared exactly, so an unknown last statement gets no help text.
            string longText = new string('x', 150);
            clsSQLStatementSet unknownLast = Validated(Statement(0, "StatementStartDataset", "select"), Statement(0, "Whitespace", " ", "Identifier", longText));
            Assert.Equal(SQLStatementSetTypeEnum.Unknown, unknownLast.Type);
            Assert.Equal("Unknown SQL statement type." + Environment.NewLine + Environment.NewLine + " " + longText.Substring(0, 99) + " ...", unknownLast.ValidationFailureMsg);

            clsSQLStatementSet mixed = Validated(Statement(0, "StatementStartAction", "update"), Bulk("import", null, Setting("src_type", "'sqlite'")));
            Assert.Equal(SQLStatementSetTypeEnum.Unknown, mixed.Type);
            Assert.StartsWith("Action statements and export/import/dataset statements cannot be mixed", mixed.ValidationFailureMsg);
            Assert.Contains(help, mixed.ValidationFailureMsg);

            // A short unknown first statement is shown whole with "..." attached directly, and its
            // message also gets the help text.
            clsSQLStatementSet unknownFirst = Validated(Statement(0, "CommentText", "-- x"), Statement(0, "StatementStartDataset", "select"));
            Assert.Equal(SQLStatementSetTypeEnum.Unknown, unknownFirst.Type);
            Assert.StartsWith("Unknown SQL statement type." + Environment.NewLine + Environment.NewLine + "-- x...", unknownFirst.ValidationFailureMsg);
            Assert.Contains(help, unknownFirst.ValidationFailureMsg);
        }

        /// <summary>
        /// Line breaks alone are shown by name. In mixed text, a space shows as '·' and a tab as
        /// '»', while a line feed stays as it is.
        /// </summary>
        [Theory]
        [InlineData("\r\n", "{CR}{LF}")]
        [InlineData("\r", "{CR}")]
        [InlineData("\n", "{LF}")]
        [InlineData("a b\tc\n", "a·b»c\n")]
        public void Token_DisplayText(string text, string expected)
        {
            Assert.Equal(expected, new clsSQLStatementToken("Whitespace", text, 0, text.Length).DisplayText);
        }

        /// <summary>
        /// Both delimiters are removed, except for an incomplete square identifier, which has only
        /// the opening bracket removed.
        /// </summary>
        [Theory]
        [InlineData("IdentifierSquareDelimited", "[my col]", "my col")]
        [InlineData("IdentifierQuoteDelimited", "\"my col\"", "my col")]
        [InlineData("IdentifierSquareDelimitedIncomplete", "[my col", "my col")]
        [InlineData("TextString", "'it'", "it")]
        [InlineData("Identifier", "people", "people")]
        public void Token_TextNoDelimiter(string type, string text, string expected)
        {
            Assert.Equal(expected, new clsSQLStatementToken(type, text, 0, text.Length).TextNoDelimiter);
        }

        [Fact]
        public void Token_TypeTestsAndToString()
        {
            // Upper-case "ALTER" still counts as create or alter, so the check ignores case.
            clsSQLStatementToken alter = new clsSQLStatementToken("StatementStartAction", "ALTER", 3, 8);
            Assert.True(alter.IsStatementStartActionCreateOrAlter);
            Assert.True(alter.IsStatementStart);
            Assert.False(new clsSQLStatementToken("StatementStartAction", "update", 0, 6).IsStatementStartActionCreateOrAlter);

            // The '=' operator counts as part of an import or export setting, but whitespace does
            // not.
            clsSQLStatementToken equals = new clsSQLStatementToken("Operator", "=", 0, 1);
            Assert.True(equals.IsOperatorEquals);
            Assert.True(equals.IsImportExport);
            Assert.False(new clsSQLStatementToken("Whitespace", " ", 0, 1).IsImportExport);

            clsSQLStatementToken incomplete = new clsSQLStatementToken("IdentifierSquareDelimitedIncomplete", "[a", 0, 2);
            Assert.True(incomplete.IsIdentifier);
            Assert.False(incomplete.IsCompletedIdentifier);
            Assert.True(new clsSQLStatementToken("MultiLineCommentText", "x", 0, 1).IsComment);
            Assert.True(new clsSQLStatementToken("KeywordClause", "From", 0, 4).IsKeywordClauseFrom);

            // ToString gives the start and end offsets in brackets, then the type, then the text.
            Assert.Equal("[3, 8] StatementStartAction : ALTER", alter.ToString());
        }

        [Fact]
        public void DbTable_NameJoinsIdentifiersOutermostFirst()
        {
            // A table with no identifiers has an empty name. The identifiers are added innermost
            // first, yet the name is joined with the last-added identifier first.
            clsSQLStatementDbTable table = new clsSQLStatementDbTable();
            Assert.Equal(string.Empty, table.Name);

            table.Identifiers.Add(new clsSQLStatementToken("Identifier", "people", 10, 16));
            table.Identifiers.Add(new clsSQLStatementToken("Identifier", "dbo", 6, 9));
            Assert.Equal("dbo.people", table.Name);
        }
    }
}
