/*
 * Lazy singleton that keeps one static MySQL connection, opened on the first Instance() call, and
 * runs SQL through a data adapter into DataSets. Host, user and password come from environment
 * variables when they are set, and the port is fixed at 3306. MaxScore and InsertScore read and
 * add rows of tb_score. Destroy closes the connection and drops the instance, so the next
 * Instance() reconnects.
 */
using UnityEngine;
using System.Data;
using System;
using MySql.Data.MySqlClient; 

public class SusanDBManager {

    private static MySqlConnection dbConnection;
	
	
    private static string host= Environment.GetEnvironmentVariable("SUSAN_DB_HOST") ?? "172.17.73.74";
    private static string id= Environment.GetEnvironmentVariable("SUSAN_DB_USER") ?? "root";
    private static string pwd= Environment.GetEnvironmentVariable("SUSAN_DB_PASSWORD") ?? "YOUR_DB_PASSWORD";
    private static string database= "db_susanrun";
	
	private static SusanDBManager	m_Instance	= null;
	
    private SusanDBManager()
    { 
        // The connection is static, so a new instance opens one only when none exists.
        if (dbConnection == null)
        {
            OpenSql();
        }
    }
	
	public static SusanDBManager Instance()
	{
		if( m_Instance == null )
		{
			m_Instance	= new SusanDBManager();
		}
		return m_Instance;
	}
	
	/// <summary>
    /// 关闭数据库连接并释放单例
    /// </summary>
    /// <param name="isNow">是否立马调用垃圾回收机制，建议false，可以让系统自动释放</param>
    public static void Destroy( bool isNow = false )
    {
        m_Instance.Close();
        m_Instance	= null;
        // 如果你确定要马上回收资源可将isNow传入true
        if( isNow )
        {
            GC.Collect();
        }
    }
	
	public int MaxScore
	{
		get
		{
			// Returns -1 for an empty table or a closed connection; otherwise the first row of the
			// descending sort is the highest score.
			int max	= -1;
			string queryString = "select score from tb_score order by score desc";
	        DataSet ds = ExecuteQuery(queryString);
	        if (null != ds && ds.Tables[0].Rows.Count != 0)
	        {
	            max = int.Parse(ds.Tables[0].Rows[0][0].ToString());
	        }
			return max;
		}
	}
	
	 public DataSet InsertScore(int score)
    {
        string queryString = "insert into tb_score (score) values("+score+")";
        // Runs through ExecuteQuery, so it also returns null when the connection isn't open.
        return ExecuteQuery(queryString);
    }
	
	
	
	/// <summary>
    /// Open
    /// </summary>
    private void OpenSql()
    {
        try
        {
            // Placeholders {0} to {4} take host, database, user, password and the port string, in
            // that argument order.
            string database_url = string.Format("Server = {0};port={4};Database = {1}; User ID = {2}; Password = {3};", host, database, id, pwd,"3306");
            dbConnection = new MySqlConnection(database_url);
            dbConnection.Open();
        }
        catch (Exception e)
        {
            // Any open failure is rethrown with a message asking to check the MySQL service,
            // followed by the driver's text.
            throw new Exception("服务器连接失败，请重新检查是否打开MySql服务。" + e.Message.ToString());
        }
    }
	
	//关闭数据连接
    private void Close() 
    {
        if (dbConnection != null)
        {
            dbConnection.Close();
            dbConnection.Dispose();
            // Clearing the field lets the constructor of a later singleton open a fresh
            // connection.
            dbConnection = null;
        }
    }
	
	/// <summary>
    /// 执行sql
    /// </summary>
    public DataSet ExecuteQuery(string sqlString)
    {
        // Returns null, not an empty DataSet, when the connection isn't open; query errors are
        // rethrown with the SQL text put in front.
        if (dbConnection.State == ConnectionState.Open)
        {
            DataSet ds = new DataSet();
            try
            {
                MySqlDataAdapter adapter = new MySqlDataAdapter(sqlString, dbConnection);
                adapter.Fill(ds);
            }
            catch (Exception e)
            {
                throw new Exception("SQL:" + sqlString + "\n" + e.Message.ToString());
            }
            finally
            {
            }
            return ds;
        }

        return null;
    }
	

}
