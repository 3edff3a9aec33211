/*
 * Shows a match's game modes as icons under a fading border. SetGameModes removes old icons and
 * stores the list. The next enable runs a coroutine that waits for the grid and, if there are
 * modes, fades in the border and expands the icon row. It then creates one icon per mode.
 */
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.app.ui.Rules;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class RulesPanelScript : MonoBehaviour {

    public SymbolsToWinPanelScript _SymbolsToWinPanel;

    public GameObject _GameModePrefab;
    public HorizontalLayoutGroup _GameModsPanel;

    public Image _Border;
    List<GameObject> m_modIcons = new List<GameObject>();

    List<GameModType> m_modes;

    public void SetGameModes(List<GameModType> modes)
    {
        Clear();
        m_modes = modes;
    }

	private void OnEnable()
    {
        if(m_modes != null)
            StartCoroutine(ShowModes());
        else
        {
            // With no list stored, the row is collapsed to zero height and the border is hidden at
            // once.
            _GameModsPanel.transform.localScale = new Vector3(1, 0, 1);
            _Border.DOFade(0, 0);
        }
	}

    IEnumerator ShowModes()
    {
        yield return InGameCore.Instace.WaitForGridReady();

        if (m_modes.Any())
            _Border.DOFade(1, 1.3f);


        // This one-second wait is kept even when there are no modes.
        yield return new WaitForSeconds(1f);


        if (m_modes.Any())
        {
            _GameModsPanel.gameObject.Activate();
            _GameModsPanel.transform.DOScaleY(1, 0.2f);
            yield return new WaitForSeconds(0.18f);
        }


        foreach (GameModType modType in m_modes)
        {
            GameModeIcon icon = GameObject.Instantiate(_GameModePrefab, _GameModsPanel.transform).GetComponent<GameModeIcon>();
            icon.SetGameMode(modType);
            m_modIcons.Add(icon.gameObject);
        }
        // Emptying the stored list means a later enable without a new SetGameModes call adds no
        // second set of icons.
        m_modes.Clear();
    }

    void Clear()
    {
        m_modIcons.ForEach(Destroy);
        m_modIcons.Clear();


        _Border.DOFade(0, 0);
        _GameModsPanel.transform.localScale = new Vector3(1, 0, 1);
    }



}
