/*
 * Both hints start hidden. After 15 s the search hint appears, and the showing is recorded, if the
 * watched searchable is not yet fully searched. Once it is searched, Update swaps the search hint
 * for the fire hint, and it hides the fire hint when the hazard is disabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Hint : MonoBehaviour
{
	public Searchable searchableToWatch;
	public Hazard fireToWatch;
	public GameObject searchHint;
	public GameObject fireHint;
	public Hint()
	{
	}
	public virtual IEnumerator Start()
	{
		searchHint.SetActive(false);
		fireHint.SetActive(false);
		yield return new WaitForSeconds(15);
		if (!(searchableToWatch.searchedFully))
		{
			searchHint.SetActive(true);
			RecordFlurry.DidShowTutorialHint();
		}
	}
	public virtual void Update()
	{
		if (searchHint.activeSelf && searchableToWatch.searchedFully && !fireHint.activeSelf)
		{
			searchHint.SetActive(false);
			fireHint.SetActive(true);
		}
		if (fireHint.activeSelf && !(fireToWatch.hazardEnabled))
		{
			fireHint.SetActive(false);
		}
	}
	public virtual void Main()
	{
	}
}
