/*
 * Runs the procedure inside an ambient transaction that is left uncompleted, then checks the
 * logged outcome of each connection.
 */
using System.Transactions;
using Xunit;

public class StoredProceduresTests
{
    [Fact]
    public void InnerTransactionCommitsWhenCallerRollsBack()
    {
        // Complete is never called, so disposing this scope aborts the caller's transaction.
        using (TransactionScope caller = new TransactionScope())
        {
            StoredProcedures.DoPseudoAutonomous();
        }

        Assert.Equal("server=sameserver;integrated security=sspi;database=samedb: Committed\n"
            + "context connection=true: Aborted\n", SqlServer.Log);
    }
}
