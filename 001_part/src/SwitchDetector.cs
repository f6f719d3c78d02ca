/*
 * Drives a switch detector that beeps and flashes a UI sprite faster the closer the player is to
 * the nearest room holding an active switch. It works only when GlobalManager.itemIsEquipped[4] is
 * set. Start waits two seconds, then scans every DoorInRoom node's DoorLink contents and records
 * the destination room of each door whose room holds an active Switch-tagged object. Update
 * measures the player's distance to each recorded room every frame and starts or stops DoPulse.
 * DoPulse plays the bleep and fades the sprite's alpha from 1 to 0 on each cycle.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SwitchDetector : MonoBehaviour
{
    public virtual IEnumerator Start()
    {
        this.playerRef = GameObject.FindWithTag("Player");
        this.uiDisplayOnSprite = this.uiDisplayOn.GetComponent<UISprite>();
        this.cameraRef = GameObject.FindWithTag("MainCamera");

        // Without a GlobalManager, or with entry 4 not equipped, the component is disabled and
        // both UI objects are hidden, so Update never runs; the rest of Start still runs.
        if (GlobalManager.globalManager)
        {
            if (!GlobalManager.itemIsEquipped[4])
                this.DisableDetector();
        }
        else
        {
            this.DisableDetector();
        }

        // The on sprite starts fully transparent, so it only shows during a pulse.
        Color displayColor = this.uiDisplayOnSprite.color;
        displayColor.a = 0;
        this.uiDisplayOnSprite.color = displayColor;
        // Until this wait ends, switchDoors is null, so RecalculateDistances returns early.
        yield return new WaitForSeconds(2);

        this.doorInRoomNodes = new Array();
        this.doorInRoomNodes = (Array) (System.Array) GameObject.FindGameObjectsWithTag("DoorInRoom");
        this.switchDoors = new Array();
        for (var i = 0; i < this.doorInRoomNodes.length; i++)
        {
            var currentDoorInRoomNodeRef = this.doorInRoomNodes[i] as GameObject;
            if (currentDoorInRoomNodeRef == null)
            {
                currentDoorInRoomNodeRef =
                    (GameObject) RuntimeServices.Coerce(this.doorInRoomNodes[i], typeof(GameObject));
            }

            var doorLinkRef = currentDoorInRoomNodeRef.GetComponent<DoorLink>();
            for (var j = 0; j < Extensions.get_length((System.Array) doorLinkRef.roomContents); j++)
            {
                GameObject roomObject = doorLinkRef.roomContents[j];
                // Null entries (destroyed collectables) are skipped.
                if (roomObject == null)
                    continue;
                // Each active switch pushes the door's destination, so one room can appear several
                // times; duplicates only repeat the same distance check.
                if (roomObject.tag == "Switch" && roomObject.activeSelf)
                    this.switchDoors.push(doorLinkRef.roomToTravelTo);
            }
        }
    }

    public virtual void Update()
    {
        this.RecalculateDistances();
    }

    public virtual void RecalculateDistances()
    {
        if (this.switchDoors == null)
        {
            return;
        }

        // A large starting value so that any real distance replaces it; with no recorded rooms it
        // stays 100000 and the pulse stops.
        float nearestDistance = 100000f;
        for (int i = 0; i < this.switchDoors.length; i++)
        {
            var switchRoom = switchDoors[i] as GameObject;
            if (switchRoom == null)
            {
                switchRoom = (GameObject) RuntimeServices.Coerce(switchDoors[i], typeof(GameObject));
            }

            float distance = Vector3.Distance(this.playerRef.transform.position, switchRoom.transform.position);
            nearestDistance = Mathf.Min(distance, nearestDistance);
        }

        if (nearestDistance <= 50)
        {
            // Maps 0 to 50 units onto a beep interval of 0 to 2 seconds: at 25 units the interval
            // is 1 second, and at 50 it is 2.
            this.pingPongTime = (nearestDistance / 50) * 2;
            // Only one pulse coroutine runs; leaving range clears beepActive and stops its loop.
            if (!this.beepActive)
            {
                this.beepActive = true;
                this.StartCoroutine(this.DoPulse());
            }
        }
        else
        {
            this.beepActive = false;
            // Leaving range stops the pulse immediately, even in the middle of its wait.
            this.StopAllCoroutines();
        }
    }

    public virtual void DisableDetector()
    {
        this.enabled = false;
        this.uiDisplayOff.SetActive(false);
        this.uiDisplayOn.SetActive(false);
    }

    public virtual IEnumerator DoPulse()
    {
        while (this.beepActive)
        {
            // Plays the bleep at half volume through the camera's audio source.
            this.cameraRef.audio.PlayOneShot(this.detectorBleep, 0.5f);
            print(RuntimeServices.op_Addition(this.pingPongTime,
                "*******************************************************************************"));

            Color displayColor = this.uiDisplayOnSprite.color;
            displayColor.a = 1;
            this.uiDisplayOnSprite.color = displayColor;
            // Stops the last pulse's tween, which runs on uiDisplayOn.
            iTween.Stop(this.uiDisplayOn);

            // Fades alpha from 1 to 0 over 0.5 seconds by calling DetectorPulseTween with each
            // value; when the interval is under 0.5 seconds, the next pulse stops the fade early.
            iTween.ValueTo(this.uiDisplayOn, new Boo.Lang.Hash
            {
                {
                    "name", "detectorPulse"
                },

                {
                    "from", 1
                },

                {
                    "to", 0
                },

                {
                    "time", 0.5f
                },

                {
                    "onupdatetarget", this.gameObject
                },

                {
                    "onupdate", "DetectorPulseTween"
                }
            });

            // The interval is read anew on each cycle, so moving closer shortens the next wait.
            yield return new WaitForSeconds(this.pingPongTime);
        }
    }

    public virtual void DetectorPulseTween(float amount)
    {
        Color displayColor = this.uiDisplayOnSprite.color;
        displayColor.a = amount;
        this.uiDisplayOnSprite.color = displayColor;
    }

    public Array doorInRoomNodes;

    public Array switchDoors;

    private GameObject cameraRef;

    private GameObject playerRef;

    public GameObject uiDisplayOn;

    public GameObject uiDisplayOff;

    private UISprite uiDisplayOnSprite;

    private float pingPongTime;

    private float sineCount;

    private bool beepActive;

    public AudioClip detectorBleep;
}
