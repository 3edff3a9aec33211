/*
 * Tutorial popup for one game mode: icon, localized title and description, and index all come from
 * the GameModType held in m_tutorialObject.
 */
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;

using Nordedor.Framework.UnityComponents.Goals;

using UnityEngine;

using I2.Loc;


public class ModeTutorialPopupView : BaseTutorialSetup<GameModType>
{
    public override Sprite GetIcon()
    {
        return DynamicSpritesHolder._Instance.GetGameModeIcon(m_tutorialObject);
    }

    public override string GetTitle()
    {
        return ScriptLocalization.Get(m_tutorialObject.ToString());
    }

    public override string GetDescription()
    {
        // The description key is the mode's name followed by " Tooltip".
        return ScriptLocalization.Get(string.Format("{0} Tooltip", m_tutorialObject));
    }

    public override int GetIndex()
    {
        // The index is the enum's numeric value.
        return (int) m_tutorialObject;
    }
}
