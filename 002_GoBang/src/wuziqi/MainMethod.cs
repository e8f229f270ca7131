/*
 * Scores a 15 by 15 five-in-a-row board for two players. RefreshQP must run first: it marks, for
 * each cell, which of the 572 five-cell lines pass through it. GetScoreMethod then weights each
 * open cell by the per-line values in ifwin. GetScore totals those cell maps, GetWinScore picks
 * the larger total, and GetCountNum and DisPlayPlayer build turn counters and display names. The
 * loop counters i, j and k are fields shared by the scoring and table methods.
 */
using System.Windows.Forms;

namespace wuziqi
{
    class MainMethod
    {
        int i, j, k;

        /// <summary>
        /// Clears both maps to zero. For each cell where shifouxiazi is 2, it adds a weight for
        /// every line through that cell: 30, 120, 300 or 720 for an ifwin value of 1 to 4, and
        /// nothing for any other value. For example, a cell on two lines with values 2 and 3 scores
        /// 120 + 300 = 420.
        /// </summary>
        public void GetScoreMethod(int[,] player1lines,int[,] player2lines,int[,]shifouxiazi,bool[,,] tableplayer1,bool[,,] tableplayer2,int[,] ifwin)
        {

            //评分
            for (i = 0; i <= 14; i++)for (j = 0; j <= 14; j++) player1lines[i, j] = 0;
            for (i = 0; i <= 14; i++) 
                for (j = 0; j <= 14; j++)
                    if (shifouxiazi[i,j]==2) //可点击，尚未落子，则获得该点获胜能力值
                        for (k = 0; k < 572; k++)
                            if (tableplayer1[i,j,k])
                                switch (ifwin[0, k])//某个点赢的能力值，连五获胜，用来排除点击五连的点
                                {
                                    case 1:
                                        player1lines[i, j] += 30;
                                        break;
                                    case 2:
                                        player1lines[i, j] += 120;
                                        break;
                                    case 3:
                                        player1lines[i, j] += 300;
                                        break;
                                    case 4:
                                        player1lines[i, j] += 720;
                                        break;
                                }
            // Same pass for the second player, reading tableplayer2 and row 1 of ifwin instead of
            // row 0.
            for (i = 0; i <= 14; i++) for (j = 0; j <= 14; j++) player2lines[i, j] = 0;
            for (i = 0; i <= 14; i++)
                for (j = 0; j <= 14; j++)
                    if (shifouxiazi[i, j] == 2)
                        for (k = 0; k < 572; k++)
                            if (tableplayer2[i, j, k])
                                switch (ifwin[1, k])
                                {
                                    case 1:
                                        player2lines[i, j] += 30;
                                        break;
                                    case 2:
                                        player2lines[i, j] += 120;
                                        break;
                                    case 3:
                                        player2lines[i, j] += 300;
                                        break;
                                    case 4:
                                        player2lines[i, j] += 720;
                                        break;
                                }//白棋的判断算法
        }
        /// <summary>
        /// Numbers each line from count and marks its five cells true in both tables. Horizontal
        /// runs come first, then vertical, then both diagonals: 15*11 + 15*11 + 11*11 + 11*11 = 572
        /// lines. Expects count at 0 and leaves it at 572, the tables' third size.
        /// </summary>
        public void RefreshQP()
        {
            //获胜情况表判断
            //判断横向情况
            for (i = 0; i < 15; i++)
                for (j = 0; j < 11; j++)
                {
                    for (k = 0; k < 5; k++)
                        tableplayer1[j + k, i, count] = true;
                    for (k = 0; k < 5; k++)
                        tableplayer2[j + k, i, count] = true;
                    count++;
                }
            //判断竖行情况
            for (i = 0; i < 15; i++)
                for (j = 0; j < 11; j++)
                {
                    for (k = 0; k < 5; k++)
                        tableplayer1[i, j + k, count] = true;
                    for (k = 0; k < 5; k++)
                        tableplayer2[i, j + k, count] = true;
                    count++;
                }
            //判断左上到右下情况
            for (i = 0; i < 11; i++)
                for (j = 0; j < 11; j++)
                {
                    for (k = 0; k < 5; k++)
                        tableplayer1[j + k, i + k, count] = true;
                    for (k = 0; k < 5; k++)
                        tableplayer2[j + k, i + k, count] = true;
                    count++;
                }
            //判断左下到右上情况
            for (i = 0; i < 11; i++)
                for (j = 14; j >= 4; j--)
                {
                    for (k = 0; k < 5; k++)
                        tableplayer1[j - k, i + k, count] = true;
                    for (k = 0; k < 5; k++)
                        tableplayer2[j - k, i + k, count] = true;
                    count++;
                }
        }
        /// <summary>
        /// The scoring pass treats a value of 2 as an open cell.
        /// </summary>
        public int[,] shifouxiazi = new int[15, 15];
        public bool[,,] tableplayer1 = new bool[15, 15, 572];
        public bool[,,] tableplayer2 = new bool[15, 15,572];
        /// <summary>
        /// Next line number handed out by RefreshQP.
        /// </summary>
        public int count = 0;
        /// <summary>
        /// Returns the move number, the round number and the player name, in that order; the local
        /// array named count hides the field.
        /// </summary>
        public string[] GetCountNum(string playername,bool player1,bool player2,int huihe)//取得回合计数
        {
            string[] count = new string[3];
            // A "待定" name becomes 白棋 when player1 is set, otherwise 黑棋 when player2 is set. If
            // both are set, the first check wins, since the name is no longer "待定".
            if ((playername == "待定") && player1)
            {
                playername = "白棋";
            }
            if ((playername == "待定") && player2)
            {
                playername = "黑棋";
            }
            // Rounds are half the moves rounded up: a huihe of 4 becomes 5, giving round 3, and 5
            // becomes 6, also round 3.
            huihe++;
            if ((huihe % 2) == 0)
                huihecount = huihe / 2;
            else
                huihecount = (huihe + 1) / 2;
            count[0] = huihe.ToString();
            count[1] = huihecount.ToString();
            count[2] = playername;
            return count;
        }

        /// <summary>
        /// Static, so every instance shares the last round computed.
        /// </summary>
        public static int huihecount = 0;

        /// <summary>
        /// Overwrites both scores with the sums of all 225 cells of each map.
        /// </summary>
        public void GetScore(int[,] player1lines,int[,] player2lines,ref int score1,ref int score2)//判断双方棋力
        {
            score1 = 0;
            score2 = 0;
            for (int i = 0; i <= 14; i++)
            {
                for (int j = 0; j <= 14; j++)
                {
                    score1 = score1 + player1lines[i, j];
                    score2 = score2 + player2lines[i, j];
                }
            }
        }

        /// <summary>
        /// On a tie it returns score1, which then equals score2.
        /// </summary>
        public string GetWinScore(int score1,int score2)//判断权利为
        {
            string winscore="";
            if (score1 > score2)
                winscore = score1.ToString();
            else if (score1 < score2)
                winscore = score2.ToString();
            else
                winscore = score1.ToString();
            return winscore;
        }

        public string[] DisPlayPlayer(int type,string name1,string name2)//决定显示的玩家
        {
            string[] name=new string[2];
            // Any type other than 0, 1 or 2 leaves both names null.
            switch (type)
            {
                case (0):
                    name[0] = "电脑";
                    name[1] = "玩家";
                    break;
                case (1):
                    name[0] = "玩家1";
                    name[1] = "玩家2";
                    break;
                case (2):
                    name[0] = name1;
                    name[1] = name2;
                    break;
            }
            return name;
        }



    }
}
