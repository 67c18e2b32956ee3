/*
 * Builds SQL statement text from reflection or from parallel name/value lists. Identifiers are
 * quoted with backticks, and values with single quotes after Escape. Each builder prints the
 * statement to the console and returns it without running it. The table name is always the type
 * name, so UserSQL targets a table named User. Injection is a separate keyword check that throws
 * RuntimeException.
 */
using Server.System;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server.SQL
{
    public class SQL<T>
    {
        private static string Escape(object value)
        {
            // Backslashes are doubled before quotes, so input a'b\ becomes a''b\\; a null value
            // becomes an empty string through Convert.ToString.
            return Convert.ToString(value).Replace("\\", "\\\\").Replace("'", "''");
        }

        public string sqlInsert(T instance)
        {
            Type type = instance.GetType();
            // Values and column names both come from GetProperties in the same order, so position
            // n in each list is the same property; e.g. User{Id=1,NickName="a",count="2"} yields
            // insert into User(`Id`,`NickName`,`count`) values('1','a','2').
            var values = type.GetProperties().Select(property => "'" + Escape(property.GetValue(instance)) + "'");
            string keys = "";
            string keyValue = "";
            foreach (var property in type.GetProperties())
            {
                keys += "`" + property.Name + "`,";
            }
            // Drops the trailing comma; a type with no public properties leaves an empty string
            // here, and Remove throws.
            keys = keys.Remove(keys.Length - 1);
            foreach (var item in values)
            {
                keyValue += item + ",";
            }
            keyValue = keyValue.Remove(keyValue.Length - 1);
            string text = "insert into " + type.Name + "(" + keys + ") values(" + keyValue + ")";
            Console.WriteLine(text);
            return text;
        }

        public string sqlUpdate(List<string> names, List<object> values)
        {
            string keys = "";

            // Loops over values.Count, so names needs at least that many entries; an empty values
            // list makes the Remove below throw.
            for (int x = 0; x < values.Count; x++)
            {
                keys += "`" + names[x] + "`='" + Escape(values[x]) + "', ";
            }
            keys = keys.Remove(keys.Length - 2);
            string text = $"update {typeof(T).Name} set {keys}";

            Console.WriteLine(text);
            return text;
        }


        public string sqlSelect(List<string> names, List<object> values, List<string> wnames, List<object> wvalues)
        {
            string keys = "";

            for (int x = 0; x < values.Count; x++)
            {
                keys += "`" + names[x] + "`='" + Escape(values[x]) + "', ";
            }
            keys = keys.Remove(keys.Length - 2);
            string wkeys = "";
            for (int x = 0; x < wvalues.Count; x++)
            {
                wkeys += "`" + wnames[x] + "`= '" + Escape(wvalues[x]) + "' AND ";
            }
            // Strips the trailing " AND " (5 characters), so the where lists need at least one
            // pair.
            wkeys = wkeys.Remove(wkeys.Length - 5);
            string text = $"SELECT {keys} FROM {typeof(T).Name} where {wkeys}";

            Console.WriteLine(text);
            return text;
        }
        public string sqlDelete(List<string> names, List<object> values)
        {
            string keys = "";
            for (int x = 0; x < values.Count; x++)
            {
                keys += "`" + names[x] + "`='" + Escape(values[x]) + "' AND ";
            }
            keys = keys.Remove(keys.Length - 5);
            string text = $"delete from {typeof(T).Name} where {keys}";

            Console.WriteLine(text);
            return text;
        }
        public string Injection(string data)
        {
            List<string> errorKey = new List<string>
            {
                "delete", "update", "select", "create", "alter", "drop", "insert", "truncate", "from", "rename", "where", "connect", "limit","by"
            };
            // Only a whole input equal to a listed word, ignoring case, throws; e.g. "Drop" throws
            // with status nodata.
            if (errorKey.Contains(data.ToLower()))
            {
                throw new RuntimeException { status = Error.nodata };

            }
            return data;
        }
    }

    public class User
    {
        public int Id
        {
            get;
            set;
        }
        public string NickName
        {
            get;
            set;
        }
        public string count
        {
            get; set;
        }
    }

    public class UserSQL : SQL<User>
    {
        public void userInsert(User user)
        {
            base.sqlInsert(user);
        }
    }




}
