/*
 * Fills a boost tutorial popup from the boost type: the type's sprite as icon, localized title and
 * description looked up by the type's name, and the enum's integer value as the index. Going back
 * is delayed by 0.3 seconds.
 */
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;

using Nordedor.Framework.UnityComponents.Goals;

using UnityEngine;

using I2.Loc;

using Nordedor.Framework.Utils.TimeManazment;


public class BoostTutorialPopupView : BaseTutorialSetup<BoostType>
{
    public override void Back()
    {
        TimeoutSingleton.Add(0.3f, () => base.Back());
    }

    public override Sprite GetIcon()
    {
        return DynamicSpritesHolder._Instance.GetBoostSprite(m_tutorialObject);
    }

    public override string GetTitle()
    {
        // The key is built from the enum name, e.g. Rewind gives "Rewind Boost".
        return ScriptLocalization.Get(string.Format("{0} Boost", m_tutorialObject));
    }

    public override string GetDescription()
    {
        return ScriptLocalization.Get(string.Format("{0} Boost Tooltip", m_tutorialObject));
    }

    public override int GetIndex()
    {
        return (int) m_tutorialObject;
    }
}
