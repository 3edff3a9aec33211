/*
 * Keeps the main camera's height tied to how far the tracked object has risen or fallen since
 * start, moves three cleanup objects by the same step as the camera, and snaps a background to
 * ten-unit steps. Start records the reference positions that every Update reads.
 */
using UnityEngine;

public partial class FollowScript : MonoBehaviour
{
    public GameObject destroyer;
    public GameObject destroyerLeft;
    public GameObject destroyerRight;
    public GameObject background;

    private Vector3 initialPosition;
    private Vector3 bgOffset;

        // Use this for initialization
    void Start()
    {
        initialPosition = transform.position;
        // Taken once, so the background keeps its starting height gap to the camera even as it
        // snaps.
        bgOffset = background.transform.position - Camera.main.transform.position;
    }
	
    // Update is called once per frame
    void Update()
    {
        // While x is at or past 2 on either side, nothing moves and the camera holds its last
        // height.
        if (transform.position.x <= -2f || transform.position.x >= 2f)
            return;

        float y = Camera.main.transform.position.y;

        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x,transform.position.y - initialPosition.y,Camera.main.transform.position.z);

        // Example: camera y goes from 3 to 7, distance is -4, so each cleanup object rises 4.
        float distance = y - Camera.main.transform.position.y;

        destroyer.transform.position = new Vector3(destroyer.transform.position.x, destroyer.transform.position.y - distance, destroyer.transform.position.z);
        destroyerLeft.transform.position = new Vector3(destroyerLeft.transform.position.x, destroyerLeft.transform.position.y - distance, destroyerLeft.transform.position.z);
        destroyerRight.transform.position = new Vector3(destroyerRight.transform.position.x, destroyerRight.transform.position.y - distance, destroyerRight.transform.position.z);
        // Example: tracked y 14 rounds to step 10, so background y is 10 plus the stored offset.
        background.transform.position = new Vector3(background.transform.position.x,Mathf.Round(transform.position.y/10f)*10f + bgOffset.y, background.transform.position.z);
    }
}
