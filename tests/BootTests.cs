using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 1: boot and save.
public class BootTests : GameTest
{
	string Boot()
	{
		Host.RegisterScene("Init", () => {
			BuildGlobalObjects();
			new GameObject("InitGame").AddComponent<InitGame>();
		});
		Host.LoadScene("Init");
		Host.RunUntil(() => Host.MissingScene != null, 2);
		return Host.MissingScene;
	}

	[Fact]
	public void FirstLaunchLocksEverythingAndShowsTheCreditIntroThenCountsTheLaunch()
	{
		Assert.Equal("CreditIntro", Boot());
		Assert.Equal(1, PlayerPrefs.GetInt("LaunchCount"));
		Assert.All(GlobalManager.itemNames, name => Assert.True((bool)GlobalManager.lockStatus[name]));
		Assert.Empty(Host.Errors);
	}
}
