using wuziqi;
using Xunit;

public class MainMethodTests
{
	[Fact]
	public void GetCountNumGivesTheMoveTheRoundAndTheName()
	{
		MainMethod method = new MainMethod();
		Assert.Equal(new[] { "5", "3", "白棋" }, method.GetCountNum("待定", true, false, 4));
		Assert.Equal(new[] { "2", "1", "黑棋" }, method.GetCountNum("待定", false, true, 1));
		Assert.Equal(new[] { "1", "1", "张三" }, method.GetCountNum("张三", false, true, 0));
	}

	[Fact]
	public void DisPlayPlayerNamesTheComputerTheTwoPlayersOrTheNetworkPlayers()
	{
		MainMethod method = new MainMethod();
		Assert.Equal(new[] { "电脑", "玩家" }, method.DisPlayPlayer(0, "甲", "乙"));
		Assert.Equal(new[] { "玩家1", "玩家2" }, method.DisPlayPlayer(1, "甲", "乙"));
		Assert.Equal(new[] { "甲", "乙" }, method.DisPlayPlayer(2, "甲", "乙"));
	}

	[Fact]
	public void RefreshQPFillsAll572LinesOfFive()
	{
		MainMethod method = new MainMethod();
		method.RefreshQP();
		Assert.Equal(572, method.count);
		for(int k = 0; k < 572; k++)
		{
			int points = 0;
			for(int i = 0; i < 15; i++)
				for(int j = 0; j < 15; j++)
				{
					Assert.Equal(method.tableplayer1[i, j, k], method.tableplayer2[i, j, k]);
					if(method.tableplayer1[i, j, k])
						points++;
				}
			Assert.Equal(5, points);
		}
		// The first line is the top row's first five points, the last the anti-diagonal from (4, 10) to (0, 14).
		for(int k = 0; k < 5; k++)
		{
			Assert.True(method.tableplayer1[k, 0, 0]);
			Assert.True(method.tableplayer1[4 - k, 10 + k, 571]);
		}
	}
}
