/*
 * On start, runs the assigned FadeScript's fade-out. Its loading flag is only ever switched on
 * here, never cleared.
 */
using Assets.Main.Draw_Lines_Extra.Scripts.UI;
using UnityEngine;

public class FadingScene : MonoBehaviour {

	public FadeScript _FadeScript;

	public bool _WithLoading;

	// Use this for initialization
	private void Start () {
		if (_WithLoading) {
			_FadeScript._Loading = _WithLoading;
		}
		_FadeScript.FadeOut();
	}
}
