/*
 * Maps the player's stored rank and total user count to a crystal reward and a colour-tagged tier
 * label. Tiers are checked from best to worst, and the method returns at the first match.
 */
using UnityEngine;

public class RankingPresentCalculation
{
    public void Calculation(out int present , out string msg)
    {
        present = 0;
        msg = string.Empty;

        int myRank = SaveLoad.MySystemData.getRanking();
        long maxUser = SaveLoad.MySystemData.GetMaxUser();


        // Rank 1 is checked before the percentage tiers, so it always gets 30, even when maxUser
        // is small.
        if (myRank == 1)
        {
            msg = "[ff1111]第1名30个";
            present = 30;
            return;
        }

        // Thresholds use integer division and truncate. With maxUser 1000, the 1% cut is 10 and
        // the 5% cut is 50, so rank 45 falls into the 24 tier. With maxUser 50, the 1% cut is 0,
        // so that tier is passed over.
        if (myRank <= (maxUser * 1) / 100)
        {
            msg = "[ff1111]上位1%26个";
            present = 26;
            return;
        }

        if (myRank <= (maxUser * 5) / 100)
        {
            msg = "[ff1111]上位5%24个";
            present = 24;
            return;
        }
        
        if (myRank <= (maxUser * 10) / 100)
        {            
            msg = "[ff1111]上位10%22个";
            present = 22;
            return;
        }

        if (myRank <= (maxUser * 20) / 100)
        {
            msg = "[1111ff]上位20%20个";
            present = 20;
            return;
        }

        if (myRank <= (maxUser * 30) / 100)
        {
            msg = "[1111ff]上位30%18个";
            present = 18;
            return;
        }

		if (myRank <= (maxUser * 50) / 100)
		{
			msg = "[1111ff]上位50%16个";
			present = 16;
			return;
		}

		if (myRank <= (maxUser * 60) / 100)
		{
			msg = "[11ffff]上位60%14个";
			present = 14;
			return;
		}

		if (myRank <= (maxUser * 80) / 100)
		{
			msg = "[11ffff]上位80%12个";
			present = 12;
			return;
		}

		msg = "[11ffff]这以下是10个";
		present = 10;
    }
    
}
