// Stand-in for the handheld's file library (Bt.FileLib.SQLite): handles and commands hand on to
// a real SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Mono.Data.Sqlite;

namespace Bt.FileLib
{
    public static class SQLite
    {
        private class Command
        {
            public SqliteConnection Connection;
            public string Text;
            public SqliteDataReader Reader;
        }

        private static int next = 0;
        private static readonly Dictionary<int, SqliteConnection> connections = new Dictionary<int, SqliteConnection>();
        private static readonly Dictionary<int, Command> commands = new Dictionary<int, Command>();

        public static int btSQLiteOpen(StringBuilder file)
        {
            try
            {
                SqliteConnection connection = new SqliteConnection("Data Source=" + file.ToString().Replace('\\', '/'));
                connection.Open();
                connections[++next] = connection;
                return next;
            }
            catch (Exception) { return -1; }
        }

        public static int btSQLiteClose(int db)
        {
            SqliteConnection connection;
            if (!connections.TryGetValue(db, out connection)) return -1;
            connections.Remove(db);
            connection.Dispose();
            return 0;
        }

        public static int btSQLiteExecute(int db, StringBuilder sql)
        {
            SqliteConnection connection;
            if (!connections.TryGetValue(db, out connection)) return -1;
            try
            {
                using (SqliteCommand command = new SqliteCommand(sql.ToString(), connection)) command.ExecuteNonQuery();
                return 0;
            }
            catch (SqliteException e)
            {
                Console.Error.WriteLine("SQLite: " + e.Message);
                return -1;
            }
        }

        public static int btSQLiteCmdCreate(int db)
        {
            SqliteConnection connection;
            if (!connections.TryGetValue(db, out connection)) return -1;
            commands[++next] = new Command { Connection = connection };
            return next;
        }

        public static int btSQLiteCmdSetCommandText(int cmd, StringBuilder sql)
        {
            Command command;
            if (!commands.TryGetValue(cmd, out command)) return -1;
            command.Text = sql.ToString();
            return 0;
        }

        public static int btSQLiteCmdExecuteReader(int cmd)
        {
            Command command;
            if (!commands.TryGetValue(cmd, out command)) return -1;
            try
            {
                command.Reader = new SqliteCommand(command.Text, command.Connection).ExecuteReader();
                return 0;
            }
            catch (SqliteException e)
            {
                Console.Error.WriteLine("SQLite: " + e.Message);
                return -1;
            }
        }

        /// <summary>1 when a row was read, 0 at the end.</summary>
        public static int btSQLiteCmdRead(int cmd)
        {
            Command command;
            if (!commands.TryGetValue(cmd, out command) || command.Reader == null) return -1;
            return command.Reader.Read() ? 1 : 0;
        }

        public static int btSQLiteCmdGetValueCount(int cmd)
        {
            Command command;
            if (!commands.TryGetValue(cmd, out command) || command.Reader == null) return -1;
            return command.Reader.FieldCount;
        }

        /// <summary>Writes the value as a null-terminated Unicode string of maxLength characters at most.</summary>
        public static int btSQLiteCmdGetValue(int cmd, int index, IntPtr value, int maxLength)
        {
            Command command;
            if (!commands.TryGetValue(cmd, out command) || command.Reader == null) return -1;
            string text = Convert.ToString(command.Reader.GetValue(index), CultureInfo.InvariantCulture);
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            byte[] bytes = Encoding.Unicode.GetBytes(text + '\0');
            Marshal.Copy(bytes, 0, value, bytes.Length);
            return 0;
        }

        public static int btSQLiteCmdDelete(int cmd)
        {
            Command command;
            if (!commands.TryGetValue(cmd, out command)) return -1;
            if (command.Reader != null) command.Reader.Dispose();
            commands.Remove(cmd);
            return 0;
        }
    }
}
