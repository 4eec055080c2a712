namespace DaldaTra.Database
{
    /*-------------------------------------------------
     * A database schema that a SQL statement token refers to.
     * The statement model only holds the reference; no member is read.
     * ------------------------------------------------ */
    public class clsSchema
    {
    }
}
