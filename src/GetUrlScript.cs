using UnityEngine;
using UnityEngine.UI;

public class GetUrlScript : MonoBehaviour {

    public string URL;
    public Button button;
    // Use this for initialization
    void Start () {
        button.onClick.AddListener(() => {
            Application.OpenURL(URL);
        });
    }
	
    // Update is called once per frame
    void Update () {
		
    }
}
