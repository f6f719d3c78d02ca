[System.Serializable]
public class StaySyncedWithCamera : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }

    /// <summary>
    /// Follows only the camera's x; y and z stay where placed.
    /// </summary>
    public virtual void Update()
    {
        float a = this.cameraRef.transform.position.x;
        UnityEngine.Vector3 v = this.transform.position;
        v.x = a;
        this.transform.position = v;
    }

    public UnityEngine.GameObject cameraRef;
}
