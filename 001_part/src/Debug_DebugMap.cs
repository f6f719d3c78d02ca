/*
 * Debug menu buttons. Each Activate either loads a scene, quits, or sends a message to
 * GlobalManager.globalManager. The toggles read a static GlobalManager flag, send the opposite
 * value, then redraw their label. Input arrives through OnMouseDown or FingerBegin.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Debug_DebugMap : MonoBehaviour
{
public UILabel textRef;
public Debug_DebugMap() {
}
public virtual new void Start() {
    UpdateText();
}
public virtual new void UpdateText() {

    string state;
    if (GlobalManager.debugMap)
    	state = "ON";
    else
    	state = "OFF";

    textRef.text = "DEBUG MAP:" + state;

}
public virtual new void Activate() {

    if (GlobalManager.debugMap)
    	GlobalManager.globalManager.SendMessage("ToggleDebugMap", false);
    else
    	GlobalManager.globalManager.SendMessage("ToggleDebugMap", true);

    // SendMessage runs its receivers immediately, so the label shows the flag as it stands after
    // ToggleDebugMap has run.
    UpdateText();

}
public virtual new void OnMouseDown() {

    Activate();

}
}
[System.Serializable]
public class Debug_DemoMode : MonoBehaviour
{
public UILabel textRef;
public Debug_DemoMode() {
}
public virtual new void Start() {
    UpdateText();
}
public virtual new void UpdateText() {

    string state;
    if (GlobalManager.demoModeEnabled)
    	state = "ON";
    else
    	state = "OFF";

    textRef.text = "DEMO MODE:" + state;

}
public virtual new void Activate() {

    if (GlobalManager.demoModeEnabled)
    	GlobalManager.globalManager.SendMessage("ToggleDemoMode", false);
    else
    	GlobalManager.globalManager.SendMessage("ToggleDemoMode", true);

    // Same order as the debug-map toggle: send the opposite value, then reread
    // GlobalManager.demoModeEnabled.
    UpdateText();

}
public virtual new void OnMouseDown() {

    Activate();

}
}
[System.Serializable]
public class Debug_ForceQuit : MonoBehaviour
{
public Debug_ForceQuit() {
}
public virtual new void Activate() {
    // Application.Quit does nothing while running in the editor.
    Application.Quit();
}
public virtual new void FingerBegin(Touch touchObj) {
    Activate();
}
}
[System.Serializable]
public class Debug_PreviewPreludes : MonoBehaviour
{
public Debug_PreviewPreludes() {
}
public virtual new void Activate() {

    Application.LoadLevel("PreludePreview");

}
public virtual new void OnMouseDown() {

    Activate();

}
}
[System.Serializable]
public class Debug_ResetUnlocks : MonoBehaviour
{
public Debug_ResetUnlocks() {
}
public virtual IEnumerator Activate() {

    GlobalManager.globalManager.SendMessage("ResetUnlocks");
    // Tilts the button 45 degrees and rotates it back after 0.15 s. Running both input events in
    // quick succession starts two coroutines.
    transform.Rotate(45, 0, 0);
    yield return new WaitForSeconds(0.15f);
    transform.Rotate(- 45, 0, 0);

}
public virtual new void OnMouseDown() {
    StartCoroutine(Activate());
}
public virtual new void FingerBegin(Touch touchObj) {
    StartCoroutine(Activate());
}
}
[System.Serializable]
public class Debug_SetDifficulty : MonoBehaviour
{
public UILabel displayText;
public int setDirection;
public Debug_SetDifficulty() {
}
public virtual new void Start() {
}
public virtual new void Activate() {

    // setDirection is passed through unchanged as the message argument.
    GlobalManager.globalManager.SendMessage("SetDifficulty", setDirection);

}
public virtual new void Update() {
    // Rewritten every frame, so the label follows difficultyLevel when it changes elsewhere. The
    // null check lets the button work without a label.
    if (displayText != null)
    	displayText.text = "difficulty unlocked: " + GlobalManager.difficultyLevel;
}
public virtual new void OnMouseDown() {

    Activate();

}
}
