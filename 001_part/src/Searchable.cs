/*
 * Runs a hold-to-search container. While the player stands in its trigger and holds Fire2 or Up
 * (or the touch equivalent), it fills a search bar over a random duration. On completion it awards
 * a part, defense items or nothing. Start rolls the duration and whether an item is inside, and
 * OnBecameVisible enables the collider and starts the per-frame Tick loop. The trigger callbacks
 * set the in-front flags here and on PlayerController, Tick turns input into DoSearch and
 * EndSearch calls, and SearchComplete locks the object as searched.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Searchable : MonoBehaviour
{
    public Searchable()
    {
        // Upper bound for the random search time rolled in Start.
        this.searchTotalVariable = 2.5f;
    }

    public virtual void Start()
    {
        if (GlobalManager.globalManager != null)
        {
            // Equipped entry 2 halves the rolled search time, and entry 3 makes a search complete
            // on its first frame.
            if (GlobalManager.itemIsEquipped[2])
            {
                this.reduceSearchTime = true;
            }

            if (GlobalManager.itemIsEquipped[3])
            {
                this.zeroSearchTime = true;
            }
        }

        this.playerRef = GameObject.FindWithTag("Player");
        // The float range gives 1 to 2.5 seconds of holding. The int roll below hits only on 99, a
        // 1 in 100 chance of halving it, and entry 2 halves it again, so the shortest is 0.25
        // seconds.
        this.searchTotal = UnityEngine.Random.Range(1, this.searchTotalVariable);
        if (UnityEngine.Random.Range(0, 100) > 98)
        {
            this.searchTotal /= 2f;
        }

        if (this.reduceSearchTime)
        {
            this.searchTotal /= 2f;
        }

        this.PromptRef = PromptInit.itemPromptRef;
        // The int roll is 0 to 3, so there is a 3 in 4 chance of holding a defense item.
        if (UnityEngine.Random.Range(0, 4) >= 1)
        {
            this.containsDefenseItem = true;
        }

        // Off-screen objects start with the collider off; OnBecameVisible turns it on and starts
        // Tick.
        this.collider.enabled = this.renderer.isVisible;
    }

    public virtual IEnumerator Tick()
    {
        // Runs once per frame while the collider stays enabled; the yield comes first, so each
        // pass reads this frame's input.
        while (this.collider.enabled)
        {
            yield return null;
            if (this.inFrontOfSearchable && !this.searchedFully)
            {
                // Once the hazard clears, the prompt returns, and a button still held from the
                // hazard must be released before it can start a search.
                if (this.watchingHazard && !PlayerController.inFrontOfHazard)
                {
                    this.watchingHazard = false;
                    if (this.inFrontOfSearchable)
                    {
                        if ((!PromptInit.areWeOnMobile && Input.GetButton("Fire2")) || FingerHandler_Game.fireTwoHeld)
                            this.waitForButtonRelease = true;
                        this.EnablePrompt();
                    }
                }

                // While a hazard with defense available is in front, search input is ignored.
                if (PlayerController.inFrontOfHazard && RuntimeServices.ToBool(Manager.defenseAvailable))
                {
                    continue;
                }

                // DoSearch runs on every frame that the button or Up is held, advancing progress
                // by the frame time.
                if ((!PromptInit.areWeOnMobile && (Input.GetButton("Fire2") ||
                         PlayerController.instance.CheckVerticalAxis("Up"))) ||
                    FingerHandler_Game.fireTwoHeld)
                {
                    if (PlayerController.instance.CheckVerticalAxis("Up")) this.watchingVAxis = true;
                    if (this.waitForButtonRelease)
                    {
                        continue;
                    }

                    this.DoSearch();
                }

                if (Input.GetButtonUp("Fire2") || FingerHandler_Game.fireTwoRelease)
                    if (this.waitForButtonRelease)
                        this.waitForButtonRelease = false;
                // Ends the search when Fire2 is released or Up is let go after it was used, and on
                // touch whenever the fire-two release flag is set.
                if ((!PromptInit.areWeOnMobile && ((Input.GetButtonUp("Fire2") ||
                                                    (!PlayerController.instance.CheckVerticalAxis("Up") &&
                                                     this.watchingVAxis)) && this.isSearching)) ||
                    FingerHandler_Game.fireTwoRelease)
                {
                    if (!PlayerController.instance.CheckVerticalAxis("Up") && this.watchingVAxis)
                        this.watchingVAxis = false;
                    if (this.waitForButtonRelease)
                    {
                        continue;
                    }

                    this.EndSearch();
                }
            }
        }
    }

    public virtual IEnumerator OnTriggerEnter(Collider collisionInfo)
    {
        // Runs as a coroutine so the prompt can wait 0.1 seconds and stay hidden while a hazard
        // with defense available is in front; Tick shows it once the hazard clears.
        if (collisionInfo.tag == "Player" && !this.searchedFully)
        {
            this.inFrontOfSearchable = true;
            PlayerController.inFrontOfSearchable = true;
            if (this.playerRef.renderer.enabled)
            {
                yield return new WaitForSeconds(0.1f);
                if (PlayerController.inFrontOfHazard &&
                    RuntimeServices.ToBool(Manager.defenseAvailable) && !this.watchingHazard)
                {
                    this.watchingHazard = true;
                    yield break;
                }

                // Leaving during the wait already hid the prompt.
                if (this.inFrontOfSearchable) this.EnablePrompt();
            }
            else
            {
                yield break;
            }
        }
    }

    public virtual void OnTriggerExit(Collider collisionInfo)
    {
        // Exits are ignored while the player is in front of a hazard, so the in-front flags stay
        // set.
        if (collisionInfo.tag == "Player" && !this.searchedFully && !PlayerController.inFrontOfHazard)
        {
            this.inFrontOfSearchable = false;
            PlayerController.inFrontOfSearchable = false;
            if (this.isSearching) this.EndSearch();
            if (this.PromptRef)
                this.PromptRef.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void EnablePrompt()
    {
        this.PromptRef.SendMessage("Display", TextManager.GetText("SEARCH"));
    }

    public virtual void DoSearch()
    {
        if (!this.isSearching)
        {
            // Only the first frame of a search starts the player's search coroutine and hides the
            // prompt.
            this.StartCoroutine_Auto(PlayerController.instance.DoSearch());
            this.PromptRef.SendMessage("HideInstant");
        }

        this.isSearching = true;
        if (this.zeroSearchTime)
        {
            this.searchedAmount = this.searchTotal;
        }

        // The bar shows the fraction done: with searchTotal 2 and 1.5 seconds held, it reads 0.75.
        // searchedAmount is never reset, so releasing and holding again resumes from there.
        PlayerController.instance.UpdateSearchBar(this.searchedAmount / this.searchTotal);
        // Completion is checked before this frame's time is added, so the frame that reaches the
        // total completes on the following call.
        if (this.searchedAmount >= this.searchTotal)
        {
            PlayerController.instance.ResetSearchBar();
            // A part takes precedence over any item. Otherwise the forgive flag or guaranteeItem
            // award items even when the roll gave none.
            if (this.containsPart)
                this.CollectPart();
            else if (this.containsDefenseItem || Manager.defenseForgive || this.guaranteeItem)
            {
                if (Manager.defenseForgive) print("FORGIVEN!");
                this.CollectDefenseItem();
            }
            else
            {
                // Finding nothing while zero defense items are held sets the forgive flag, so
                // while it stays set a later completed search without a part awards an item.
                if (Manager.defenseItems == 0) Manager.defenseForgive = true;
                SearchingResults.searchResultState.SendMessage("DisplayState", "Nothing");
            }

            this.SearchComplete();
        }
        else
        {
            this.searchedAmount += Time.deltaTime;
        }
    }

    public virtual void EndSearch()
    {
        PlayerController.instance.EndSearch();
        this.isSearching = false;
        if (!this.searchedFully && this.PromptRef)
        {
            this.EnablePrompt();
        }
    }

    public virtual void SearchComplete()
    {
        this.searchedFully = true;
        this.inFrontOfSearchable = false;
        PlayerController.inFrontOfSearchable = false;
        // Dims the object, and the locker renderers copy this material, to mark it as searched.
        this.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
        Manager.searchablesSearched++;
        if (!RuntimeServices.EqualityOperator(this.lockerRenderers, null))
        {
            for (var i = 0; i < this.lockerRenderers.Length; i++)
            {
                this.lockerRenderers[i].renderer.material = this.renderer.material;
            }
        }

        if (this.triggerAnim != null) this.triggerAnim.Play();
        if (this.PromptRef)
            this.PromptRef.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
        this.EndSearch();
    }

    public virtual void CollectPart()
    {
        Manager.manager.SendMessage("PartFound");
        this.PromptRef.SendMessage("Hide");
    }

    public virtual void CollectCollectable()
    {
        Manager.manager.SendMessage("CollectableFound");
        this.PromptRef.SendMessage("Hide");
    }

    public virtual void CollectDefenseItem()
    {
        if (this.guaranteeItem)
        {
            // Sends guaranteedItemAmount messages, so zero or a negative amount adds nothing.
            for (var i = 1; i <= this.guaranteedItemAmount; i++)
            {
                Manager.manager.SendMessage("AddDefenseItem");
            }
        }
        else
        {
            Manager.manager.SendMessage("AddDefenseItem");
        }
    }

    public virtual void ContainsPart()
    {
        this.containsPart = true;
    }

    public virtual void OnBecameVisible()
    {
        // A collider still on means Tick is still running from the last time it was seen.
        if (this.collider.enabled) return;
        this.collider.enabled = true;
        this.StartCoroutine_Auto(this.Tick());
    }

    public virtual void OnBecameInvisible()
    {
    }

    private GameObject PromptRef;

    private GameObject playerRef;

    private GameObject searchMeter;

    private bool isSearching;

    public bool searchedFully;

    public bool guaranteeItem;

    public int guaranteedItemAmount;

    private bool containsPart;

    private bool containsDefenseItem;

    private float searchedAmount;

    /// <summary>
    /// Seconds of holding needed to finish.
    /// </summary>
    private float searchTotal;

    private float searchTotalVariable;

    private bool inFrontOfSearchable;

    private bool reduceSearchTime;

    private bool zeroSearchTime;

    public Renderer[] lockerRenderers;

    public Animation triggerAnim;

    private bool watchingHazard;

    /// <summary>
    /// Set when the prompt returns after a hazard with Fire2 still held; it blocks starting and
    /// ending a search until Fire2 is released.
    /// </summary>
    private bool waitForButtonRelease;

    private bool watchingVAxis;
}
