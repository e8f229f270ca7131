using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace GoBang
{
	/// <summary>
	/// 请求连接：连接到输入的主机与端口上的五子棋服务器，本方执白棋先下。
	/// </summary>
	public class FrClient : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbName;
		public System.Windows.Forms.TextBox tbCName;
		private System.Windows.Forms.Label lbHost;
		private System.Windows.Forms.TextBox tbHost;
		private System.Windows.Forms.Label lbPort;
		private System.Windows.Forms.TextBox tbPort;
		private System.Windows.Forms.Button btnConnect;
		private System.Windows.Forms.Label lbState;
		private System.Windows.Forms.TextBox tbSay;
		private System.Windows.Forms.Button btnSend;

		private FrMain frMain;

		public FrClient(FrMain frMain)
		{
			InitializeComponent();
			this.frMain = frMain;
			frMain.FormClosed += new FormClosedEventHandler(this.FrMain_FormClosed);
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lbName = new System.Windows.Forms.Label();
			this.tbCName = new System.Windows.Forms.TextBox();
			this.lbHost = new System.Windows.Forms.Label();
			this.tbHost = new System.Windows.Forms.TextBox();
			this.lbPort = new System.Windows.Forms.Label();
			this.tbPort = new System.Windows.Forms.TextBox();
			this.btnConnect = new System.Windows.Forms.Button();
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
			// tbCName
			// 
			this.tbCName.Location = new System.Drawing.Point(88, 12);
			this.tbCName.Name = "tbCName";
			this.tbCName.Size = new System.Drawing.Size(120, 21);
			this.tbCName.TabIndex = 1;
			this.tbCName.Text = "白棋玩家";
			// 
			// lbHost
			// 
			this.lbHost.Location = new System.Drawing.Point(12, 45);
			this.lbHost.Name = "lbHost";
			this.lbHost.Size = new System.Drawing.Size(70, 20);
			this.lbHost.TabIndex = 2;
			this.lbHost.Text = "服务器地址：";
			// 
			// tbHost
			// 
			this.tbHost.Location = new System.Drawing.Point(88, 42);
			this.tbHost.Name = "tbHost";
			this.tbHost.Size = new System.Drawing.Size(120, 21);
			this.tbHost.TabIndex = 3;
			this.tbHost.Text = "127.0.0.1";
			// 
			// lbPort
			// 
			this.lbPort.Location = new System.Drawing.Point(12, 75);
			this.lbPort.Name = "lbPort";
			this.lbPort.Size = new System.Drawing.Size(70, 20);
			this.lbPort.TabIndex = 4;
			this.lbPort.Text = "端口号：";
			// 
			// tbPort
			// 
			this.tbPort.Location = new System.Drawing.Point(88, 72);
			this.tbPort.Name = "tbPort";
			this.tbPort.Size = new System.Drawing.Size(120, 21);
			this.tbPort.TabIndex = 5;
			this.tbPort.Text = "8000";
			// 
			// btnConnect
			// 
			this.btnConnect.Location = new System.Drawing.Point(214, 70);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new System.Drawing.Size(75, 23);
			this.btnConnect.TabIndex = 6;
			this.btnConnect.Text = "连接";
			this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
			// 
			// lbState
			// 
			this.lbState.Location = new System.Drawing.Point(12, 105);
			this.lbState.Name = "lbState";
			this.lbState.Size = new System.Drawing.Size(277, 20);
			this.lbState.TabIndex = 7;
			this.lbState.Text = "尚未连接";
			// 
			// tbSay
			// 
			this.tbSay.Location = new System.Drawing.Point(12, 132);
			this.tbSay.Name = "tbSay";
			this.tbSay.Size = new System.Drawing.Size(196, 21);
			this.tbSay.TabIndex = 8;
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(214, 130);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(75, 23);
			this.btnSend.TabIndex = 9;
			this.btnSend.Text = "发送";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// FrClient
			// 
			this.AcceptButton = this.btnSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(301, 165);
			this.Controls.Add(this.lbName);
			this.Controls.Add(this.tbCName);
			this.Controls.Add(this.lbHost);
			this.Controls.Add(this.tbHost);
			this.Controls.Add(this.lbPort);
			this.Controls.Add(this.tbPort);
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.lbState);
			this.Controls.Add(this.tbSay);
			this.Controls.Add(this.btnSend);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FrClient";
			this.Text = "请求连接";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		//连接服务器，连接后本方执白棋先下
		private void btnConnect_Click(object sender, System.EventArgs e)
		{
			if(frMain.Sock2 != null)
				return;
			Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				sock.Connect(tbHost.Text, int.Parse(tbPort.Text));
			}
			catch(Exception ex)
			{
				sock.Close();
				MessageBox.Show(this,"无法连接服务器：" + ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			frMain.Sock2 = sock;
			frMain.contet = true;
			frMain.player1 = true;
			frMain.player2 = false;
			frMain.begin = true;
			frMain.lbPlay2.Text = tbCName.Text;
			lbState.Text = "已连接，请白棋先下";
			getin1("ming;" + tbCName.Text);
			Thread thread = new Thread(delegate() { FrServer.Receive(frMain, sock); });
			thread.IsBackground = true;
			thread.Start();
		}

		//向服务器发送消息
		public void getin1(string gin)
		{
			if(frMain.Sock2 != null && frMain.Sock2.Connected)
				frMain.Sock2.Send(Encoding.UTF8.GetBytes(gin + "\n"));
		}

		//发送聊天内容
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			string say = tbCName.Text + "：" + tbSay.Text;
			frMain.tbChat.AppendText(say + "\r\n");
			getin1("liao;" + say);
			tbSay.Text = "";
		}

		private void FrMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(frMain.Sock2 != null)
				frMain.Sock2.Close();
		}
	}
}
