// Runs the jobs of the SQL Server stand-in test through Mono's System.Data.SqlClient; prints what it read.
//   mono client.exe <connection string> query|proc|rollback|error
using System;
using System.Data;
using System.Data.SqlClient;

class Client
{
    static void Main(string[] args)
    {
        // args[0] is the connection string and args[1] the job; fewer arguments throw.
        using (var con = new SqlConnection(args[0]))
        {
            con.Open();
            try
            {
                // Any other job takes the error path, which queries a table that does not exist.
                if (args[1] == "query") Query(con);
                else if (args[1] == "proc") Proc(con);
                else if (args[1] == "rollback") Rollback(con);
                else new SqlCommand("SELECT * FROM no_such_table", con).ExecuteNonQuery();
            }
            catch (SqlException e) { Console.WriteLine("SqlException " + e.Number + ": " + e.Errors[0].Message); }
        }
    }

    static void Query(SqlConnection con)
    {
        // 'e' matches apple, pear, melon and lemon, plus widget once proc has run. price >= 1.5
        // drops pear, and TOP 2 by id keeps apple and melon. Style 101 prints mm/dd/yyyy; a NULL
        // date prints empty.
        var cmd = new SqlCommand("SELECT TOP 2 [name], ISNULL(price, 0) price, CONVERT(varchar(10), made, 101) made FROM dbo.items WHERE name LIKE '%' + @part + '%' AND price >= @min ORDER BY id", con);
        cmd.Parameters.AddWithValue("@part", "e");
        cmd.Parameters.AddWithValue("@min", 1.5m);
        var dt = new DataTable();
        new SqlDataAdapter(cmd).Fill(dt);
        foreach (DataRow r in dt.Rows) Console.WriteLine(r["name"] + "|" + r["price"] + "|" + r["made"]);
    }

    static void Proc(SqlConnection con)
    {
        var cmd = new SqlCommand("add_item", con) { CommandType = CommandType.StoredProcedure };
        cmd.Parameters.AddWithValue("@name", "widget");
        cmd.Parameters.AddWithValue("@price", 9.25m);
        cmd.Parameters.Add("@new_id", SqlDbType.Int).Direction = ParameterDirection.Output;
        cmd.Parameters.Add("@ret", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
        cmd.ExecuteNonQuery();
        // Output and return values are only filled in after the command has run.
        Console.WriteLine("id=" + cmd.Parameters["@new_id"].Value + " ret=" + cmd.Parameters["@ret"].Value);
    }

    static void Rollback(SqlConnection con)
    {
        var tx = con.BeginTransaction();
        var ins = new SqlCommand("INSERT INTO items(name, price) VALUES (@n, 1)", con, tx);
        ins.Parameters.AddWithValue("@n", "ghost");
        Console.WriteLine("inserted=" + ins.ExecuteNonQuery());
        tx.Rollback();
        // Runs outside the rolled-back transaction, so it counts only committed rows; 0 is
        // expected.
        Console.WriteLine("left=" + new SqlCommand("SELECT COUNT(*) FROM items WHERE name = 'ghost'", con).ExecuteScalar());
    }
}
