/*
 * Checks the SQL text that SQL<User> and UserSQL build, without touching a database. Values are
 * quoted with single quotes and backslashes doubled, column names are wrapped in backticks, and
 * Injection screens its input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Server.SQL;
using Server.System;
using Xunit;

namespace Server.Tests
{
    public class SQLTests
    {
        private readonly SQL<User> sql = new SQL<User>();
        private readonly List<string> names = new List<string> { "NickName", "count" };
        /// <summary>
        /// One value holds a backslash and the other a quote, so every statement test exercises
        /// both escapes.
        /// </summary>
        private readonly List<object> values = new List<object> { "a\\b", "x'" };

        [Fact]
        public void UserInsertPrintsTheEscapedInsert()
        {
            var user = new User { Id = 1, NickName = "O'Brien", count = "3" };
            string expected = "insert into User(`Id`,`NickName`,`count`) values('1','O''Brien','3')";
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                // userInsert prints its statement, and that text must match what sqlInsert returns
                // for the same user.
                new UserSQL().userInsert(user);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains(expected, output.ToString());
            Assert.Equal(expected, sql.sqlInsert(user));
        }

        [Fact]
        public void UpdateSelectDeleteEscapeTheirValues()
        {
            var wnames = new List<string> { "Id", "count" };
            var wvalues = new List<object> { 1, "x'" };
            // The C# literal a\\b is a single backslash, which comes out doubled, and x' becomes
            // 'x'''.
            Assert.Equal("update User set `NickName`='a\\\\b', `count`='x'''", sql.sqlUpdate(names, values));
            Assert.Equal("SELECT `NickName`='a\\\\b', `count`='x''' FROM User where `Id`= '1' AND `count`= 'x'''",
                sql.sqlSelect(names, values, wnames, wvalues));
            Assert.Equal("delete from User where `NickName`='a\\\\b' AND `count`='x'''", sql.sqlDelete(names, values));
        }

        [Fact]
        public void EmptyListsThrow()
        {
            var none = new List<object>();
            // Two names with no values makes each builder index past the end of the values list.
            Assert.Throws<ArgumentOutOfRangeException>(() => sql.sqlUpdate(names, none));
            Assert.Throws<ArgumentOutOfRangeException>(() => sql.sqlSelect(names, values, names, none));
            Assert.Throws<ArgumentOutOfRangeException>(() => sql.sqlDelete(names, none));
        }

        [Fact]
        public void InjectionRejectsOnlyAWholeKeyword()
        {
            var e = Assert.Throws<RuntimeException>(() => sql.Injection("DROP"));
            Assert.Equal(Error.nodata, e.status);
            // A string equal to a keyword is rejected with Error.nodata, while a phrase containing
            // one comes back unchanged.
            Assert.Equal("drop table", sql.Injection("drop table"));
        }
    }
}
