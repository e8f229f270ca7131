/*
 * Reads teacher, course and score data by calling stored procedures whose results come back only
 * through output parameters. Every method takes one path: it formats an exec statement with the
 * integer keys written into the text and each output named as @name output, gets a command built
 * from that text from the database helper, adds a typed SqlParameter for each name and marks it
 * Output, runs ExecuteNonQuery, then converts each parameter's Value into the matching out
 * argument. Each method closes its database object in a finally block, so the close runs whether
 * the call returns or throws. Getteacherinfo and GetCourselist share the DB field, while the other
 * three methods create and close their own instance.
 */
using System;
using System.Text;using System.Data;
using System.Data.SqlClient;
using WindowsApplication1.Properties;
namespace WindowsApplication1
{
    /// <summary>
    /// Each public method blocks until the procedure returns and gives back data only through out
    /// arguments. If an exception is thrown, the outs stay unassigned and the exception reaches the
    /// caller after the finally block has closed the database object.
    /// </summary>
    class Buessiness
    {
       
        /// <summary>
        /// Shared by Getteacherinfo and GetCourselist, which both close it when done.
        /// GetCoursecheck, GetPaperMessage and GetPjStatistics each declare a local DB with the
        /// same name, so their code never touches this field.
        /// </summary>
        Mydatabase  DB=new Mydatabase();
        public void Getteacherinfo(int id, out int dno, out int xb, out string zc, out string degree, out string dname, out string tname)
        {
            string sql;
            // string.Format receives text that is already joined and has no arguments, so it
            // returns that text as it is. The outputs are matched to the parameters below by name,
            // not by position.
            sql = string.Format("exec proc_find_teachermess " + id.ToString() + " ,@dno output,@xb output,@zc output,@degree output,@dname output,@tname output");
            SqlCommand mysqlcmd = DB.GetProcCommand(sql);
            // The VarChar size limits how much text each output can return, so @zc brings back at
            // most 20 characters. @xb is SmallInt, so its value arrives as a short.
            mysqlcmd.Parameters.Add(new SqlParameter("@dno", SqlDbType.Int));
            mysqlcmd.Parameters.Add(new SqlParameter("@xb", SqlDbType.SmallInt));
            mysqlcmd.Parameters.Add(new SqlParameter("@zc", SqlDbType.VarChar, 20));
            mysqlcmd.Parameters.Add(new SqlParameter("@degree", SqlDbType.VarChar, 20));
            mysqlcmd.Parameters.Add(new SqlParameter("@dname", SqlDbType.VarChar, 30));
            mysqlcmd.Parameters.Add(new SqlParameter("@tname", SqlDbType.VarChar, 20));
            // Parameters default to Input. Setting Output is what makes SqlClient copy the
            // procedure's values back into each Value after the call.
            mysqlcmd.Parameters["@dno"].Direction = ParameterDirection.Output;
            mysqlcmd.Parameters["@xb"].Direction = ParameterDirection.Output;
            mysqlcmd.Parameters["@zc"].Direction = ParameterDirection.Output;
            mysqlcmd.Parameters["@degree"].Direction = ParameterDirection.Output;
            mysqlcmd.Parameters["@dname"].Direction = ParameterDirection.Output;
            mysqlcmd.Parameters["@tname"].Direction = ParameterDirection.Output;
            try
            {
                // Output values are filled in only after ExecuteNonQuery finishes, so every read
                // of Value has to come after this line.
                mysqlcmd.ExecuteNonQuery();
                // A database NULL, left when no teacher has the id, reads as 0, as the strings below
                // read as empty.
                dno = mysqlcmd.Parameters["@dno"].Value is DBNull ? 0 : Convert.ToInt32(mysqlcmd.Parameters["@dno"].Value);
                // Convert.ToInt32 widens the short from the SmallInt @xb to int. A NULL becomes 0,
                // the same as for @dno.
                xb = mysqlcmd.Parameters["@xb"].Value is DBNull ? 0 : Convert.ToInt32(mysqlcmd.Parameters["@xb"].Value);
                zc = Convert.ToString(mysqlcmd.Parameters["@zc"].Value);
                degree = Convert.ToString(mysqlcmd.Parameters["@degree"].Value);
                dname = Convert.ToString(mysqlcmd.Parameters["@dname"].Value);
                tname = Convert.ToString(mysqlcmd.Parameters["@tname"].Value);
            }
            finally
            {
                // Runs after the reads and also when the execute or a conversion throws, so the
                // shared helper is closed on both paths.
                DB.close();
            }
        }


