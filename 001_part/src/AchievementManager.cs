/*
 * Turns game events into achievement and leaderboard reports through GameCircle.instance, reading
 * counters kept in GlobalManager static fields. Awake publishes the component as the static
 * instance, so other scripts reach it through AchievementManager.instance. FoundCollectable and
 * SetWinAchivementProgress map current counts to percentage progress. CheckEndRoundAchievements
 * takes one finished round's stats and picks which one-off achievements and which leaderboard
 * apply. No state is kept here between calls.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour {
	public static AchievementManager instance;

	public static GameCenterSingleton gcSingleton;



	public void Awake ()
	{
	    // Each Awake overwrites the static, so with several copies the last one awakened wins, and
	    // callers need Awake to have run first.
	    instance = this;
	}
	
	
	
	public void Start () {
	}

    public void ResetAllAchivements() {
    }

	public void FoundCollectable ()
	{
	    print("GlobalManager.collectablesFound is " + GlobalManager.collectablesFound);

		// Collector steps 20 percent per collectable for counts 1 to 5, e.g. 3 found reports 60;
		// any other count records nothing here.
		int prevCollectables = GlobalManager.collectablesFound;
			if (prevCollectables == 1) {
			    GameCircle.instance.RecordAchievement("Collector", 20);
			} else if (prevCollectables == 2) {
			    GameCircle.instance.RecordAchievement("Collector", 40);
			} else if (prevCollectables == 3) {
			    GameCircle.instance.RecordAchievement("Collector", 60);
			} else if (prevCollectables == 4) {
			    GameCircle.instance.RecordAchievement("Collector", 80);
			} else if (prevCollectables == 5) {  
			    GameCircle.instance.RecordAchievement("Collector", 100);
			} 



			float target = 20;
			
		    // target is a float, so this is not integer division: 7 found gives 7 / 20 * 100 = 35
		    // percent, and above 20 found it exceeds 100.
		    float prog = (GlobalManager.collectablesFound / target) * 100;

		    print("CollectableB progress: " + prog);

		    GameCircle.instance.RecordAchievement("HeavyCollector", prog);
	}
	
	public void SetWinAchivementProgress ()
	{
		// Each check fires only when that entry's win count is exactly 1, so later wins report
		// nothing; FullyStable progress is fixed by which entry is won, not how many, e.g. a first
		// win on entry 4 alone reports 100.
		if (GlobalManager.entry1Wins == 1) {
		    GameCircle.instance.RecordAchievement("FirstWin", 100);
		    GameCircle.instance.RecordAchievement("FullyStable",  25);
		}
		if (GlobalManager.entry2Wins == 1)
		{
		    GameCircle.instance.RecordAchievement("FullyStable", 50);
		}
		
		if (GlobalManager.entry3Wins == 1)
		{
		    GameCircle.instance.RecordAchievement("FullyStable", 75);
		}
		if (GlobalManager.entry4Wins == 1)
		{
		    GameCircle.instance.RecordAchievement("FullyStable", 100);
		}
	}

	public void CheckEndRoundAchievements (bool playerWon, float timeElapsed, float timeAllowed, float guaranteedTime, int searched, int searchables, int hazardsFixed, int hazardsTotal ) 
	{
	    print("Doing CheckEndRoundAchievements");
        print("annd : hazardsFixed " + hazardsFixed + " hazardsTotal " + hazardsTotal);
		if (playerWon == true)
		{
		    print("reporting time to the leaderboard: " + timeElapsed*100);

		    string id = null;
		    // Difficulty 0 to 3 picks the leaderboard id; any other value leaves id null when it
		    // is passed to RecordLeaderboard.
		    switch(GlobalManager.difficultyLevel)
		    {
                case 0:
		        {
                    id = "TOPTIMES_ENTRY1";
		            break;
		        }
                case 1:
		        {
                    id = "TOPTIMES_ENTRY2";
		            break;
		        }
                case 2:
		        {
		            id = "TOPTIMES_ENTRY3";
		            break;
		        }
                case 3:
		        {
		            id = "TOPTIMES_ENTRY4";
		            break;
		        }
		    }

		    // The cast truncates toward zero, so 95.7 seconds is reported as 95.
		    int reportTime = (int) timeElapsed;

            GameCircle.instance.RecordLeaderboard(id, reportTime);
		}
		
		// x >= n == false reads as x < n, and these time checks record only when the round was
		// won.
		if (timeElapsed >= 120 == false) { //SwiftStabilityPRO
            if (playerWon == true)
			    GameCircle.instance.RecordAchievement("SwiftStabilityPRO", 100);
		}
		
		if (timeElapsed >= 180 == false) { //SwiftStability
			if (playerWon == true)
			    GameCircle.instance.RecordAchievement("SwiftStability", 100);
		}
		 
		if (timeElapsed >= guaranteedTime == false) { //LevelHeaded
			if (playerWon == true)
			    GameCircle.instance.RecordAchievement("LevelHeaded", 100);
		}
		// True when 5 seconds or less were left, e.g. allowed 300 and elapsed 296 leaves 4.
		if (timeAllowed - timeElapsed > 5 == false) //CloseCall
		{
			if (playerWon == true)
			    GameCircle.instance.RecordAchievement("CloseCall", 100);
		}
		
		// The empty first branch means a lost round with everything searched records nothing.
		if (searched == searchables && playerWon == false) {
		} else if (searched == searchables) {
			if (playerWon == true)
			    GameCircle.instance.RecordAchievement("NoStoneUnturned", 100);
		}

        print("OOI : hazardsFixed " + hazardsFixed + " hazardsTotal " + hazardsTotal);

		// Equal counts include 0 of 0, so a round with no hazards also takes one of these two
		// branches.
		if (hazardsFixed == hazardsTotal && playerWon == true) {
            GameCircle.instance.RecordAchievement("RUAWIZARD", 100);
		} else if (hazardsFixed == hazardsTotal && playerWon == false)
            GameCircle.instance.RecordAchievement("MixedPriorities", 100);
	}

    public void Main() { }

}
