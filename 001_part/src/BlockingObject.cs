/*
 * Small scene behaviours. A camera copies the player's x position. A rubble effect plays its
 * animation and a sound. A chaser walks toward the player. The core's glow, spin and sounds change
 * with the timer and with a cool-down. A gate keeps a path lowered until it is opened. Two statics
 * are shared across the scene: CoreAmbiance.coreAmbiance, set in Awake so other scripts can reach
 * it, and CorePathGate.isGateOpen. Most components cache a Transform or AudioSource in Start or
 * Awake, and later calls depend on that cache.
 */
using UnityEngine;

[System.Serializable]
public class Blocker : MonoBehaviour
{
public Sectors BelongsToSector;
public Blocker() {
}
}
[System.Serializable]
public class CameraFollowPlayer : MonoBehaviour
{
public GameObject playerRef;
public Transform cachedCamTransform;
public Transform cachedPlayerTransform;
public CameraFollowPlayer() {
}
/// <summary>
/// Needs a GameObject tagged "Player" to exist when Start runs, or playerRef is null and the
/// following line throws.
/// </summary>
public virtual new void Start() {
    playerRef = GameObject.FindWithTag("Player");
    cachedCamTransform = transform;
    cachedPlayerTransform = playerRef.transform;
}
/// <summary>
/// Only x follows the player, so the camera keeps its own height and depth.
/// </summary>
public virtual new void Update() {
    var posX = cachedPlayerTransform.position.x;
    var camPos = cachedCamTransform.position;
    camPos.x = posX;
    cachedCamTransform.position = camPos;
}
}
[System.Serializable]
public class CeilingRubbleFX : MonoBehaviour
{
private exSpriteAnimation anim;
public CeilingRubbleFX() {
}
public virtual new void Start() {
    anim = GetComponent<exSpriteAnimation>();
    Activate();
}
/// <summary>
/// Can be called again to replay the effect. The pitch is random in 0.5 to 1.5 on each call.
/// </summary>
public virtual new void Activate() {
    renderer.enabled = true;
    anim.PlayDefault();
    gameObject.audio.pitch = 1 + Random.Range(- 0.5f, 0.5f);
    gameObject.audio.Play();
}
/// <summary>
/// Deactivate only hides the renderer; it does not stop the animation or the audio.
/// </summary>
public virtual new void Deactivate() {
    renderer.enabled = false;
}
}
[System.Serializable]
public class Chaser : MonoBehaviour
{
public GameObject playerRef;
public PlayerController pcScript;
public int enemyvelocity;
private string CurrentAnim;
private exSpriteAnimation chaserAnim;
public int facingDirection;
public Chaser() {
    enemyvelocity = 5;
}
public virtual new void Start() {
    playerRef = PlayerController.player;
    pcScript = playerRef.GetComponent<PlayerController>();
    chaserAnim = GetComponent<exSpriteAnimation>();
}
/// <summary>
/// facingDirection is refreshed only inside isPlayerToTheLeft, which runs only while playerIsInRoom
/// is false. Inside the room the chaser keeps its last direction. It starts at 0, so the chaser
/// stands still until the first check.
/// </summary>
public virtual new void Update() {
    if (!pcScript.playerIsInRoom) {
        if (isPlayerToTheLeft()) playAnimation("Chaser Walk Left");
        else playAnimation("Chaser Walk Right");
    }
    FollowPlayer();
}
public virtual new void FollowPlayer() {
    // For example, facingDirection -1 with enemyvelocity 5 gives x velocity -5. y and z are copied
    // back unchanged, so gravity still acts.
    var velocity = facingDirection * enemyvelocity;
    var bodyVelocity = rigidbody.velocity;
    bodyVelocity.x = velocity;
    rigidbody.velocity = bodyVelocity;
}
public virtual new void OnTriggerEnter( /*  The Collider that is colliding with the object the script is on */ Collider collisionInfo) {
    if (collisionInfo.tag == "Player") {
        MessageDisplay.displayMessage.SendMessage("DisplayMessage", "I'M TOUCHING YOUUUUU");
        Debug.Log("I'M TOUCHING YOUUUUU");
    }
}
public virtual new void OnTriggerStay( /*  The Collider that is within the trigger zone */ Collider collisionInfo) {
    if (collisionInfo.tag == "Player") {
    }
}
public virtual new void OnTriggerExit() {
}
/// <summary>
/// Sets facingDirection as a side effect. A player at exactly the same x counts as to the right
/// (1).
/// </summary>
public virtual new bool isPlayerToTheLeft() {

    if (playerRef.transform.position.x >= transform.position.x) {
        facingDirection = 1;
        return false;
    }
    else {
        facingDirection = - 1;
        return true;
    }
}
public virtual new void playAnimation(string animToPlay) {
    // Skips the call when the clip is already playing, so calling this every frame does not
    // restart the animation.
    if (CurrentAnim != animToPlay) {
        chaserAnim.Play(animToPlay);
        CurrentAnim = animToPlay;
    }
}
}
[System.Serializable]
public class CoreAmbiance : MonoBehaviour
{
[System.NonSerialized]
public static GameObject coreAmbiance;
private AudioSource sfx;
public AudioClip coolDownSound;
public CoreAmbiance() {
}
public virtual new void Awake() {
    coreAmbiance = gameObject;
    sfx = gameObject.GetComponent<AudioSource>();
}
/// <summary>
/// Replaces the looping clip with coolDownSound and plays it once.
/// </summary>
public virtual new void CoolDown() {
    sfx.Stop();
    sfx.clip = coolDownSound;
    sfx.loop = false;
    sfx.Play();
}
public virtual new void StartAudio() {
    sfx.Play();
}
}
[System.Serializable]
public class CoreGlow : MonoBehaviour
{

public Color startColor;
public Color endColor;
public CoreGlow() {
}
public virtual new void Start() {
    // The first update comes after 2 seconds, then one every 2 seconds.
    InvokeRepeating("UpdateGlow", 2, 2);
}
public virtual new void UpdateGlow() {
    // The blend fraction is Timer.time / Timer.timeTillDetonate. For example, 30 of 60 gives the
    // colour halfway between the two. Color.Lerp clamps values past 1 to endColor.
    renderer.material.color = Color.Lerp(startColor, endColor, Timer.time / Timer.timeTillDetonate);
}
public virtual new void DoCoolDown() {
    // Stops the periodic update so it cannot overwrite the tween. The tween then eases back to
    // startColor over 12 seconds through SetMaterialColor.
    CancelInvoke("UpdateGlow");
    iTween.ValueTo(gameObject, iTween.Hash(
        "from", renderer.material.color, "to", startColor, "time", 12, "easetype", "easeOutQuad", "onupdate", "SetMaterialColor", "onupdatetarget", gameObject));
}
public virtual new void SetMaterialColor(Color newColor) {
    renderer.material.color = newColor;
}
}
[System.Serializable]
public class CorePathGate : MonoBehaviour
{
public GameObject leftDoor;
public GameObject rightDoor;
[System.NonSerialized]
public static bool isGateOpen;
public GameObject coreLink;
public GameObject corePathRef;
private Vector3 corePathStartPos;
public CorePathGate() {
}
static CorePathGate() {
    isGateOpen = false;
}
public virtual new void Start() {
    // Remembers the path's local position, then drops it 4 units. OpenGate later tweens y back to
    // the stored value over 4 seconds.
    corePathStartPos = corePathRef.transform.localPosition;
    var pathPos = corePathRef.transform.localPosition;
    pathPos.y = (corePathRef.transform.localPosition.y + - 4);
    corePathRef.transform.localPosition = pathPos;
    coreLink.SetActive(false);
}
public virtual new void OpenGate() {
    coreLink.SetActive(true);
    var leftAngles = leftDoor.transform.localEulerAngles;
    leftAngles.y = 90;
    leftDoor.transform.localEulerAngles = leftAngles;
    var rightAngles = rightDoor.transform.localEulerAngles;
    rightAngles.y = - 90;
    rightDoor.transform.localEulerAngles = rightAngles;
    // Static, so every instance shares one flag. In this code it is set false only in the static
    // constructor.
    isGateOpen = true;
    iTween.MoveTo(corePathRef, iTween.Hash(
        "y", corePathStartPos.y, "time", 4, "islocal", true, "easetype", "easeOutCubic"));
}
}
[System.Serializable]
public class CoreSpinSound : MonoBehaviour
{
private AudioSource sfx;
public CoreSpinSound() {
}
public virtual new void Awake() {
    sfx = gameObject.GetComponent<AudioSource>();
}
public virtual new void UpdateCorePitch(float amt) {
    // Mathf.Lerp clamps amt to 0..1. For example, 0 gives pitch 0.4, 0.5 gives 1.7 and 1 gives 3.
    sfx.pitch = Mathf.Lerp(0.4f, 3, amt);
}
public virtual new void MuteCoreSound() {
    // Fades the current volume to 0 over 1 second through SetVolume.
    iTween.ValueTo(gameObject, iTween.Hash(
        "from", sfx.volume, "to", 0, "time", 1, "onupdatetarget", gameObject, "easetype", "easeOutQuad", "onupdate", "SetVolume"));
}
public virtual new void SetVolume(float amt) {
    sfx.volume = amt;
}
public virtual new void StartAudio() {
    sfx.Play();
}
}
[System.Serializable]
public class CoreSpinner : MonoBehaviour
{
private Transform cachedTransform;
private bool doRotate;
private float globalMultiplier;
private float rotateDirection;
public bool reverseRotate;
public float localMultiplier;
public CoreSpinner() {
    doRotate = true;
    globalMultiplier = 1;
    rotateDirection = 1;
    localMultiplier = 1;
}
public virtual new void Start() {
    cachedTransform = gameObject.transform;
}
public virtual new void Update() {
    // reverseRotate is read every frame, so changing it takes effect at once.
    if (reverseRotate) rotateDirection = - 1;
    else rotateDirection = 1;
    // Degrees per frame = localMultiplier × globalMultiplier × direction. For example, 2 × 0.5 ×
    // -1 gives -1 degree each frame. ToggleRotation(false) freezes it.
    if (doRotate) cachedTransform.Rotate(0, 0, 1 * localMultiplier * globalMultiplier * rotateDirection);
}
public virtual new void SetGlobalMultiplier(float mVal) {
    globalMultiplier = mVal;
}
public virtual new void ToggleRotation(bool toggle) {
    doRotate = toggle;
}
}