        /// <summary>
        /// Looks up one id and returns twenty-three values in one call: seventeen integers and six
        /// strings. Every out argument is first set to 0 or "", so the method can return without
        /// calling the database when id is not positive. For id = 0 or id = -5, the caller gets all
        /// zeros and empty strings.
        /// </summary>
        public void GetCourselist(int  id, out int cno, out int tno, out string  skxq, out int sktime, out int bno,out  string tname, out string cname,out  string bname,out  string skxqn, out int zt, out  int schno,out  string schname, out int  stunum, out  int yy,out int wy,out int ztbk,out int stunumbk,out int yybk,out int wybk,out int ztqk,out int stunumqk,out int yyqk,out int wyqk)
        {
            // C# requires every out argument to be assigned before a normal return. On the id <= 0
            // path nothing else assigns them, so these defaults are what satisfy that rule.
            cno = 0;
            tno = 0;
            sktime = 0;
            bno = 0;
            zt = 0;
            schno = 0;
            stunum = 0;
            yy = 0;
            wy = 0;
            ztbk = 0;
            stunumbk = 0;
            yybk = 0;
            wybk = 0;
            ztqk = 0;
            stunumqk = 0;
            yyqk = 0;
            wyqk = 0;
            skxq = "";
            tname = "";
            cname = "";
            bname = "";
            skxqn = "";
            schname = "";
            // Only a positive id reaches the database. After the procedure runs, the reads below
            // overwrite the defaults one at a time.
            if (id > 0)
            {
                string sql;
                // The id joins the text through concatenation, which calls its ToString, so id 7
                // gives "exec proc_find_sendcourse 7,@cno output, ...".
                sql = string.Format("exec proc_find_sendcourse "+id+",@cno output, @tno output,@skxq output, @sktime output,@bno output,@tname output,@cname output,@bname output,@skxqn output,@zt output,@schno output,@schname output,@stunum output,@yy output,@wy output, @ztbk output, @stunumbk output, @yybk output, @wybk output, @ztqk output, @stunumqk output, @yyqk output, @wyqk output");
                SqlCommand mysqlcmd = DB.GetProcCommand(sql);
                // These sizes are not the same as in Getteacherinfo: here @tname allows 30
                // characters and @skxq allows 10.
                mysqlcmd.Parameters.Add(new SqlParameter("@cno", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@tno", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@skxq", SqlDbType.VarChar, 10));
                mysqlcmd.Parameters.Add(new SqlParameter("@sktime", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@bno", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@tname", SqlDbType.VarChar,30));
                mysqlcmd.Parameters.Add(new SqlParameter("@cname", SqlDbType.VarChar, 30));
                mysqlcmd.Parameters.Add(new SqlParameter("@bname", SqlDbType.VarChar, 30));
                mysqlcmd.Parameters.Add(new SqlParameter("@skxqn", SqlDbType.VarChar, 30));
                mysqlcmd.Parameters.Add(new SqlParameter("@zt", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@schno", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@schname", SqlDbType.VarChar,30));
                mysqlcmd.Parameters.Add(new SqlParameter("@stunum", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@yy", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@wy", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@ztbk", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@stunumbk", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@yybk", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@wybk", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@ztqk", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@stunumqk", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@yyqk", SqlDbType.Int));
                mysqlcmd.Parameters.Add(new SqlParameter("@wyqk", SqlDbType.Int));
                // Each of the twenty-three names added above is set to Output. A name added
                // without this step would not get its value copied back.
                mysqlcmd.Parameters["@cno"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@tno"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@skxq"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@sktime"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@bno"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@tname"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@cname"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@bname"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@skxqn"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@zt"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@schno"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@schname"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@stunum"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@yy"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@wy"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@ztbk"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@stunumbk"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@yybk"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@wybk"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@ztqk"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@stunumqk"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@yyqk"].Direction = ParameterDirection.Output;
                mysqlcmd.Parameters["@wyqk"].Direction = ParameterDirection.Output;
                try
                {
                    // Unlike Getteacherinfo, the integer reads below have no DBNull test, and
                    // Convert.ToInt32 throws InvalidCastException on DBNull. The procedure must
                    // therefore set every integer output. The string reads turn NULL into an empty
                    // string.
                    mysqlcmd.ExecuteNonQuery();
                    // Each integer read goes through Int32, the type of the parameters and outs.
                    cno= Convert.ToInt32(mysqlcmd.Parameters["@cno"].Value);
                    tno = Convert.ToInt32(mysqlcmd.Parameters["@tno"].Value);
                    skxq=Convert.ToString(mysqlcmd.Parameters["@skxq"].Value);
                    sktime=Convert.ToInt32(mysqlcmd.Parameters["@sktime"].Value);
                    bno=Convert.ToInt32(mysqlcmd.Parameters["@bno"].Value);
                    tname=Convert.ToString(mysqlcmd.Parameters["@tname"].Value);
                    cname=Convert.ToString(mysqlcmd.Parameters["@cname"].Value);
                    bname=Convert.ToString(mysqlcmd.Parameters["@bname"].Value);
                    skxqn=Convert.ToString(mysqlcmd.Parameters["@skxqn"].Value);
                    zt=Convert.ToInt32(mysqlcmd.Parameters["@zt"].Value);
                    schno=Convert.ToInt32(mysqlcmd.Parameters["@schno"].Value);
                    schname=Convert.ToString(mysqlcmd.Parameters["@schname"].Value);
                    stunum=Convert.ToInt32(mysqlcmd.Parameters["@stunum"].Value);
                    yy=Convert.ToInt32(mysqlcmd.Parameters["@yy"].Value);
                    wy=Convert.ToInt32(mysqlcmd.Parameters["@wy"].Value);
                    ztbk=Convert.ToInt32(mysqlcmd.Parameters["@ztbk"].Value);
                    stunumbk=Convert.ToInt32(mysqlcmd.Parameters["@stunumbk"].Value);
                    yybk=Convert.ToInt32(mysqlcmd.Parameters["@yybk"].Value);
                    wybk=Convert.ToInt32(mysqlcmd.Parameters["@wybk"].Value);
                    ztqk=Convert.ToInt32(mysqlcmd.Parameters["@ztqk"].Value);
                    stunumqk=Convert.ToInt32(mysqlcmd.Parameters["@stunumqk"].Value);
                    yyqk=Convert.ToInt32(mysqlcmd.Parameters["@yyqk"].Value);
                    wyqk=Convert.ToInt32(mysqlcmd.Parameters["@wyqk"].Value);
                }
                finally
                {
                    // Closes the shared DB field whether or not the reads succeed. When id <= 0
                    // this block is never entered, so no close happens on that path.
                    DB.close() ;
                }
            }
        }
         public void GetCoursecheck(int cno,int bno,out int percent_qm, out int percent_sj, out int percent_ps)
         {
             // This local DB hides the class field, so the method creates and closes its own
             // helper and leaves the field untouched.
             Mydatabase DB = new Mydatabase();
             string sql;
             // The two keys are joined with commas: cno 3 and bno 12 give "exec
             // proc_GetCoursecheck 3,12,@percent_qm output,...".
             sql =string.Format ("exec proc_GetCoursecheck "+ cno+ ","+bno+ ",@percent_qm output,@percent_ps output,@percent_sj output");
             SqlCommand mysqlcmd = DB.GetProcCommand(sql);
             mysqlcmd.Parameters.Add(new SqlParameter("@percent_qm", SqlDbType.Int));
             mysqlcmd.Parameters.Add(new SqlParameter("@percent_ps",SqlDbType.Int));
             mysqlcmd.Parameters.Add(new SqlParameter("@percent_sj", SqlDbType.Int));
             mysqlcmd.Parameters["@percent_qm"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@percent_ps"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@percent_sj"].Direction = ParameterDirection.Output;
             try
             {
                 mysqlcmd.ExecuteNonQuery();
                 // Convert.ToInt16 narrows each Int output to a short before it is widened back
                 // into the int out. A value outside -32768 to 32767 throws OverflowException, and
                 // a NULL throws InvalidCastException.
                 percent_qm= Convert.ToInt16(mysqlcmd.Parameters["@percent_qm"].Value);
                 percent_ps=Convert.ToInt16(mysqlcmd.Parameters["@percent_ps"].Value);
                 percent_sj=Convert.ToInt16(mysqlcmd.Parameters["@percent_sj"].Value);
             }
             finally
             {
                 DB.close();
             }
        


        }
         /// <summary>
         /// Returns twelve values keyed by cno, bno and tno: ten strings, one short and one int.
         /// Year, month and day come back as three separate strings, not as a single date.
         /// </summary>
         public void GetPaperMessage(int cno,int bno, int tno, out string xqmess, out string  cname, out string zy, out string nj, out string bname,out string tname, out string year1, out string month1, out string day1, out short clx_num, out string clx_string, out int ctime)
         {
             Mydatabase DB = new Mydatabase();
             string sql;
             // The keys go in the order cno, bno, tno, so 3, 12 and 2 give "exec proc_fdpaper
             // 3,12,2,@xqmess output, ...".
             sql = string.Format("exec proc_fdpaper " + cno + ","+bno+","+tno+ ",@xqmess output, @cname output,@zy output, @nj output,@bname output,@tname output,@year1 output,@month1 output,@day1 output,@clx_num output,@clx_string output,@ctime output" );
             SqlCommand mysqlcmd = DB.GetProcCommand(sql);
             mysqlcmd.Parameters.Add(new SqlParameter("@xqmess", SqlDbType.VarChar, 100));
             mysqlcmd.Parameters.Add(new SqlParameter("@cname", SqlDbType.VarChar, 50));
             mysqlcmd.Parameters.Add(new SqlParameter("@zy", SqlDbType.VarChar, 40));
             mysqlcmd.Parameters.Add(new SqlParameter("@nj", SqlDbType.VarChar, 20));
             mysqlcmd.Parameters.Add(new SqlParameter("@bname", SqlDbType.VarChar, 30));
             mysqlcmd.Parameters.Add(new SqlParameter("@tname", SqlDbType.VarChar, 40));
             mysqlcmd.Parameters.Add(new SqlParameter("@year1", SqlDbType.VarChar, 10));
             mysqlcmd.Parameters.Add(new SqlParameter("@month1", SqlDbType.VarChar, 10));
             mysqlcmd.Parameters.Add(new SqlParameter("@day1", SqlDbType.VarChar, 10));
             // @clx_num is TinyInt, so its value arrives as a byte from 0 to 255. That range
             // always fits the short it is converted to below.
             mysqlcmd.Parameters.Add(new SqlParameter("@clx_num", SqlDbType.TinyInt));
             mysqlcmd.Parameters.Add(new SqlParameter("@clx_string", SqlDbType.VarChar, 10));
             mysqlcmd.Parameters.Add(new SqlParameter("@ctime", SqlDbType.Int));
             mysqlcmd.Parameters["@xqmess"].Direction =ParameterDirection.Output;
             mysqlcmd.Parameters["@cname"].Direction =ParameterDirection.Output;
             mysqlcmd.Parameters["@zy"].Direction =ParameterDirection.Output;
             mysqlcmd.Parameters["@nj"].Direction=ParameterDirection.Output;
             mysqlcmd.Parameters["@bname"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@tname"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@year1"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@month1"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@day1"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@clx_num"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@clx_string"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@ctime"].Direction = ParameterDirection.Output;
             
             try
             {
                 // None of the reads below test for DBNull. The strings become empty on NULL, but
                 // a NULL @clx_num or @ctime makes its conversion throw InvalidCastException.
                 mysqlcmd.ExecuteNonQuery();
                 xqmess = Convert.ToString(mysqlcmd.Parameters["@xqmess"].Value);
                 cname = Convert.ToString(mysqlcmd.Parameters["@cname"].Value);
                 zy = Convert.ToString(mysqlcmd.Parameters["@zy"].Value);
                 nj = Convert.ToString(mysqlcmd.Parameters["@nj"].Value);
                 bname = Convert.ToString(mysqlcmd.Parameters["@bname"].Value);
                 tname = Convert.ToString(mysqlcmd.Parameters["@tname"].Value);
                 year1 = Convert.ToString(mysqlcmd.Parameters["@year1"].Value);
                 month1 = Convert.ToString(mysqlcmd.Parameters["@month1"].Value);
                 day1 = Convert.ToString(mysqlcmd.Parameters["@day1"].Value);
                 clx_num = Convert.ToInt16(mysqlcmd.Parameters["@clx_num"].Value);
                 clx_string = Convert.ToString(mysqlcmd.Parameters["@clx_string"].Value);
                 ctime = Convert.ToInt32(mysqlcmd.Parameters["@ctime"].Value);
             }
             finally
             {
                 DB.close();
             }
              
        }
      

         /// <summary>
         /// Returns six integers for a cno and bno pair; Form1 shows each one in its own text
         /// object. Nothing here checks how total relates to the other five, because each value
         /// comes straight from its own output.
         /// </summary>
         public void GetPjStatistics(int cno,int bno,out int first, out int second, out int third, out int forth, out int fifth, out int total)
         {
             Mydatabase DB = new Mydatabase();
             string sql;
             // With cno 3 and bno 12, the text reads "exec proc_PjStatistics 3,12,@first
             // output,...,@total output".
             sql = string.Format("exec proc_PjStatistics "+ cno+ ","+bno+",@first output,@second output,@third output,@forth output,@fifth output,@total output");
             SqlCommand mysqlcmd = DB.GetProcCommand(sql);
             mysqlcmd.Parameters.Add(new SqlParameter("@first", SqlDbType.Int));
             mysqlcmd.Parameters.Add(new SqlParameter("@second", SqlDbType.Int));
             mysqlcmd.Parameters.Add(new SqlParameter("@third", SqlDbType.Int));
             mysqlcmd.Parameters.Add(new SqlParameter("@forth", SqlDbType.Int));
             mysqlcmd.Parameters.Add(new SqlParameter("@fifth", SqlDbType.Int));
             mysqlcmd.Parameters.Add(new SqlParameter("@total", SqlDbType.Int));
             mysqlcmd.Parameters["@first"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@second"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@third"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@forth"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@fifth"].Direction = ParameterDirection.Output;
             mysqlcmd.Parameters["@total"].Direction = ParameterDirection.Output;
             try
             {
                 // Each read is Convert.ToInt32 applied to an Int output, so no narrowing happens
                 // here, unlike GetCoursecheck. A NULL output throws InvalidCastException.
                 mysqlcmd.ExecuteNonQuery();
                 first = Convert.ToInt32(mysqlcmd.Parameters["@first"].Value);
                 second = Convert.ToInt32(mysqlcmd.Parameters["@second"].Value);
                 third = Convert.ToInt32(mysqlcmd.Parameters["@third"].Value);
                 forth = Convert.ToInt32(mysqlcmd.Parameters["@forth"].Value);
                 fifth = Convert.ToInt32(mysqlcmd.Parameters["@fifth"].Value);
                 total = Convert.ToInt32(mysqlcmd.Parameters["@total"].Value);
             }
             finally
             {
                 DB.close();
             }
            
         }
    }
}
