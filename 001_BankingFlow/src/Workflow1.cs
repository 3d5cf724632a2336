using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Configuration;
using System.Data.SqlClient;

namespace BankingFlow
{
    public sealed partial class Workflow1: StateMachineWorkflowActivity
    {
private int _account;

public Workflow1()
{
    InitializeComponent();
}

public int AccountNo
{
    get { return _account; }
    set { _account = value; }
}

// Add command property, to test command input.
public static DependencyProperty LastCommandPressedProperty = DependencyProperty.Register("LastCommandPressed", typeof(char), typeof(Workflow1));

// Add public property to simplify coding
[Category("Misc")]
[Browsable(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
public char LastCommandPressed
{
    get
    {
        return (char)GetValue(LastCommandPressedProperty);
    }
    set
    {
        SetValue(LastCommandPressedProperty, value);
    }
}

/// <summary>
/// B in StartState starts the session and moves to PIN entry.
/// </summary>
private void TestBCommand(object sender, System.Workflow.Activities.ConditionalEventArgs e)
{
    if (LastCommandPressed == 'B')
        e.Result = true;
    else
        e.Result = false;
}

// Add pin property to gain access across the workflow
public static DependencyProperty UserPinProperty = DependencyProperty.Register("UserPin", typeof(string), typeof(Workflow1));

// Add public property to simplify coding
[Category("Misc")]
[Browsable(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
public string UserPin
{
    get
    {
        return (string)GetValue(UserPinProperty);
    }
    set
    {
        SetValue(UserPinProperty, value);
    }
}

/// <summary>
/// Runs when StartState is left, so UserPin is empty rather than null before AddPINKey reads its
/// length.
/// </summary>
private void ClearPIN(object sender, EventArgs e)
{
    UserPin = String.Empty;
}

// Add key command property, to gain access to simple key output.
public static DependencyProperty LastKeyPressedProperty = DependencyProperty.Register("LastKeyPressed", typeof(char), typeof(Workflow1));

// Add public property to simplify coding
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
[Category("Misc")]
[Browsable(true)]
public char LastKeyPressed
{
    get
    {
        return (char)GetValue(LastKeyPressedProperty);
    }
    set
    {
        SetValue(LastKeyPressedProperty, value);
    }
}

/// <summary>
/// The mask is rebuilt on every key, so the display shows one '*' per stored digit. For example,
/// after 3 digits it shows "***".
/// </summary>
private void AddPINKey(object sender, EventArgs e)
{
    if (LastKeyPressed != '*' && LastKeyPressed != '#')
        UserPin += LastKeyPressed;
    MaskedPINValue = String.Empty.PadLeft(UserPin.Length, '*');
}

// Add pin property to gain access across the workflow
public static DependencyProperty MaskedPINValueProperty = DependencyProperty.Register("MaskedPINValue", typeof(string), typeof(Workflow1));

// Add public property to simplify coding
[Category("Misc")]
[Browsable(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
public string MaskedPINValue
{
    get
    {
        return (string)GetValue(MaskedPINValueProperty);
    }
    set
    {
        SetValue(MaskedPINValueProperty, value);
    }
}

/// <summary>
/// C accepts the PIN only once at least 4 digits have been entered. A shorter PIN leaves the branch
/// false, and the wait goes on.
/// </summary>
private void TestCCommand1(object sender, ConditionalEventArgs e)
{
    // determine if a command prompt was pressed, and
    // that the length of the pin is at least 4 characters
    if (LastCommandPressed == 'C' && UserPin.Length >= 4)
        e.Result = true;
    else
        e.Result = false;
}

private void ValidatePIN(object sender, ConditionalEventArgs e)
{
    // Validate entered pin.
    e.Result = false;
    // Set before any database work, so every path that leaves e.Result false carries a message,
    // including an empty connection string.
    ErrorValue = "Incorrect PIN.";

    // get the connection string from the configuration file.
    string connect = ConfigurationManager.ConnectionStrings["BankingDatabase"].ConnectionString;
    if (!string.IsNullOrEmpty(connect))
    {
        SqlConnection con = null;
        try
        {
            // call appropriate business method to check the pin
            con = new SqlConnection(connect);
            SqlCommand cmd = new SqlCommand("dbo.CheckPIN", con);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter param;
            param = new SqlParameter("@AccountNo", SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = _account;
            cmd.Parameters.Add(param);
            param = new SqlParameter("@ThrowError", SqlDbType.SmallInt);
            param.Direction = ParameterDirection.Input;
            param.Value = ForceError;
            cmd.Parameters.Add(param);
            param = new SqlParameter("@TestPIN", SqlDbType.SmallInt);
            param.Direction = ParameterDirection.Input;
            // A PIN outside the short range (such as "40000") or one holding a non-digit throws
            // here, so the catch block reports "Unable to verify PIN at this time." instead of
            // "Incorrect PIN."
            param.Value = short.Parse(UserPin);
            cmd.Parameters.Add(param);
            SqlParameter val = new SqlParameter("@Valid", SqlDbType.SmallInt);
            val.Direction = ParameterDirection.Output;
            val.Value = 0;
            cmd.Parameters.Add(val);

            // Open connection and execute sql.
            con.Open();
            cmd.ExecuteNonQuery();
            // The procedure reports a match through @Valid; any value above zero counts as a valid
            // PIN.
            if ((short)val.Value > 0)
                e.Result = true;
        }
        catch
        {
            ErrorValue = "Unable to verify PIN at this time.";
        }
        finally
        {
            if (con != null) con.Close();
        }
    }
}

// Add Error Value properties, for setting and receiving error messages.
public static DependencyProperty ErrorValueProperty = DependencyProperty.Register("ErrorValue", typeof(string), typeof(Workflow1));

// Add public property to simplify coding
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
[Category("Misc")]
[Browsable(true)]
public string ErrorValue
{
    get
    {
        return (string)GetValue(ErrorValueProperty);
    }
    set
    {
        SetValue(ErrorValueProperty, value);
    }
}

// Add amount dependency property to pass value to the database and to the user.
public static DependencyProperty CurrentMoneyValueProperty = DependencyProperty.Register("CurrentMoneyValue", typeof(decimal), typeof(Workflow1));

[Category("Misc")]
[Browsable(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
public decimal CurrentMoneyValue
{
    get
    {
        return (decimal)GetValue(CurrentMoneyValueProperty);
    }
    set
    {
        SetValue(CurrentMoneyValueProperty, value);
    }
}

/// <summary>
/// Runs on entering selection, so each deposit or withdrawal starts from 0.
/// </summary>
private void ResetMoney(object sender, EventArgs e)
{
    CurrentMoneyValue = 0;
}

/// <summary>
/// C chooses deposit in WaitSelectionState and returns to StartState from CompletedState.
/// </summary>
private void TestCCommand2(object sender, ConditionalEventArgs e)
{
    // determine if a command prompt was pressed
    if (LastCommandPressed == 'C')
        e.Result = true;
    else
        e.Result = false;
}

/// <summary>
/// D has different meanings by state: it cancels during PIN entry, chooses withdrawal during
/// selection, and commits the amount in the deposit and withdrawal states.
/// </summary>
private void TestDCommand1(object sender, ConditionalEventArgs e)
{
    // determine if a command prompt was pressed
    if (LastCommandPressed == 'D')
        e.Result = true;
    else
        e.Result = false;
}

/// <summary>
/// E cancels the current deposit or withdrawal entry.
/// </summary>
private void TestECommand1(object sender, ConditionalEventArgs e)
{
    // determine if a command prompt was pressed
    if (LastCommandPressed == 'E')
        e.Result = true;
    else
        e.Result = false;
}

/// <summary>
/// Each digit shifts the amount one place and appends the digit times ten, so the value is always a
/// multiple of 10. Keys 5 then 3 give 0*10+50 = 50, then 50*10+30 = 530. '*' and '#' are ignored.
/// </summary>
private void UpdateDepositAmount(object sender, EventArgs e)
{
    if (LastKeyPressed != '*' && LastKeyPressed != '#')
    {
        decimal temp = decimal.Parse(LastKeyPressed.ToString());
        CurrentMoneyValue *= 10;
        CurrentMoneyValue += temp * 10;
        // Caps the entered amount at 99990, the largest value of this shape that keeps to five
        // digits.
        if (CurrentMoneyValue > (decimal)99990.0)
            CurrentMoneyValue = (decimal)99990.0;
    }
}

/// <summary>
/// ErrorValue is cleared before the call and set only in the catch, so TestDepositStatus can treat
/// an empty ErrorValue as success.
/// </summary>
private void MakeDeposit(object sender, EventArgs e)
{
    // get the connection string from the configuration file.
    string connect = ConfigurationManager.ConnectionStrings["BankingDatabase"].ConnectionString;
    if (!string.IsNullOrEmpty(connect))
    {
        SqlConnection con = null;
        try
        {
            // Execute deposit command using sqlCommand and return balance as an output parameter.
            // On error an exception will be thrown.
            ErrorValue = string.Empty;
            con = new SqlConnection(connect);
            SqlCommand cmd = new SqlCommand("dbo.Deposit", con);
            cmd.CommandType = CommandType.StoredProcedure;

            // Associate parameters with their values
            SqlParameter param;
            param = new SqlParameter("@AccountNo", SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = _account;
            cmd.Parameters.Add(param);

            param = new SqlParameter("@ThrowError", SqlDbType.SmallInt);
            param.Direction = ParameterDirection.Input;
            param.Value = ForceError;
            cmd.Parameters.Add(param);

            param = new SqlParameter("@Amount", SqlDbType.Money);
            param.Direction = ParameterDirection.Input;
            param.Value = CurrentMoneyValue;
            cmd.Parameters.Add(param);

            SqlParameter val = new SqlParameter("@Balance", SqlDbType.Money);
            val.Direction = ParameterDirection.Output;
            val.Value = 0;
            cmd.Parameters.Add(val);

            // Open connection, execute sql and commit.
            con.Open();
            cmd.ExecuteNonQuery();
            CurrentBalance = (decimal)val.Value;
        }
        catch
        {
            ErrorValue = "Unable to deposit at this time.";
        }
        finally
        {
            if (con != null) con.Close();
        }
    }
}

/// <summary>
/// Same digit entry and 99990 cap as UpdateDepositAmount, kept separate because each handler is
/// wired to its own state.
/// </summary>
private void UpdateWithdrawalAmount(object sender, EventArgs e)
{
    if (LastKeyPressed != '*' && LastKeyPressed != '#')
    {
        decimal temp = decimal.Parse(LastKeyPressed.ToString());
        CurrentMoneyValue *= 10;
        CurrentMoneyValue += temp * 10;
        if (CurrentMoneyValue > (decimal)99990.0)
            CurrentMoneyValue = (decimal)99990.0;
    }
}

/// <summary>
/// There is no catch here: a database exception leaves this method and is handled by the workflow's
/// fault handler, which shows ErrorValue and moves to CompletedState.
/// </summary>
private void MakeWithdrawal(object sender, EventArgs e)
{
    // get the connection string from the configuration file.
    string connect = ConfigurationManager.ConnectionStrings["BankingDatabase"].ConnectionString;
    if (!string.IsNullOrEmpty(connect))
    {
        SqlConnection con = null;
        try
        {
            // Execute withdrawal command using sqlCommand and return balance as an output parameter.
            WithdrawFault = null;
            ErrorValue = string.Empty;
            con = new SqlConnection(connect);
            SqlCommand cmd = new SqlCommand("dbo.Withdraw", con);
            cmd.CommandType = CommandType.StoredProcedure;

            // Associate parameters with their values
            SqlParameter param;
            param = new SqlParameter("@AccountNo", SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = _account;
            cmd.Parameters.Add(param);

            param = new SqlParameter("@WriteIfOverdraw", SqlDbType.SmallInt);
            param.Direction = ParameterDirection.Input;
            param.Value = 0;
            cmd.Parameters.Add(param);

            // This is set to 0, so that the call won't throw errors if there
            // are insufficient funds
            param = new SqlParameter("@ThrowError", SqlDbType.SmallInt);
            param.Direction = ParameterDirection.Input;
            param.Value = 0;
            cmd.Parameters.Add(param);

            param = new SqlParameter("@Amount", SqlDbType.Money);
            param.Direction = ParameterDirection.Input;
            param.Value = CurrentMoneyValue;
            cmd.Parameters.Add(param);

            SqlParameter val = new SqlParameter("@Balance", SqlDbType.Money);
            val.Direction = ParameterDirection.Output;
            val.Value = 0;
            cmd.Parameters.Add(val);

            // Open connection, execute sql and commit.
            con.Open();
            cmd.ExecuteNonQuery();

            // Save output balance value
            CurrentBalance = (decimal)val.Value;
            
			// Error Checking
            if (ForceError != 0)
            {
                WithdrawFault = new Exception("Unable to withdraw at this time.");
                ErrorValue = "Unable to withdraw at this time.";
            }
        }
        finally
        {
            if (con != null) con.Close();
        }
    }
}

public static DependencyProperty CurrentBalanceProperty = DependencyProperty.Register("CurrentBalance", typeof(decimal), typeof(Workflow1));

[Category("Misc")]
[Browsable(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
public decimal CurrentBalance
{
    get
    {
        return (decimal)GetValue(CurrentBalanceProperty);
    }
    set
    {
        SetValue(CurrentBalanceProperty, value);
    }
}

/// <summary>
/// Runs right after a valid PIN and before ResetMoney, so the balance shown is the one before any
/// transaction.
/// </summary>
private void GetStartingBalance(object sender, EventArgs e)
{
    // get the connection string from the configuration file.
    string connect = ConfigurationManager.ConnectionStrings["BankingDatabase"].ConnectionString;
    if (!string.IsNullOrEmpty(connect))
    {
        SqlConnection con = null;
        try
        {
            // call appropriate business method to get the balance
            con = new SqlConnection(connect);
            SqlCommand cmd = new SqlCommand("dbo.GetBalance", con);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter param;
            param = new SqlParameter("@AccountNo", SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = _account;
            cmd.Parameters.Add(param);
            param = new SqlParameter("@ThrowError", SqlDbType.SmallInt);
            param.Direction = ParameterDirection.Input;
            param.Value = ForceError;
            cmd.Parameters.Add(param);
            SqlParameter val = new SqlParameter("@Balance", SqlDbType.Money);
            val.Direction = ParameterDirection.Output;
            val.Value = 0;
            cmd.Parameters.Add(val);
            con.Open();
            cmd.ExecuteNonQuery();
            CurrentBalance = (decimal)val.Value;
        }
        catch
        {
            // On failure CurrentBalance keeps its previous value, and only ErrorValue changes.
            ErrorValue = "Unable to get balance at this time.";
        }
        finally
        {
            if (con != null) con.Close();
        }
    }
}

/// <summary>
/// Compensation for MakeWithdrawal. It deposits CurrentMoneyValue back, so that value must still
/// hold the withdrawn amount when this runs.
/// </summary>
private void CompensateWithdrawal(object sender, EventArgs e)
{
    string connect = ConfigurationManager.ConnectionStrings["BankingDatabase"].ConnectionString;
    if (!string.IsNullOrEmpty(connect))
    {
        SqlConnection con = null;
        SqlTransaction trans = null;
        try
        {
            // call appropriate business method to deposit amount back into account
            // this reversal will have it's own transaction
            con = new SqlConnection(connect);
            SqlCommand cmd = new SqlCommand("dbo.Deposit", con);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter param;
            param = new SqlParameter("@AccountNo", SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = _account;
            cmd.Parameters.Add(param);

            // This is set to 0, so that the deposit call won't throw errors that
            // might occur on the deposit code.
            param = new SqlParameter("@ThrowError", SqlDbType.SmallInt);
            param.Direction = ParameterDirection.Input;
            param.Value = 0;
            cmd.Parameters.Add(param);

            param = new SqlParameter("@Amount", SqlDbType.Money);
            param.Direction = ParameterDirection.Input;
            param.Value = CurrentMoneyValue;
            cmd.Parameters.Add(param);
            SqlParameter val = new SqlParameter("@Balance", SqlDbType.Money);
            val.Direction = ParameterDirection.Output;
            val.Value = 0;
            cmd.Parameters.Add(val);

            // Open connection, execute sql and commit.
            con.Open();
            // The reversal runs in its own local transaction, separate from the transaction scope
            // that wrapped the withdrawal.
            trans = con.BeginTransaction();
            cmd.Transaction = trans;
            cmd.ExecuteNonQuery();
            trans.Commit();
            CurrentBalance = (decimal)val.Value;
        }
        catch
        {
            // The failure is kept in ErrorValue, so the fault handler that follows the
            // compensation reports that the funds were not returned.
            ErrorValue = "Unable to return withdrawn funds.";
            if (trans != null) trans.Rollback();
        }
        finally
        {
            if (con != null) con.Close();
        }
    }
}

public static DependencyProperty ForceErrorProperty = DependencyProperty.Register("ForceError", typeof(short), typeof(Workflow1));

[Category("Misc")]
[Browsable(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
public short ForceError
{
    get
    {
        return (short)GetValue(ForceErrorProperty);
    }
    set
    {
        SetValue(ForceErrorProperty, value);
    }
}

/// <summary>
/// A null WithdrawFault means MakeWithdrawal finished without a forced error.
/// </summary>
private void TestWithdrawStatus(object sender, ConditionalEventArgs e)
{
    e.Result = (WithdrawFault == null);
}

public static DependencyProperty WithdrawFaultProperty = DependencyProperty.Register("WithdrawFault", typeof(Exception), typeof(Workflow1));

[Category("Handlers")]
[Browsable(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
public Exception WithdrawFault
{
    get
    {
        return (Exception)GetValue(WithdrawFaultProperty);
    }
    set
    {
        SetValue(WithdrawFaultProperty, value);
    }
}

/// <summary>
/// Depends on MakeDeposit emptying ErrorValue before it posts the deposit.
/// </summary>
private void TestDepositStatus(object sender, ConditionalEventArgs e)
{
    e.Result = string.IsNullOrEmpty(ErrorValue);
}
}
}
