using System.Windows.Forms;
using Xunit;

public class LocalGameTests
{
	[Fact]
	public void AgainstTheComputerAClickPlacesWhiteAndTheComputerAnswersInTheCentre()
	{
		using(Board board = new Board())
		{
			board.ClickMenu("tsmiPvC");
			board.WhiteFirst();
			board.Play(3, 4);
			Assert.Equal("白棋:X3Y4\r\n黑棋:X7Y7\r\n", board.tbRecord.Text);
			Assert.Equal(new[] { "电脑", "玩家" }, new[] { board.lbPlay1.Text, board.lbPlay2.Text });
			Assert.Equal(1, board.Point(7, 7));
			Assert.True(board.player1);
		}
	}

	[Fact]
	public void BeatingTheComputerWithAClickShowsTheWinnersScore()
	{
		using(Board board = new Board())
		{
			board.ClickMenu("tsmiPvC");
			board.WhiteFirst();
			// The computer answers X7Y7, X3Y5, X4Y3, X4Y4, X4Y2 and X4Y5; white's column X3 is complete first.
			board.Play(3, 3);
			board.Play(3, 4);
			board.Play(3, 2);
			board.Play(2, 2);
			board.Play(1, 2);
			board.Play(3, 1);
			board.Play(3, 0);
			Assert.True(board.win0 && board.over);
			// The larger of the two sums of the score boards that the computer's last move built.
			Assert.Equal(new[] { "玩家", "9290" }, new[] { board.lbWinner.Text, Board.Get<Label>(board, "lbWinScores").Text });
		}
	}

	[Fact]
	public void TwoPlayersAlternateWhiteAndBlack()
	{
		using(Board board = new Board())
		{
			board.ClickMenu("tsmiPvP");
			board.WhiteFirst();
			board.Play(0, 0);
			board.Play(1, 1);
			board.Play(0, 1);
			Assert.Equal("白棋:X0Y0\r\n黑棋:X1Y1\r\n白棋:X0Y1\r\n", board.tbRecord.Text);
			Assert.Equal(new[] { "玩家1", "玩家2", "白棋" }, new[] { board.lbPlay1.Text, board.lbPlay2.Text, board.lbFristName.Text });
		}
	}

	[Fact]
	public void FiveInARowEndsTheGameAndF1StartsANewOne()
	{
		using(Board board = new Board())
		{
			board.ClickMenu("tsmiPvP");
			board.WhiteFirst();
			Board.Messages.Clear();
			for(int n = 0; n < 4; n++)
			{
				board.Play(0, n);
				board.Play(1, n);
			}
			Assert.False(board.over);
			board.Play(0, 4);
			Assert.True(board.win0 && board.over);
			Assert.Equal("玩家2", board.lbWinner.Text);
			Assert.Equal(new[] { "白棋获胜！F1重新开始，ESC离开游戏。" }, Board.Messages);
			string record = board.tbRecord.Text;
			board.Play(5, 5);
			Assert.Equal(record, board.tbRecord.Text);

			board.Key(Keys.F1);
			Assert.False(board.win0 || board.over);
			Assert.Equal(2, board.Point(0, 0));
			board.WhiteFirst();
			board.Play(0, 0);
			Assert.Equal(0, board.Point(0, 0));
		}
	}

	[Fact]
	public void AClickOnATakenPointOrOffTheBoardChangesNothing()
	{
		using(Board board = new Board())
		{
			board.ClickMenu("tsmiPvP");
			board.WhiteFirst();
			board.Play(2, 2);
			board.Play(2, 2);
			board.ClickAt(610, 100);
			board.ClickAt(100, 610);
			Assert.Equal("白棋:X2Y2\r\n", board.tbRecord.Text);
			Assert.True(board.player2 && !board.player1);
		}
	}
}
