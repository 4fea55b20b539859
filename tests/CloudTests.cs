/*
 * Drives the cloud edition's launcher against two MySQL-protocol servers, a central one and a
 * tenant one on port 11000. Each test writes the customer id file and probe.xml, creates the
 * launcher, and checks which tenant database is chosen, whether it is made from the template or
 * left as it was, and who may log in. The constructor drops the tenant databases the tests make,
 * so creation is exercised again, and installs the cloud edition. Dispose releases the forms the
 * test made.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;
using static Tests.Launcher;

namespace Tests
{
    /// <summary>The cloud edition against the stand-in MariaDB servers that stubs/mariadb.sh starts.</summary>
    public class CloudTests : IDisposable
    {
        const string Central = "Server=127.0.0.1;Uid=app_user;Pwd=<db-password-1>;charset=utf8;";
        const string Tenant = "Server=127.0.0.1;Port=11000;Uid=app_user;Pwd=<db-password-2>;charset=utf8;";

        public CloudTests()
        {
            // another customer's database whose name begins with the tenant's stands beside it
            Sql(Central, "DROP DATABASE IF EXISTS hanbit_asp; CREATE DATABASE IF NOT EXISTS hanbit_asp2");
            Sql(Tenant, "DROP DATABASE IF EXISTS hanbit_aws; CREATE DATABASE IF NOT EXISTS hanbit_aws2");
            // Install deletes probe.xml, the id file and the logs an earlier test left, so each
            // test starts from the files it writes itself.
            Install("sollerex2015Cloud");
        }

        public void Dispose()
        {
            Cleanup();
        }

        /// <summary>
        /// Opens a fresh connection for each statement and returns the first column of the first
        /// row, or null when no row comes back, as with SHOW DATABASES LIKE on a name that does not
        /// exist.
        /// </summary>
        static object Sql(string server, string sql)
        {
            using (MySqlConnection conn = new MySqlConnection(server))
            {
                conn.Open();
                return new MySqlCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>
        /// The wid is the customer id the launcher reads from the edition's .bin registry file, and
        /// select is the subscription number probe.xml asks for.
        /// </summary>
        static void Customer(string wid, string select)
        {
            File.WriteAllText(Path.Combine(Dir, "sollerex2015Cloud.bin"),
                "<NewDataSet><registry><wid_value>" + wid + "</wid_value></registry></NewDataSet>");
            File.WriteAllText(Path.Combine(Dir, "probe.xml"), "<probe><basic><select>" + select + "</select></basic></probe>");
        }

        [Fact]
        public void TheTenantDatabaseIsCreatedFromTheTemplateAndItsUserLogsIn()
        {
            Customer("hanbit", "1");
            Form launcher = Create();
            Show(launcher);
            // A new tenant database is copied from the template: two Item rows, no users, and an
            // Admin row registered on the day it was made.
            Assert.Equal(2L, Sql(Central, "SELECT count(*) FROM hanbit_asp.Item"));
            Assert.Equal(0L, Sql(Central, "SELECT count(*) FROM hanbit_asp.Users"));
            Assert.Equal(DateTime.Today, ((DateTime)Sql(Central, "SELECT regdate FROM hanbit_asp.Admin")).Date);
            Assert.Equal("새 사업장", Get<string>(launcher, "strCompanyName"));
            Assert.False(Get<PictureBox>(launcher, "panelNoLogin").Visible);

            Sql(Central, "INSERT INTO hanbit_asp.Users VALUES (5, '박 영업', 'park5')");
            Login(launcher, "박 영업", "park5");
            // The product gets the user's number and name, and a space in the name arrives as '|'.
            Assert.Equal("ApplicationRun 5 박|영업", ProductArgs());
        }

        [Fact]
        public void CompanyListKeepsAMembersCurrentSubscriptions()
        {
            // DbMysql is internal, so it is reached by reflection. connect has to succeed before
            // company_list, and an id with no subscriptions yields an empty table rather than an
            // error.
            Type type = typeof(update2.frmLauncher).Assembly.GetType("update2.DbMysql");
            object db = Activator.CreateInstance(type);
            Assert.True((bool)Call(db, "connect"));
            Assert.Equal(0, ((DataTable)Call(db, "company_list", "nobody")).Rows.Count);
            DataTable list = (DataTable)Call(db, "company_list", "hanbit");
            Call(db, "disconnect");
            // 3 ended five days ago, 4 starts tomorrow; 2 ended three days ago and is kept
            Assert.Equal(new[] { "1", "2" }, list.Rows.Cast<DataRow>().Select(row => row["num"].ToString()).OrderBy(num => num));
        }

        [Fact]
        public void WithoutAMatchingSelectTheFirstSubscriptionIsWrittenBackToProbeXml()
        {
            Customer("hanbit", "9");
            Form launcher = Create();
            DataSet probe = new DataSet();
            probe.ReadXml(Path.Combine(Dir, "probe.xml"));
            string select = (string)probe.Tables["basic"].Rows[0]["select"];
            // Select 9 matches no subscription, so the first one found is written back to
            // probe.xml. mdbpoint then names its database: the _asp one for 1, the _aws one for 2.
            Assert.Equal(select == "1" ? "hanbit_asp" : "hanbit_aws", Get<string>(launcher, "mdbpoint"));
            Assert.Contains(select, new[] { "1", "2" });
        }

        [Theory]
        [InlineData(null)]
        [InlineData("sollerex")]
        [InlineData("nobody")]
        public void WithoutACustomersSubscriptionTheNoLoginPanelShows(string wid)
        {
            // A null wid leaves the id file absent, and the other two are ids with no current
            // subscription.
            if (wid != null)
            {
                Customer(wid, "1");
            }
            Form launcher = Create();
            Show(launcher);
            Assert.True(Get<PictureBox>(launcher, "panelNoLogin").Visible);
            Assert.True(Get<PictureBox>(launcher, "btnStart").Visible);
        }

        [Fact]
        public void AwsSubscriptionsAreCreatedOnTheirOwnServer()
        {
            Customer("hanbit", "2");
            Form launcher = Create();
            Assert.Equal("새 사업장", Get<string>(launcher, "strCompanyName"));
            // Subscription 2 is made on the tenant server: its database appears there and not on
            // the central one.
            Assert.Equal("hanbit_aws", Sql(Tenant, "SHOW DATABASES LIKE 'hanbit_aws'"));
            Assert.Null(Sql(Central, "SHOW DATABASES LIKE 'hanbit_aws'"));
            // the template's rows as they are: a null text, a flag set and one not
            Assert.Equal(2L, Sql(Tenant, "SELECT count(*) FROM hanbit_aws.Item WHERE idx = 1 AND memo IS NULL AND used OR idx = 2 AND NOT used"));
        }

        [Fact]
        public void AnExistingKtTenantDatabaseIsLeftAsItIsAndItsUserLogsIn()
        {
            Customer("daehan", "5");
            Form launcher = Create();
            Assert.Equal("대한유통", Get<string>(launcher, "strCompanyName"));
            // The existing database keeps its own registration date and both of its users, showing
            // it was not rebuilt from the template.
            Assert.Equal(new DateTime(2024, 3, 1), Sql(Tenant, "SELECT regdate FROM daehan_kt.Admin"));
            Assert.Equal(2L, Sql(Tenant, "SELECT count(*) FROM daehan_kt.Users"));
            Login(launcher, "kim", "kim4");
            Assert.Equal("ApplicationRun 4 kim", ProductArgs());
        }

        [Fact]
        public void ATenantDatabaseThatCanNotBeMadeIsLoggedToErrLog()
        {
            // A 70-character name exceeds MySQL's 64-character limit for database names, so
            // creation fails. The failure is appended to err.log, and the AWS maker reports it by
            // returning false.
            new update2.DB_Create_ASP(new string('x', 70)).MakeDatabase();
            Assert.False(new update2.DB_Create_AWS(new string('x', 70), "127.0.0.1", "11000").MakeDatabase());
            DataSet log = new DataSet();
            log.ReadXml(Path.Combine(Dir, "err.log"));
            // err.log is read as an XML data set whose log table carries the exception text in its
            // list column.
            Assert.Contains("MySqlException", (string)log.Tables["log"].Rows[0]["list"]);
        }
    }
}
