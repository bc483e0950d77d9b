using UnityEngine;

public class CameraHolderScript : MonoBehaviour
{
    public Transform playerPosition;

    // Update is called once per frame
    void Update()
    {
        // Copies x, y and z, so any depth offset has to sit on a child camera rather than on this
        // holder.
        transform.position = playerPosition.position;
    }
}
