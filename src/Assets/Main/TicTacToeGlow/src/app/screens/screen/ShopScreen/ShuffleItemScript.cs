/*
 * Drives one chest in the daily bonus shuffle. It holds a BoostBonus and animates by moving its
 * container and fading the open-chest image. Peek lifts and opens the chest, then lowers and
 * closes it. Show only lifts and opens it. SetFlicker loops a glow. Refresh returns the chest to a
 * closed, level, unlit rest state.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.ShopScreen
{
  public class ShuffleItemScript : MonoBehaviour
  {
    public GameObject _Container;
    public GameObject _RewardPanel;
    public Image _ContainerClose;
    public Image _ContainerOpen;
    public Image _ContainerGlow;
    public Image _RewardImage;
    public BoostBonus _Reward;

    public void SetBonus(BoostBonus bonus)
    {
      // Refreshing first means every reassignment of a reward also resets the chest.
      this.Refresh();
      this._Reward = bonus;
      this._RewardImage.sprite = DynamicSpritesHolder._Instance.GetBoostSprite(bonus._BoostBoostType, false);
    }

    public void Refresh()
    {
      this._Container.transform.localPosition = Vector3.zero;
      this._Container.transform.localEulerAngles = Vector3.zero;
      // A zero-length fade hides the open image at once.
      this._ContainerOpen.DOFade(0.0f, 0.0f);
      this.SetFlicker(false);
    }

    public void SetFlicker(bool on)
    {
      if (on)
      {
        this._ContainerGlow.gameObject.Activate();
        // Each loop fades in over 0.3 s, holds 0.7 s and fades out over 0.3 s (1.3 s), repeating
        // forever. Targeting the glow image lets the DOKill in the other branch stop it.
        DOTween.Sequence().Append(this._ContainerGlow.DOFade(1f, 0.3f)).AppendInterval(0.7f).Append(this._ContainerGlow.DOFade(0.0f, 0.3f)).SetLoops<Sequence>(-1).SetTarget<Sequence>(this._ContainerGlow);
      }
      else
      {
        this._ContainerGlow.gameObject.Deactivate();
        this._ContainerGlow.DOKill(false);
      }
    }

    public void Peek(float animationTime = 0.8f)
    {
      // The start height is captured so the chest returns to it. With a 0.5 s time the peek lasts
      // 1.5 s, which matches the gap the daily bonus coroutine leaves between chests.
      Vector3 localPosition = this._Container.transform.localPosition;
      Sequence sequence = DOTween.Sequence();
      sequence.Append(this._Container.transform.DOLocalMoveY(localPosition.y + 64f, animationTime, false)).Join(this._ContainerOpen.DOFade(1f, animationTime)).AppendInterval(animationTime).Append(this._Container.transform.DOLocalMoveY(localPosition.y, animationTime, false)).Join(this._ContainerOpen.DOFade(0.0f, animationTime)).Play<Sequence>();
    }

    public void Show(float animationTime = 0.8f)
    {
      // There is no return leg; the chest stays raised and open until Refresh resets it.
      Vector3 localPosition = this._Container.transform.localPosition;
      DOTween.Sequence().Append(this._Container.transform.DOLocalMoveY(localPosition.y + 64f, animationTime, false)).Join(this._ContainerOpen.DOFade(1f, animationTime)).Play<Sequence>();
    }
  }
}
