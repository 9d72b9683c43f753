/*
 * As a SQL CLR stored procedure, opens the in-process context connection under an outer
 * transaction, then opens a second connection under a separate inner transaction that commits
 * independently.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;
using System.Transactions;

public class StoredProcedures
{
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void DoPseudoAutonomous()
    {
        string connectionString = "server=sameserver;integrated security=sspi;database=samedb";

        using (TransactionScope scope = new TransactionScope())
        {
            using (SqlConnection cn1 = new SqlConnection("context connection=true"))
            {
                cn1.Open();

                // RequiresNew suspends the ambient transaction, so cn2 enlists in a fresh
                // transaction rather than the outer one.
                using (TransactionScope nestedScope = new TransactionScope
                    (TransactionScopeOption.RequiresNew))
                {
                    using (SqlConnection cn2 = new SqlConnection(connectionString))
                    {
                        cn2.Open();

                        // Marks only the inner transaction to commit when nestedScope is disposed,
                        // whatever the outer scope later does.
                        nestedScope.Complete();
                    }
                }

                // Without this call, disposing scope rolls the outer transaction back.
                scope.Complete();
            }
        }
    }
};
