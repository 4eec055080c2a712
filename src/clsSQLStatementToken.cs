using System;
using System.Linq;
using System.ComponentModel;

using DaldaTra.Database;

namespace DaldaTra.SQL
{
    /*-------------------------------------------------
     * Data class to hold an SQL parser token, contains the 
     * matched token, and indexes to where the token was found by
     * the parser.
     * ------------------------------------------------ */
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class clsSQLStatementToken : ExpandableObjectConverter
    {
        /// <summary>
        /// Each token carries the text it matched, a type name, and start and end offsets; all the
        /// Is... properties below test the type name string.
        /// </summary>
        public bool IsActiveToken = false;

        /*---------------------------------------------------------------
         * Set this flag for tokens that discriminate context - only these tokens
         * are considered when trying to determine the parse context / type of identifier.
         *      - keywords
         *      - object qualifiers (periods)
         *      - object qualifier delimiteres (parentheses, brackets)
         *      - parse context delimeters (commas)
         *--------------------------------------------------------------*/
        public bool IsContextToken = false;

        public string Type { get; } = string.Empty;
        public string Text { get; } = string.Empty;
        public int StartOffset { get; set; } = -1;
        public int EndOffset { get; set; } = -1;

        public bool IsTokenInTableClause = false; // set for anything in FROM [x] - like subqueries, aliases, etc.

        public bool IsTableAlias = false;
        public int ParentStatementID=-1;
        public bool IsSubQuery=false;
        public bool IsSchema = false;

        public bool IsTableIdentifier = false;
        public bool IsColumn = false;
        public clsSchema DbSchema; // null unless .. IsSchema
        public clsTable DbTable; // null unless IsTableIdentifier
        // *MAY* have a schema set, if there is a schema selection in front of it (identifier.identifier.table)
        public string ContextIdentifier1 = string.Empty; // 1st identifier (schema or table) as a string.
        public string ContextIdentifier2 = string.Empty; // 2nd identifier (schema or table) as a string.
        public int Level = -1;
        public int StatementID = -1;

        /*---------------------------------------------------------------
         * CTOR
         * 
         * Set the properties
         *--------------------------------------------------------------*/
        public clsSQLStatementToken(string type, string text, int startOffset, int endOffset)
        {
            // Null inputs become empty strings, so the Is... properties and the Substring calls in
            // TextNoDelimiter never meet a null Text.
            Type = type ?? string.Empty;
            Text = text ?? string.Empty;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        /*---------------------------------------------------------------
         * DisplayText
         * 
         * Modify the display text to show the end-of-line/line-feed chars
         * and the whitespaces - helps with showing whether the spaces are whitespaces
         * or the non-space sort, tabs vs. format spaces, etc.
         *--------------------------------------------------------------*/
        public string DisplayText
        {
            get
            {
                string t = Text;
                // Only a token that is exactly a line break is replaced by markers; line-break
                // characters inside longer text stay as they are.
                if (t == "\r\n")
                    t = "{CR}{LF}";
                else if (t == "\r")
                    t = "{CR}";
                else if (t == "\n")
                    t = "{LF}";
                // Spaces and tabs are swapped for visible characters so that different kinds of
                // whitespace can be told apart in the editor.
                t = t.Replace(' ', '·'); // need Alt+250
                t = t.Replace('\t', '»'); // shift+174
                return (t);
            }
        }

        /*---------------------------------------------------------------
         * TextNoDelimiter
         * 
         * Return the text minus any pre/post delimiter chars, like quotes
         * or brackets around text.
         *--------------------------------------------------------------*/
        public string TextNoDelimiter
        {
            get
            {
                // A complete delimited identifier or a text string loses its first and last
                // characters; an incomplete delimited identifier has no closing delimiter, so only
                // its first character is dropped. These assume Text is at least two characters
                // long for the complete forms.
                if (IsIdentifierDelimited)
                    return (Text.Substring(1, Text.Length - 2));
                else if (IsIdentifierDelimitedIncomplete)
                    return (Text.Substring(1));
                else if (IsTextString)
                    return (Text.Substring(1, Text.Length - 2));
                else
                    return (Text);
            }
        }

        /*---------------------------------------------------------------
         * Property Functions
         * 
         * Exposes a variety of properties as to the type of token this
         * instance represents.
         * 
         * Most of these properties map to a RegExp in the code that defines
         * this instance's type.
         * 
         * Properties defined in functional order, not sorted order.
         *--------------------------------------------------------------*/

        /*---------------------------------------------------------------
         * IsStatementStart              
         * 
         * Expose whether this token begins a statement (Action, Dataset, Export,
         * or Import). This is useful for cursoring up to the beginning of
         * a statement in a NAP, or cursoring down to the end of a statement
         * in a NAP.
         *--------------------------------------------------------------*/
        public bool IsStatementStart { get { return (IsStatementStartAction || IsStatementStartDataset || IsStatementStartExport || IsStatementStartImport); } }


        /*---------------------------------------------------------------
         * IsStatementStartActionCreateOrAlter              
         * 
         * Expose whether this token begins a CREATE or ALTER action statement.
         * Useful for determining whether the next bit of text from a token
         * we've found is the name of a db object that's being created or altered.
         *--------------------------------------------------------------*/
        public bool IsStatementStartActionCreateOrAlter { get { return (Type == "StatementStartAction" && (Text.ToLower() == "create" || Text.ToLower() == "alter")); } }
        public bool IsStatementStartAction { get { return (Type == "StatementStartAction"); } }
        public bool IsStatementStartDataset { get { return (Type == "StatementStartDataset"); } }
        public bool IsStatementStartExport { get { return (Type == "StatementStartExport"); } }
        public bool IsStatementStartImport { get { return (Type == "StatementStartImport"); } }
        public bool IsStatementEnd { get { return (Type == "StatementEnd"); } }
        public bool IsComment { get { return (Type == "CommentStartDelimiter" || Type == "CommentText" || Type == "MultiLineCommentStartDelimiter" || Type == "MultiLineCommentText" || Type == "MultiLineCommentEndDelimiter"); } }
        public bool IsNameStart { get { return (Type == "NameStart"); } }
        public bool IsNameText { get { return (Type == "NameText"); } }
        public bool IsNameEnd { get { return (Type == "NameEnd"); } }
        public bool IsNameToken { get { return (IsNameStart || IsNameText || IsNameEnd); } }
        public bool IsLineTerminator { get { return (Type == "LineTerminator"); } }
        public bool IsKeywordAs { get { return (Type == "Keyword" && Text.ToLower() == "as"); } }
        public bool IsKeyword { get { return (Type == "Keyword"); } }
        public bool IsKeywordClause { get { return (Type == "KeywordClause"); } }
        public bool IsKeywordClauseFrom { get { return (Type == "KeywordClause" && Text.ToLower()=="from"); } }
        /// <summary>
        /// An identifier still being typed, with an opening delimiter and no closing one, still
        /// counts as an identifier but not as a completed one.
        /// </summary>
        public bool IsIdentifier { get { return (IsCompletedIdentifier || IsIdentifierDelimitedIncomplete); } }
        public bool IsCompletedIdentifier { get { return (IsIdentifierNonDelimited || IsIdentifierDelimited); } }
        public bool IsIdentifierNonDelimited { get { return (Type == "Identifier"); } }
        public bool IsIdentifierDelimited { get { return (IsIdentifierSquareDelimited || IsIdentifierQuoteDelimited); } }
        public bool IsIdentifierSquareDelimited { get { return (Type == "IdentifierSquareDelimited"); } }
        public bool IsIdentifierQuoteDelimited { get { return (Type == "IdentifierQuoteDelimited"); } }
        public bool IsIdentifierDelimitedIncomplete { get { return (IsIdentifierSquareDelimitedIncomplete || IsIdentifierQuoteDelimitedIncomplete); } }
        public bool IsIdentifierSquareDelimitedIncomplete { get { return (Type == "IdentifierSquareDelimitedIncomplete"); } }
        public bool IsIdentifierQuoteDelimitedIncomplete { get { return (Type == "IdentifierQuoteDelimitedIncomplete"); } }
        public bool IsWhitespace { get { return (Type == "Whitespace"); } }
        public bool IsImportExportKeyword { get { return (Type == "ImportExportKeyWord"); } }
        /// <summary>
        /// This looks only at the text, not the type, so an "=" of any token type matches.
        /// </summary>
        public bool IsOperatorEquals { get { return (Text == "="); } }
        public bool IsTextString { get { return (Type == "TextString"); } }
        public bool IsCommaChar { get { return (Type == "CommaChar"); } }
        public bool IsNumber { get { return (Type == "Number"); } }
        public bool IsOpenParenthesis { get { return (Type == "OpenParenthesis"); } }
        public bool IsCloseParenthesis { get { return (Type == "CloseParenthesis"); } }
        public bool IsPeriodChar { get { return (Type == "PeriodChar"); } }
        /// <summary>
        /// These are the token kinds that can appear in an import or export option list: keyword,
        /// '=', a quoted value, a comma or a number.
        /// </summary>
        public bool IsImportExport { get { return (IsImportExportKeyword || IsOperatorEquals || IsTextString || IsCommaChar || IsNumber); } }
        /*---------------------------------------------------------------
         * ToString override
         * 
         * debugging info
         *--------------------------------------------------------------*/
        public override string ToString()
        {
            return (string.Format("[{0}, {1}] {2} : {3}", StartOffset, EndOffset, Type, Text));
        }

    } // end of class
} // end of namespace
