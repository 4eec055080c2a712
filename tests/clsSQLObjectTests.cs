/*
 * xUnit tests for how clsSQLObject turns import and export statements into settings. The clsTokens
 * helpers build the token streams, and Parse initializes the statement and returns its SQLObject.
 * The tests cover parsed values, defaults when settings are absent, and invalid values that set a
 * parsing error rather than throw. They also cover the target file extension chosen by type, text
 * field definitions, the string helpers, and the public static example templates.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

using static DaldaTra.SQL.Tests.clsTokens;

namespace DaldaTra.SQL.Tests
{
    public class clsSQLObjectTests
    {
        [Fact]
        public void Import_ParsesSourceSettings()
        {
            // The quoted values become TextString tokens and the bare numbers become Number
            // tokens, matching the Setting helper.
            clsSQLObject o = Parse(Bulk("import", null,
                Setting("src_type", "'Text_Delimited'"),
                Setting("src_file", "'in.csv'"),
                Setting("src_file_field_separator", "'TAB'"),
                Setting("src_file_text_qualifier", "'double-quote'"),
                Setting("src_file_encoding", "'windows1252'"),
                Setting("src_file_header_rows", "0"),
                Setting("src_file_max_rows", "100"),
                Setting("src_file_field_list", "'name=id; type=int'", "'name=full_name'"),
                Setting("src_file_field_load_list", "'full_name'"),
                Setting("src_file_null_text", "'NULL'"),
                Setting("src_file_ignore_empty_lines", "'true'"),
                Setting("src_file_ignore_ssms_sql_block", "'TRUE'"),
                Setting("src_file_ignore_ssms_rows_affected", "'true'"),
                Setting("src_file_trim_char_values", "'true'"),
                Setting("src_file_null_fill_missing_fields", "'false'"),
                Setting("src_datetime_format", "'yyyyMMdd'"),
                Setting("src_temp_file_folder", "'/tmp/load'"),
                Setting("tgt_table", "'dbo.people'")));

            Assert.False(o.IsParsingError, o.ParsingErrorMsg);
            Assert.Equal(DatastoreTypeEnum.TextDelimited, o.SourceDatastoreType);
            Assert.Equal("in.csv", o.SourceFileName);
            // The word 'TAB' is expected to become a tab character, and 'double-quote' is expected
            // to become '"'.
            Assert.Equal('\t', o.SourceFileFieldSeparatorChar);
            Assert.Equal('"', o.SourceFileTextQualifierChar);
            // The encoding is expected in upper case, whatever case was given.
            Assert.Equal("WINDOWS1252", o.SourceFileEncoding);
            Assert.Equal(0, o.SourceFileHeaderRowCount);
            Assert.Equal(100, o.SourceFileMaxLoadRowCount);
            // Two quoted definitions separated by a comma become two field definitions, in the
            // order given.
            Assert.Equal(new[] { "id", "full_name" }, o.SourceFileFieldDefinitions.Select(f => f.Name));
            Assert.Equal("int", o.SourceFileFieldDefinitions[0].Datatype);
            Assert.Equal(new[] { "full_name" }, o.SourceFileFieldLoadList);
            Assert.Equal("NULL", o.SourceFileNullText);
            // Both 'true' and 'TRUE' are accepted, so flag values are read without regard to case.
            Assert.True(o.SourceFileIsIgnoreEmptyLines && o.SourceFileIsIgnoreSsmsBlock && o.SourceFileIsIgnoreSsmsRowsAffected && o.SourceFileIsTrimCharValues);
            Assert.False(o.SourceFileIsNullFillMissingFields);
            Assert.Equal("yyyyMMdd", o.SourceFileDateTimeFormat);
            Assert.Equal("/tmp/load", o.SourceTempFileFolder);
            Assert.Equal("dbo.people", o.TargetTable);
        }

        [Fact]
        public void Import_DefaultsWhenSettingsAreAbsent()
        {
            // Only src_type is given, so every other value below is the default.
            clsSQLObject o = Parse(Bulk("import", null, Setting("src_type", "'text_fixed'")));

            Assert.False(o.IsParsingError, o.ParsingErrorMsg);
            Assert.Equal(DatastoreTypeEnum.TextFixed, o.SourceDatastoreType);
            // The default header row count depends on the source type: it is 0 for text_fixed, but
            // the 'oracle' case below expects 1.
            Assert.Equal(0, o.SourceFileHeaderRowCount);
            Assert.Equal('\0', o.SourceFileTextQualifierChar);
            Assert.Equal("UTF8", o.SourceFileEncoding);
            Assert.Equal(int.MaxValue, o.SourceFileMaxLoadRowCount);
            Assert.True(o.SourceFileIsNullFillMissingFields);
            Assert.False(o.SourceFileIsIgnoreEmptyLines);
            Assert.Equal("yyyy-MM-dd HH:mm:ss.fff", o.SourceFileDateTimeFormat);
            Assert.Equal(DatastoreTypeEnum.Undefined, o.TargetDatastoreType);
            Assert.Equal(TargetExistsActionEnum.Fail, o.TargetExistsAction);
            Assert.Equal(1, Parse(Bulk("import", null, Setting("src_type", "'oracle'"))).SourceFileHeaderRowCount);

            // A plain dataset statement has no import or export keywords. It gives no error,
            // leaves ParsedSQL empty and leaves the source type Undefined.
            clsSQLObject query = Parse(Statement(0, "StatementStartDataset", "select", "Whitespace", " ", "Number", "1"));
            Assert.False(query.IsParsingError);
            Assert.Equal(string.Empty, query.ParsedSQL);
            Assert.Equal(DatastoreTypeEnum.Undefined, query.SourceDatastoreType);
        }

        [Fact]
        public void Import_ValueKeepsItsEqualsSigns()
        {
            // A value that contains '=' must be kept whole, and '=' itself must work as a
            // separator value.
            clsSQLObject o = Parse(Bulk("import", null,
                Setting("src_file_ignore_lines_matching", "'^#x=1'"),
                Setting("src_file_field_separator", "'='")));

            Assert.False(o.IsParsingError, o.ParsingErrorMsg);
            Assert.Equal("^#x=1", o.SourceFileIgnoreLinesMatching);
            Assert.Equal('=', o.SourceFileFieldSeparatorChar);
        }

        /// <summary>
        /// Each row pairs one bad value with the start of the expected message. Note that max rows
        /// rejects 0, while commit interval accepts 0 in a test further down.
        /// </summary>
        [Theory]
        [InlineData("src_file_field_separator", "',,'", "Invalid src_file_field_separator.")]
        [InlineData("src_file_text_qualifier", "'backtick'", "Invalid src_file_text_qualifier.")]
        [InlineData("src_file_header_rows", "'-1'", "src_file_header_rows (if specified)")]
        [InlineData("src_file_max_rows", "0", "src_file_max_rows (if specified)")]
        [InlineData("src_file_ignore_empty_lines", "'yes'", "Invalid src_file_ignore_empty_lines value.")]
        [InlineData("src_file_ignore_lines_matching", "'(a'", "Invalid src_file_ignore_lines_matching value.")]
        [InlineData("src_file_field_list", "'name'", "Invalid field definition: name")]
        [InlineData("tgt_truncate", "'drop'", "invalid tgt_truncate value.")]
        [InlineData("tgt_exists_action", "'merge'", "invalid Snowflake tgt_exists_action value.")]
        [InlineData("tgt_file_field_separator", "'ab'", "Invalid tgt_file_field_separator.")]
        public void Settings_InvalidValueIsAParsingError(string keyword, string value, string message)
        {
            clsSQLObject o = Parse(Bulk("import", null, Setting("src_file", "'in.csv'"), Setting(keyword, value)));

            Assert.True(o.IsParsingError);
            Assert.StartsWith(message, o.ParsingErrorMsg);
            // The src_file setting comes before the bad setting and is still expected to be kept,
            // so parsing does not discard values it has already read.
            Assert.Equal("in.csv", o.SourceFileName);
        }

        [Fact]
        public void Export_ParsesTargetSettingsAndSourceQuery()
        {
            // The trailing select tokens after the settings are expected to become SourceQuery
            // "select name".
            clsSQLObject o = Parse(Bulk("export", "name",
                Setting("tgt_type", "'sqlite'"),
                Setting("tgt_file", "'out'"),
                Setting("tgt_table", "'people'"),
                Setting("tgt_include_field_names", "'false'"),
                Setting("tgt_file_field_separator", "'|'"),
                Setting("tgt_datetime_format", "'yyyyMMdd'"),
                Setting("tgt_truncate", "'cmg_truncate'"),
                Setting("tgt_exists_action", "'append'"),
                Setting("tgt_commit_interval", "500"),
                Setting("tgt_strict_field_names", "'false'")));

            Assert.False(o.IsParsingError, o.ParsingErrorMsg);
            Assert.Equal(DatastoreTypeEnum.SQLite, o.TargetDatastoreType);
            // A file name without an extension gets ".db" for an sqlite target.
            Assert.Equal("out.db", o.TargetFile);
            Assert.Equal("people", o.TargetTable);
            Assert.False(o.TargetFileIsIncludeFieldNames);
            Assert.Equal('|', o.TargetFileFieldSeparatorChar);
            Assert.Equal("yyyyMMdd", o.TargetDateTimeFormat);
            // The value 'cmg_truncate' is expected to map to TargetTruncateEnum.SYVOLIA_Truncate.
            Assert.Equal(TargetTruncateEnum.SYVOLIA_Truncate, o.TargetTruncate);
            Assert.Equal(TargetExistsActionEnum.Append, o.TargetExistsAction);
            Assert.Equal(500, o.TargetCommitInterval);
            Assert.False(o.TargetIsStrictFieldNames);
            Assert.Equal("select name", o.SourceQuery);
        }

        /// <summary>
        /// For a bare name, text_delimited adds .txt and sql_script adds .sql. An sqlite name that
        /// already has an extension is kept, and snowflake adds nothing.
        /// </summary>
        [Theory]
        [InlineData("text_delimited", "out", "out.txt")]
        [InlineData("sql_script", "out", "out.sql")]
        [InlineData("sqlite", "out.sqlite", "out.sqlite")]
        [InlineData("snowflake", "out", "out")]
        public void Export_TargetFileDefaultExtension(string type, string file, string expected)
        {
            clsSQLObject o = Parse(Bulk("export", "1", Setting("tgt_type", "'" + type + "'"), Setting("tgt_file", "'" + file + "'")));

            Assert.Equal(expected, o.TargetFile);
        }

        [Fact]
        public void Export_CommitIntervalZeroIsTakenNegativeFails()
        {
            clsSQLObject zero = Parse(Bulk("export", "1", Setting("tgt_type", "'sqlite'"), Setting("tgt_commit_interval", "0")));
            Assert.False(zero.IsParsingError, zero.ParsingErrorMsg);
            Assert.Equal(0, zero.TargetCommitInterval);

            // The negative value is written quoted, so it arrives as a TextString token, and the
            // whole error message is checked exactly.
            clsSQLObject negative = Parse(Bulk("export", "1", Setting("tgt_type", "'sqlite'"), Setting("tgt_commit_interval", "'-5'")));
            Assert.True(negative.IsParsingError);
            Assert.Equal("tgt_commit_interval (if specified) must be either zero or a positive integer value.", negative.ParsingErrorMsg);
        }

        [Fact]
        public void FieldDefinition_ParsesNameValuePairs()
        {
            // Spaces around keys and values are trimmed, and keys and True/False values are read
            // without regard to case. The unknown key color is ignored and a trailing ';' is
            // tolerated.
            clsTextFileFieldDefinition f = new clsTextFileFieldDefinition(" Name = born ; TYPE=datetime; start=11; length= 8; nulls=False; dateformat=yyyyMMdd; nullvalue=00000000; color=red;");

            Assert.Equal("born", f.Name);
            Assert.Equal("datetime", f.Datatype);
            Assert.Equal(11, f.Start);
            Assert.Equal(8, f.Length);
            Assert.False(f.IsNullable);
            Assert.Equal("yyyyMMdd", f.DateFormat);
            Assert.True(f.IsDateFormatDefined);
            Assert.Equal("00000000", f.NullValue);
            Assert.True(f.IsNullValueDefined);
        }

        [Fact]
        public void FieldDefinition_InvalidDefinitionsThrow()
        {
            // A non-numeric start throws FormatException. A bad nulls value, or a pair with two
            // '=' signs, throws a plain Exception whose message names the problem.
            Assert.Throws<FormatException>(() => new clsTextFileFieldDefinition("name=a; start=one"));
            Assert.Contains("nulls property value should be either True or False.", Assert.Throws<Exception>(() => new clsTextFileFieldDefinition("name=a; nulls=maybe")).Message);
            Assert.StartsWith("Invalid field definition: name=a=b", Assert.Throws<Exception>(() => new clsTextFileFieldDefinition("name=a=b")).Message);
        }

        [Fact]
        public void TextHelpers()
        {
            // The name lookup ignores case, and a name that is not present gives an empty string
            // rather than null.
            Assert.Equal("a b", clsSQLObject.GetNamedValue("‹src_type›=¦sqlite¦‹src_file›=¦a b¦", "SRC_FILE"));
            Assert.Equal(string.Empty, clsSQLObject.GetNamedValue("‹src_type›=¦sqlite¦", "src_file"));

            clsSQLObject o = new clsSQLObject(new clsSQLStatement());
            // An unquoted item keeps its trailing space ("a "), a doubled qualifier becomes a
            // single one, and a trailing delimiter adds an empty last item.
            Assert.Equal(new[] { "a ", "b,c", "it's", "" }, o.ParseDelimitedQualifiedString("a , 'b,c','it''s',", ',', '\''));
            // With the trim flag set, " a " comes back as "a".
            Assert.Equal(new[] { "a", "b" }, o.ParseDelimitedQualifiedString(" a |b", '|', '"', true));
            // With only a start index, the substring runs to the end. With a length of 5, the
            // second call returns the five characters b, CR, LF, c and d.
            Assert.Equal("b\r\ncd", o.GetParsedSubString("ab\r\ncd", 1));
            Assert.Equal("b\r\ncd", o.GetParsedSubString("ab\r\ncd\r\nef", 1, 5));
        }

        [Fact]
        public void Examples_AreCompleteTemplates()
        {
            // Every public static property of clsSQLObject is treated as an example template.
            // There must be 14 of them, each with no "{INDENT}" placeholder left and each
            // containing a four-space indent.
            PropertyInfo[] examples = typeof(clsSQLObject).GetProperties(BindingFlags.Public | BindingFlags.Static);

            Assert.Equal(14, examples.Length);
            foreach (PropertyInfo example in examples)
            {
                string text = (string)example.GetValue(null);
                Assert.DoesNotContain("{INDENT}", text);
                Assert.Contains("    ", text);
            }
            Assert.Contains("    src_file_field_list", clsSQLObject.ExampleImportDelimitedTextIntoSQLServer);
            Assert.Contains("    tgt_truncate", clsSQLObject.ExampleImportDelimitedTextIntoSQLServer);
        }
    }
}
