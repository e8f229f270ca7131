using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Windows.Forms;
using GoBang;
using Xunit;

/// <summary>Two copies of the game on one machine: black hosts, white connects over 127.0.0.1.</summary>
public class NetworkGameTests
{
	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	static void Click(Form form, string button)
	{
		Board.Get<Button>(form, button).PerformClick();
	}

	/// <summary>Opens the server on black's copy and connects white's copy to it.</summary>
	static void Connect(Board black, Board white)
	{
		string port = FreePort().ToString();
		black.ClickMenu("tsmiServer");
		black.frServer.tbSName.Text = "黑方";
		Board.Get<TextBox>(black.frServer, "tbPort").Text = port;
		Click(black.frServer, "btnListen");
		white.ClickMenu("tsmiClient");
		white.frClient.tbCName.Text = "白方";
		Board.Get<TextBox>(white.frClient, "tbPort").Text = port;
		Click(white.frClient, "btnConnect");
		Board.Until(() => black.contet && black.lbPlay2.Text == "白方" && white.lbPlay1.Text == "黑方");
		Assert.Equal(new[] { "黑方", "白方" }, new[] { black.lbPlay1.Text, white.lbPlay2.Text });
		Assert.True(white.begin && !black.begin);
	}

	[Fact]
	public void AMoveAppearsOnTheOtherBoardAndHandsItTheTurn()
	{
		using(Board black = new Board())
		using(Board white = new Board())
		{
			Connect(black, white);
			white.Play(3, 3);
			Board.Until(() => black.lbFristName.Text == "白棋");
			Assert.True(black.begin);
			Assert.False(white.begin);
			Assert.Equal(0, black.Point(3, 3));
			Assert.Equal("白棋:X3Y3\r\n", black.tbRecord.Text);
			Assert.Equal(new[] { "X3 Y3", "白棋", "1" }, new[] { black.lbPState2.Text, black.lbFristName.Text, black.lbCountNum.Text });

			black.Play(4, 4);
			Board.Until(() => white.begin);
			Assert.Equal(1, white.Point(4, 4));
			Assert.Equal("白棋:X3Y3\r\n黑棋:X4Y4\r\n", white.tbRecord.Text);

			Board.Messages.Clear();
			black.Play(5, 5);
			Assert.Equal(new[] { "等待对方下棋！" }, Board.Messages);
			Assert.Equal(2, black.Point(5, 5));
		}
	}

	[Fact]
	public void FiveInARowEndsTheGameOnBothAndRestartResetsBoth()
	{
		using(Board black = new Board())
		using(Board white = new Board())
		{
			Connect(black, white);
			Board.Messages.Clear();
			for(int n = 0; n < 4; n++)
			{
				white.Play(0, n);
				Board.Until(() => black.begin);
				black.Play(1, n);
				Board.Until(() => white.begin);
			}
			white.Play(0, 4);
			Board.Until(() => black.over);
			Assert.True(white.win0 && white.over && black.win0);
			Assert.Equal(new[] { "白方", "白方" }, new[] { white.lbWinner.Text, black.lbWinner.Text });
			Board.Until(() => Board.Messages.Count == 2);
			Assert.Equal(new[] { "白棋获胜！选择网络菜单重新开始，ESC离开游戏。" }, Board.Messages.ToArray().Distinct());

			// Black restarts while it holds the turn: white still moves first, and white's last
			// stone is gone from black's board.
			black.ClickMenu("tsmiRestart");
			Board.Until(() => white.tbRecord.Text == "");
			foreach(Board board in new[] { black, white })
			{
				Assert.False(board.over || board.win0);
				Assert.Equal(new[] { "", "待定", "待定" }, new[] { board.tbRecord.Text, board.lbWinner.Text, board.lbFristName.Text });
				Assert.Equal(2, board.Point(0, 4));
			}
			Assert.True(white.begin && !black.begin);
			white.Play(0, 4);
			Board.Until(() => black.begin);
			Assert.Equal(0, black.Point(0, 4));
		}
	}

	[Fact]
	public void AChatLineReachesTheOtherBoard()
	{
		using(Board black = new Board())
		using(Board white = new Board())
		{
			Connect(black, white);
			Board.Get<TextBox>(white.frClient, "tbSay").Text = "你好";
			Click(white.frClient, "btnSend");
			Board.Until(() => black.tbChat.Text != "");
			Assert.Equal("白方：你好\r\n", black.tbChat.Text);
			Assert.Equal("白方：你好\r\n", white.tbChat.Text);
		}
	}

	[Fact]
	public void TheNetworkMenusRefuseWhatTheGameDoesNotAllow()
	{
		using(Board alone = new Board())
		using(Board black = new Board())
		using(Board white = new Board())
		{
			Board.Messages.Clear();
			alone.ClickMenu("tsmiRestart");
			Connect(black, white);
			black.ClickMenu("tsmiServer");
			black.ClickMenu("tsmiClient");
			white.ClickMenu("tsmiServer");
			Assert.Equal(new[] { "尚未连接成功！", "已经建立服务器，无法再次创建！", "只能打开服务器与客户端之一，请退出重进！", "只能打开服务器与客户端之一，请退出重进！" }, Board.Messages);
		}
	}
}
