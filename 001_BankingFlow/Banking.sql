-- The banking database for PostgreSQL: the accounts and the four procedures that
-- 001_BankingFlow's Workflow1 calls through the SQL Server stand-in (stubs/SqlServer), each a
-- function whose parameters and output values carry the names the workflow's calls use.
DROP SCHEMA IF EXISTS dbo CASCADE;
CREATE SCHEMA dbo;

CREATE TABLE dbo.accounts (
    account_no integer PRIMARY KEY,
    pin smallint NOT NULL,
    balance numeric(19, 4) NOT NULL
);

INSERT INTO dbo.accounts (account_no, pin, balance) VALUES
    (1001, 1234, 1000.00),
    (1002, 4321, 250.00);

-- @Valid is 1 for the account's PIN, else 0.
CREATE FUNCTION dbo."CheckPIN"("AccountNo" integer, "ThrowError" smallint, "TestPIN" smallint, OUT "Valid" smallint)
LANGUAGE plpgsql AS $$
BEGIN
    IF "ThrowError" <> 0 THEN
        RAISE EXCEPTION 'CheckPIN: forced error.';
    END IF;
    SELECT count(*) INTO "Valid" FROM dbo.accounts a WHERE a.account_no = "AccountNo" AND a.pin = "TestPIN";
END $$;

CREATE FUNCTION dbo."GetBalance"("AccountNo" integer, "ThrowError" smallint, OUT "Balance" numeric)
LANGUAGE plpgsql AS $$
BEGIN
    IF "ThrowError" <> 0 THEN
        RAISE EXCEPTION 'GetBalance: forced error.';
    END IF;
    SELECT a.balance INTO STRICT "Balance" FROM dbo.accounts a WHERE a.account_no = "AccountNo";
END $$;

CREATE FUNCTION dbo."Deposit"("AccountNo" integer, "ThrowError" smallint, "Amount" numeric, OUT "Balance" numeric)
LANGUAGE plpgsql AS $$
BEGIN
    IF "ThrowError" <> 0 THEN
        RAISE EXCEPTION 'Deposit: forced error.';
    END IF;
    UPDATE dbo.accounts a SET balance = a.balance + "Amount" WHERE a.account_no = "AccountNo"
        RETURNING a.balance INTO STRICT "Balance";
END $$;

-- A withdrawal the balance doesn't cover writes nothing unless @WriteIfOverdraw asks.
CREATE FUNCTION dbo."Withdraw"("AccountNo" integer, "WriteIfOverdraw" smallint, "ThrowError" smallint, "Amount" numeric, OUT "Balance" numeric)
LANGUAGE plpgsql AS $$
BEGIN
    IF "ThrowError" <> 0 THEN
        RAISE EXCEPTION 'Withdraw: forced error.';
    END IF;
    SELECT a.balance INTO STRICT "Balance" FROM dbo.accounts a WHERE a.account_no = "AccountNo" FOR UPDATE;
    IF "Balance" >= "Amount" OR "WriteIfOverdraw" <> 0 THEN
        UPDATE dbo.accounts a SET balance = a.balance - "Amount" WHERE a.account_no = "AccountNo"
            RETURNING a.balance INTO "Balance";
    END IF;
END $$;
