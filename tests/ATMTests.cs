using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Job 1: the console ATM on account 1001 (PIN 1234), through the SQL Server stand-in.</summary>
    public class ATMTests
    {
        static string Atm(params string[] keys)
        {
            return Programs.Run("BankingFlow.exe", "1001", 60, keys);
        }

        static decimal[] Balances(string output)
        {
            return Regex.Matches(output, @"Balance: ([\d.]+)").Cast<Match>().Select(m => decimal.Parse(m.Groups[1].Value)).ToArray();
        }

        [Fact]
        public void ADepositAndAWithdrawalChangeTheBalance()
        {
            string output = Atm("B", "1", "2", "3", "4", "C", "C", "5", "0", "D", "C", "B", "1234", "C", "D", "20", "D", "C", "B", "1234", "C");
            Assert.StartsWith("ATM reset.\nPIN: \nPIN: *\nPIN: **\nPIN: ***\nPIN: ****\nBalance: ", output);
            Assert.Contains("Money: 0.00\nDeposit started.\nMoney: 50.00\nMoney: 500.00\nBalance: ", output);
            Assert.Contains("Money: 0.00\nWithdrawal started.\nMoney: 20.00\nMoney: 200.00\nBalance: ", output);
            Assert.Equal(2, Regex.Matches(output, "Transaction successful!\nATM reset.").Count);
            decimal[] balances = Balances(output);
            Assert.Equal(new[] { balances[0], balances[0] + 500, balances[0] + 500, balances[0] + 300, balances[0] + 300 }, balances);
        }

        [Fact]
        public void APINNeedsFourDigitsAndTheAccountsOwn()
        {
            string shortPin = Atm("B", "123", "C", "4", "C");
            Assert.Contains("PIN: ***\nPIN: ****\nBalance: ", shortPin);
            Assert.Single(Balances(shortPin));

            Assert.EndsWith("PIN: ****\nFailed: Incorrect PIN.\n", Atm("B", "9999", "C"));
            Assert.EndsWith("PIN: ****\nFailed: Unable to verify PIN at this time.\n", Atm("B", "1234", "C!"));
        }

        [Fact]
        public void AmountsAreEnteredInTensUpTo99990AndECancels()
        {
            string output = Atm("B", "1234", "C", "C", "999999", "E", "C", "B", "1234", "C");
            Assert.Contains("Money: 90.00\nMoney: 990.00\nMoney: 9990.00\nMoney: 99990.00\nMoney: 99990.00\nMoney: 99990.00\n"
                + "Failed: Activity canceled by user.\nATM reset.", output);
            decimal[] balances = Balances(output);
            Assert.Equal(balances[0], balances[1]);
        }

        [Fact]
        public void KeysTypedWhereNoneIsAwaitedAreDropped()
        {
            string output = Atm("5", "B", "1234", "C", "7", "C", "E");
            Assert.StartsWith("ATM reset.\nPIN: \nPIN: *\nPIN: **\nPIN: ***\nPIN: ****\nBalance: ", output);
            Assert.Contains("Money: 0.00\nDeposit started.\nFailed: Activity canceled by user.\n", output);
        }

        [Fact]
        public void ForcedFailuresLeaveTheBalanceAsItWas()
        {
            string output = Atm("B", "1234", "C", "C", "50", "D!", "C", "B", "1234", "C", "D", "30", "D!", "C", "B", "1234", "C");
            Assert.Contains("Money: 500.00\nFailed: Unable to deposit at this time.\nATM reset.", output);
            // The withdrawal went through, then the forced fault compensated it.
            Assert.Contains("Money: 300.00\nFailed: Unable to withdraw funds.\nFailed: Unable to withdraw at this time.\nATM reset.", output);
            decimal[] balances = Balances(output);
            Assert.Equal(new[] { balances[0], balances[0], balances[0] }, balances);
        }
    }
}
