/*
 * Credits screen pieces. A link button records a click event with GlobalManager.launchCount and
 * then opens a web page. An intro waits 7 seconds, shows loading text and loads TitleScreen. One
 * renderer turns off when its colour is fully transparent black. A UI curtain slides away on Start
 * and slides back over the screen with Hide.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AlbumClick : MonoBehaviour
{
public AlbumClick() {
}
public virtual new void OnClick() {

    // flurry credits click event
    RecordFlurry.RecordRedShiftCreditClick(GlobalManager.launchCount);

    Application.OpenURL("http://www.album-artist.example/");

}
}
[System.Serializable]
public class CreditIntroManager : MonoBehaviour
{
public GameObject loadingText;
public CreditIntroManager() {
}
public virtual IEnumerator Start() {

    loadingText.SetActive(false);
    yield return new WaitForSeconds(7);

    print("loading");
    loadingText.SetActive(true);

    Application.LoadLevel("TitleScreen");

}
}
[System.Serializable]
public class CurtainRendererManager : MonoBehaviour
{
public Color offColor;
public CurtainRendererManager() {
}
public virtual new void Start() {
    offColor = new Color(0, 0, 0, 0);
}
public virtual new void Update() {

    // turn on or off the renderer depending on visibility of alpha
    if (renderer.material.color == offColor && renderer.enabled == true)
    	renderer.enabled = false;
    else
    	if (renderer.material.color != offColor && renderer.enabled == false)
    		renderer.enabled = true;

}
}
[System.Serializable]
public class CurtainUIGameStart : MonoBehaviour
{
public Camera UICamera;
[System.NonSerialized]
public static GameObject UICurtain;
private UISprite spriteRef;
private Vector3 moveTo;
public CurtainUIGameStart() {
}
public virtual new void Start() {

    UICurtain = gameObject;
    spriteRef = gameObject.GetComponent<UISprite>();    

    // moveTo.x is 2.2 times the world x at viewport point (0,0). For example, -5 gives -11.
    var bottomRightPos = UICamera.ViewportToWorldPoint(new Vector3(0, 0, UICamera.nearClipPlane));
    moveTo = new Vector3(0, 0, 0);
    moveTo.x = (bottomRightPos.x * 2.2f);

    Reveal();
}
public virtual new void Reveal() {

    // Snaps back to the origin first, so each Reveal starts from the same place. After a 0.05 s
    // delay and a 1.55 s tween, EndTween hides the sprite.
    gameObject.transform.localPosition = new Vector3(0,0,0);

    iTween.MoveTo(gameObject, iTween.Hash(
        "position", moveTo, "islocal", true, "delay", 0.05f, "time", 1.55f, "easetype", "easeOutCubic",
        "oncompletetarget", gameObject, "oncomplete", "EndTween"
        ));

}
public virtual new void EndTween() {
    spriteRef.enabled = false;
}
public virtual new void Hide() {
    // Re-enables the sprite and snaps it to moveTo before sliding it back to the origin in 0.25 s.
    spriteRef.enabled = true;

    gameObject.transform.localPosition = moveTo;

    iTween.MoveTo(gameObject, iTween.Hash(
        "position", new Vector3(0,0,0), "islocal", true, "time", 0.25f, "easetype", "easeInCubic"
        ));

}
}
