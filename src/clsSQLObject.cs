/*
 * Turns an import or export statement into typed settings for a source datastore and a target
 * datastore, plus the text of the source query that follows those settings. The constructor walks
 * the statement's tokens up to the first statement-start token and rewrites the setting tokens
 * into one marked string, held in ParsedSQL, where each key sits in ‹ › and each value in ¦ ¦. It
 * then reads each setting back out of that string with GetNamedValue or a list regex, checking
 * values as it goes. The first bad value ends parsing, and its message goes into IsParsingError
 * and ParsingErrorMsg instead of reaching the caller. Static properties build example statement
 * templates as text, and ParseDelimitedQualifiedString splits the ¦-qualified lists and is also
 * public for other callers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;

namespace DaldaTra.SQL
{
    /// <summary>
    /// The TypeConverter attribute lets a property grid show an instance as an expandable node
    /// whose properties can be browsed one by one.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class clsSQLObject : ExpandableObjectConverter
    {
        /// <summary>
        /// Used when src_datetime_format or tgt_datetime_format is absent or empty; the example
        /// templates show the same pattern.
        /// </summary>
        private const string DEFAULT_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Settings are read in a fixed order and each is assigned as soon as it is read. When a
        /// bad value throws, every setting before it holds its parsed value and every setting after
        /// it keeps its initializer default. A null statement is also caught and recorded as a
        /// parsing error, because the first access to it is inside the try.
        /// </summary>
        public clsSQLObject(clsSQLStatement statement)
        {
            // Every exception raised below is caught at the end and turned into IsParsingError and
            // ParsingErrorMsg, so the constructor itself does not throw. This includes the
            // exceptions thrown on purpose for invalid values.
            try
            {
                var sql = statement.SQL;

                // Only Export and Import statements carry settings. For any other type no property
                // is touched, so ParsedSQL and SourceQuery stay empty and IsParsingError stays
                // false.
                if ((statement.Type != SqlStatementTypeEnum.Export) &&
                    (statement.Type != SqlStatementTypeEnum.Import))
                {
                    // this is a regular sql query.  nothing to parse
                    return;
                }

                // Only semicolons are stripped here; the source query later gets its own wider
                // TrimEnd. Removing characters from the end does not move any offset counted from
                // the start.
                sql = sql.TrimEnd(new[] { ';' });

                // find the keyword that starts the 'source select' portion of the sql statement
                clsSQLStatementToken sqlSelectOrWithToken = null;
                // Holds the setting tokens in statement order: keywords, equals signs, commas and
                // values.
                var keywordValueTokens = new List<clsSQLStatementToken>();

                // The loop starts at index 1, so token 0 is never taken as a setting or as the
                // query start. Its StartOffset serves below as the base for the query offset.
                for (int index = 1; index < statement.Tokens.Count; ++index)
                {
                    // The first statement-start token ends the settings, and no token after it is
                    // collected. If no such token is found, the whole list is scanned and
                    // SourceQuery stays empty.
                    if (statement.Tokens[index].IsStatementStart)
                    {
                        sqlSelectOrWithToken = statement.Tokens[index];
                        break;
                    }
                    else if (statement.Tokens[index].IsImportExport)
                    {
                        // Tokens that are neither statement starts nor import/export tokens are
                        // not collected at all.
                        keywordValueTokens.Add(statement.Tokens[index]);
                    }
                }

                // get the input pair arguments
                StringBuilder sb = new StringBuilder();

                // There is no separator between pairs; the marks alone keep them apart. A keyword
                // token K, an equals token and a value token whose TextNoDelimiter is v append
                // ‹K›=¦v¦. Keyword case is kept as written, and the lookups below ignore case.
                foreach (var token in keywordValueTokens)
                {
                    if (token.IsImportExportKeyword)
                    {
                        // The closing › must follow the name directly in the lookups. Because of
                        // this, a search for src_file matches ‹src_file› but not
                        // ‹src_file_encoding›.
                        sb.Append($"‹{token.Text}›");
                    }
                    else if (token.IsOperatorEquals ||
                             token.IsCommaChar)
                    {
                        // Commas are copied as they are, so a list value reads as ¦a¦,¦b¦ for the
                        // list regexes below.
                        sb.Append(token.Text);
                    }
                    else
                    {
                        // Every other collected token counts as a value and is wrapped in ¦ marks.
                        // A value that holds a ¦ character of its own cuts the lazy lookups below
                        // short at that character.
                        sb.Append($"¦{token.TextNoDelimiter}¦");
                    }
                }

                // ParsedSQL is set even when no settings were found; it is then the empty string
                // and every lookup below returns empty.
                ParsedSQL = sb.ToString();

                // the SQL for the actual query used to source the data
                if (sqlSelectOrWithToken != null)
                {
                    // Subtracting token 0's offset makes this an index into the statement text.
                    // GetParsedSubString removes carriage returns before the substring is taken,
                    // so an offset past the end of that shorter text throws and is recorded as a
                    // parsing error. Line ends in the result are CR LF, and any trailing
                    // semicolons, tabs, spaces and line breaks are then trimmed off.
                    SourceQuery = GetParsedSubString(sql, sqlSelectOrWithToken.StartOffset - statement.Tokens[0].StartOffset).TrimEnd(new char[] { ';', '\t', ' ', '\r', '\n' });
                }

                // source database type
                switch (GetNamedValue(ParsedSQL, "src_type").ToLower())
                {
                    // The value is lower-cased before the switch, so 'SqlServer' and 'sqlserver'
                    // both select SQLServer.
                    case "sqlserver":
                        SourceDatastoreType = DatastoreTypeEnum.SQLServer;
                        break;

                    case "sqlite":
                        SourceDatastoreType = DatastoreTypeEnum.SQLite;
                        break;

                    case "text_delimited":
                        SourceDatastoreType = DatastoreTypeEnum.TextDelimited;
                        break;

                    case "text_fixed":
                        SourceDatastoreType = DatastoreTypeEnum.TextFixed;
                        break;

                    // Unlike tgt_type below, a missing src_type also lands here and gives Unknown,
                    // not Undefined, because there is no case for the empty string.
                    default:
                        SourceDatastoreType = DatastoreTypeEnum.Unknown;
                        break;
                }

                // source database server name
                SourceDatabaseServer = GetNamedValue(ParsedSQL, "src_server");

                // source database name
                SourceDatabaseName = GetNamedValue(ParsedSQL, "src_database");

                // source file name
                SourceFileName = GetNamedValue(ParsedSQL, "src_file");

                // file field separator char
                var separator = GetNamedValue(ParsedSQL, "src_file_field_separator");

                // An absent or empty separator keeps the tab default from the property
                // initializer.
                if (separator.Length > 0)
                {
                    // 'tab' is matched in any case. For example, ',' gives a comma, 'TAB' gives a
                    // tab, and '||' throws because it is two characters.
                    if (separator.ToLower() == "tab")
                        SourceFileFieldSeparatorChar = '\t';
                    else if (separator.Length == 1)
                        SourceFileFieldSeparatorChar = separator[0];
                    else
                        throw new Exception($"Invalid src_file_field_separator.  Must be either 'tab' or a single character");
                }

                // text file text qualifier char
                switch (GetNamedValue(ParsedSQL, "src_file_text_qualifier").ToLower())
                {
                    case "single-quote": SourceFileTextQualifierChar = '\''; break;
                    case "double-quote": SourceFileTextQualifierChar = '\"'; break;
                    // '\0' stands for no qualifier. An absent setting gives the same result
                    // through the empty-string case.
                    case "none": SourceFileTextQualifierChar = '\0'; break;
                    case "": SourceFileTextQualifierChar = '\0'; break;
                    default: throw new Exception($"Invalid src_file_text_qualifier.  Must be either 'single-quote', 'double-quote', or 'none'");
                }

                // file encoding
                // the property keeps its UTF8 default when the key is absent
                var encoding = GetNamedValue(ParsedSQL, "src_file_encoding").ToUpper().Trim();
                // Upper-casing stores 'utf8' and 'Utf8' both as UTF8. The Trim removes any
                // whitespace that was left inside the ¦ marks.
                if (encoding.Length > 0) SourceFileEncoding = encoding;

                // source file field definition list
                SourceFileFieldDefinitions = new List<clsTextFileFieldDefinition>();

                // The field list is read with its own regex rather than GetNamedValue, since it
                // holds a comma-joined run of ¦…¦ values.
                var regex_field_definitions = new Regex(@"‹src_file_field_list›=¦.*?¦(,¦.*?¦)*", RegexOptions.IgnoreCase);
                // The pattern takes the first ¦ value and then each ,¦…¦ run that follows it
                // directly. For ‹src_file_field_list›=¦name=a¦,¦name=b¦‹src_file_max_rows›=¦100¦,
                // the match ends after ¦name=b¦, because the next character is a keyword mark and
                // not a comma.
                var match_field_definitions = regex_field_definitions.Match(ParsedSQL);

                // With no match, the list stays the empty list created just above, and
                // SourceFileFieldDefinitionCount is zero.
                if (match_field_definitions.Success)
                {
                    // get the list without the keyword prefix    
                    var field_list = match_field_definitions.Value.Substring(match_field_definitions.Value.IndexOf('=') + 1).Trim();
                    // Here ¦ acts as the text qualifier and the comma as separator, so a comma
                    // inside one ¦…¦ value stays part of that value. The IndexOf('=') above finds
                    // the '=' right after the keyword, since the keyword holds none, so the '='
                    // inside entries survives. For example, ¦name=a¦,¦name=b¦ yields name=a and
                    // name=b.
                    var fields = ParseDelimitedQualifiedString(field_list, ',', '¦');

                    for (int index = 0; index < fields.Length; ++index)
                    {
                        // Each trimmed entry, such as name=field1; type=int, goes to
                        // clsTextFileFieldDefinition as one string. Anything that constructor
                        // throws is recorded as a parsing error.
                        SourceFileFieldDefinitions.Add(new clsTextFileFieldDefinition(fields[index].Trim()));
                    }
                }

                // source file field load list
                SourceFileFieldLoadList = new List<string>();

                // Uses the same pattern and splitting as the field list, applied to
                // src_file_field_load_list. The entries are kept as plain trimmed names.
                var regex_fld_load_list = new Regex(@"‹src_file_field_load_list›=¦.*?¦(,¦.*?¦)*", RegexOptions.IgnoreCase);
                var match_fld_load_list = regex_fld_load_list.Match(ParsedSQL);

                if (match_fld_load_list.Success)
                {
                    // get the list without the 'src_file_field_load_list=' keyword prefix    
                    var fld_load_list = match_fld_load_list.Value.Substring(match_fld_load_list.Value.IndexOf('=') + 1).Trim();
                    var fields = ParseDelimitedQualifiedString(fld_load_list, ',', '¦');

                    for (int index = 0; index < fields.Length; ++index)
                    {
                        // Names are added as given, duplicates included. Nothing here checks them
                        // against the field definitions.
                        SourceFileFieldLoadList.Add(fields[index].Trim());
                    }
                }

                // file header rows
                if (SourceDatastoreType == DatastoreTypeEnum.TextFixed)
                    SourceFileHeaderRowCount = 0;
                else
                    SourceFileHeaderRowCount = 1;

                // The default just above depends on SourceDatastoreType, so this step must stay
                // after src_type is read. Fixed-width files default to no header row and all other
                // types to one. An explicit value replaces the default for any type.
                var headerRows = GetNamedValue(ParsedSQL, "src_file_header_rows");

                if (headerRows.Length > 0)
                {
                    // int.TryParse rejects text such as '1.5' or 'one' and numbers past the int
                    // range. Together with the next check, '0' and '3' are accepted and '-1' is
                    // rejected.
                    if (int.TryParse(headerRows, out int n) == false) throw new Exception($"src_file_header_rows (if specified) must be either zero or a positive integer value.");
                    if (n < 0) throw new Exception($"src_file_header_rows (if specified) must be either zero or a positive integer value.");

                    SourceFileHeaderRowCount = n;
                }

                // maximum rows to load
                SourceFileMaxLoadRowCount = int.MaxValue;

                // An absent or empty value keeps int.MaxValue, which acts as no limit.
                var maxRows = GetNamedValue(ParsedSQL, "src_file_max_rows");

                if (maxRows.Length > 0)
                {
                    if (int.TryParse(maxRows, out int n) == false) throw new Exception($"src_file_max_rows (if specified) must be a positive integer value.");
                    // Zero is rejected here, unlike for header rows and commit interval. So '0'
                    // throws, while '1' loads at most one row.
                    if (n <= 0) throw new Exception($"src_file_max_rows (if specified) must be a positive integer value.");

                    SourceFileMaxLoadRowCount = n;
                }

                // file null text
                SourceFileNullText = GetNamedValue(ParsedSQL, "src_file_null_text");

                // ignore empty lines
                switch (GetNamedValue(ParsedSQL, "src_file_ignore_empty_lines").ToLower())
                {
                    // An absent value leaves empty-line skipping off.
                    case "true": SourceFileIsIgnoreEmptyLines = true; break;
                    case "false": SourceFileIsIgnoreEmptyLines = false; break;
                    case "": SourceFileIsIgnoreEmptyLines = false; break;
                    default: throw new Exception("Invalid src_file_ignore_empty_lines value.  Must be either 'true' or 'false'");
                }

                // ignore ssms 'NULL' blocks
                switch (GetNamedValue(ParsedSQL, "src_file_ignore_ssms_sql_block").ToLower())
                {
                    // An absent value leaves SSMS block skipping off, as with the two neighbouring
                    // switches.
                    case "true": SourceFileIsIgnoreSsmsBlock = true; break;
                    case "false": SourceFileIsIgnoreSsmsBlock = false; break;
                    case "": SourceFileIsIgnoreSsmsBlock = false; break;
                    default: throw new Exception("Invalid src_file_ignore_ssms_sql_block value.  Must be either 'true' or 'false'");
                }

                // ignore ssms 'rows affected'
                switch (GetNamedValue(ParsedSQL, "src_file_ignore_ssms_rows_affected").ToLower())
                {
                    case "true": SourceFileIsIgnoreSsmsRowsAffected = true; break;
                    case "false": SourceFileIsIgnoreSsmsRowsAffected = false; break;
                    case "": SourceFileIsIgnoreSsmsRowsAffected = false; break;
                    default: throw new Exception("Invalid src_file_ignore_ssms_rows_affected value.  Must be either 'true' or 'false'");
                }

                // ignore lines matching
                SourceFileIgnoreLinesMatching = GetNamedValue(ParsedSQL, "src_file_ignore_lines_matching");

                // The pattern is checked only when one is given; an empty value stays the empty
                // string and means no pattern.
                if (SourceFileIgnoreLinesMatching.Length > 0)
                {
                    try
                    {
                        // The Regex is built only to prove the pattern compiles, and is then
                        // discarded; the property keeps the pattern text. A pattern such as '[abc'
                        // fails here.
                        _ = new Regex(SourceFileIgnoreLinesMatching);
                    }
                    catch (Exception x)
                    {
                        // The message from the failed Regex construction is appended after a CR
                        // LF, so the user sees why the pattern was rejected.
                        throw new Exception($"Invalid src_file_ignore_lines_matching value. (Must be a valid regular expression)\r\nError: {x.Message}");
                    }
                }

                // trim character field values
                switch (GetNamedValue(ParsedSQL, "src_file_trim_char_values").ToLower())
                {
                    case "true": SourceFileIsTrimCharValues = true; break;
                    case "false": SourceFileIsTrimCharValues = false; break;
                    case "": SourceFileIsTrimCharValues = false; break;
                    default: throw new Exception("Invalid src_file_trim_char_values value.  Must be either 'true' or 'false'");
                }

                // null fill missing fields
                switch (GetNamedValue(ParsedSQL, "src_file_null_fill_missing_fields").ToLower())
                {
                    case "true": SourceFileIsNullFillMissingFields = true; break;
                    case "false": SourceFileIsNullFillMissingFields = false; break;
                    // Unlike the other boolean switches in this group, an absent
                    // src_file_null_fill_missing_fields gives true.
                    case "": SourceFileIsNullFillMissingFields = true; break;
                    default: throw new Exception("Invalid src_file_null_fill_missing_fields value.  Must be either 'true' or 'false'");
                }

                // src datetime format (if any)
                SourceFileDateTimeFormat = GetNamedValue(ParsedSQL, "src_datetime_format");

                // An empty setting and a missing one both come back as String.Empty from
                // GetNamedValue, so both fall back to the default format.
                if (SourceFileDateTimeFormat == String.Empty)
                {
                    SourceFileDateTimeFormat = DEFAULT_DATETIME_FORMAT;
                }

                // temp file folder (if any)
                SourceTempFileFolder = GetNamedValue(ParsedSQL, "src_temp_file_folder");

                // target database type
                switch (GetNamedValue(ParsedSQL, "tgt_type").ToLower())
                {
                    // Only sqlite, text_delimited and sql_script are target types here. Any other
                    // value, sqlserver included, falls to Unknown.
                    case "sqlite":
                        TargetDatastoreType = DatastoreTypeEnum.SQLite;
                        break;

                    case "text_delimited":
                        TargetDatastoreType = DatastoreTypeEnum.TextDelimited;
                        break;

                    case "sql_script":
                        TargetDatastoreType = DatastoreTypeEnum.TextSqlScript;
                        break;

                    // A missing tgt_type is Undefined, which keeps it apart from an unrecognized
                    // value such as 'csv', which gives Unknown.
                    case "":
                        TargetDatastoreType = DatastoreTypeEnum.Undefined;
                        break;

                    default:
                        TargetDatastoreType = DatastoreTypeEnum.Unknown;
                        break;
                }

                // target file
                TargetFile = GetNamedValue(ParsedSQL, "tgt_file");

                // FileInfo is used only to read the extension from the name; the file need not
                // exist. With text_delimited, tgt_file = 'out' becomes out.txt, while 'out.csv' is
                // kept as given. Undefined and Unknown types have no case below and get no
                // extension.
                if ((TargetFile.Length > 0) && (new FileInfo(TargetFile).Extension.Length == 0))
                {
                    switch (TargetDatastoreType)
                    {
                        case DatastoreTypeEnum.SQLite: TargetFile = $"{TargetFile}.db"; break;
                        case DatastoreTypeEnum.TextDelimited: TargetFile = $"{TargetFile}.txt"; break;
                        case DatastoreTypeEnum.TextSqlScript: TargetFile = $"{TargetFile}.sql"; break;
                    }
                }

                // target table
                TargetTable = GetNamedValue(ParsedSQL, "tgt_table");

                // target include field names
                switch (GetNamedValue(ParsedSQL, "tgt_include_field_names").ToLower())
                {
                    // Field names are included unless tgt_include_field_names is explicitly
                    // 'false'.
                    case "": TargetFileIsIncludeFieldNames = true; break;
                    case "true": TargetFileIsIncludeFieldNames = true; break;
                    case "false": TargetFileIsIncludeFieldNames = false; break;
                    default: throw new Exception("Invalid tgt_include_field_names value.  Must be either 'true' or 'false'");
                }

                // target file field separator char
                var targetSeparator = GetNamedValue(ParsedSQL, "tgt_file_field_separator");

                // Same rules as the source separator. Empty keeps the tab default, 'tab' in any
                // case gives a tab, and any other single character is used as is.
                if (targetSeparator.Length > 0)
                {
                    if (targetSeparator.ToLower() == "tab")
                        TargetFileFieldSeparatorChar = '\t';
                    else if (targetSeparator.Length == 1)
                        TargetFileFieldSeparatorChar = targetSeparator[0];
                    else
                        throw new Exception($"Invalid tgt_file_field_separator.  Must be either 'tab' or a single character");
                }

                // tgt datetime format (if any)
                TargetDateTimeFormat = GetNamedValue(ParsedSQL, "tgt_datetime_format");

                if (TargetDateTimeFormat == String.Empty)
                {
                    TargetDateTimeFormat = DEFAULT_DATETIME_FORMAT;
                }

                // target truncate
                switch (GetNamedValue(ParsedSQL, "tgt_truncate").ToLower())
                {
                    // An absent tgt_truncate means no truncation, the same as 'no_truncate'.
                    case "": TargetTruncate = TargetTruncateEnum.None; break;
                    case "no_truncate": TargetTruncate = TargetTruncateEnum.None; break;
                    // The setting value cmg_truncate maps to the enum member SYVOLIA_Truncate. The
                    // names differ, so a search for one will not find the other.
                    case "cmg_truncate": TargetTruncate = TargetTruncateEnum.SYVOLIA_Truncate; break;
                    case "sql_truncate": TargetTruncate = TargetTruncateEnum.SQL_Truncate; break;
                    case "sql_delete": TargetTruncate = TargetTruncateEnum.SQL_Delete; break;
                    default: throw new Exception($"invalid tgt_truncate value.  Should be 'no_truncate', 'cmg_truncate', 'sql_truncate', or 'sql_delete'");
                }

                // snowflake tgt_exists_action
                switch (GetNamedValue(ParsedSQL, "tgt_exists_action").ToLower())
                {
                    case "replace": TargetExistsAction = TargetExistsActionEnum.Replace; break;
                    case "fail": TargetExistsAction = TargetExistsActionEnum.Fail; break;
                    case "append": TargetExistsAction = TargetExistsActionEnum.Append; break;
                    case "truncate": TargetExistsAction = TargetExistsActionEnum.Truncate; break;
                    // When tgt_exists_action is absent the result is Fail, which matches the
                    // property initializer.
                    case "": TargetExistsAction = TargetExistsActionEnum.Fail; break;
                    default: throw new Exception($"invalid Snowflake tgt_exists_action value.  Should be:  'replace', 'fail', 'append' or 'truncate'");
                }

                // commit every n records
                TargetCommitInterval = 0;

                // Zero is used when the setting is absent. Unlike src_file_max_rows, an explicit
                // '0' is accepted as well.
                var commitInterval = GetNamedValue(ParsedSQL, "tgt_commit_interval");

                if (commitInterval.Length > 0)
                {
                    // Text such as '10,000' is rejected by int.TryParse, so the interval must be
                    // written without separators.
                    if (int.TryParse(commitInterval, out int n) == false) throw new Exception($"tgt_commit_interval (if specified) must be either zero or a positive integer value.");
                    if (n < 0) throw new Exception($"tgt_commit_interval (if specified) must be either zero or a positive integer value.");

                    TargetCommitInterval = n;
                }

                // strict field name matching
                switch (GetNamedValue(ParsedSQL, "tgt_strict_field_names").ToLower())
                {
                    // Strict field name matching is on unless the setting is explicitly 'false'.
                    case "": TargetIsStrictFieldNames = true; break;
                    case "true": TargetIsStrictFieldNames = true; break;
                    case "false": TargetIsStrictFieldNames = false; break;
                    default: throw new Exception("Invalid tgt_strict_field_names value.  Must be either 'true' or 'false'");
                }
            }
            catch (Exception x)
            {
                // Only the first exception gets here, since it leaves the try. Only its message is
                // kept, not its type or stack.
                IsParsingError = true;
                ParsingErrorMsg = x.Message;
            }
        }

        /// <summary>
        /// Reads one value from the marked string the constructor builds. The name goes into the
        /// pattern unescaped, so it must hold no regex metacharacters; every name passed in this
        /// class is letters and underscores. Matching ignores case and takes the first occurrence,
        /// so if a key appears twice the first value wins. For example, s = ‹src_type›=¦SQLite¦
        /// with name src_type gives SQLite.
        /// </summary>
        public static string GetNamedValue(string s, string name)
        {
            // The lazy .*? stops at the first ¦ after the opening one, so only a single value is
            // read. For a list such as ¦a¦,¦b¦ the result is just a.
            var regex = new Regex($@"‹{name}›=¦.*?¦", RegexOptions.IgnoreCase);
            var match = regex.Match(s);

            // A missing key gives String.Empty, never null, which the callers rely on when they
            // call ToLower or read Length.
            if (match.Success == false) return String.Empty;

            // The split is at the first '=' only, so a value keeps any '=' of its own. The Trim
            // then removes only the ¦ marks, leaving spaces inside them.
            return match.Value.Split(new char[] { '=' }, 2)[1].Trim(new char[] { '¦' });
        }

        /// <summary>
        /// The marked key/value string that every lookup in the constructor reads from.
        /// </summary>
        public string ParsedSQL { get; } = String.Empty;

        /// <summary>
        /// True when any step of the constructor threw. Properties set before that step hold parsed
        /// values, and the rest keep their defaults.
        /// </summary>
        public bool IsParsingError { get; }
        public string ParsingErrorMsg { get; } = String.Empty;

        // source
        public string SourceQuery { get; } = String.Empty;

        /// <summary>
        /// ReadOnly(true) makes a property grid show this value as read-only, although code can
        /// still set it.
        /// </summary>
        [ReadOnly(true)]
        public DatastoreTypeEnum SourceDatastoreType { get; set; } = DatastoreTypeEnum.Undefined;
        public string SourceDatabaseServer { get; } = String.Empty;
        public string SourceDatabaseName { get; } = String.Empty;

        public string SourceFileName { get; set; } = String.Empty;
        /// <summary>
        /// Tab is the separator when the setting is absent.
        /// </summary>
        public char SourceFileFieldSeparatorChar { get; set; } = '\t';
        /// <summary>
        /// '\0' means no text qualifier.
        /// </summary>
        public char SourceFileTextQualifierChar { get; set; } = '\0';
        /// <summary>
        /// The default is already upper case, in the same form the constructor stores values it
        /// reads.
        /// </summary>
        public string SourceFileEncoding { get; set; } = "UTF8";

        /// <summary>
        /// Reads through to the list, so it follows any later change to SourceFileFieldDefinitions.
        /// </summary>
        public int SourceFileFieldDefinitionCount => SourceFileFieldDefinitions.Count;
        /// <summary>
        /// The initializer gives a non-null list when the constructor returns or fails before
        /// assigning its own list.
        /// </summary>
        public List<clsTextFileFieldDefinition> SourceFileFieldDefinitions { get; } = new List<clsTextFileFieldDefinition>();

        public int SourceFileFieldLoadListCount => SourceFileFieldLoadList.Count;
        public List<string> SourceFileFieldLoadList { get; } = new List<string>();
        /// <summary>
        /// Starts at one. The constructor switches it to zero for fixed-width sources before
        /// reading the setting.
        /// </summary>
        public int SourceFileHeaderRowCount { get; set; } = 1;
        /// <summary>
        /// int.MaxValue stands for no row limit.
        /// </summary>
        public int SourceFileMaxLoadRowCount { get; } = int.MaxValue;
        public string SourceFileNullText { get; } = String.Empty;

        public bool SourceFileIsIgnoreEmptyLines { get; }
        public bool SourceFileIsIgnoreSsmsBlock { get; }
        public bool SourceFileIsIgnoreSsmsRowsAffected { get; }
        public string SourceFileIgnoreLinesMatching { get; } = String.Empty;
        public bool SourceFileIsTrimCharValues { get; set; }
        public bool SourceFileIsNullFillMissingFields { get; }
        /// <summary>
        /// Starts empty and gets the default format only once the constructor reaches that setting.
        /// An early return or an earlier failure leaves it empty.
        /// </summary>
        public string SourceFileDateTimeFormat { get; } = String.Empty;

        public string SourceTempFileFolder { get; } = string.Empty;

        // target
        [ReadOnly(true)]
        public DatastoreTypeEnum TargetDatastoreType { get; set; } = DatastoreTypeEnum.Undefined;

        public string TargetFile { get; } = String.Empty;
        public string TargetTable { get; } = String.Empty;
        public bool TargetFileIsIncludeFieldNames { get; } = true;
        public char TargetFileFieldSeparatorChar { get; } = '\t';
        public char TargetFileTextQualifierChar { get; } = '\"';
        /// <summary>
        /// Unlike SourceFileDateTimeFormat, this starts at the default format, so it holds a usable
        /// pattern even when the constructor stops early.
        /// </summary>
        public string TargetDateTimeFormat { get; } = DEFAULT_DATETIME_FORMAT;
        public TargetTruncateEnum TargetTruncate { get; }
        public TargetExistsActionEnum TargetExistsAction { get; } = TargetExistsActionEnum.Fail;
        public int TargetCommitInterval { get; }
        public bool TargetIsPurgeStageAfterLoad { get; } = true;
        public bool TargetIsStrictFieldNames { get; } = true;

        /// <summary>
        /// Returns a fixed, commented script of Snowflake stage commands for the user to edit.
        /// Unlike the import and export templates, it has no {INDENT} placeholders and no Replace
        /// step.
        /// </summary>
        public static string ExampleSnowflakeLoadUnloadCommands
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Each section is framed by two lines of 80 dashes, so the output reads as SQL
                // comment banners.
                sb.AppendLine(new string('-', 80));
                sb.AppendLine("-- LOADING/UNLOADING SNOWFLAKE TABLES FROM LOCAL FILES");
                sb.AppendLine(new string('-', 80));
                sb.AppendLine("--");
                sb.AppendLine("-- Each Snowflake table has an internal stage allocated to it by default for storing files");
                sb.AppendLine("--");
                sb.AppendLine("-- All the examples below use a default internal table stage and are addressed by @%<TABLE_NAME>");
                sb.AppendLine("--");
                sb.AppendLine("-- When using a default internal table stage the table schema is *implict* in the @%<TABLE_NAME>");
                sb.AppendLine("-- which means that you need to explicitly set the appropriate schema using a USE SCHEMA <SCHEMA_NAME>");
                sb.AppendLine("-- command before referencing the @%<TABLE_NAME> stage");
                sb.AppendLine("--");
                sb.AppendLine("-- note 1: You can also use 'user stages' and 'named stages' if you'd like.  Please see snowflake documentation for details");
                sb.AppendLine("--");
                sb.AppendLine("--       https://docs.snowflake.com/en/user-guide/data-load-local-file-system.html#");
                sb.AppendLine("--       https://docs.snowflake.com/en/user-guide/data-load-local-file-system-create-stage.html");
                sb.AppendLine("--       https://docs.snowflake.com/en/user-guide/data-load-local-file-system-stage.html#");
                sb.AppendLine("--       https://docs.snowflake.com/en/user-guide/data-load-local-file-system-copy.html");
                sb.AppendLine("--");
                sb.AppendLine("-- note 2: some of the functionality listed below may not be fully present on older versions of the snowflake ODBC driver");
                sb.AppendLine("--         if this is the case then either update your snowflake ODBC driver to the current version if possible");
                sb.AppendLine("--         the commands below have been tested with version 2.21.7");
                sb.AppendLine("--");
                sb.AppendLine("--         https://docs.snowflake.com/en/release-notes/client-change-log-odbc.html");
                sb.AppendLine("--");
                sb.AppendLine(new string('-', 80));
                sb.AppendLine();
                //
                sb.AppendLine(new string('-', 80));
                sb.AppendLine("-- Set schema context for using the internal table stage for MY_SCHEMA.MY_TABLE examples below");
                sb.AppendLine(new string('-', 80));
                sb.AppendLine();
                sb.AppendLine("USE SCHEMA MY_SCHEMA;");
                sb.AppendLine();
                //
                sb.AppendLine(new string('-', 80));
                sb.AppendLine("-- Snowflake PUT command");
                sb.AppendLine("-- see: https://docs.snowflake.com/en/sql-reference/sql/put.html");
                sb.AppendLine(new string('-', 80));
                sb.AppendLine();
                sb.AppendLine("-- example: copy file from local disk to snowflake internal table stage");
                sb.AppendLine();
                // This is a verbatim string, so the doubled backslashes reach the output as
                // written, giving c:\\temp\\mytable.txt inside the quoted file URL.
                sb.AppendLine(@"PUT 'file://c:\\temp\\mytable.txt' @%MY_TABLE OVERWRITE=TRUE;");
                sb.AppendLine();
                sb.AppendLine("--  (important note - if you are on a version of the snowflake ODBC driver prior to 2.21.7");
                sb.AppendLine(@"--                    then do *NOT* use forward slashes(/) in the file path name as this seems to");
                sb.AppendLine("--                    cause the SnowFlake ODBC driver to crash and take down dbView");
                sb.AppendLine(@"--                    e.g. do *NOT* do this: file://c://temp//mytable.txt");
                sb.AppendLine();
                //
                sb.AppendLine(new string('-', 80));
                sb.AppendLine("-- Snowflake COPY INTO command ");
                sb.AppendLine("-- https://docs.snowflake.com/en/sql-reference/sql/copy-into-location.html");
                sb.AppendLine(new string('-', 80));
                sb.AppendLine();
                sb.AppendLine("-- example: load from internal table stage to table");
                sb.AppendLine();
                sb.AppendLine("COPY INTO MY_SCHEMA.MY_TABLE");
                sb.AppendLine("FROM '@%MY_TABLE/mytable.txt.gz'");
                sb.AppendLine("ON_ERROR = 'ABORT_STATEMENT'");
                sb.AppendLine("PURGE = TRUE");
                sb.AppendLine("FILE_FORMAT = (");
                sb.AppendLine("    TYPE = 'CSV'");
                sb.AppendLine("    FIELD_DELIMITER = ','");
                sb.AppendLine("    SKIP_HEADER = 1");
                sb.AppendLine("    TRIM_SPACE = TRUE");
                sb.AppendLine("    SKIP_BLANK_LINES = FALSE");
                sb.AppendLine(");");
                sb.AppendLine();
                sb.AppendLine("-- example: unload table into internal table stage");
                sb.AppendLine();
                sb.AppendLine("COPY INTO '@%MY_TABLE/mytable_'");
                sb.AppendLine("FROM MY_TABLE");
                sb.AppendLine("OVERWRITE = TRUE");
                sb.AppendLine("HEADER = TRUE");
                sb.AppendLine("FILE_FORMAT = (");
                sb.AppendLine("    TYPE = 'CSV'");
                sb.AppendLine("    FIELD_DELIMITER = ','");
                // In a verbatim string "" stands for one double quote, so the line reads
                // FIELD_OPTIONALLY_ENCLOSED_BY = '"'.
                sb.AppendLine(@"    FIELD_OPTIONALLY_ENCLOSED_BY = '""'");
                sb.AppendLine("    COMPRESSION = 'GZIP'");
                sb.AppendLine(");");
                sb.AppendLine();
                //
                sb.AppendLine(new string('-', 80));
                sb.AppendLine("-- Snowflake GET command");
                sb.AppendLine("-- https://docs.snowflake.com/en/sql-reference/sql/get.html");
                sb.AppendLine(new string('-', 80));
                sb.AppendLine();
                sb.AppendLine("-- example: copy file from snowflake internal table stage to local disk");
                sb.AppendLine();
                sb.AppendLine(@"GET @%MY_TABLE 'file://c:\\temp' ;");
                sb.AppendLine();
                //
                sb.AppendLine(new string('-', 80));
                sb.AppendLine("-- Snowflake REMOVE command");
                sb.AppendLine("-- https://docs.snowflake.com/en/sql-reference/sql/remove.html");
                sb.AppendLine("--");
                sb.AppendLine("-- note: the REMOVE command may not work in dbView if you are using a snowflake ODBC driver prior to version 2.21.0");
                sb.AppendLine("--       if so then you can run this command in the snowflake browser UI to see files in a given stage location");
                sb.AppendLine(new string('-', 80));
                sb.AppendLine();
                sb.AppendLine("-- example: remove(delete) file from snowflake internal table stage");
                sb.AppendLine();
                sb.AppendLine("REMOVE @%MY_TABLE;");
                sb.AppendLine();
                //
                sb.AppendLine(new string('-', 80));
                sb.AppendLine("-- Snowflake LIST command");
                sb.AppendLine("-- https://docs.snowflake.com/en/sql-reference/sql/list.html");
                sb.AppendLine("--");
                sb.AppendLine("-- note: the LIST command may not work in dbView if you are using a snowflake ODBC driver prior to version 2.21.0");
                sb.AppendLine("--       if so then you can run this command in the snowflake browser UI to see files in a given stage location");
                sb.AppendLine(new string('-', 80));
                sb.AppendLine();
                sb.AppendLine("-- example: list files in snowflake internal table stage");
                sb.AppendLine();
                sb.AppendLine("LIST @%MY_TABLE;");
                sb.AppendLine();

                sb.AppendLine(new string('-', 80));
                sb.AppendLine("-- END OF SCRIPT");
                sb.AppendLine(new string('-', 80));

                return sb.ToString();
            }
        }

        /// <summary>
        /// Lines are written with an {INDENT} placeholder, and every occurrence is swapped for four
        /// spaces at the end. The alignment of the = signs comes from the padding inside each
        /// literal.
        /// </summary>
        public static string ExampleExportToDelimitedTextFile
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- export from current database to a delimited text file");
                sb.AppendLine("export");
                sb.AppendLine("{INDENT}tgt_type                 = 'text_delimited'");
                sb.AppendLine("{INDENT}tgt_file_field_separator = 'tab'");
                sb.AppendLine("{INDENT}tgt_file                 = 'REPLACE_ME_target_text_file'");
                sb.AppendLine("{INDENT}tgt_datetime_format      = 'yyyy-MM-dd HH:mm:ss.fff'");
                sb.AppendLine();
                sb.AppendLine("REPLACE_ME_source_select_query");
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        /// <summary>
        /// Same shape as the delimited-text export, but with a target table, exists action and
        /// commit interval in place of the separator and date format.
        /// </summary>
        public static string ExampleExportToSQLiteDatabase
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- export from current database to a SQLite database");
                sb.AppendLine("export");
                sb.AppendLine("{INDENT}tgt_type            = 'sqlite'");
                sb.AppendLine("{INDENT}tgt_file            = 'REPLACE_ME_target_sqlite_database_file'");
                sb.AppendLine("{INDENT}tgt_table           = 'REPLACE_ME_target_table_name'");
                sb.AppendLine("{INDENT}tgt_exists_action   = 'fail'");
                sb.AppendLine("{INDENT}tgt_commit_interval =  10000");
                sb.AppendLine();
                sb.AppendLine("REPLACE_ME_source_select_query");
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        /// <summary>
        /// The tgt_truncate line lists all accepted values joined by '|' so the user can pick one.
        /// </summary>
        public static string ExampleImportSQLServerIntoSQLServer
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import (bulk load) from SQL Server database into current SQLServer database");
                sb.AppendLine("import");
                sb.AppendLine("{INDENT}src_type            = 'sqlserver'");
                sb.AppendLine("{INDENT}src_server          = 'REPLACE_ME_source_server_name'");
                sb.AppendLine("{INDENT}src_database        = 'REPLACE_ME_source_database_name'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}tgt_table           = 'REPLACE_ME_full_target_table_name'");
                sb.AppendLine("{INDENT}tgt_truncate        = 'no_truncate'|'cmg_truncate'|'sql_truncate'|'sql_delete'");
                sb.AppendLine("{INDENT}tgt_commit_interval =  10000");
                sb.AppendLine();
                sb.AppendLine("REPLACE_ME_source_select_query");
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        public static string ExampleImportSQLiteIntoSQLServer
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import (bulk load) from a sqlite database into current SQLServer database");
                sb.AppendLine("import");
                sb.AppendLine("{INDENT}src_type                 = 'sqlite'");
                sb.AppendLine("{INDENT}src_file                 = 'REPLACE_ME_source_sqlite_db_file'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}tgt_table                = 'REPLACE_ME_full_target_table_name'");
                sb.AppendLine("{INDENT}tgt_truncate             = 'no_truncate'|'cmg_truncate'|'sql_truncate'|'sql_delete'");
                sb.AppendLine("{INDENT}tgt_commit_interval      =  10000");
                sb.AppendLine();
                sb.AppendLine("REPLACE_ME_source_select_query");
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        /// <summary>
        /// Unlike the combined import templates below, this one stops after the source settings. It
        /// has no target settings, source query or closing semicolon.
        /// </summary>
        public static string ExampleReadTextDelimited
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("import");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_type                           = 'text_delimited'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file                           = 'REPLACE_ME_source_text_file'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_separator           = 'tab'  -- or a single character e.g. ',' '|' etc.");
                sb.AppendLine("{INDENT}src_file_text_qualifier            = 'none' -- or 'double-quote' or 'single-quote'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_header_rows               =  1");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_list                = 'name=field1'");
                sb.AppendLine("{INDENT}                                    ,'name=field2'");
                sb.AppendLine("{INDENT}                                    ,'name=field3'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_max_rows                  = 100");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_trim_char_values          = 'false'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_null_text                 = 'NULL'");
                sb.AppendLine("{INDENT}src_file_ignore_empty_lines        = 'true'");
                sb.AppendLine("{INDENT}src_file_ignore_ssms_sql_block     = 'true'");
                sb.AppendLine("{INDENT}src_file_ignore_ssms_rows_affected = 'true'");

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }


        /// <summary>
        /// Each field entry gives start, length and name for a fixed-width column. The starts 1, 11
        /// and 16 follow from the lengths 10 and 5 of the fields before them.
        /// </summary>
        public static string ExampleReadTextFixedWidth
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("import");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_type                           = 'text_fixed'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file                           = 'REPLACE_ME_source_text_file'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_list                = 'start= 1; length=10; name=field1'");
                sb.AppendLine("{INDENT}                                    ,'start=11; length= 5; name=field2'");
                sb.AppendLine("{INDENT}                                    ,'start=16; length= 8; name=field3'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_max_rows                  = 100");

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        /// <summary>
        /// Built from two private fragments that still contain {INDENT}. The Replace at the end
        /// covers both the fragments and the lines added here.
        /// </summary>
        public static string ExampleImportDelimitedTextIntoSQLServer
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import (bulk load) from a delimited text file into current SQLServer database");
                sb.AppendLine(ExampleFromDelimitedText);
                sb.AppendLine();
                sb.AppendLine(ExampleIntoSQLServer);
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        /// <summary>
        /// Starts from the Snowflake variant of the delimited source fragment, which adds
        /// src_file_encoding and leaves out the load list, row limit and SSMS options.
        /// </summary>
        public static string ExampleImportDelimitedTextIntoSnowflake
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import from a delimited text file into current Snowflake database");
                sb.AppendLine("--");
                sb.AppendLine("-- note: imports into Snowflake are still somewhat experimental.");
                sb.AppendLine("--       Please let me know if you encounter any issues.");
                sb.AppendLine("--       Thanks, Sam Q.");
                sb.AppendLine("--");
                sb.AppendLine(ExampleFromDelimitedTextSnowflake);

                sb.AppendLine();
                sb.AppendLine(ExampleIntoSnowflake);
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        /// <summary>
        /// A database source in this template also sets src_temp_file_folder. The lines after it
        /// are SQL comments describing that folder.
        /// </summary>
        public static string ExampleImportSQLServerIntoSnowflake
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import from SQL Server database into current Snowflake database");
                sb.AppendLine("--");
                sb.AppendLine("-- note: imports into Snowflake are still somewhat experimental.");
                sb.AppendLine("--       Please let me know if you encounter any issues.");
                sb.AppendLine("--       Thanks, Sam Q.");
                sb.AppendLine("--");
                sb.AppendLine("import");
                sb.AppendLine("{INDENT}src_type             = 'sqlserver'");
                sb.AppendLine("{INDENT}src_server           = 'REPLACE_ME_source_server_name'");
                sb.AppendLine("{INDENT}src_database         = 'REPLACE_ME_source_database_name'");
                sb.AppendLine("{INDENT}src_temp_file_folder = 'REPLACE_ME_source_temp_file_folder'");
                sb.AppendLine("{INDENT}                     -- (existing folder to hold temporary data file");
                sb.AppendLine("{INDENT}                     --  that will be uploaded to snowflake table)");
                sb.AppendLine();
                sb.AppendLine(ExampleIntoSnowflake);
                sb.AppendLine();
                sb.AppendLine("REPLACE_ME_source_select_query");
                sb.AppendLine(";");

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        public static string ExampleImportSQLiteIntoSnowflake
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import from a SQLite database into current Snowflake database");
                sb.AppendLine("--");
                sb.AppendLine("-- note: imports into Snowflake are still somewhat experimental.");
                sb.AppendLine("--       Please let me know if you encounter any issues.");
                sb.AppendLine("--       Thanks, Sam Q.");
                sb.AppendLine("--");
                sb.AppendLine("import");
                sb.AppendLine("{INDENT}src_type             = 'sqlite'");
                sb.AppendLine("{INDENT}src_file             = 'REPLACE_ME_source_sqlite_db_file'");
                sb.AppendLine("{INDENT}src_temp_file_folder = 'REPLACE_ME_source_temp_file_folder'");
                sb.AppendLine("{INDENT}                     -- (existing folder to hold temporary data file");
                sb.AppendLine("{INDENT}                     --  that will be uploaded to snowflake table)");
                sb.AppendLine();
                sb.AppendLine(ExampleIntoSnowflake);
                sb.AppendLine();
                sb.AppendLine("REPLACE_ME_source_select_query");
                sb.AppendLine(";");

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        public static string ExampleImportFixedWidthTextIntoSQLServer
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import (bulk load) from a fixed-width text file into current SQLServer database");
                sb.AppendLine(ExampleFromFixedWidthText);
                sb.AppendLine();
                sb.AppendLine(ExampleIntoSQLServer);
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        public static string ExampleImportDelimitedTextIntoSQLite
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import from a delimited text file into current SQLite database");
                sb.AppendLine(ExampleFromDelimitedText);
                sb.AppendLine();
                sb.AppendLine(ExampleIntoSQLite);
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }

        public static string ExampleImportFixedWidthTextIntoSQLite
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("-- import from a fixed-width text file into current SQLite database");
                sb.AppendLine(ExampleFromFixedWidthText);
                sb.AppendLine();
                sb.AppendLine(ExampleIntoSQLite);
                sb.AppendLine(";");
                sb.AppendLine();

                return sb.Replace("{INDENT}", "    ").ToString();
            }
        }


        /// <summary>
        /// Returns raw text with {INDENT} left in place. Each public caller runs the Replace after
        /// joining the fragments.
        /// </summary>
        private static string ExampleFromFixedWidthText
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("import");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_type                           = 'text_fixed'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file                           = 'REPLACE_ME_source_text_file'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_list                = 'start= 1; length=10; name=field1; type=int; nulls=false'");
                sb.AppendLine("{INDENT}                                    ,'start=11; length= 5; name=field2; type=varchar(50)'");
                sb.AppendLine("{INDENT}                                    ,'start=16; length= 8; name=field3; type=datetime; dateformat=yyyyMMdd; nullvalue=00000000'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_load_list           = 'field1'");
                sb.AppendLine("{INDENT}                                    ,'field3'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_max_rows                  = 100");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Field entries here carry type, nulls, dateformat and nullvalue parts after each name.
        /// </summary>
        private static string ExampleFromDelimitedText
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("import");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_type                           = 'text_delimited'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file                           = 'REPLACE_ME_source_text_file'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_separator           = 'tab'  -- or a single character e.g. ',' '|' etc.");
                sb.AppendLine("{INDENT}src_file_text_qualifier            = 'none' | 'double-quote' | 'single-quote'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_header_rows               =  1");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_list                = 'name=field1; type=int; nulls=false'");
                sb.AppendLine("{INDENT}                                    ,'name=field2; type=varchar(50)'");
                sb.AppendLine("{INDENT}                                    ,'name=field3; type=datetime; dateformat=yyyyMMdd; nullvalue=00000000'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_load_list           = 'field1'");
                sb.AppendLine("{INDENT}                                    ,'field3'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_max_rows                  = 100");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_trim_char_values          = 'true'");
                sb.AppendLine("{INDENT}src_datetime_format                = 'yyyy-MM-dd HH:mm:ss.fff'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_null_text                 = 'NULL'");
                sb.AppendLine("{INDENT}src_file_ignore_empty_lines        = 'true'");
                sb.AppendLine("{INDENT}src_file_ignore_ssms_sql_block     = 'true'");
                sb.AppendLine("{INDENT}src_file_ignore_ssms_rows_affected = 'true'");

                return sb.ToString();
            }
        }

        private static string ExampleFromDelimitedTextSnowflake
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("import");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_type                           = 'text_delimited'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file                           = 'REPLACE_ME_source_text_file'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_separator           = 'tab'  -- or a single character e.g. ',' '|' etc.");
                sb.AppendLine("{INDENT}src_file_text_qualifier            = 'none' | 'double-quote' | 'single-quote'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_encoding                  = 'utf8' | 'windows1252' | ... ");
                sb.AppendLine("                                              -- see snowflake docs for supported character sets. (default is UTF8)");
                sb.AppendLine("                                              -- https://docs.snowflake.com/en/user-guide/intro-summary-loading.html");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_header_rows               =  1");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_field_list                = 'name=field1; type=int; nulls=false'");
                sb.AppendLine("{INDENT}                                    ,'name=field2; type=varchar'");
                sb.AppendLine("{INDENT}                                    ,'name=field3; type=datetime'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_trim_char_values          = 'true'");
                sb.AppendLine();
                sb.AppendLine("{INDENT}src_file_null_text                 = 'NULL'");
                sb.AppendLine("{INDENT}src_file_ignore_empty_lines        = 'true'");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Target lines for a SQL Server destination: table, truncate choice and commit interval.
        /// </summary>
        private static string ExampleIntoSQLServer
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("{INDENT}tgt_table                          = 'REPLACE_ME_full_target_table_name' -- e.g. 'MySchema.MyTable'");
                sb.AppendLine("{INDENT}tgt_truncate                       = 'no_truncate' | 'cmg_truncate' | 'sql_truncate' | 'sql_delete'");
                sb.AppendLine("{INDENT}tgt_commit_interval                =  10000");

                return sb.ToString();
            }
        }

        /// <summary>
        /// The lines under tgt_exists_action are SQL comments, so a user can keep them while
        /// picking one value.
        /// </summary>
        private static string ExampleIntoSnowflake
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("{INDENT}tgt_table              = 'REPLACE_ME_full_target_table_name'  -- e.g. 'MY_SCHEMA.MY_TABLE'");
                sb.AppendLine("{INDENT}tgt_exists_action      = 'replace' | 'fail' | 'append' | 'truncate'");
                sb.AppendLine("{INDENT}                          -- replace : create new table (drop if it already exists)");
                sb.AppendLine("{INDENT}                          -- fail    : create new table (fail if it already exists)");
                sb.AppendLine("{INDENT}                          -- append  : append to existing table (column names and datatypes must match)");
                sb.AppendLine("{INDENT}                          -- truncate: truncate existing table before loading (column names and datatypes must match)");
                sb.AppendLine("{INDENT}tgt_strict_field_names = 'true' | 'false'  -- target table field names must match source field names");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Offers only replace and fail, although the constructor accepts all four
        /// tgt_exists_action values.
        /// </summary>
        private static string ExampleIntoSQLite
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine("{INDENT}tgt_table                          = 'REPLACE_ME_target_table_name'  -- e.g. 'my_table'");
                sb.AppendLine("{INDENT}tgt_exists_action                  = 'replace' | 'fail'");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Carriage returns are removed before the substring is taken, so startIndex counts
        /// characters in the text without them, and a value past its end throws
        /// ArgumentOutOfRangeException. Line feeds in the result are then turned into CR LF. For
        /// "ab\r\ncd", startIndex 3 gives "cd", and startIndex 2 gives "\r\ncd".
        /// </summary>
        public string GetParsedSubString(string s, int startIndex)
        {
            return s.Replace("\r", string.Empty).Substring(startIndex).Replace("\n", "\r\n");
        }

        /// <summary>
        /// Same as the two-argument form, but the result ends just before endIndex. Both indexes
        /// count within the text without carriage returns, and an endIndex below startIndex throws.
        /// </summary>
        public string GetParsedSubString(string s, int startIndex, int endIndex)
        {
            return s.Replace("\r", string.Empty).Substring(startIndex, endIndex - startIndex).Replace("\n", "\r\n");
        }

        /// <summary>
        /// Shorthand that leaves untrimmed any field that was not wrapped in qualifiers.
        /// </summary>
        public string[] ParseDelimitedQualifiedString(string line, char fieldSeparatorChar, char textQualifierChar)
        {
            return ParseDelimitedQualifiedString(line, fieldSeparatorChar, textQualifierChar, false);
        }

        /// <summary>
        /// Splits one line into fields on the separator and ignores separators inside qualified
        /// text. A field wrapped in qualifiers loses them, each doubled qualifier inside becomes
        /// one, and the field comes back trimmed. An unwrapped field keeps its spaces unless
        /// isTrimmed is true. For example, " 'a''b' ,c " with ',' and '\'' gives a'b and "c ".
        /// </summary>
        public string[] ParseDelimitedQualifiedString(string line, char fieldSeparatorChar, char textQualifierChar, bool isTrimmed)
        {
            // note: we append a trailing field separator char to simplify the parsing logic.
            var doubledQualifier = textQualifierChar.ToString() + textQualifierChar.ToString();
            var qualifier = textQualifierChar.ToString();
            // An empty line becomes a lone separator and yields one empty field.
            line += fieldSeparatorChar;

            var list = new List<string>();
            bool isInside = false;
            int startPos = 0;

            // A single pass tracks whether the position is inside qualified text. A doubled
            // qualifier flips that state twice and leaves it unchanged, which is how 'a''b' stays
            // one field.
            for (int pos = 0; pos < line.Length; ++pos)
            {
                // keep track of if we are currently inside a quoted field value
                if (line[pos] == textQualifierChar)
                {
                    // A qualifier flips the state wherever it appears in a field, not only at its
                    // edges. So x'y,z' reads as one field, returned as x'y,z' because it does not
                    // start with a qualifier.
                    isInside = !isInside;
                }

                // have we reached the end of field marker
                if (isInside == false)
                {
                    // If the text ends with a qualifier still open, no later separator counts. The
                    // fields from the open one onward are then not returned.
                    if (line[pos] == fieldSeparatorChar)
                    {
                        // The field runs from its start up to, but not including, this separator.
                        var s = line.Substring(startPos, pos - startPos);
                        var trimmed = s.Trim();

                        // remove any enclosing text qualifiers.  
                        if ((trimmed.Length >= 2) && (trimmed[0] == textQualifierChar) && (trimmed[trimmed.Length - 1] == textQualifierChar))
                        {
                            // Only the outer pair is removed. The surrounding spaces were already
                            // dropped by the Trim above, so a wrapped field comes back trimmed
                            // whatever isTrimmed says.
                            trimmed = trimmed.Substring(1, trimmed.Length - 2);

                            if (trimmed.Contains(doubledQualifier))
                            {
                                trimmed = trimmed.Replace(doubledQualifier, qualifier);
                            }

                            s = trimmed;
                        }

                        // isTrimmed matters only for fields that were not wrapped in qualifiers.
                        if (isTrimmed)
                            list.Add(s.Trim());
                        else
                            list.Add(s);

                        // skip to start of next field
                        startPos = pos + 1;
                    }
                }
            }

            // Fields come out in line order. An empty field between two adjacent separators is
            // kept, so "a,,b" gives three entries.
            return list.ToArray();
        }
    }
}
