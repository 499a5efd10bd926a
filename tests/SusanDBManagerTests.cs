/*
 * Checks the database manager singleton against a live server: inserted scores and the top score
 * across a reconnect, and a failed connection when the password in the environment is wrong.
 */
using System;
using Xunit;

// Needs a MariaDB with the schema and user of .ci/mariadb.sh.
public class SusanDBManagerTests : GameTest
{
    [Fact]
    public void MaxScoreIsHighestInsertedAndReconnectsAfterDestroy()
    {
        SusanDBManager db = SusanDBManager.Instance();
        // Math.Max lifts any negative MaxScore to 0; adding 1000 puts top above every stored
        // score.
        int top = Math.Max(db.MaxScore, 0) + 1000;   // above anything already stored
        db.InsertScore(top - 500);
        db.InsertScore(top);
        // The highest is inserted between two lower ones, so MaxScore cannot just be the last
        // insert.
        db.InsertScore(top - 1);
        Assert.Equal(top, db.MaxScore);

        SusanDBManager.Destroy();
        // After Destroy, Instance builds a new manager that must read the same top score from the
        // server.
        SusanDBManager again = SusanDBManager.Instance();
        Assert.NotSame(db, again);
        Assert.Equal(top, again.MaxScore);
        SusanDBManager.Destroy();
    }

    [Fact]
    public void ConnectsWithTheCredentialsOfItsSettings()
    {
        string password = Environment.GetEnvironmentVariable("SUSAN_DB_PASSWORD");
        Environment.SetEnvironmentVariable("SUSAN_DB_PASSWORD", "not-the-password");
        try
        {
            // Statics are reset so Instance connects again with the changed password.
            ResetStatics(typeof(SusanDBManager).Assembly);
            Exception e = Assert.Throws<Exception>(() => SusanDBManager.Instance());
            Assert.Contains("服务器连接失败", e.Message);
        }
        finally
        {
            // The real password is put back even when an assertion fails.
            Environment.SetEnvironmentVariable("SUSAN_DB_PASSWORD", password);
        }
    }
}
