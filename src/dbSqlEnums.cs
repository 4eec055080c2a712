using System;

namespace DaldaTra.SQL
{
    /*-----------------------------------
     * Enumeration for how to handle existing target table
     * campaigns when talvaVik begins to process a transform/map.
     * ---------------------------------------*/
    public enum TargetExistsActionEnum { Append, Fail, Replace, Truncate };

    /*-----------------------------------
     * Enumeration for how to handle truncation of a staging
     * table, if talvaVik knows enough about the source. Obviously
     * there are places where we will not know enough, so a row-by-row
     * delete will have to happen sometimes - this enum allows for
     * both, and will throw an error if DELETE won't work (because
     * we don't know any better).
     * ---------------------------------------*/
    public enum TargetTruncateEnum { None, SYVOLIA_Truncate, SQL_Truncate, SQL_Delete };


    /*-----------------------------------
     * Enumeration for current Sql statement set
     * overall execution context - is it a dataset, action, import, or export?
     * Can cause overlying routines to perform some different tasks.
     * ---------------------------------------*/
    public enum SqlStatementTypeEnum { Action, Dataset, Export, Import, Unknown }
    /// <summary>
    /// DatasetStatic is used only for a set whose SQL is the data-table marker; a single statement
    /// never has this type.
    /// </summary>
    public enum SQLStatementSetTypeEnum { Action, Dataset, DatasetStatic, Export, Import, Unknown }

    /*-----------------------------------
     * Enumeration for datastore types
     * ---------------------------------------*/
    public enum DatastoreTypeEnum { GenericDb, Snowflake, SQLServer, SQLite, TextDelimited, TextFixed, TextSqlScript, Unknown, Undefined }
}
