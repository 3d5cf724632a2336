/*
 * Calls the banking database's stored procedures directly through SqlClient and checks PIN checks,
 * balances, deposits and withdrawals. The money-moving procedures are also run under committed and
 * abandoned TransactionScopes and under a local transaction. Call builds each command from the
 * account number, the given inputs and one output parameter, runs it and returns that output's
 * value; the helpers fix each procedure's name and parameters. Each test reads the balance before
 * it starts and compares against that, so results hold for any starting balance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The banking database behind the SQL Server stand-in, called as 001's Workflow1 calls it.
    /// Uses account 1002 (PIN 4321); the ATM's tests use 1001.
    /// </summary>
    public class BankingDatabaseTests
    {
        /// <summary>
        /// Every Call opens and closes its own connection with this string.
        /// </summary>
        public const string Connection = "Data Source=127.0.0.1,1433;Initial Catalog=banking;User ID=atm;Password=atm;Encrypt=false";
        const int Account = 1002;

        static SqlParameter Input(string name, SqlDbType type, object value)
        {
            SqlParameter param = new SqlParameter(name, type);
            param.Direction = ParameterDirection.Input;
            param.Value = value;
            return param;
        }

        /// <summary>Runs the procedure and returns the value of its output parameter.</summary>
        static object Call(string procedure, SqlDbType outputType, string output, bool localTransaction, params SqlParameter[] inputs)
        {
            SqlConnection con = null;
            try
            {
                con = new SqlConnection(Connection);
                SqlCommand cmd = new SqlCommand(procedure, con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(Input("@AccountNo", SqlDbType.Int, Account));
                foreach (SqlParameter input in inputs)
                    cmd.Parameters.Add(input);
                SqlParameter val = new SqlParameter(output, outputType);
                val.Direction = ParameterDirection.Output;
                val.Value = 0;
                cmd.Parameters.Add(val);
                con.Open();
                // With localTransaction the call runs in its own SqlTransaction, committed right
                // after it. Otherwise it runs under any ambient TransactionScope, which the
                // connection joins when it opens.
                SqlTransaction trans = localTransaction ? con.BeginTransaction() : null;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
                if (trans != null)
                    trans.Commit();
                // The output parameter holds the procedure's value once ExecuteNonQuery has
                // returned.
                return val.Value;
            }
            finally
            {
                // Closing in finally releases the connection even when the procedure raises an
                // error, as the forced-error test makes it do.
                if (con != null) con.Close();
            }
        }

        static short CheckPIN(short pin)
        {
            // @Valid comes back as a short: above zero when the PIN is the account's, zero
            // otherwise.
            return (short)Call("dbo.CheckPIN", SqlDbType.SmallInt, "@Valid", false,
                Input("@ThrowError", SqlDbType.SmallInt, (short)0), Input("@TestPIN", SqlDbType.SmallInt, pin));
        }

        static decimal Balance()
        {
            return (decimal)Call("dbo.GetBalance", SqlDbType.Money, "@Balance", false, Input("@ThrowError", SqlDbType.SmallInt, (short)0));
        }

        static decimal Deposit(decimal amount, bool localTransaction = false)
        {
            return (decimal)Call("dbo.Deposit", SqlDbType.Money, "@Balance", localTransaction,
                Input("@ThrowError", SqlDbType.SmallInt, (short)0), Input("@Amount", SqlDbType.Money, amount));
        }

        /// <summary>
        /// Mono's System.Transactions, once SqlClient's delegated transaction has committed or
        /// rolled back on the server, disposes the connection's clone of the transaction and so
        /// calls Rollback on the ended enlistment, which throws ObjectDisposedException.
        /// </summary>
        static void End(TransactionScope scope)
        {
            try
            {
                // Only an ObjectDisposedException, thrown as is or wrapped once, is swallowed; any
                // other failure of Dispose still fails the test.
                scope.Dispose();
            }
            catch (Exception e) when ((e.InnerException ?? e) is ObjectDisposedException)
            {
            }
        }

        [Fact]
        public void CheckPINTellsTheAccountsPIN()
        {
            Assert.True(CheckPIN(4321) > 0);
            Assert.Equal(0, CheckPIN(1234));
        }

        [Fact]
        public void DepositsAndWithdrawalsFollowTheirTransactions()
        {
            decimal start = Balance();
            TransactionScope completed = new TransactionScope();
            // Complete before disposal makes disposing the scope commit, so the 500 stays.
            Assert.Equal(start + 500, Deposit(500));
            completed.Complete();
            End(completed);
            Assert.Equal(start + 500, Balance());

            TransactionScope abandoned = new TransactionScope();
            // Inside the scope the deposit reports start+600, but disposing without Complete rolls
            // it back to start+500.
            Assert.Equal(start + 600, Deposit(100));
            End(abandoned);
            Assert.Equal(start + 500, Balance());

            // The local transaction commits inside Call, so the 10 stays: start+510.
            Assert.Equal(start + 510, Deposit(10, localTransaction: true));
            Assert.Equal(start + 510, Balance());

            // start+1000 is more than the start+510 held; with @WriteIfOverdraw 0 nothing is
            // written and the unchanged balance is returned.
            decimal overdraw = (decimal)Call("dbo.Withdraw", SqlDbType.Money, "@Balance", false,
                Input("@WriteIfOverdraw", SqlDbType.SmallInt, (short)0), Input("@ThrowError", SqlDbType.SmallInt, (short)0),
                Input("@Amount", SqlDbType.Money, start + 1000));
            Assert.Equal(start + 510, overdraw);
            Assert.Equal(start + 510, Balance());

            // Taking exactly 510 returns the account to the balance the test started with.
            decimal withdrawn = (decimal)Call("dbo.Withdraw", SqlDbType.Money, "@Balance", false,
                Input("@WriteIfOverdraw", SqlDbType.SmallInt, (short)0), Input("@ThrowError", SqlDbType.SmallInt, (short)0),
                Input("@Amount", SqlDbType.Money, 510m));
            Assert.Equal(start, withdrawn);
        }

        [Fact]
        public void AForcedErrorSurfacesAsSqlException()
        {
            decimal start = Balance();
            // @ThrowError 1 makes the procedure raise an error carrying "forced error"; the last
            // check shows the 50 was not deposited.
            SqlException e = Assert.Throws<SqlException>(() => Call("dbo.Deposit", SqlDbType.Money, "@Balance", false,
                Input("@ThrowError", SqlDbType.SmallInt, (short)1), Input("@Amount", SqlDbType.Money, 50m)));
            Assert.Contains("forced error", e.Message);
            Assert.Throws<SqlException>(() => Call("dbo.GetBalance", SqlDbType.Money, "@Balance", false, Input("@ThrowError", SqlDbType.SmallInt, (short)1)));
            Assert.Equal(start, Balance());
        }
    }
}
