using System.Reflection;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 6: the store's callbacks on the title screen (the store sends them as messages to it).
public class StoreTests : GameTest
{
	TitleScreenFade title;

	// The title screen as its scene holds it, after Init: every object TitleScreenFade points at.
	void BuildTitleScreen()
	{
		Host.Build(() => {
			BuildGlobalObjects();
			GameObject go = new GameObject("TitleScreen");
			go.AddComponent<AudioSource>();
			title = go.AddComponent<TitleScreenFade>();
			foreach (FieldInfo f in typeof(TitleScreenFade).GetFields())
				if (f.FieldType == typeof(GameObject)) f.SetValue(title, new GameObject(f.Name));
			title.curtainRef.AddComponent<MeshRenderer>();
			title.titleScreenRef.AddComponent<MeshRenderer>();
			title.disableAdsTY.AddComponent<TweenRotation>().to = new Vector3(0, 0, 90);
			title.audioRef = go.audio;
			title.startTapSoundPlay = go.AddComponent<UIPlaySound>();
			title.beginGameSoundPlay = title.startTapSoundPlay;
			title.difficultyDescDisplay = go.AddComponent<UILabel>();
		});
		Host.RunFrames(2);
	}

	void Store(string message, object arg = null)
	{
		if (arg == null) title.SendMessage(message);
		else title.SendMessage(message, arg);
		Host.Frame();
	}

	void PressStart()
	{
		Host.PressButton("Fire1");
		Host.RunFrames(3);
	}

	[Fact]
	public void APurchaseHidesTheAdsButtonSavesTheFlagAndThanks()
	{
		BuildTitleScreen();
		Store("ShowStoreConnecting", true);
		Assert.False(title.storeConnecting.activeSelf);
		PressStart();
		Assert.True(title.storeConnecting.activeSelf);
		Store("ShowStoreConnecting", false);
		Assert.False(title.storeConnecting.activeSelf);
		Store("DoAuthCheck");
		Assert.DoesNotContain("AuthCheck ***", Host.Log);
		// Nothing but the store's own callback may take the ads away.
		Host.RunSeconds(2);
		Assert.True(GlobalManager.displayAds);
		Assert.True(PlayerPrefsX.GetBool("DisplayAds"));

		title.disableAdsButton.SetActive(true);   // as the store shows it with the product on sale
		Store("DisableAdsPurchased");
		Assert.False(title.disableAdsButton.activeSelf);
		Assert.True(title.disableAdsTY.activeSelf);
		Assert.False(GlobalManager.displayAds);
		Assert.False(PlayerPrefsX.GetBool("DisplayAds"));
		Host.RunSeconds(1.1f);
		Assert.Equal(90f, title.disableAdsTY.transform.localEulerAngles.z, 3);
		Store("DoAuthCheck");
		Assert.Contains("AuthCheck ***", Host.Log);
		// With the ads gone a store error is not shown.
		Store("StoreConnectError");
		Assert.False(title.storeConnectError.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AStoreErrorShowsAndFreezesTheSpinnerStateAndARestoreDisablesAdsWithoutThanks()
	{
		BuildTitleScreen();
		Store("ShowStoreConnecting", true);
		Store("StoreConnectError");
		PressStart();
		Assert.True(title.storeConnectError.activeSelf);
		Assert.False(title.storeConnecting.activeSelf);
		Store("ShowStoreConnecting", true);
		Assert.False(title.storeConnecting.activeSelf);
		Assert.True(GlobalManager.displayAds);

		title.disableAdsButton.SetActive(true);
		Store("DisableAds");
		Assert.False(title.disableAdsButton.activeSelf);
		Assert.False(title.disableAdsTY.activeSelf);
		Assert.False(PlayerPrefsX.GetBool("DisplayAds"));
		Assert.Empty(Host.Errors);
	}
}
