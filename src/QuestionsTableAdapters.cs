/*
 * Wraps the SQLite table Question in one search method and three write methods. Each one opens its
 * own connection from the configured string and disposes of it before it returns. Every statement
 * is built by CreateCommand with positional parameters, so values are bound rather than pasted
 * into the SQL. The search fills a DataTable, and the writes go through Execute and return the
 * number of rows affected.
 */
using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace Questions.QuestionsTableAdapters
{
    // The data layer of the pages: table Question in the SQLite database that web.config names.
    public class QuestionTableAdapter
    {
        /// <summary>
        /// This is read once per adapter instance. If web.config has no QuestionsConnectionString
        /// entry, the indexer returns null and creating the adapter throws.
        /// </summary>
        private string m_connectionString = ConfigurationManager.ConnectionStrings["QuestionsConnectionString"].ConnectionString;

        public DataTable GetDataByDescriptionSoluctionDeviceQuestionType(string description, string soluction, string device, string questionType)
        {
            DataTable table = new DataTable("Question");
            using (SqliteConnection conn = new SqliteConnection(m_connectionString))
            {
                // The connection is not opened here, because the data adapter's Fill opens a
                // closed connection and closes it again. The four arguments are LIKE patterns used
                // exactly as given, with no wildcards added, and a row is returned only when all
                // four match.
                new SqliteDataAdapter(CreateCommand(conn, "SELECT * FROM Question WHERE Description LIKE @p0 AND Soluction LIKE @p1 AND Device LIKE @p2 AND QuestionType LIKE @p3", description, soluction, device, questionType)).Fill(table);
            }
            return table;
        }

        public int Insert(string description, string device, string deviceBand, string deviceType, string questionType, string softWareName,
            string commitVersion, string soluction, string resoverVersion, string resover, DateTime date, string hospital, string comment)
        {
            // Values bind by position, so the argument order must follow the column list:
            // description becomes @p0 and comment becomes @p12.
            return Execute("INSERT INTO Question (Description, Device, DeviceBand, DeviceType, QuestionType, SoftWareName, CommitVersion, Soluction, ResoverVersion, Resover, Date, Hospital, Comment)" +
                " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
                description, device, deviceBand, deviceType, questionType, softWareName, commitVersion, soluction, resoverVersion, resover, date, hospital, comment);
        }

        public int Update(string description, string device, string deviceBand, string deviceType, string questionType, string softWareName,
            string commitVersion, string soluction, string resoverVersion, string resover, DateTime date, string hospital, string comment, int id)
        {
            return Execute("UPDATE Question SET Description = @p0, Device = @p1, DeviceBand = @p2, DeviceType = @p3, QuestionType = @p4, SoftWareName = @p5, CommitVersion = @p6," +
                " Soluction = @p7, ResoverVersion = @p8, Resover = @p9, Date = @p10, Hospital = @p11, Comment = @p12 WHERE Id = @p13",
                description, device, deviceBand, deviceType, questionType, softWareName, commitVersion, soluction, resoverVersion, resover, date, hospital, comment, id);
        }

        /// <summary>
        /// Returns 0 when no row has that id.
        /// </summary>
        public int Delete(int id)
        {
            return Execute("DELETE FROM Question WHERE Id = @p0", id);
        }

        private int Execute(string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection(m_connectionString))
            {
                conn.Open();
                return CreateCommand(conn, sql, values).ExecuteNonQuery();
            }
        }

        private static SqliteCommand CreateCommand(SqliteConnection conn, string sql, params object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                // Parameter names follow argument position from @p0 upward, which is how the SQL
                // strings above refer to them. For example, Update's id is the fourteenth value
                // and so becomes @p13.
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }
    }
}
