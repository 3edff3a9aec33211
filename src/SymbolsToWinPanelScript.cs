/*
 * Builds a row of win symbols from a prefab and reveals them one by one with a DOTween sequence
 * before clipping the line in. SetSymbolsToWin destroys earlier symbols, creates hidden copies and
 * raises m_SetSymbols. The next Update then builds and plays the sequence once. OnDisable records
 * whether the reveal stopped before every symbol showed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui;

public partial class SymbolsToWinPanelScript : MonoBehaviour, ISymbolsToWinPanel
{
	public Transform _SymbolsPanel;
	public GameObject _SymbolPrefab;
	public DynamicMaterial _Line;

	private List<GameObject> m_createdObjects = new List<GameObject>();
	private int m_symbolsToWin = 0;
	private Vector2? m_size;
	private bool m_animate;
	private bool m_SetSymbols = false;
	private bool m_InitDelay = false;
	private bool m_AnimationInterupted = false;

	//---------------------------------------------
	//public methods

	public void SetSymbolsToWin (int count, int playSymbol = -1, Vector2? size = null, bool animate = true)
	{
		Clear ();

		m_symbolsToWin = count;
		m_size = size;
		m_animate = animate;
		m_SetSymbols = true;
		for (int i = 0; i < count; i++) {
			GameObject img = Instantiate (_SymbolPrefab, _SymbolsPanel);
			
			img.transform.localScale = Vector3.one;

			if (size != null)
			{
				img.GetComponent<RectTransform>().sizeDelta = size.Value;
			}

			img.SetActive (true);
			img.GetComponent<SpriteSheet> ().GotoAndStop (1);
			// Each image stays hidden until its callback in the sequence enables it.
			img.GetComponent<Image> ().enabled = false;
			m_createdObjects.Add (img);
		}

		// This makes the next sequence start with a 0.45 s pause.
		m_InitDelay = true;
	}

	//---------------------------------------------
	//private methods

	void OnDisable()
	{
		// This is true when the count of enabled images differs from m_symbolsToWin.
		m_AnimationInterupted = m_createdObjects.Count(x => x.GetComponent<Image>().enabled) != m_symbolsToWin;
	}

	void OnEnable()
	{

	}

	void Update()
	{
		// A count of zero never builds a sequence. Clearing the flag afterwards makes it run once
		// per SetSymbolsToWin.
		if(m_symbolsToWin > 0 && m_SetSymbols)
		{
			SetSymbols(m_symbolsToWin, m_size);
			m_SetSymbols = false;
		}
	}


	void SetSymbols(int count, Vector2? size)
	{
		Sequence animate = DOTween.Sequence ();
		if(m_InitDelay)
		{
			m_InitDelay = false;
			animate.AppendInterval (0.45f);
		}

		for (int i = 0; i < m_createdObjects.Count; i++) {
			GameObject image = m_createdObjects [i];
			animate.AppendCallback (delegate() {
				image.GetComponent<Image> ().enabled = true;
				image.GetComponent<SpriteSheet> ().GotoAndPlay (1);
			});
			// From() pops each symbol down from 2.5× over 0.2 s. Appending makes symbols appear in
			// turn: three symbols take 0.45 + 0.6 = 1.05 s before the line starts.
			animate.Append (image.transform.DOScale (new Vector3 (2.5f, 2.5f, 2.5f), 0.2f).From ());
		}


		if (m_animate) {
			// The line's clip goes to 1 over 0.7 s, or jumps there when animation is off.
			animate.Append (DOTween.To (() => _Line._Clip, x => _Line.SetClip (x), 1, 0.7f));
		} else {
			animate.Append (DOTween.To (() => _Line._Clip, x => _Line.SetClip (x), 1, 0.0f));
		}

		animate.Play ();
	}

	void Clear ()
	{

		m_createdObjects.ForEach (Destroy);
		m_createdObjects.Clear ();

		// Clip 0 hides the line until a new sequence runs.
		_Line._Clip = 0;

		m_symbolsToWin = 0;
		m_SetSymbols = false;
	}
}
