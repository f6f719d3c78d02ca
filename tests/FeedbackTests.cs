using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 5: feedback, against the feedback server stand-in on 127.0.0.1.
public class FeedbackTests : GameTest
{
	const string FeedbackHost = "www.game-feedback.example";
	readonly FeedbackServer server = new FeedbackServer();
	GameObject button, thankYou;

	public FeedbackTests() { server.Start(); }

	public override void Dispose()
	{
		server.Stop();
		base.Dispose();
	}

	// The title screen's feedback objects: the manager, its menu button (SubmitFeedback) and the
	// thank-you panel with its tween.
	void BuildFeedback()
	{
		Host.Build(() => {
			button = new GameObject("FeedbackButton");
			button.AddComponent<SubmitFeedback>();
			thankYou = new GameObject("FeedbackThankYou");
			thankYou.AddComponent<TweenRotation>().to = new Vector3(0, 0, 90);
			FeedbackManager m = new GameObject("FeedbackManager").AddComponent<FeedbackManager>();
			m.feedbackMenuButton = button;
			m.feedbackThankYou = thankYou;
		});
		Host.RunFrames(2);
	}

	// The button, the keyboard, then what the player typed (done).
	void Type(string text)
	{
		Host.UIClick(button);
		Host.Frame();
		Host.FillKeyboard(text, true);
		Host.RunFrames(2);
	}

	[Fact]
	public void TypedFeedbackIsPostedWithTheSystemInformationAndThanked()
	{
		Host.MapWwwHost(FeedbackHost, "127.0.0.1:" + server.Port);
		BuildFeedback();
		Assert.True(button.activeSelf);
		Assert.False(thankYou.activeSelf);
		Assert.Equal(1, server.ConnectionTests);

		Type("The lift door stuck on floor two");

		Assert.Single(server.Forms);
		Assert.Equal("The lift door stuck on floor two", server.Forms[0]["feedback"]);
		string info = server.Forms[0]["systeminfo"];
		Assert.Contains("VERSION " + GlobalManager.versionNumber, info);
		Assert.Contains("deviceName: " + SystemInfo.deviceName, info);
		Assert.Contains("systemMemorySize: " + SystemInfo.systemMemorySize, info);
		Assert.True(thankYou.activeSelf);
		Host.RunSeconds(1.1f);
		Assert.Equal(90f, thankYou.transform.localEulerAngles.z, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ThePlaceholderAndEmptyTextAreNotSent()
	{
		Host.MapWwwHost(FeedbackHost, "127.0.0.1:" + server.Port);
		BuildFeedback();
		Type("ENTER FEEDBACK DETAILS");
		Type("");
		Assert.Empty(server.Forms);
		Assert.False(thankYou.activeSelf);
		// A second keyboard is opened each time, and a real text still goes after refusals.
		Type("ok");
		Assert.Single(server.Forms);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheButtonStaysHiddenWhenTheServerCannotBeReached()
	{
		BuildFeedback();
		Assert.False(button.activeSelf);
		Assert.Equal(0, server.ConnectionTests);
		Assert.Empty(Host.Errors);
	}
}
