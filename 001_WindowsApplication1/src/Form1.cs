/*
 * Builds a Crystal Reports view for one cno and bno pair. The constructor gathers values through
 * three Buessiness calls and writes them into named text objects of a report file loaded from the
 * working directory. It then binds student rows from the sc table as the report's data and hands
 * the document to the viewer. Any failure along the way disposes the form and passes the exception
 * on to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
namespace WindowsApplication1
{
    public partial class Form1 : System.Windows.Forms.Form
    {   
        /// <summary>
        /// Used only in the constructor. Each of the three methods called on it creates and closes
        /// its own Mydatabase.
        /// </summary>
        Buessiness business =new Buessiness ();
        /// <summary>
        /// Separate from the helpers inside business. It serves only the GetDataSet query that
        /// supplies the report's rows.
        /// </summary>
        Mydatabase db = new Mydatabase();
        /// <summary>
        /// cno and bno arrive as object and go through Convert.ToInt32 at every use. A boxed int
        /// and a numeric string such as "12" both work, null becomes 0, and text that is not a
        /// number throws FormatException.
        /// </summary>
        public Form1(object cno,object bno)
        {
            InitializeComponent();
            // A failure anywhere below, whether in a lookup, the report load or the query, ends up
            // in the catch.
            try
            {
               //定义变量存储数据
                int   percent_qm, percent_sj, percent_ps;
                //调用GetCoursecheck函数，得到分级考核方式
                business.GetCoursecheck(Convert.ToInt32(cno), Convert.ToInt32(bno), out percent_qm, out percent_sj, out percent_ps);
                // year1, month1 and day1 each feed two text objects below, so each of the three
                // values appears twice in the report.
                int ctime;
                string xqmess, cname, zy, nj, bname, tname, year1, month1, day1, clx_string;
                short clx_num;
                //调用GetPaperMessage的函数，得到试卷控制表中的数据
                business.GetPaperMessage(Convert.ToInt32(cno), Convert.ToInt32(bno), 2, out xqmess, out cname, out zy, out nj, out bname, out tname, out year1, out month1, out day1, out clx_num, out clx_string, out ctime);
                // The report file is located through Environment.CurrentDirectory. That is the
                // process's working directory, which may not be the executable's folder.
                int first, second, third, forth, fifth, total;
                //调用Getpjstatistics函数，得到成绩查询的数据
                business.GetPjStatistics(Convert.ToInt32(cno),Convert.ToInt32(bno), out first, out second, out third, out forth, out fifth, out total);
                // 报表文件的路径
                string reportPath = System.Environment.CurrentDirectory + "\\CrystalReport1.rpt";
                //创建ReportDocument对象
                CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new
                 CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // The report's engine handles and temporary files are released with the form.
                Disposed += delegate { cryRpt.Dispose(); };
                //载入报表文件
                cryRpt.Load(reportPath);
                //赋值在报表的相关控件上
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text_title1"]).Text = xqmess;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text_cname"]).Text = cname;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text3"]).Text = zy;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text5"]).Text = bname;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text_yx"]).Text = first.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text_lh"]).Text = second.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text_zd"]).Text = third.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text_jg"]).Text = forth.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text_nojg"]).Text = fifth.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text_totalnum"]).Text = total.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text19"]).Text = percent_ps.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text21"]).Text = percent_sj.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text25"]).Text = percent_qm.ToString();
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text38"]).Text = year1;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text39"]).Text = month1;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text40"]).Text = day1;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text43"]).Text = year1;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text42"]).Text = month1;
                ((TextObject)cryRpt.ReportDefinition.ReportObjects["Text41"]).Text = day1;
                //读取学生的信息生成dataset组建
                DataSet ds = db.GetDataSet("select snumber,sname,Grade,Grade_ps,Grade_end,Grade_design from sc where cno=" + Convert.ToInt32(cno).ToString() + " and bno=" + Convert.ToInt32(bno).ToString());
                //设定数据源信息
                cryRpt.SetDataSource(ds.Tables [0]);
                //在窗体上面显示
                crystalReportViewer1.ReportSource = cryRpt;
           }
            catch
            {
                // A form that fails to build is disposed here, and with it a report already made.
                Dispose();
                // A bare throw rethrows the same exception with its original stack trace. The code
                // that called new Form1 receives the failure and gets no usable form.
                throw;
            }

            
        }
        }
    }
