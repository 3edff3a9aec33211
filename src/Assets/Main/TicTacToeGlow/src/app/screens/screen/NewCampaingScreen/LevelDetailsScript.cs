/*
 * Fills a level detail panel with the level number, localized difficulty caption, reward, board
 * size as width x height, a symbols-to-win row drawn with circle tiles at 35 by 35, star alphas
 * and a wins counter.
 */
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.def;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UnityEngine.SceneManagement;
using Image = UnityEngine.UI.Image;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.NewCampaingScreen
{
    public class LevelDetailsScript : MonoBehaviour
    {
        public Text _Size;
        public Text _Win;
        public Text _Reward;
        public Text _Dificulty;
        public Text _LevelNumber;
        public GameObject _SymbolsToWin;
        public Image[] _Stars;

        public void SetDefinitions(int levelnumber, LevelDefVO def)
        {
            this._LevelNumber.text = levelnumber.ToString();
            this._Dificulty.text = ScriptLocalization.Get(def._Caption);
            this._Reward.text = def._RewardForWin.ToString();
            this._Size.text = def._BoardDimension.X() + "x" + def._BoardDimension.Y();
            this._SymbolsToWin.GetComponent<ISymbolsToWinPanel>().SetSymbolsToWin(def._SymbolsToWin, Tile.TYPE_CIRCLE, new Vector2(35f, 35));
        }

        public void SetStars(int stars)
        {
            for (int i = 0; i < _Stars.Length; i++)
            {
                // A zero-length fade sets alpha at once. Stars past the earned count are dimmed to
                // 0.2; for example, 2 stars with three images light the first two and dim the
                // third.
                _Stars[i].DOFade((i + 1 > stars) ? .2f : 1f, 0f);
            }
        }

        public void SetWins(int winReq, bool completed)
        {
            // The counter shows either 0/req or req/req, never a partial count.
            this._Win.text = (completed ? winReq : 0) + "/" + winReq;
        }
    }
}
