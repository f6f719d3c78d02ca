/*
 * Shows a floating result label after a search. Start publishes this object as the static
 * searchResultState. DisplayState spawns a text prefab, sets its text and colour for the given
 * state, and tweens it upward before destroying it.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class SearchingResults : MonoBehaviour
{
    public virtual void Start()
    {
        searchResultState = this.gameObject;
    }

    public virtual void DisplayState(string state)
    {
        this.textSpawn = (GameObject)Instantiate(this.searchResultText, this.spawnPosition.position,
            Quaternion.identity);
        this.textSpawnFont = (UILabel)this.textSpawn.GetComponentInChildren(typeof(UILabel));
        // An unknown state still spawns the label but leaves the prefab's text and colour and
        // starts no tween, so the label is not destroyed here.
        if (state == "Item")
        {
            this.textSpawnFont.text = TextManager.GetText("FOUNDREPAIR");
            this.textSpawnFont.color = this.Item;
            this.DoFinishAnim();
        }
        else if (state == "Part")
        {
            this.textSpawnFont.text = "FOUND PART";
            this.textSpawnFont.color = this.Part;
            this.DoFinishAnim();
        }
        else if (state == "Nothing")
        {
            this.textSpawnFont.text = TextManager.GetText("FOUND NOTHING");
            this.textSpawnFont.color = this.Nothing;
            this.DoFinishAnim();
        }
        else if (state == "Collectable")
        {
            this.textSpawnFont.text = TextManager.GetText("FOUNDCOLLECTABLE");
            // Collectable results reuse the Item colour.
            this.textSpawnFont.color = this.Item;
            this.DoFinishAnim();
        }
    }

    public virtual void DoFinishAnim()
    {
        Vector3 targetPosition = this.spawnPosition.position;
        targetPosition.y += 0.5f;
        // Moves the label 0.5 units up over 2 seconds. On completion iTween calls
        // FinishAnimComplete with that label, so each label is destroyed even after textSpawn has
        // been replaced by a later spawn.
        iTween.MoveTo(this.textSpawn, new Boo.Lang.Hash
        {
            {
                "position", targetPosition
            },

            {
                "time", 2
            },

            {
                "easetype", "easeOutCubic"
            },

            {
                "oncompletetarget", this.gameObject
            },

            {
                "oncomplete", "FinishAnimComplete"
            },

            {
                "oncompleteparams", this.textSpawn
            }
        });
    }

    public virtual void FinishAnimComplete(GameObject textRef)
    {
        Destroy(textRef);
    }

    /// <summary>
    /// Set by Start, and Searchable sends DisplayState through it, so it is null until a
    /// SearchingResults has started.
    /// </summary>
    [System.NonSerialized]
    public static GameObject searchResultState;

    public Color Part;

    public Color Item;

    public Color Nothing;

    private Color searchBarTextColorNormal;

    public GameObject searchResultText;

    private GameObject textSpawn;

    private Vector3 searchBarTextInitPos;

    private UILabel textSpawnFont;

    public Transform spawnPosition;
}
