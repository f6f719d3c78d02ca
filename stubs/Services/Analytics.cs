// Stand-in for the Google Analytics object that RecordFlurry.GoogleAnalyticsRef points at (written from
// the game's calls): a component that takes the FoundCollectable message and keeps the events it took;
// nothing is sent out.
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;

public class GoogleAnalyticsTracker : MonoBehaviour
{
	// Every event taken, by name, in order.
	public static readonly List<string> Events = new List<string>();

	public void FoundCollectable()
	{
		Events.Add("FoundCollectable");
		Host.Say("[Analytics] event FoundCollectable");
	}
}
