/*
 * A group of parsed statements run as one set. Validate takes the set's type from the last
 * statement and fails if any earlier statement's type differs from it, storing the reason in
 * ValidationFailureMsg, which IsValid reads. Setting SQL to the exact marker "{{DATATABLE}}" marks
 * the set as DatasetStatic with no failure, while any other SQL value leaves Type and the message
 * as they were. InitializeSQLObjects walks the same statement list so that each statement's
 * SQLObject is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace DaldaTra.SQL
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class clsSQLStatementSet
    {
        private string _sql = string.Empty;
        public SQLStatementSetTypeEnum Type { get; private set; } = SQLStatementSetTypeEnum.Unknown;
        public List<clsSQLStatement> SQLStatements { get; } = new List<clsSQLStatement>();

        public string ValidationFailureMsg { get; private set; } = string.Empty;


        public string SQL
        {
            get { return(_sql); }
            set 
            { 
                _sql = value; 
                // This is an exact, case-sensitive match. A later call to Validate recomputes Type
                // from the statements, so it replaces DatasetStatic. With no statements, Validate
                // sets Unknown plus a failure message.
                if(_sql=="{{DATATABLE}}")
                {
                    Type = SQLStatementSetTypeEnum.DatasetStatic;
                    ValidationFailureMsg = string.Empty;
                    return;
                }
            }
        }
        public int SQLStatementCount { get { return (SQLStatements.Count); } }

        /// <summary>
        /// Each statement's SQLObject is null until this runs.
        /// </summary>
        public void InitializeSQLObjects()
        {
            foreach (clsSQLStatement s in SQLStatements)
                s.InitializeSQLObject();
        }

        /// <summary>
        /// The set takes the name of its first statement. With no statements it is empty.
        /// </summary>
        public string Name
        {
            get
            {
                if (SQLStatements.Count == 0)
                    return (string.Empty);

                return (SQLStatements[0].Name);
            }
        }

        /// <summary>
        /// This is also true before Validate has ever run, because the message starts out empty.
        /// </summary>
        public bool IsValid { get { return ValidationFailureMsg.Length == 0; } }
        public void Validate()
        {
            // Clearing the message first means a set that passes reports valid, even if an earlier
            // run failed.
            ValidationFailureMsg = string.Empty;

            // {0} is the newline, so the help starts after a blank line. It is added to the
            // empty-set failure and to loop failures, but not to the unknown-last-statement
            // failure.
            string allowedSetTypesHelp = string.Format("{0}{0}Allowed SQL Statement Set Types:{0}  Action  - one or more 'action' statements.{0}  Dataset - one or more 'dataset' statements.{0}  Export  - one or more 'export' statements.{0}  Import  - one or more 'import' statements.",Environment.NewLine);

            if(SQLStatements.Count==0)
            {
                Type = SQLStatementSetTypeEnum.Unknown;
                ValidationFailureMsg = "No statements found in passed SQL" + allowedSetTypesHelp;
                return;
            }

            // The *last* statement is the one that determines what the set is, ACTION, IMPORT, EXPORT or DATASET
            // Other statements can exist within the set, as long as their type is not conflicting with the last
            // statement. This allows pre/post SQL statements to be applied to IMPORT. EXPORT and DATASET statements,
            // but the user cannot mix and match SQL statements of various types within the same set. 


            // last statement we found - used to determine set type
            if (SQLStatements[SQLStatements.Count - 1].Type == SqlStatementTypeEnum.Dataset)
                 Type = SQLStatementSetTypeEnum.Dataset;
            else if(SQLStatements[SQLStatements.Count - 1].Type== SqlStatementTypeEnum.Export)
                Type = SQLStatementSetTypeEnum.Export;
            else if(SQLStatements[SQLStatements.Count - 1].Type== SqlStatementTypeEnum.Action)
                Type = SQLStatementSetTypeEnum.Action;
            else if(SQLStatements[SQLStatements.Count - 1].Type== SqlStatementTypeEnum.Import)
                Type = SQLStatementSetTypeEnum.Import;
            else
            {
                Type = SQLStatementSetTypeEnum.Unknown;
                string s = SQLStatements[SQLStatements.Count - 1].SQL;
                // Only the first 100 characters of the statement are shown. For example, a
                // 250-character statement shows characters 0 to 99 followed by " ...", while a
                // 40-character one is shown whole.
                ValidationFailureMsg = string.Format("Unknown SQL statement type.{0}{0}{1} ...",Environment.NewLine,s.Substring(0,Math.Min(100,s.Length)));
                return;
            }

            // process other statements, now that type of set has been determined...
            for (int i = SQLStatements.Count - 2; i >= 0; i--)
            {
                switch (SQLStatements[i].Type)
                {
                    case SqlStatementTypeEnum.Dataset:
                        if (Type != SQLStatementSetTypeEnum.Dataset)
                        {
                            ValidationFailureMsg = "Dataset statements and action/import/export statements cannot be mixed in a multiple statement execution set";
                            Type = SQLStatementSetTypeEnum.Unknown;
                        }
                        break;
                    case SqlStatementTypeEnum.Export:
                        if (Type != SQLStatementSetTypeEnum.Export)
                        {
                            ValidationFailureMsg = "Export statements and action/import/dataset statements cannot be mixed in a multiple statement execution set";
                            Type = SQLStatementSetTypeEnum.Unknown;
                        }
                        break;
                    case SqlStatementTypeEnum.Import:
                        if (Type != SQLStatementSetTypeEnum.Import)
                        {
                            ValidationFailureMsg = "Import statements and action/export/dataset statements cannot be mixed in a multiple statement execution set";
                            Type = SQLStatementSetTypeEnum.Unknown;
                        }
                        break;
                    case SqlStatementTypeEnum.Action:
                        if (Type != SQLStatementSetTypeEnum.Action)
                        {
                            ValidationFailureMsg = "Action statements and export/import/dataset statements cannot be mixed in a multiple statement execution set";
                            Type = SQLStatementSetTypeEnum.Unknown;
                        }
                        break;
                    // An Unknown statement anywhere before the last one also fails the set, with
                    // up to 100 characters of its text.
                    default:
                        Type = SQLStatementSetTypeEnum.Unknown;
                        string u = SQLStatements[i].SQL;
                        ValidationFailureMsg = "Unknown SQL statement type." + Environment.NewLine + Environment.NewLine + u.Substring(0,Math.Min(100,u.Length)) + "...";
                        break;
                }

                // bypass the other countless tests, if one failed - be damned if we're going to continue...
                if(ValidationFailureMsg.Length > 0)
                {
                    ValidationFailureMsg += allowedSetTypesHelp;
                    return;
                }
            }
        } // end of function


    } // end of class
} // end of namespace
