/// <summary>
/// Copies the camera's x position onto this object every frame and leaves its y and z unchanged.
/// </summary>
[System.Serializable]
public class StaySyncedWithCamera : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float cameraX = this.cameraRef.transform.position.x;
        UnityEngine.Vector3 position = this.transform.position;
        position.x = cameraX;
        this.transform.position = position;
    }

    public UnityEngine.GameObject cameraRef;
}
