// Stand-in for SQL Server: it runs the procedure as EXEC does and logs how each connection's transaction ends.
using System;
using System.Transactions;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        private string connectionString;

        public SqlConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Open()
        {
            Transaction.Current.TransactionCompleted += (object sender, TransactionEventArgs e) =>
                SqlServer.Log += connectionString + ": " + e.Transaction.TransactionInformation.Status + "\n";
        }

        public void Dispose()
        {
        }
    }
}

public class SqlServer
{
    public static string Log = "";

    static void Main()
    {
        StoredProcedures.DoPseudoAutonomous();
        Console.Write(Log);
    }
}
