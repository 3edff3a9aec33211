using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MaskDetector : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        var hierarchyMasks = GetComponentsInParent<RectMask2D>(false);
        var ownMask = GetComponent<RectMask2D>();

        Log.Debug(hierarchyMasks.Length, hierarchyMasks.Count(), ownMask);

    }
}
