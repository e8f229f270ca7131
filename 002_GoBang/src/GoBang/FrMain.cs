/*
 * Runs a 15 by 15 five-in-a-row game in one form, for play against the computer, for two players
 * at one screen, or over a network through FrServer and FrClient. Board state lives in
 * shifouxiazi. Each of the 572 possible five-cell lines has a counter per colour in ifwin; it
 * reads 5 on a win and is set to 7 once the other colour blocks that line. A click runs MouseDown,
 * then NotNetGame or NetGame to place a stone and update the counters, then a scan of ifwin for 5,
 * then paintdown1, whose call to paint may make the computer's reply and scan again. Every move
 * path must update shifouxiazi, the stone tallies, ifwin and both line tables together.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GoBang
{
	public class FrMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox gbPalyMess;
		private System.Windows.Forms.GroupBox gbRecord;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label lbPState1;
		public System.Windows.Forms.Label lbPState2;
		public System.Windows.Forms.Label lbWait;
		public System.Windows.Forms.Label lbPlay1;
		public System.Windows.Forms.Label lbPlay2;
		private System.Windows.Forms.Label lbCount;
		public System.Windows.Forms.Label lbCountNum;
		private System.Windows.Forms.Label lbFrist;
		private System.Windows.Forms.Label lbWin;
		public System.Windows.Forms.Label lbFristName;
		public System.Windows.Forms.Label lbWinner;
		private System.Windows.Forms.PictureBox picbPlay1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox picbPlay11;
		private System.Windows.Forms.PictureBox pictureBox4;
		public System.Windows.Forms.TextBox tbRecord;
		public System.Windows.Forms.TextBox tbChat;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.MenuStrip menusPC;
		private System.Windows.Forms.ToolStripMenuItem tsmPCGame;
		private System.Windows.Forms.ToolStripMenuItem tsmNet;
		private System.Windows.Forms.ToolStripMenuItem tsmHelp;
		private System.Windows.Forms.ToolStripMenuItem tsmiStart;
		private System.Windows.Forms.ToolStripMenuItem tsmiClose;
		private System.Windows.Forms.ToolStripMenuItem tsmiPvC;
		private System.Windows.Forms.ToolStripMenuItem tsmiPvP;
		private System.Windows.Forms.ToolStripMenuItem tsmiServer;
		private System.Windows.Forms.ToolStripMenuItem tsmiClient;
		private System.Windows.Forms.ToolStripMenuItem tsmiRestart;
		private System.Windows.Forms.ToolStripMenuItem tsmiExplain;
		private System.Windows.Forms.ToolStripMenuItem tsmChangeSkin;
		private System.Windows.Forms.ToolStripMenuItem tsmDefault;
		private System.Windows.Forms.ToolStripMenuItem tsmAppleStyle;
		private System.Windows.Forms.ToolStripMenuItem tsmWaveColor;
		private System.Windows.Forms.ToolStripMenuItem tsmMSN;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lbWinScores;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Round number shown in lbCountNum. It rises only when the colour named in lbFristName
		/// moves: in a game where white moves first it becomes 1 on white's first stone, stays 1
		/// after black replies, and becomes 2 on white's second stone.
		/// </summary>
		public int huihe = 0;

		/// <summary>
		/// Last pointer position stored by FrMain_MouseMove; the move methods read these rather
		/// than the click's own coordinates.
		/// </summary>
		int x;
		int y;
		/// <summary>
		/// Best cell found so far for each side while computerdown scans; lines1max and lines2max
		/// hold the matching scores and are reset to 0 after every computer move so the next scan
		/// starts from zero.
		/// </summary>
		int l1max_x;
		int l1max_y;
		int l2max_x;
		int l2max_y;
		int lines2max;
		int lines1max;
		/// <summary>
		/// Target cell indexes, written by the move methods and by FrMain_MouseMove.
		/// </summary>
		int m;
		int k;
		int n;
		/// <summary>
		/// i, j and k are fields shared by every loop in the class, so a loop must not call a
		/// method that loops over them.
		/// </summary>
		int i;
		int j;
		/// <summary>
		/// Stones placed by white and black; when one tally reaches 113 and the other 112, all 225
		/// cells are full and the game is a draw.
		/// </summary>
		int player1sum;
		int player2sum;
		/// <summary>
		/// Next line index for WinMethod, which needs it at 0 on entry and leaves it at 572.
		/// </summary>
		int count;

		private int[,] shifouxiazi = new Int32[15,15];//标志该点是否已经有棋子了，0为白类（对方），1为黑类（己方），2为空地
		/// <summary>
		/// Per-cell scores from computerdown, summed by GetScore when a game is won.
		/// </summary>
		private int[,] player2lines = new Int32[15,15];//showed the 2nd player's win list
		private int[,] player1lines = new Int32[15,15];//showed the 1st player's win list
		/// <summary>
		/// An entry [x, y, line] is true when cell (x, y) lies on that line, unless the other
		/// colour has since put a stone on that cell.
		/// </summary>
		private bool[,,]tableplayer1 = new bool [15,15,572];//装载一方能获胜的情况
		private bool[,,]tableplayer2 = new bool [15,15,572];//装载另一方能获胜的情况
		/// <summary>
		/// Row 0 is white and row 1 is black; the value 7 marks a line the other colour has
		/// entered, and the increments skip it so it can never reach 5.
		/// </summary>
		private int[,] ifwin = new Int32[2,572];//装载最终获胜情况，每一组计数5次则获胜
		

        /// <summary>
        /// PvC has both flags false, PvP has nplayers true, and network play has wplayers true with
        /// nplayers false.
        /// </summary>
        public bool nplayers = false;//是否是PvP模式,模式切换开关
		public bool wplayers = false;//是否是网络对战模式

		/// <summary>
		/// win0 means white made five and win1 means black did; nowin is a full-board draw, and
		/// over blocks further moves in all of these cases.
		/// </summary>
		public bool win0;
		public bool win1;
		public bool nowin;
		public bool over;

		/// <summary>
		/// player1 is the white side and player2 the black side; in PvC the computer plays black.
		/// </summary>
		public bool player1 = false;//轮到谁下
		public bool player2 = false;

		/// <summary>
		/// When per is 0 or 1, every paint call writes that colour at (wpx, wpy) on the board;
		/// KongJianName sets per back to 2, which turns this off.
		/// </summary>
		public int wpx;
		public int wpy;
		public int per = 2;//记录落子类型

		public bool start;//记录第一个落子
		/// <summary>
		/// In network play NetGame accepts a click only while this is true, and it clears this
		/// after sending the move.
		/// </summary>
		public bool begin=false;//记录是否允许下子

		public FrServer frServer;
		public FrClient frClient;

		public bool contet;//记录是否建立连接
		/// <summary>
		/// contet0 is set once the server menu has been used and contet1 once the client menu has;
		/// each one blocks the other menu.
		/// </summary>
		public bool contet0;//记录是否已打开服务器
		public bool contet1;

		public string gin;//记录总状态
		public bool hem;//记录服务端状态
		public bool pat;//记录客户端状态

		public System.Net.Sockets.Socket Sock1;//记录连接的客户端
		public System.Net.Sockets.Socket Sock2;//记录连接的客户端

		/// <summary>
		/// Loaded from the working directory while the form is constructed; Image.FromFile throws
		/// if a file is missing, so the form cannot be built without these files.
		/// </summary>
		private System.Drawing.Image map = System.Drawing.Image.FromFile("3.jpg");//棋盘背景图
		private System.Drawing.Image hei = System.Drawing.Image.FromFile("black.gif");//下棋子的图形
		private System.Drawing.Image bai = System.Drawing.Image.FromFile("white.gif");

		/// <summary>
		/// Replaced on every paint call, and the old one is disposed first.
		/// </summary>
		private System.Drawing.Graphics graphics;

		/// <summary>
		/// TickCount taken at load, from which timer1_Tick shows the elapsed time.
		/// </summary>
		private int computertime = 0;

        /// <summary>
        /// Sums of the scoring boards, set by GetScore when a win is found.
        /// </summary>
        private int score1 = 0;//记录玩家1的分数
        private int score2 = 0;//记录玩家2的分数

		public FrMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// Designer-built layout. The top-left area is left bare for paint to draw the board on,
		/// and the right-hand column holds the player panel, chat and move history. It also wires
		/// the form's Load, Paint, mouse and key events, and starts timer1 at its default interval.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrMain));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lbWait = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lbPState2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lbPState1 = new System.Windows.Forms.Label();
			this.picbPlay1 = new System.Windows.Forms.PictureBox();
			this.gbRecord = new System.Windows.Forms.GroupBox();
			this.tbRecord = new System.Windows.Forms.TextBox();
			this.tbChat = new System.Windows.Forms.TextBox();
			this.gbPalyMess = new System.Windows.Forms.GroupBox();
			this.lbWinScores = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lbWinner = new System.Windows.Forms.Label();
			this.lbFristName = new System.Windows.Forms.Label();
			this.lbWin = new System.Windows.Forms.Label();
			this.lbFrist = new System.Windows.Forms.Label();
			this.lbCountNum = new System.Windows.Forms.Label();
			this.lbCount = new System.Windows.Forms.Label();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.lbPlay2 = new System.Windows.Forms.Label();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.lbPlay1 = new System.Windows.Forms.Label();
			this.picbPlay11 = new System.Windows.Forms.PictureBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.menusPC = new System.Windows.Forms.MenuStrip();
			this.tsmPCGame = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiStart = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiClose = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPvC = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPvP = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmNet = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiServer = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiClient = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiRestart = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmChangeSkin = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmDefault = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmAppleStyle = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmWaveColor = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmMSN = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiExplain = new System.Windows.Forms.ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picbPlay1)).BeginInit();
			this.gbRecord.SuspendLayout();
			this.gbPalyMess.SuspendLayout();
			this.groupBox8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.groupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picbPlay11)).BeginInit();
			this.groupBox5.SuspendLayout();
			this.menusPC.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.lbWait);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.pictureBox2);
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.picbPlay1);
			this.groupBox1.Font = new System.Drawing.Font("STCaiyun", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.groupBox1.ForeColor = System.Drawing.Color.DarkGreen;
			this.groupBox1.Location = new System.Drawing.Point(8, 611);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(448, 72);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "棋子信息";
			// 
			// lbWait
			// 
			this.lbWait.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lbWait.Font = new System.Drawing.Font("FZShuTi", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbWait.ForeColor = System.Drawing.Color.Red;
			this.lbWait.Location = new System.Drawing.Point(5, 36);
			this.lbWait.Name = "lbWait";
			this.lbWait.Size = new System.Drawing.Size(95, 20);
			this.lbWait.TabIndex = 0;
			this.lbWait.Text = "先手未定";
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label1.Font = new System.Drawing.Font("STXingkai", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(252, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 30);
			this.label1.TabIndex = 4;
			this.label1.Text = "VS";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
			this.pictureBox2.Location = new System.Drawing.Point(404, 24);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(40, 40);
			this.pictureBox2.TabIndex = 3;
			this.pictureBox2.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.groupBox3.Controls.Add(this.lbPState2);
			this.groupBox3.Font = new System.Drawing.Font("STXinwei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.groupBox3.ForeColor = System.Drawing.Color.Maroon;
			this.groupBox3.Location = new System.Drawing.Point(300, 16);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(100, 50);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "落子位置";
			// 
			// lbPState2
			// 
			this.lbPState2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lbPState2.Font = new System.Drawing.Font("STCaiyun", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbPState2.ForeColor = System.Drawing.Color.Red;
			this.lbPState2.Location = new System.Drawing.Point(15, 20);
			this.lbPState2.Name = "lbPState2";
			this.lbPState2.Size = new System.Drawing.Size(80, 20);
			this.lbPState2.TabIndex = 1;
			this.lbPState2.Text = "待定";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.groupBox2.Controls.Add(this.lbPState1);
			this.groupBox2.Font = new System.Drawing.Font("STXinwei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.groupBox2.ForeColor = System.Drawing.Color.Maroon;
			this.groupBox2.Location = new System.Drawing.Point(145, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(100, 50);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "落子位置";
			// 
			// lbPState1
			// 
			this.lbPState1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lbPState1.Font = new System.Drawing.Font("STCaiyun", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbPState1.ForeColor = System.Drawing.Color.Red;
			this.lbPState1.Location = new System.Drawing.Point(15, 20);
			this.lbPState1.Name = "lbPState1";
			this.lbPState1.Size = new System.Drawing.Size(80, 20);
			this.lbPState1.TabIndex = 0;
			this.lbPState1.Text = "待定";
			// 
			// picbPlay1
			// 
			this.picbPlay1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.picbPlay1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbPlay1.BackgroundImage")));
			this.picbPlay1.Location = new System.Drawing.Point(102, 26);
			this.picbPlay1.Name = "picbPlay1";
			this.picbPlay1.Size = new System.Drawing.Size(40, 40);
			this.picbPlay1.TabIndex = 0;
			this.picbPlay1.TabStop = false;
			// 
			// gbRecord
			// 
			this.gbRecord.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.gbRecord.Controls.Add(this.tbRecord);
			this.gbRecord.Font = new System.Drawing.Font("STCaiyun", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.gbRecord.ForeColor = System.Drawing.Color.Maroon;
			this.gbRecord.Location = new System.Drawing.Point(612, 491);
			this.gbRecord.Name = "gbRecord";
			this.gbRecord.Size = new System.Drawing.Size(132, 114);
			this.gbRecord.TabIndex = 3;
			this.gbRecord.TabStop = false;
			this.gbRecord.Text = " 历史记录";
			// 
			// tbRecord
			// 
			this.tbRecord.AcceptsReturn = true;
			this.tbRecord.BackColor = System.Drawing.Color.White;
			this.tbRecord.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
			this.tbRecord.Font = new System.Drawing.Font("LiSu", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.tbRecord.ForeColor = System.Drawing.Color.IndianRed;
			this.tbRecord.Location = new System.Drawing.Point(8, 24);
			this.tbRecord.Multiline = true;
			this.tbRecord.Name = "tbRecord";
			this.tbRecord.ReadOnly = true;
			this.tbRecord.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbRecord.Size = new System.Drawing.Size(116, 84);
			this.tbRecord.TabIndex = 0;
			// 
			// tbChat
			// 
			this.tbChat.AcceptsReturn = true;
			this.tbChat.BackColor = System.Drawing.Color.White;
			this.tbChat.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.tbChat.ForeColor = System.Drawing.Color.Black;
			this.tbChat.Location = new System.Drawing.Point(9, 22);
			this.tbChat.Multiline = true;
			this.tbChat.Name = "tbChat";
			this.tbChat.ReadOnly = true;
			this.tbChat.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbChat.Size = new System.Drawing.Size(122, 154);
			this.tbChat.TabIndex = 4;
			// 
			// gbPalyMess
			// 
			this.gbPalyMess.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.gbPalyMess.Controls.Add(this.lbWinScores);
			this.gbPalyMess.Controls.Add(this.label6);
			this.gbPalyMess.Controls.Add(this.lbWinner);
			this.gbPalyMess.Controls.Add(this.lbFristName);
			this.gbPalyMess.Controls.Add(this.lbWin);
			this.gbPalyMess.Controls.Add(this.lbFrist);
			this.gbPalyMess.Controls.Add(this.lbCountNum);
			this.gbPalyMess.Controls.Add(this.lbCount);
			this.gbPalyMess.Controls.Add(this.groupBox8);
			this.gbPalyMess.Controls.Add(this.groupBox7);
			this.gbPalyMess.Font = new System.Drawing.Font("STCaiyun", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.gbPalyMess.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
			this.gbPalyMess.Location = new System.Drawing.Point(608, 27);
			this.gbPalyMess.Name = "gbPalyMess";
			this.gbPalyMess.Size = new System.Drawing.Size(136, 268);
			this.gbPalyMess.TabIndex = 6;
			this.gbPalyMess.TabStop = false;
			this.gbPalyMess.Text = "玩家信息";
			// 
			// lbWinScores
			// 
			this.lbWinScores.AutoSize = true;
			this.lbWinScores.Font = new System.Drawing.Font("STXingkai", 14.25F);
			this.lbWinScores.ForeColor = System.Drawing.Color.Red;
			this.lbWinScores.Location = new System.Drawing.Point(53, 233);
			this.lbWinScores.Name = "lbWinScores";
			this.lbWinScores.Size = new System.Drawing.Size(47, 19);
			this.lbWinScores.TabIndex = 9;
			this.lbWinScores.Text = "待定";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("STXingkai", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label6.ForeColor = System.Drawing.Color.Maroon;
			this.label6.Location = new System.Drawing.Point(3, 214);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 19);
			this.label6.TabIndex = 8;
			this.label6.Text = "赢家分数：";
			// 
			// lbWinner
			// 
			this.lbWinner.Font = new System.Drawing.Font("STXingkai", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbWinner.ForeColor = System.Drawing.Color.Red;
			this.lbWinner.Location = new System.Drawing.Point(72, 187);
			this.lbWinner.Name = "lbWinner";
			this.lbWinner.Size = new System.Drawing.Size(60, 23);
			this.lbWinner.TabIndex = 7;
			this.lbWinner.Text = "待定";
			// 
			// lbFristName
			// 
			this.lbFristName.Font = new System.Drawing.Font("STXingkai", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbFristName.ForeColor = System.Drawing.Color.Red;
			this.lbFristName.Location = new System.Drawing.Point(72, 166);
			this.lbFristName.Name = "lbFristName";
			this.lbFristName.Size = new System.Drawing.Size(60, 23);
			this.lbFristName.TabIndex = 6;
			this.lbFristName.Text = "待定";
			// 
			// lbWin
			// 
			this.lbWin.Font = new System.Drawing.Font("STXingkai", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbWin.ForeColor = System.Drawing.Color.Maroon;
			this.lbWin.Location = new System.Drawing.Point(5, 186);
			this.lbWin.Name = "lbWin";
			this.lbWin.Size = new System.Drawing.Size(88, 23);
			this.lbWin.TabIndex = 5;
			this.lbWin.Text = "胜利者：";
			// 
			// lbFrist
			// 
			this.lbFrist.Font = new System.Drawing.Font("STXingkai", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbFrist.ForeColor = System.Drawing.Color.Maroon;
			this.lbFrist.Location = new System.Drawing.Point(8, 166);
			this.lbFrist.Name = "lbFrist";
			this.lbFrist.Size = new System.Drawing.Size(72, 23);
			this.lbFrist.TabIndex = 4;
			this.lbFrist.Text = "先手：";
			// 
			// lbCountNum
			// 
			this.lbCountNum.Font = new System.Drawing.Font("STXingkai", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbCountNum.ForeColor = System.Drawing.Color.Red;
			this.lbCountNum.Location = new System.Drawing.Point(88, 143);
			this.lbCountNum.Name = "lbCountNum";
			this.lbCountNum.Size = new System.Drawing.Size(40, 24);
			this.lbCountNum.TabIndex = 3;
			this.lbCountNum.Text = "0";
			// 
			// lbCount
			// 
			this.lbCount.Font = new System.Drawing.Font("STXingkai", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbCount.ForeColor = System.Drawing.Color.Maroon;
			this.lbCount.Location = new System.Drawing.Point(7, 146);
			this.lbCount.Name = "lbCount";
			this.lbCount.Size = new System.Drawing.Size(88, 24);
			this.lbCount.TabIndex = 2;
			this.lbCount.Text = "回合数：";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.lbPlay2);
			this.groupBox8.Controls.Add(this.pictureBox4);
			this.groupBox8.Location = new System.Drawing.Point(8, 80);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(120, 60);
			this.groupBox8.TabIndex = 1;
			this.groupBox8.TabStop = false;
			// 
			// lbPlay2
			// 
			this.lbPlay2.Font = new System.Drawing.Font("STCaiyun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbPlay2.ForeColor = System.Drawing.Color.DarkBlue;
			this.lbPlay2.Location = new System.Drawing.Point(54, 23);
			this.lbPlay2.Name = "lbPlay2";
			this.lbPlay2.Size = new System.Drawing.Size(72, 16);
			this.lbPlay2.TabIndex = 2;
			this.lbPlay2.Text = "待定";
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox4.BackgroundImage")));
			this.pictureBox4.Location = new System.Drawing.Point(8, 16);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(40, 40);
			this.pictureBox4.TabIndex = 1;
			this.pictureBox4.TabStop = false;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.lbPlay1);
			this.groupBox7.Controls.Add(this.picbPlay11);
			this.groupBox7.Location = new System.Drawing.Point(8, 18);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(120, 56);
			this.groupBox7.TabIndex = 0;
			this.groupBox7.TabStop = false;
			// 
			// lbPlay1
			// 
			this.lbPlay1.Font = new System.Drawing.Font("STCaiyun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbPlay1.ForeColor = System.Drawing.Color.Black;
			this.lbPlay1.Location = new System.Drawing.Point(54, 23);
			this.lbPlay1.Name = "lbPlay1";
			this.lbPlay1.Size = new System.Drawing.Size(72, 16);
			this.lbPlay1.TabIndex = 2;
			this.lbPlay1.Text = "待定";
			// 
			// picbPlay11
			// 
			this.picbPlay11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbPlay11.BackgroundImage")));
			this.picbPlay11.Location = new System.Drawing.Point(8, 13);
			this.picbPlay11.Name = "picbPlay11";
			this.picbPlay11.Size = new System.Drawing.Size(40, 40);
			this.picbPlay11.TabIndex = 1;
			this.picbPlay11.TabStop = false;
			// 
			// groupBox5
			// 
			this.groupBox5.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.groupBox5.Controls.Add(this.tbChat);
			this.groupBox5.Font = new System.Drawing.Font("STCaiyun", 14.25F);
			this.groupBox5.Location = new System.Drawing.Point(608, 301);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(136, 184);
			this.groupBox5.TabIndex = 7;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "聊天窗口";
			// 
			// menusPC
			// 
			this.menusPC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsmPCGame,
				this.tsmNet,
				this.tsmChangeSkin,
				this.tsmHelp});
			this.menusPC.Location = new System.Drawing.Point(0, 0);
			this.menusPC.Name = "menusPC";
			this.menusPC.Size = new System.Drawing.Size(750, 25);
			this.menusPC.TabIndex = 8;
			this.menusPC.Text = "menuStrip1";
			// 
			// tsmPCGame
			// 
			this.tsmPCGame.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsmiStart,
				this.tsmiPvC,
				this.tsmiPvP,
				this.tsmiClose});
			this.tsmPCGame.Name = "tsmPCGame";
			this.tsmPCGame.Size = new System.Drawing.Size(68, 21);
			this.tsmPCGame.Text = "单机游戏";
			// 
			// tsmiStart
			// 
			this.tsmiStart.Name = "tsmiStart";
			this.tsmiStart.Size = new System.Drawing.Size(151, 22);
			this.tsmiStart.Text = "开始游戏(F1)";
			this.tsmiStart.Click += new System.EventHandler(this.tsmiStart_Click);
			// 
			// tsmiPvC
			// 
			this.tsmiPvC.Name = "tsmiPvC";
			this.tsmiPvC.Size = new System.Drawing.Size(151, 22);
			this.tsmiPvC.Text = "人机对战";
			this.tsmiPvC.Click += new System.EventHandler(this.tsmiPvC_Click);
			// 
			// tsmiPvP
			// 
			this.tsmiPvP.Name = "tsmiPvP";
			this.tsmiPvP.Size = new System.Drawing.Size(151, 22);
			this.tsmiPvP.Text = "双人对战";
			this.tsmiPvP.Click += new System.EventHandler(this.tsmiPvP_Click);
			// 
			// tsmiClose
			// 
			this.tsmiClose.Name = "tsmiClose";
			this.tsmiClose.Size = new System.Drawing.Size(151, 22);
			this.tsmiClose.Text = "退出游戏(Esc)";
			this.tsmiClose.Click += new System.EventHandler(this.tsmiClose_Click);
			// 
			// tsmNet
			// 
			this.tsmNet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsmiServer,
				this.tsmiClient,
				this.tsmiRestart});
			this.tsmNet.Name = "tsmNet";
			this.tsmNet.Size = new System.Drawing.Size(68, 21);
			this.tsmNet.Text = "网络对战";
			// 
			// tsmiServer
			// 
			this.tsmiServer.Name = "tsmiServer";
			this.tsmiServer.Size = new System.Drawing.Size(136, 22);
			this.tsmiServer.Text = "建立服务器";
			this.tsmiServer.Click += new System.EventHandler(this.tsmiServer_Click);
			// 
			// tsmiClient
			// 
			this.tsmiClient.Name = "tsmiClient";
			this.tsmiClient.Size = new System.Drawing.Size(136, 22);
			this.tsmiClient.Text = "请求连接";
			this.tsmiClient.Click += new System.EventHandler(this.tsmiClient_Click);
			// 
			// tsmiRestart
			// 
			this.tsmiRestart.Name = "tsmiRestart";
			this.tsmiRestart.Size = new System.Drawing.Size(136, 22);
			this.tsmiRestart.Text = "重新开始";
			this.tsmiRestart.Click += new System.EventHandler(this.tsmiRestart_Click);
			// 
			// tsmChangeSkin
			// 
			this.tsmChangeSkin.Name = "tsmChangeSkin";
			this.tsmChangeSkin.Size = new System.Drawing.Size(12, 21);
			// 
			// tsmHelp
			// 
			this.tsmHelp.Name = "tsmHelp";
			this.tsmHelp.Size = new System.Drawing.Size(12, 21);
			// 
			// tsmDefault
			// 
			this.tsmDefault.Name = "tsmDefault";
			this.tsmDefault.Size = new System.Drawing.Size(32, 19);
			// 
			// tsmAppleStyle
			// 
			this.tsmAppleStyle.Name = "tsmAppleStyle";
			this.tsmAppleStyle.Size = new System.Drawing.Size(32, 19);
			// 
			// tsmWaveColor
			// 
			this.tsmWaveColor.Name = "tsmWaveColor";
			this.tsmWaveColor.Size = new System.Drawing.Size(32, 19);
			// 
			// tsmMSN
			// 
			this.tsmMSN.Name = "tsmMSN";
			this.tsmMSN.Size = new System.Drawing.Size(32, 19);
			// 
			// tsmiExplain
			// 
			this.tsmiExplain.Name = "tsmiExplain";
			this.tsmiExplain.Size = new System.Drawing.Size(32, 19);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Font = new System.Drawing.Font("STCaiyun", 14.25F, System.Drawing.FontStyle.Bold);
			this.groupBox4.Location = new System.Drawing.Point(497, 611);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(247, 72);
			this.groupBox4.TabIndex = 10;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "现在时间";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("SimSun", 10.5F);
			this.label4.Location = new System.Drawing.Point(6, 54);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(49, 14);
			this.label4.TabIndex = 11;
			this.label4.Text = "label4";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label2.Location = new System.Drawing.Point(6, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 14);
			this.label2.TabIndex = 11;
			this.label2.Text = "label2";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label3.Location = new System.Drawing.Point(6, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 14);
			this.label3.TabIndex = 12;
			this.label3.Text = "label3";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.label5.Font = new System.Drawing.Font("SimSun", 9F);
			this.label5.Location = new System.Drawing.Point(606, 9);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(41, 12);
			this.label5.TabIndex = 11;
			this.label5.Text = "label5";
			// 
			// FrMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(9, 20);
			this.ClientSize = new System.Drawing.Size(750, 677);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.gbPalyMess);
			this.Controls.Add(this.gbRecord);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.menusPC);
			this.Font = new System.Drawing.Font("STXinwei", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.menusPC;
			this.MaximizeBox = false;
			this.Name = "FrMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "多功能五子棋";
			this.Load += new System.EventHandler(this.FrMain_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrMain_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrMain_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrMain_MouseMove);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrMain_KeyDown);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picbPlay1)).EndInit();
			this.gbRecord.ResumeLayout(false);
			this.gbRecord.PerformLayout();
			this.gbPalyMess.ResumeLayout(false);
			this.gbPalyMess.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.groupBox7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picbPlay11)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.menusPC.ResumeLayout(false);
			this.menusPC.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void FrMain_Load(object sender, System.EventArgs e)
		{
			// start makes the computer's first stone go to the centre.
			start = true;
			this.Width = 756;
			this.Height = 730;  //设置窗口的大小
			
			

			// Marks every cell empty (2) before the line tables are built.
			for(i=0; i<15; i++)
				for(j=0; j<15; j++)
			  		shifouxiazi[i,j] = 2;

			WinMethod();//获胜情况规划
			
			Random rnd1 = new Random(unchecked((Int32)DateTime.Now.Ticks));
			// Picks white or black at random to move first; in PvC, if black is chosen, the next
			// repaint makes the computer's opening move.
			if(wplayers==false)//如果不是网络游戏
			{
				if(rnd1.Next()%2 == 0)
					player2 = true;
				else
					player1 = true;
				// count goes back to 0 here so that gamebegin can run WinMethod again later.
				count=0;
			}
			
			computertime = System.Environment.TickCount;
			string time = DateTime.Now.Year + "年"
					    + DateTime.Now.Month + "月"
						+ DateTime.Now.Day + "日 ("
						+ DateTime.Now.DayOfWeek +")";
			this.label2.Text = time;

			this.label3.Text = DateTime.Now.ToLongTimeString();
		}

		private void FrMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A move is tried only while no win, draw or over flag is set; the scan that follows
			// then sees the new stone before paintdown1 reports a result or lets the computer
			// answer.
			if((win0 == false && win1 == false)&&nowin == false) //胜负未分
			{
				if(over==false)
				{
					if(wplayers==false)//人机或者双人模式
					{
						NotNetGame();
					}
					else//网络对战模式
					{
						NetGame();
					}
				}
			}

			if(win0 == false && win1 == false)   //游戏继续
			{
				// Rows 0 and 1 of ifwin are white and black. The first counter found at 5 decides
				// the winner. A draw on the same move does not stop the scan: the five wins.
				for(i=0; i<=1; i++)
					for(j=0; j<572; j++)
					{
						if(ifwin[i,j]==5)//判断是否分出胜负
						{
							if(i==0)
							{
								win0 = true;
								over = true;
								GetScore(player1lines,player2lines,ref score1,ref score2);
								break;
							}
							else
							{
								win1 = true;
								over = true;
								GetScore(player1lines,player2lines,ref score1,ref score2);
								break;
							}
						}
						else 
							if(win0 == true || win1 == true)
							break;					
					}
			}
			paintdown1();
		}

		/// <summary>
		/// KeyPreview lets the form see keys before its controls; after any key the board is
		/// redrawn, including after the F1 reset.
		/// </summary>
		private void FrMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
				Close();    //程序退出
			if(e.KeyCode == Keys.F1)
				KongJianName();//按功能键F1游戏重新开始
			paintdown();

		}

		private void FrMain_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			x = e.X;
			y = e.Y;
			// Example: x 125 and y 95 give m = floor(125 / 40) = 3 and n = floor(85 / 40) = 2,
			// which label5 shows as X3 Y2.
			m = (int)Math.Floor(x/40.0);
			n = (int)Math.Floor((y-10)/40.0);
			label5.Text = "X"+m + " Y" + n;
			
		}

		private void FrMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Each repaint goes through paint, which also makes the computer's move when it is
			// black's turn in PvC.
			paintdown();
		}

		//游戏开始（从0分开始）
		private void tsmiStart_Click(object sender, System.EventArgs e)
		{
			// Resets the board without changing the mode, then names the sides to match nplayers.
			KongJianName();
			if(nplayers == false)  //人机游戏模式
			{
				lbPlay1.Text = "电脑";
				lbPlay2.Text = "玩家";
			}
			else                  //双人模式
			{
				lbPlay1.Text = "玩家1";
				lbPlay2.Text = "玩家2";
			}
			
		}

		private void tsmiClose_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void tsmiPvC_Click(object sender, System.EventArgs e)
		{
			// KongJianName runs before the mode flags change, so its random first turn uses the
			// old wplayers value; coming from network play, no side is picked again.
			KongJianName();
			nplayers = false;
			wplayers = false;
			lbPlay1.Text = "电脑";
			lbPlay2.Text = "玩家";
		}

		private void tsmiPvP_Click(object sender, System.EventArgs e)
		{
			KongJianName();
			wplayers = false;
			nplayers = true;
			lbPlay1.Text = "玩家1";
			lbPlay2.Text = "玩家2";
		}
		//建立服务器
		private void tsmiServer_Click(object sender, System.EventArgs e)
		{
			// Opens the server window and switches to network mode with hem set. Unlike the client
			// path, begin is left unchanged here.
			if(contet1==false)
			{
				if(contet==false)
				{
					// Both windows are created, but only the server window is shown.
					frServer = new FrServer(this);
					frClient = new FrClient(this);
					frServer.Show();
					
					nplayers = false;
					wplayers = true;
					hem = true;
					pat = false;
                    KongJianName();
					paintdown();
				}
				else
				{
					MessageBox.Show(this,"已经建立服务器，无法再次创建！","错误",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				contet0 = true;
			}
			else
			{
				MessageBox.Show(this,"只能打开服务器与客户端之一，请退出重进！","错误",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void tsmiClient_Click(object sender, System.EventArgs e)
		{
			if(contet0==false)
			{
				if(contet==false)
				{
					frClient = new FrClient(this);
					frServer = new FrServer(this);
					frClient.Show();

					nplayers = false;
					wplayers = true;
					pat = true;
					hem = false;
					// The client starts with begin true, so the client side may place the first
					// stone.
					begin = true;
                    KongJianName();
					paintdown();
				}
				else
				{
					MessageBox.Show(this,"已经连接服务器，无法再次连接！","错误",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				contet1 = true;
			}
			else
			{
				MessageBox.Show(this,"只能打开服务器与客户端之一，请退出重进！","错误",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void tsmiRestart_Click(object sender, System.EventArgs e)
		{
			// Works only once connected. The server waits (begin false) while the client may move
			// first, and each side sends a gin message to its peer before clearing its own board.
			if(contet==true)//如果已经建立连接
			{
				nplayers = false;
				wplayers = true;
				if(hem==true)
				{
					begin = false;
					frServer.getin("gin;hem");
				}
				else
				{
					begin = true;
					frClient.getin1("gin;pat");
				}
                KongJianName();
				paintdown();
			}
			else
			{
				MessageBox.Show(this,"尚未连接成功！","错误",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			
			long nowtime = System.Environment.TickCount;
			long havemilliseconds = nowtime - computertime;
			// Example: 3,725,000 ms elapsed gives 1 hour, 62 % 60 = 2 minutes and 3725 % 60 = 5
			// seconds; the hours wrap after 24.
			long hs = havemilliseconds / 3600000 % 24;
			long ms = havemilliseconds / 60000 % 60;
			long ss = havemilliseconds / 1000 % 60;
			label3.Text = DateTime.Now.ToLongTimeString();
			label4.Text = string.Format("程序已启动{0}小时，{1}分钟，{2}秒",hs.ToString(),ms.ToString(),ss.ToString());
		}

		//下棋方法
		private void NotNetGame()
		{
			// Handles white's click first and then, in PvP only, black's. Each branch hands the
			// turn to the other side.
			if(player1 == true)         //如果轮到棋盘1下（人）
			{
				// The board is 15 cells of 40 px, so 600 px wide, drawn 10 px down. Clicks outside
				// it are ignored, and floor(x/40) and floor((y-10)/40) give cell indexes from 0 to 14.
				if(x<600&&y<610)
				{
					m = (int)Math.Floor(x/40.0);
					n = (int)Math.Floor((y-10)/40.0);

					// A click on an occupied cell does nothing, and the turn stays with the same
					// side.
					if(shifouxiazi[m,n] == 2)    //如果该点没下过子
					{
						lbPState2.Text = "X"+m + " Y" + n;
						lbWait.Text = "等待黑棋";
						tbRecord.Text = tbRecord.Text + "白棋:X" + m + "Y" + n + "\r\n";
						// If a reset left the side labels as placeholders, the first human move in
						// PvC fills them in.
						if(lbPlay1.Text == "待定")
						{
							lbPlay1.Text = "电脑";
							lbPlay2.Text = "玩家";
						}
						if( lbFristName.Text == "白棋")
						{
							huihe ++;
							lbCountNum.Text = "" + huihe;
						}
						else
						{
							if(lbFristName.Text == "待定")
							{
								lbFristName.Text = "白棋";
								huihe ++;
								lbCountNum.Text = "" + huihe;
							}
						}
						shifouxiazi[m,n] = 0;
						player1sum ++;
						// Example: white's 113th stone with black at 112 fills all 225 cells,
						// which makes a draw.
						if((player2sum == 112 && player1sum == 113)||(player2sum == 113 && player1sum == 112))
						{
							nowin = true;
							over = true;
						}
						// Every line through this cell gains a white stone unless it is already
						// dead at 7, and each of those lines becomes dead for black. A line
						// holding 4 white stones goes to 5 here, which the scan in MouseDown reads
						// as a win.
						for(i=0; i<572; i++)
						{	
							if(tableplayer1[m,n,i])
							{
								if(ifwin[0,i] != 7)
								{
									ifwin[0,i] ++;
								}
							}
							if(tableplayer2[m,n,i])
							{
								tableplayer2[m,n,i] = false;
								ifwin[1,i] = 7;
							}
						}
						player1 = false;
						player2 = true;
					}
				}
			}
			// After white's branch hands the turn to black, this branch runs in the same click on
			// the same cell; the cell now holds 0, so no second stone is placed.
			if(nplayers == true)
			{
				//如果轮到棋盘2下（人）
				if(player2 == true)
				{
					if(x<600&&y<610)
					{
						m = (int)Math.Floor(x/40.0);
						n = (int)Math.Floor((y-10)/40.0);
						if(shifouxiazi[m,n] == 2)
						{
							lbPState1.Text = "X"+m + " Y" + n;
							lbWait.Text = "等待白棋";
							tbRecord.Text = tbRecord.Text + "黑棋:X" + m + "Y" + n + "\r\n";
							if( lbFristName.Text == "黑棋")
							{
								huihe ++;
								lbCountNum.Text = "" + huihe;
							}
							else
							{
								if(lbFristName.Text == "待定")
								{
									lbFristName.Text = "黑棋";
									huihe ++;
									lbCountNum.Text = "" + huihe;
								}
							}
							shifouxiazi[m,n] = 1;
							player2sum ++;							
							if((player2sum == 112 && player1sum == 113)||(player2sum == 113 && player1sum == 112))
							{
								nowin = true;
								over = true;
							}
							for(i=0; i<572; i++)
							{	
								if(tableplayer2[m,n,i])
								{
									if(ifwin[1,i] != 7)
									{
										ifwin[1,i] ++;
									}
								}
								if(tableplayer1[m,n,i])
								{
									tableplayer1[m,n,i] = false;
									ifwin[0,i] = 7;
								}
							}
							player1 = true;
							player2 = false;
						}
					}
				}
			}
		}

		//网络游戏
		private void NetGame()
		{
			// Places a stone for whichever of player1 or player2 is set and sends it to the peer
			// through the window that hem selects. It never switches player1 or player2, so the
			// local side keeps one colour, and begin gates its turns instead. The local gin hides
			// the field of the same name.
			string inin;
			string gin;
            if (begin == true)
            {
				if(player1==true)
				{
					if(x<600&&y<610)
					{
						m = (int)Math.Floor(x/40.0);
						n = (int)Math.Floor((y-10)/40.0);

						if(shifouxiazi[m,n] == 2)    //如果该点没下过子
						{
							lbPState2.Text = "X"+m + " Y" + n;
							lbWait.Text = "等待黑棋";
                            begin = false;
							tbRecord.Text = tbRecord.Text + "白棋:X" + m + "Y" + n + "\r\n";
							// Example: a white stone at cell (3, 4) is sent as bai;3,4, to the
							// peer.
							gin = "bai;" + m + "," + n + ",";
							if(hem==true)
								frServer.getin(gin);
							else
								frClient.getin1(gin);
							if( lbFristName.Text == "白棋")
							{
								huihe ++;
								lbCountNum.Text = "" + huihe;
							}
							else
							{
								if(lbFristName.Text == "待定")
								{
									lbCountNum.Text = "" + huihe;
									// On the game's first stone a second message follows the move:
									// xia0 for white, xia1 for black.
									inin = "xia0";
									lbFristName.Text = "白棋";
									huihe ++;
									lbCountNum.Text = "" + huihe;
									if(hem==true)
										frServer.getin(inin);
									else
										frClient.getin1(inin);
								}
							}
							shifouxiazi[m,n] = 0;
							player1sum ++;
							if((player2sum == 112 && player1sum == 113)||(player2sum == 113 && player1sum == 112))
							{
								nowin = true;
								over = true;
							}
							for(i=0; i<572; i++)
							{	
								if(tableplayer1[m,n,i])
								{
									if(ifwin[0,i] != 7)
									{
										ifwin[0,i] ++;
									}
								}
								if(tableplayer2[m,n,i])
								{
									tableplayer2[m,n,i] = false;
									ifwin[1,i] = 7;
								}
							}
						}
					}
				}
				else
				{
					if(player2==true)
					{
						if(x<600&&y<610)
						{
							m = (int)Math.Floor(x/40.0);
							n = (int)Math.Floor((y-10)/40.0);
							if(shifouxiazi[m,n] == 2)
							{
								lbPState1.Text = "X"+m + " Y" + n;
								lbWait.Text = "等待白棋";
								tbRecord.Text = tbRecord.Text + "黑棋:X" + m + "Y" + n + "\r\n";
								begin = false;
								gin = "hei;" + m + "," + n + ",";
								if(hem==true)
									frServer.getin(gin);
								else
									frClient.getin1(gin);
								if( lbFristName.Text == "黑棋")
								{
									huihe ++;
									lbCountNum.Text = "" + huihe;
								}
								else
								{
									if(lbFristName.Text == "待定")
									{
										inin = "xia1";
										lbFristName.Text = "黑棋";
										huihe ++;
										lbCountNum.Text = "" + huihe;
										if(hem==true)
											frServer.getin(inin);
										else
											frClient.getin1(inin);
									}
								}
								shifouxiazi[m,n] = 1;
								player2sum ++;							
								if((player2sum == 112 && player1sum == 113)||(player2sum == 113 && player1sum == 112))
								{
									nowin = true;
									over = true;
								}
								for(i=0; i<572; i++)
								{	
									if(tableplayer2[m,n,i])
									{
										if(ifwin[1,i] != 7)
										{
											ifwin[1,i] ++;
										}
									}
									if(tableplayer1[m,n,i])
									{
										tableplayer1[m,n,i] = false;
										ifwin[0,i] = 7;
									}
								}
							}
						}
					}
				}
			}
			else
			{
				MessageBox.Show(this,"等待对方下棋！","网络对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		//赢的情况预处理
		private void WinMethod()
		{
			// Numbers every five-cell line and marks its cells in both tables: 15 rows times 11
			// starts gives 165 horizontal lines, the same gives 165 vertical, and 11 times 11
			// gives 121 for each diagonal, 572 in all. It only sets entries to true, so running it
			// again restores entries that earlier moves cleared.
			for(i=0; i<15; i++)
				for(j=0; j<11; j++)
				{
					for(k=0; k<5; k++)  //行查找
					{
						tableplayer1[j+k,i,count] = true;
						tableplayer2[j+k,i,count] = true;
					}
						
					count ++;
				}
			for(i=0; i<15; i++)
				for(j=0; j<11; j++)
				{
					for(k=0; k<5; k++)  //列查找
					{
						tableplayer1[i,j+k,count] = true;
						tableplayer2[i,j+k,count] = true;
					}
					count ++;
				}
			for(i=0; i<11; i++)
				for(j=0; j<11; j++)
				{
					for(k=0; k<5; k++)  //正斜角查找
					{
						tableplayer1[j+k,i+k,count] = true;
						tableplayer2[j+k,i+k,count] = true;
					}
					count ++;
				}
			// Starts j at 14 and walks down-left, for example (14,0), (13,1) through (10,4).
			for(i=0; i<11; i++)
				for(j=14; j>=4; j--)
				{
					for(k=0; k<5; k++)  //反斜角查找
					{
						tableplayer1[j - k,i+k,count] = true;
						tableplayer2[j - k,i+k,count] = true;
					}
					count ++;
				} //注意：所有五连的组合一共572种
		}

		//摆放棋子
		public void paint()
		{
			// Draws only the empty board image and applies any stone stored through per. In PvC it
			// makes the computer's move when black is to play, then checks for five. The callers
			// draw the stones afterwards.
			if(graphics != null)
				graphics.Dispose();
			graphics = this.CreateGraphics();
			graphics.DrawImage(map,0,10,map.Width,map.Height);
			if(per == 0)
				shifouxiazi[wpx,wpy] = 0;
			if(per == 1)
				shifouxiazi[wpx,wpy] = 1;

			lbCountNum.Text = "" + huihe;

			if(over == false)     //如果胜负未见分晓
			{
				if(nplayers == false)
				{
					if(wplayers == false)
					{
						if(player2 == true)
							computerdown();
					}
				}
				// The break only leaves the inner loop. The win test in the else branch stops the
				// outer loop's next pass. A draw set by the computer's move does not stop the scan.
				for(i=0; i<=1; i++)//判断是否获得胜利
					for(j=0; j<572; j++)
					{
						if(ifwin[i,j]==5)
						{
		        			if(i==0)
							{
								win0 = true;
								over = true;
								GetScore(player1lines,player2lines,ref score1,ref score2);
								break;
							}
							else
							{
								win1 = true;
								over = true;
								GetScore(player1lines,player2lines,ref score1,ref score2);
								break;
							}
						}
						else 
							if(win0 == true || win1 == true)
							break;					
					}
			}
		}

		/// <summary>
		/// After paint it reports a white win, a black win or a draw with the winner label, the
		/// higher score and a message box. In network play it also sends in0;, in1; or now; to the
		/// peer. Stones are drawn only while the game goes on.
		/// </summary>
		public void paintdown1()
		{
			paint();
			if(win0 == true)//白棋胜利，玩家或者玩家2为胜利方
			{
				if(wplayers == false)
				{
					if(nplayers == false)
					{
						lbWinner.Text = "玩家";
						MessageBox.Show(this,"大侠厉害！F1重新开始，ESC离开游戏。","获胜",MessageBoxButtons.OK,MessageBoxIcon.Information);
						lbWinScores.Text = GetWinScore(score1,score2);
					}
					else
					{
						lbWinner.Text = "玩家2";
						MessageBox.Show(this,"白棋获胜！F1重新开始，ESC离开游戏。","双人对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
						lbWinScores.Text = GetWinScore(score1,score2);
					}
				}
				else
				{
					if(hem==true)
					{
						frServer.getin("in0;");
						lbWinner.Text = this.lbPlay2.Text;
						lbWinScores.Text = GetWinScore(score1,score2);
					}
					else
					{
						frClient.getin1("in0;");
						lbWinner.Text = this.lbPlay2.Text;
						lbWinScores.Text = GetWinScore(score1,score2);
					}
					MessageBox.Show(this,"白棋获胜！选择网络菜单重新开始，ESC离开游戏。","网络对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			else
			{	
				if(win1 == true)//黑棋胜利，电脑或者玩家1为胜利方
				{
					if(wplayers == false)
					{
						if(nplayers == false)
						{
							lbWinner.Text = "电脑";
							MessageBox.Show(this,"胜败乃兵家常事，大侠请重新再来！F1重新开始，ESC离开游戏。","无尽的失败",MessageBoxButtons.OK,MessageBoxIcon.Information);
							lbWinScores.Text = GetWinScore(score1,score2);
						}
						else
						{
							lbWinner.Text = "玩家1";
							lbWinScores.Text = GetWinScore(score1,score2);
							MessageBox.Show(this,"黑棋获胜！F1重新开始，ESC离开游戏。","双人对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
					}
					else
					{
						if(hem==true)
						{
							frServer.getin("in1;");
							lbWinner.Text = this.lbPlay1.Text;
							lbWinScores.Text = GetWinScore(score1,score2);
						}
						else
						{
							frClient.getin1("in1;");
							lbWinner.Text = this.lbPlay1.Text;
							lbWinScores.Text = GetWinScore(score1,score2);
						}
						MessageBox.Show(this,"黑棋获胜！选择网络菜单重新开始，ESC离开游戏。","网络对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				else   //如果平局
				{
					if(nowin==true)
					{
						if(wplayers == false)
						{
							lbWinner.Text = "无";
							lbWinScores.Text = GetWinScore(score1,score2);
							MessageBox.Show(this,"不分胜负！F1重新开始，ESC离开游戏。","平局",MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
						else
						{
							if(hem==true)
							{
								frServer.getin("now;");
								// In a network draw, the winner label shows the name typed in the
								// local server or client window.
								lbWinner.Text = this.frServer.tbSName.Text;
								lbWinScores.Text = GetWinScore(score1,score2);
							}
							else
							{
								frClient.getin1("now;");
								lbWinner.Text = this.frClient.tbCName.Text;
								lbWinScores.Text = GetWinScore(score1,score2);
							}
							MessageBox.Show(this,"不分胜负！选择网络菜单重新开始，ESC离开游戏。","网络对战",MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
					}
					else
					{
						for(i=0; i<15; i++)
							for(j=0; j<15; j++)  //画出棋子
							{
								if(shifouxiazi[i,j] == 0)
								{
									graphics.DrawImage(bai,i*40,j*40+10,40,40);
								}
								if(shifouxiazi[i,j] == 1)
								{
									graphics.DrawImage(hei,i*40,j*40+10,40,40);
								}
							}
					}
				}
			}
		}

		public void paintdown()          //当重新下子时执行的重画图方法
		{
			paint();

			// Unlike paintdown1, this draws the stones even after the game ends, so repaints and
			// key presses keep the final board on screen.
			for(i=0; i<15; i++)
				for(j=0; j<15; j++)  //画出棋子
				{
					if(shifouxiazi[i,j] == 0)
					{
						graphics.DrawImage(bai,i*40,j*40+10,40,40);
					}
					if(shifouxiazi[i,j] == 1)
					{
						graphics.DrawImage(hei,i*40,j*40+10,40,40);
					}
				}
		}
		
		//电脑下子方法
		private void computerdown()
		{
			// Scores every empty cell for both colours, then plays the best cell. The computer's
			// first stone in a game goes to the centre instead.
			if(lbPlay1.Text == "待定")
			{
				lbPlay1.Text = "电脑";
				lbPlay2.Text = "玩家";
			}
			if( lbFristName.Text == "黑棋")
			{
				huihe ++;
				lbCountNum.Text = "" + huihe;
			}
			else
			{
				if(lbFristName.Text == "待定")
				{
					lbFristName.Text = "黑棋";
					huihe ++;
					lbCountNum.Text = "" + huihe;
				}
			}
			for(i=0; i<15; i++)     //将分数板数组初始化为0值
				for(j=0; j<15; j++)
				{
					player1lines[i,j] = 0;//计算1的点的每一个位置的分数
					if(shifouxiazi[i,j] == 2)
					{
						for(k=0; k<572; k++)
						{
							if(tableplayer1[i,j,k])
							{
								// Weights by the white stones already in each line through the
								// cell; a white line with 3 stones adds 300, while counts of 0 and
								// the dead value 7 add nothing.
								switch(ifwin[0,k])
								{
									case 1:
										player1lines[i,j] += 30;
										break;
									case 2:
										player1lines[i,j] += 120;
										break;
									case 3:
										player1lines[i,j] += 300;
										break;
									case 4:
										player1lines[i,j] += 720;
										break;
									default:
										break;
								}
							}
						}
					}
				}
			for(i=0; i<15; i++)
				for(j=0; j<15; j++)//计算2的点的每一个位置的分数
				{
					player2lines[i,j] = 0;
					if(shifouxiazi[i,j] == 2)
						{
							for(k=0; k<572; k++)
							{
								if(tableplayer2[i,j,k])
								{
									// Black's weights are slightly higher for each count, so a
									// cell that builds black's 3-line (350) beats a cell that
									// blocks white's 3-line (300).
									switch(ifwin[1,k])
									{
										case 1:
											player2lines[i,j] += 35;
											break;
										case 2:
											player2lines[i,j] += 135;
											break;
										case 3:
											player2lines[i,j] += 350;
											break;
										case 4:
											player2lines[i,j] += 800;
											break;
										default:
											break;
									}
								}
							}
						}
				}
			if(start == true)
			{
				// Centre cell (7,7), or (8,8) if the centre is already taken.
				if(shifouxiazi[7,7] == 2)                  //电脑自动下子
				{
					m = 7;
					n = 7;
				}
				else
				{
					m = 8;
					n = 8;
				}
				start = false;
			}
			else
			{
				for(i=0; i<15; i++)
					for(j=0; j<15; j++)  //查找棋子在棋盘中的相应坐标
					{
						if(shifouxiazi[i,j] == 2)
						{
							// With >=, later cells win ties, so when all scores are equal the last
							// empty cell in scan order is chosen.
							if(player2lines[i,j] >= lines2max)//是否电脑自己已经能赢?
							{
								lines2max = player2lines[i,j];
								l2max_x = i;
								l2max_y = j;
							}

							if(player1lines[i,j] >= lines1max)//是否玩家已经赢，防止玩家赢
							{
								lines1max = player1lines[i,j];
								l1max_x = i;
								l1max_y = j;
							}
						}
					}
				// Example: if the best black cell scores 350 and the best white cell scores 840
				// (one 4-line at 720 plus one 2-line at 120), then 350 < 840 and the computer
				// blocks at the white cell.
				if(lines2max >= lines1max)
				{
					m = l2max_x;
					n = l2max_y;
				}
				else
				{
					m = l1max_x;
					n = l1max_y;
				}
			}

			lbPState1.Text = "X"+m + " Y" + n;
			if(wplayers==false)
			{
				lbWait.Text = "等待白棋";
				tbRecord.Text = tbRecord.Text + "黑棋:X" + m + "Y" + n + "\r\n";
			}
			player2sum ++;
 
			lines2max = 0;//将判定胜负分数初始化
			lines1max = 0;

			shifouxiazi[m,n] = 1;//在获得的最高分数的坐标位置标志下子

			if((player2sum == 112 && player1sum == 113)||(player2sum == 113 && player1sum == 112))
			{
				nowin = true;
				over = true;
			}
			for(i=0; i<572; i++)
			{	
				if(tableplayer2[m,n,i])
				{
					if(ifwin[1,i] != 7)
					{
						ifwin[1,i] ++;
					}
				}
				if(tableplayer1[m,n,i])
				{
					tableplayer1[m,n,i] = false;
					ifwin[0,i] = 7;
				}
			}
			player1 = true;
			player2 = false;			
		}

		//将界面初始化
		public void KongJianName()
		{
			// Resets the board through gamebegin and sets the status labels, round count and move
			// history back to their starting text. per goes to 2 so that paint stops re-marking a
			// stored stone.
			this.huihe = 0;
			per = 2;
			lbFristName.Text = "待定";
			lbWinner.Text = "待定";
			
			gamebegin();
			lbPState1.Text = "待定";
			lbPState2.Text = "待定";
			lbCountNum.Text = "" + huihe;
			lbWait.Text = "先手未定";
			tbRecord.Text = "";
            lbWinScores.Text = "待定";
		}

		//游戏重新开始
		public void gamebegin()
		{
	
			// Empties the board and both scoring boards, rebuilds the line tables and zeroes every
			// ifwin counter. Outside network play it also picks the first side at random, then
			// clears the tallies and all result flags. WinMethod needs count at 0 here, which Load
			// and each earlier gamebegin leave behind.
			for(i=0; i<15; i++)
				for(j=0; j<15; j++)
				{
					player1lines[i,j] = 0;
					player2lines[i,j] = 0;
					shifouxiazi[i,j] = 2;//设置每一个位置都为可下子
				}

			WinMethod();//每次判断5个连珠模式
			for(i=0; i<=1; i++)//将所有胜负计数器初始化
				for(j=0; j<572; j++)
					ifwin[i,j] = 0;

			if(wplayers==false)//如果不是网络游戏
			{
				Random rnd = new Random(unchecked((Int32)DateTime.Now.Ticks));
				player1 = false;
				player2 = false;
				if(rnd.Next()%2 == 0)
					player2 = true;
				else
					player1 = true;
			}
			
			count=0;
			player2sum = 0;//双方下棋棋子数值
			player1sum = 0;
			start = true;
			over = false;
			win0 = false;
			win1 = false;
			nowin = false;
		}

		//得到玩家1与玩家2中最大的分数
		public string GetWinScore(int score1, int score2)
		{
			// Returns the larger score as text, and score1 when they are equal; for example, 500
			// and 500 give "500".
			string win = "";
			if(score1 > score2)
				win = score1.ToString();
			else
				if(score1 < score2)
					win = score2.ToString();
				else
					win = score1.ToString();
			return win;
		}

		public void GetScore(int[,] player1lines, int[,] player2lines, ref int score1, ref int score2)
		{
			// Sums the two scoring boards as computerdown last filled them. Only PvC calls
			// computerdown and gamebegin zeroes the boards, so in PvP and network games both
			// scores come out 0. The parameters hide the fields of the same names.
			score1 = 0;
			score2 = 0;
			for(int i=0; i<=14; i++)
			{
				for(int j=0; j<=14; j++)
				{
					score1 = score1 + player1lines[i,j];
					score2 = score2 + player2lines[i,j];
				}
			}
		}

	}
}
