/*
 * Tappable entry that passes its configured skipName to Sample3 when clicked; the Start and Update
 * methods do nothing.
 */
using RenbeVik.Samples;
using UnityEngine;
using UnityEngine.UI;

public class ItemSkip : MonoBehaviour
{
    public string skipName;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickSkipItem()
    {
        Sample3.Instance.OnClickSkipItem(skipName);
    }
}
