/*
 * Runs the round's countdown to a randomised detonation time and drives the effects that build up
 * as time passes. Most of the state is in statics (time, timeTillDetonate, timestop, exploded), so
 * other code can read or stop it. Start resets these statics for a new round. Update adds up
 * elapsed time, updates the label and fires each staged effect once. After the guaranteed time, it
 * shakes the camera, tints the scene and sends "Kaboom" once detonation time passes. Win freezes
 * the clock and slows the core down. SetCoreSpeed, repeated every 3 s, sets the core's spin and
 * pitch from the fraction of time used.
 */
using System.Collections;
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Timer : MonoBehaviour
{
    [NonSerialized]
    public static GameObject timer;

    [NonSerialized]
    public static Timer sharedInstance;

    [NonSerialized]
    public static float timeleft;

    [NonSerialized]
    public static bool timestop;

    [NonSerialized]
    public static float time;

    [NonSerialized]
    public static float timeTillDetonate;

    [NonSerialized]
    public static float guaranteedTime;

    /// <summary>
    /// Seconds of guaranteed play shown by the normal countdown.
    /// </summary>
    public float baseTimeAllowed = 140f;

    /// <summary>
    /// Upper bound of the random extra time. Awake replaces it with the value it rolls.
    /// </summary>
    public float variableTimeAllowed = 100f;

    [NonSerialized]
    public static bool exploded;

    public GameObject globalLight;

    private bool flickerLight;

    private bool zeroTimeLight;

    private bool cameraRumble;

    private bool cameraShake;

    private bool stickyFXSpawn;

    private GameObject CoreContainer;

    private GameObject CoreSpinSound;

    /// <summary>
    /// Core speed when time reaches timeTillDetonate; pitch is speed divided by this value.
    /// </summary>
    private float coreSpinMaxRate = 32f;

    private bool showFullTime;

    public UILabel timerText;

    public GameObject timerBG;

    public string formattedTime;

    public float left;

    public int aMinute;

    public int aSecond;

    public float aMillis;

    public string seconds;

    public string minutes;

    public string mills;

    public string timeString;

    public virtual void Awake()
    {
        sharedInstance = this;
        timer = gameObject;
        // Rolls a value between 10 and the inspector value. With base 140 and a roll of 55,
        // detonation comes at 195 s.
        variableTimeAllowed = UnityEngine.Random.Range(10f, variableTimeAllowed);
        timeTillDetonate = baseTimeAllowed + variableTimeAllowed;
        guaranteedTime = baseTimeAllowed;
    }

    public virtual void Start()
    {
        time = 0;
        timestop = false;
        exploded = false;
        timeleft = baseTimeAllowed;
        CoreContainer = GameObject.Find("CoreContainer");
        CoreSpinSound = GameObject.Find("CoreSpinSound");
        // Starts at once and repeats every 3 s to update core speed.
        InvokeRepeating("SetCoreSpeed", 0f, 3f);
        timerBG.SetActive(false);
        timerText.cachedGameObject.SetActive(false);

        int equippedCount = 0;

        // Equipment only counts while a GlobalManager object exists. Otherwise it stays zero.
        if (GlobalManager.globalManager)
        {
            equippedCount = 0;

            if (GlobalManager.itemIsEquipped[0])
            {
                equippedCount += 1;
            }
            if (GlobalManager.itemIsEquipped[1])
            {
                equippedCount += 1;
            }
        }
        // With no items, the renderers keep their state. One item turns them on with the short
        // countdown to baseTimeAllowed. Two items, or endless mode, also set showFullTime, so the
        // countdown runs to the real detonation time.
        if (equippedCount == 0)
        {
        }
        else if (equippedCount == 1)
        {
            renderer.enabled = true;
            transform.parent.gameObject.renderer.enabled = true;
        }
        else if (equippedCount == 2)
        {
            showFullTime = true;
            transform.parent.gameObject.renderer.enabled = true;
            renderer.enabled = true;
        }
        if (Init.isEndlessMode)
        {
            showFullTime = true;
            transform.parent.gameObject.renderer.enabled = true;
            renderer.enabled = true;
        }
    }

    public virtual void Win()
    {
        timestop = true;
        // The starting speed is the current fraction times the maximum speed. For example, time
        // 97.5 of 195 gives 0.5 × 32 = 16, which then eases down to 0.25 over 8 s.
        float startSpeed = time / timeTillDetonate * coreSpinMaxRate;
        Hashtable tweenArgs = new Hash();
        tweenArgs.Add("name", "slowdownTween");
        tweenArgs.Add("from", startSpeed);
        tweenArgs.Add("to", 0.25f);
        tweenArgs.Add("time", 8);
        tweenArgs.Add("onupdatetarget", gameObject);
        tweenArgs.Add("easetype", "easeOutQuad");
        tweenArgs.Add("onupdate", "SlowCore");
        tweenArgs.Add("oncompletetarget", gameObject);
        tweenArgs.Add("oncomplete", "StopCoreSound");
        iTween.ValueTo(gameObject, tweenArgs);
    }

    public virtual void SlowCore(float setSpeed)
    {
        CoreContainer.BroadcastMessage("SetGlobalMultiplier", setSpeed);
        // Pitch follows speed as a fraction of the maximum, so a speed of 16 plays at pitch 0.5.
        CoreSpinSound.SendMessage("UpdateCorePitch", setSpeed / coreSpinMaxRate);
    }

    public virtual void StopCoreSound()
    {
        print("STOP SOUND");
        CoreSpinSound.SendMessage("MuteCoreSound");
    }

    public virtual void DisplayDebugTime()
    {
        string message = "YOUR TIME " + getFormattedTime(time) + " | " + "BOMB TIME " + getFormattedTime(timeTillDetonate);
        MessageDisplay.displayMessage.SendMessage("DisplayMessage", message);
    }
    public virtual void Update()
    {
        // A win or an explosion freezes the clock, and nothing after this line runs again.
        if (timestop || exploded)
        {
            return;
        }
        time += UnityEngine.Time.deltaTime;

        if (time < baseTimeAllowed)
        {
            if (showFullTime)
            {
                timeleft = timeTillDetonate - time;
                timerText.text = getFormattedTime(timeleft);
            }
            else
            {
                timeleft = baseTimeAllowed - time;
                timerText.text = getFormattedTime(timeleft);
            }
            // Each staged effect has its own flag, so it fires once: sticky FX after 10 s, rumble
            // and rubble after 60 s, light flicker after 90 s.
            if (time > 10 && !stickyFXSpawn)
            {
                stickyFXSpawn = true;
                FXSpawner.fxSpawner.SendMessage("StartIntervalStickySpawnFX");
            }
            if (time > 60 && !cameraRumble)
            {
                cameraRumble = true;
                CameraShake.cameraRef.SendMessage("TurnOnRandomRumble");
                FXSpawner.fxSpawner.SendMessage("StartIntervalRubbleFX");
            }
            if (time > 90 && !flickerLight)
            {
                flickerLight = true;
                Manager.manager.SendMessage("BeginFlickerLoop");
            }
            // With the short countdown and a base of 140, this turns red once time passes 110 s.
            if (timeleft < 30)
            {
                timerText.color = Color.red;
            }
        }
        else
        {
            timeleft = 0;
            if (showFullTime)
            {
                timeleft = timeTillDetonate - time;
                timerText.text = getFormattedTime(timeleft);
            }
            else
            {
                // The short countdown stops at zero even though detonation may still be some
                // seconds away.
                timerText.text = "00:00:00";
            }
            if (!zeroTimeLight)
            {
                zeroTimeLight = true;
                GlobalTintManager.instance.SendMessage("GlobalTintTimeIsZero");
            }
            if (!cameraShake)
            {
                CameraShake.cameraRef.SendMessage("BeginShake");
                cameraShake = true;
            }
            // Red is applied once the clock is more than 10 s past the guaranteed time.
            if (baseTimeAllowed - time < -10)
            {
                timerText.color = Color.red;
                timerText.color = Color.red;
            }
            // Sets exploded before sending, so "Kaboom" goes out only once.
            if (timeTillDetonate < time && !exploded)
            {
                exploded = true;
                Manager.manager.SendMessage("Kaboom");
                print("EXPLOOOOOOOOOOOODE");
            }
        }
    }
    public virtual string ReturnFormattedTime()
    {
        // Always measures to the real detonation time, whether or not showFullTime is set.
        left = timeTillDetonate - time;
        formattedTime = getFormattedTime(left);
        return formattedTime;
    }

    public virtual void ShowTimePlayerHad()
    {
        timerText.text = getFormattedTime(timeTillDetonate);
    }

    public virtual void AddTime()
    {
        // Only detonation moves later. The short countdown to baseTimeAllowed is unchanged.
        timeTillDetonate += 20;
    }

    public virtual void SetCoreSpeed()
    {
        // Endless mode never changes the core speed.
        if (Init.isEndlessMode)
        {
            return;
        }
        if (!timestop && !exploded)
        {
            // Speed rises linearly from 0 toward 32 as time approaches timeTillDetonate.
            float newSpeed = time / timeTillDetonate * coreSpinMaxRate;
            CoreContainer.BroadcastMessage("SetGlobalMultiplier", newSpeed);
            CoreSpinSound.SendMessage(
                "UpdateCorePitch",
                newSpeed / coreSpinMaxRate);
        }
    }

    /// <summary>
    /// Formats seconds as MM:SS:hh, and writes the parts into the public fields along the way. For
    /// example, 75.456 gives minute 1, second 15 and aMillis 456. That becomes "456", then "45", so
    /// the result is "01:15:45". For 7.5 ms, "8" is padded to "008" and cut to "00".
    /// </summary>
    public virtual string getFormattedTime(float thetime)
    {
        aMinute = (int)(thetime / 60);
        aSecond = (int)(thetime % 60);
        aMillis = thetime * 1000;
        aMillis %= 1000;


        seconds = aSecond.ToString();
        if (seconds.Length < 2)
        {
            seconds = "0" + seconds;
        }
        minutes = aMinute.ToString();
        if (minutes.Length < 2)
        {
            minutes = "0" + minutes;
        }
        mills = aMillis.ToString("f0");
        // Padding to three digits keeps Substring(0, 2) on the hundredths and from throwing.
        if (mills.Length == 2)
        {
            mills = "0" + mills;
        }
        if (mills.Length < 2)
        {
            mills = "00" + mills;
        }
        mills = mills.Substring(0, 2);


        timeString = minutes + ":" + seconds + ":" + mills;
        return timeString;
    }
}
