using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace GoBang
{
	/// <summary>
	/// 建立服务器：在输入的端口上等待另一个五子棋程序连接，本方执黑棋。
	/// 双方的消息以UTF-8文本传送，每条一行。
	/// </summary>
	public class FrServer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbName;
		public System.Windows.Forms.TextBox tbSName;
		private System.Windows.Forms.Label lbPort;
		private System.Windows.Forms.TextBox tbPort;
		private System.Windows.Forms.Button btnListen;
		private System.Windows.Forms.Label lbState;
		private System.Windows.Forms.TextBox tbSay;
		private System.Windows.Forms.Button btnSend;

		private FrMain frMain;
		private Socket listener;//等待连接的套接字

		public FrServer(FrMain frMain)
		{
			InitializeComponent();
			this.frMain = frMain;
			frMain.FormClosed += new FormClosedEventHandler(this.FrMain_FormClosed);
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lbName = new System.Windows.Forms.Label();
			this.tbSName = new System.Windows.Forms.TextBox();
			this.lbPort = new System.Windows.Forms.Label();
			this.tbPort = new System.Windows.Forms.TextBox();
			this.btnListen = new System.Windows.Forms.Button();
			this.lbState = new System.Windows.Forms.Label();
			this.tbSay = new System.Windows.Forms.TextBox();
			this.btnSend = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbName
			// 
			this.lbName.Location = new System.Drawing.Point(12, 15);
			this.lbName.Name = "lbName";
			this.lbName.Size = new System.Drawing.Size(70, 20);
			this.lbName.TabIndex = 0;
			this.lbName.Text = "玩家名称：";
			// 
			// tbSName
			// 
			this.tbSName.Location = new System.Drawing.Point(88, 12);
			this.tbSName.Name = "tbSName";
			this.tbSName.Size = new System.Drawing.Size(120, 21);
			this.tbSName.TabIndex = 1;
			this.tbSName.Text = "黑棋玩家";
			// 
			// lbPort
			// 
			this.lbPort.Location = new System.Drawing.Point(12, 45);
			this.lbPort.Name = "lbPort";
			this.lbPort.Size = new System.Drawing.Size(70, 20);
			this.lbPort.TabIndex = 2;
			this.lbPort.Text = "端口号：";
			// 
			// tbPort
			// 
			this.tbPort.Location = new System.Drawing.Point(88, 42);
			this.tbPort.Name = "tbPort";
			this.tbPort.Size = new System.Drawing.Size(120, 21);
			this.tbPort.TabIndex = 3;
			this.tbPort.Text = "8000";
			// 
			// btnListen
			// 
			this.btnListen.Location = new System.Drawing.Point(214, 40);
			this.btnListen.Name = "btnListen";
			this.btnListen.Size = new System.Drawing.Size(75, 23);
			this.btnListen.TabIndex = 4;
			this.btnListen.Text = "开始监听";
			this.btnListen.Click += new System.EventHandler(this.btnListen_Click);
			// 
			// lbState
			// 
			this.lbState.Location = new System.Drawing.Point(12, 75);
			this.lbState.Name = "lbState";
			this.lbState.Size = new System.Drawing.Size(277, 20);
			this.lbState.TabIndex = 5;
			this.lbState.Text = "尚未监听";
			// 
			// tbSay
			// 
			this.tbSay.Location = new System.Drawing.Point(12, 102);
			this.tbSay.Name = "tbSay";
			this.tbSay.Size = new System.Drawing.Size(196, 21);
			this.tbSay.TabIndex = 6;
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(214, 100);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(75, 23);
			this.btnSend.TabIndex = 7;
			this.btnSend.Text = "发送";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// FrServer
			// 
			this.AcceptButton = this.btnSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(301, 135);
			this.Controls.Add(this.lbName);
			this.Controls.Add(this.tbSName);
			this.Controls.Add(this.lbPort);
			this.Controls.Add(this.tbPort);
			this.Controls.Add(this.btnListen);
			this.Controls.Add(this.lbState);
			this.Controls.Add(this.tbSay);
			this.Controls.Add(this.btnSend);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FrServer";
			this.Text = "建立服务器";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		//开始监听
		private void btnListen_Click(object sender, System.EventArgs e)
		{
			if(listener != null)
				return;
			try
			{
				listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				listener.Bind(new IPEndPoint(IPAddress.Any, int.Parse(tbPort.Text)));
				listener.Listen(1);
			}
			catch(Exception ex)
			{
				listener = null;
				MessageBox.Show(this,"无法在该端口监听：" + ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			lbState.Text = "等待对方连接……";
			Thread thread = new Thread(new ThreadStart(this.Accept));
			thread.IsBackground = true;
			thread.Start();
		}

		//等待客户端连接，连接后本方执黑棋，由客户端先下
		private void Accept()
		{
			Socket sock;
			try
			{
				sock = listener.Accept();
			}
			catch(Exception)
			{
				return;
			}
			frMain.Invoke(new MethodInvoker(delegate
			{
				frMain.Sock1 = sock;
				frMain.contet = true;
				frMain.player1 = false;
				frMain.player2 = true;
				frMain.begin = false;
				frMain.lbPlay1.Text = tbSName.Text;
				lbState.Text = "已连接，等待白棋先下";
				getin("ming;" + tbSName.Text);
			}));
			Receive(frMain, sock);
		}

		//向客户端发送消息
		public void getin(string gin)
		{
			if(frMain.Sock1 != null && frMain.Sock1.Connected)
				frMain.Sock1.Send(Encoding.UTF8.GetBytes(gin + "\n"));
		}

		//发送聊天内容
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			string say = tbSName.Text + "：" + tbSay.Text;
			frMain.tbChat.AppendText(say + "\r\n");
			getin("liao;" + say);
			tbSay.Text = "";
		}

		private void FrMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(listener != null)
				listener.Close();
			if(frMain.Sock1 != null)
				frMain.Sock1.Close();
		}

		//接收对方的消息（服务端与客户端共用），逐行交给主窗体处理
		public static void Receive(FrMain frMain, Socket sock)
		{
			byte[] buffer = new byte[1024];
			char[] chars = new char[1024];
			Decoder decoder = Encoding.UTF8.GetDecoder();
			string rest = "";
			while(true)
			{
				int len;
				try
				{
					len = sock.Receive(buffer);
				}
				catch(Exception)
				{
					len = 0;
				}
				if(len == 0)
					break;
				rest += new string(chars, 0, decoder.GetChars(buffer, 0, len, chars, 0));
				int end;
				while((end = rest.IndexOf('\n')) >= 0)
				{
					string msg = rest.Substring(0, end);
					rest = rest.Substring(end + 1);
					try
					{
						frMain.Invoke(new MethodInvoker(delegate { Deal(frMain, msg); }));
					}
					catch(InvalidOperationException)
					{
						return;
					}
				}
			}
		}

		//处理对方发来的一条消息
		public static void Deal(FrMain frMain, string msg)
		{
			string tag = msg.Split(';')[0];
			string body = msg.Substring(msg.IndexOf(';') + 1);
			if(tag == "bai" || tag == "hei")//对方落子
			{
				string[] xy = body.Split(',');
				frMain.wpx = int.Parse(xy[0]);
				frMain.wpy = int.Parse(xy[1]);
				if(tag == "bai")
				{
					frMain.per = 0;
					frMain.lbPState2.Text = "X" + frMain.wpx + " Y" + frMain.wpy;
					frMain.lbWait.Text = "等待黑棋";
					frMain.tbRecord.Text = frMain.tbRecord.Text + "白棋:X" + frMain.wpx + "Y" + frMain.wpy + "\r\n";
					if(frMain.lbFristName.Text == "白棋")
						frMain.huihe ++;
				}
				else
				{
					frMain.per = 1;
					frMain.lbPState1.Text = "X" + frMain.wpx + " Y" + frMain.wpy;
					frMain.lbWait.Text = "等待白棋";
					frMain.tbRecord.Text = frMain.tbRecord.Text + "黑棋:X" + frMain.wpx + "Y" + frMain.wpy + "\r\n";
					if(frMain.lbFristName.Text == "黑棋")
						frMain.huihe ++;
				}
				frMain.begin = true;
				frMain.paintdown();
			}
			else if(tag == "xia0" || tag == "xia1")//对方先手
			{
				frMain.lbFristName.Text = (tag == "xia0") ? "白棋" : "黑棋";
				frMain.huihe ++;
				frMain.lbCountNum.Text = "" + frMain.huihe;
			}
			else if((tag == "in0" || tag == "in1" || tag == "now") && frMain.over == false)//对方判出胜负
			{
				frMain.over = true;
				if(tag == "in0")
				{
					frMain.win0 = true;
					frMain.lbWinner.Text = frMain.lbPlay2.Text;
					MessageBox.Show(frMain,"白棋获胜！选择网络菜单重新开始，ESC离开游戏。","网络对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else if(tag == "in1")
				{
					frMain.win1 = true;
					frMain.lbWinner.Text = frMain.lbPlay1.Text;
					MessageBox.Show(frMain,"黑棋获胜！选择网络菜单重新开始，ESC离开游戏。","网络对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else
				{
					frMain.nowin = true;
					frMain.lbWinner.Text = frMain.hem ? frMain.frServer.tbSName.Text : frMain.frClient.tbCName.Text;
					MessageBox.Show(frMain,"不分胜负！选择网络菜单重新开始，ESC离开游戏。","网络对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			else if(tag == "gin")//对方重新开始，客户端先下
			{
				frMain.KongJianName();
				frMain.begin = frMain.pat;
				frMain.paintdown();
			}
			else if(tag == "ming")//对方的名称
			{
				if(frMain.hem == true)
					frMain.lbPlay2.Text = body;
				else
					frMain.lbPlay1.Text = body;
			}
			else if(tag == "liao")//聊天
			{
				frMain.tbChat.AppendText(body + "\r\n");
			}
		}
	}
}
