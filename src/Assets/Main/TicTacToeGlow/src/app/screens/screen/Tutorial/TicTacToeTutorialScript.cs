/*
 * Runs a scripted tic-tac-toe tutorial on top of the campaign grid. The _Step counter moves
 * through Step1 to Step6 by way of NextStep. Odd steps frame a target tile with the guide overlay
 * and a particle outline, and the guide's click callback calls NextStep. Even steps place the
 * player's circle, then a coroutine places the opponent's cross after a delay and starts the next
 * step. Step6 places the last circle, finishes the game and raises _OnTutorialFinished. OnDisable
 * removes highlights, restores the grid click listener and escape handling, and raises the
 * finished event only if Step6 did not already do so.
 */
using Assets.External_Assets.Utils;
using Assets.Ads.Models.Enums;
using Assets.Main.Common.src.Prefabs;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.view;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Assets.DORDELIX;
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using static Assets.Main.TicTacToeGlow.src.game.Tile;
using TimeoutSingleton = Nordedor.Framework.Utils.TimeManazment.TimeoutSingleton;
using EffectLayer = Assets.NordeDor.Unity.Framework.UI.EffectLayer;
using ScreenHolder = Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder;
using Gs = Assets.Main.TicTacToeGlow.src.app.model.GameModel;
using Ui = Assets.NordeDor.Unity.Framework.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Tutorial
{
    public class TicTacToeTutorialScript : MonoBehaviour
    {
        public GameObject _HighlightTilePrefab;
        public GameObject _SelectTilePrefab;
        public CampaignGridView _GameView;
        public List<HighlightTile> _HighlightTiles = new List<HighlightTile>();
        public List<HighlightTile> _SelectedTiles = new List<HighlightTile>();

        public RectTransform _TopPanelBackgorund;
        public RectTransform _BottomPanelBackground;
        public Transform _TapIcon;
        public Text _Step1Hint;
        public GameObject _Step2;
        public float _TopBackgroundMargins;
        public float _BottomBackgroundMargins;
        /// <summary>
        /// Current tutorial step: 1 to 5 while running, 6 once finished. OnDisable reads it to
        /// avoid raising the finished event twice.
        /// </summary>
        public int _Step;

        public TutorialGuideScript _GuideScript;
        public Text _TutorialHelpText;
        /// <summary>
        /// Starting with an empty delegate lets the event be invoked even when nobody has
        /// subscribed.
        /// </summary>
        public event Action _OnTutorialFinished = () => { };
        /// <summary>
        /// Used as the per-tile wait in the Select coroutines and as the pause in SelectionStep.
        /// </summary>
        private float m_SelectAnimationTime = 0.5f;
        private ParticlesTrailEffectScript m_HighlightParticles;



        /// <summary>
        /// If no grid view was assigned, the one on the parent object is used. Both tile lists are
        /// recreated here, which discards anything set in the inspector.
        /// </summary>
        private void Awake()
        {
            if (_GameView == null)
            {
                _GameView = gameObject.transform.parent.GetComponent<CampaignGridView>();
            }
            _HighlightTiles = new List<HighlightTile>();
            _SelectedTiles = new List<HighlightTile>();
        }
        /// <summary>
        /// Teardown when the tutorial object is disabled. Highlight and selection objects are
        /// destroyed, and every grid tile is faded back to zero brightness. The grid click handler
        /// removed by the Select coroutines is re-added, and escape clicks are allowed again.
        /// </summary>
        public void OnDisable()
        {
            _HighlightTiles.ForEach(x => Destroy(x.gameObject));
            _HighlightTiles.Clear();
            _SelectedTiles.ForEach(x => Destroy(x.gameObject));
            _SelectedTiles.Clear();
            InGameCore.Instace._GridSpaceView._Grid.ForEach(x =>
            {
                UnSelectTile(x._X, x._Y);
            });
            
            InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.AddListener(_GameView.OnClick);
            ScreenHolder.Instance._PreventEscapeClick = false;
            ClearParticles();
            _GuideScript.Clear();
            // Step6 already raises the event, so it is raised here only when the tutorial is left
            // before completion.
            if (_Step != 6)
            {
                _OnTutorialFinished();
            }
        }




        /// <summary>
        /// Must be run as a coroutine. It waits until the grid is ready, because Step1 positions
        /// the guide relative to tiles.
        /// </summary>
        public IEnumerator ShowTutorialTile()
        {
            yield return InGameCore.Instace.WaitForGridReady();
            //Select any cell and light up it
            Step1();
        }

        /// <summary>
        /// Size of one grid cell in local units. It matches the 174 spacing used in _tilePositions.
        /// </summary>
        private const float m_tileSize = 174;
        /// <summary>
        /// Places a highlight prefab over the given tile with the same scale and position, and
        /// records it in _HighlightTiles. It then sends path particles around the highlight's four
        /// world corners. The speed is multiplied by the canvas Y scale so the trail moves at the
        /// same visual rate at any resolution. The scaled size is only logged.
        /// </summary>
        public HighlightTile HighlightTile(TileView tile)
        {
            HighlightTile newTile = Instantiate(_HighlightTilePrefab, transform).GetComponent<HighlightTile>();
            newTile.transform.localScale = tile.transform.localScale;
            RectTransform rT = newTile.GetComponent<RectTransform>();
            newTile.transform.position = tile.transform.position;
            _HighlightTiles.Add(newTile);

            m_HighlightParticles = EffectLayer.Instance.PointsMovePathParticles();
            m_HighlightParticles.Stop();
            Vector2 scaledSize = new Vector2(rT.rect.size.x * tile.transform.localScale.x, rT.rect.size.y * tile.transform.localScale.y);
            Log.Debug(rT.rect.size + "  scaled size " + scaledSize);
            
            Vector3[] worldCorners = new Vector3[4];
            rT.GetWorldCorners(worldCorners);
            PointsMove pointsMove = m_HighlightParticles.GetComponent<PointsMove>();
            foreach (Vector3 corner in worldCorners)
            {
                pointsMove.AddPosition(corner);
            }
            pointsMove._Speed = 200 * ScreenSizeHelper.GetCanvasScale().y;
            pointsMove.Reset();

            m_HighlightParticles.AdjustSize(11).Play();

            return newTile;
        }

        /// <summary>
        /// Tweens the tile background's brightness from its current value to the target over the
        /// given time.
        /// </summary>
        private static void LighUpTile(TileView tile, float brigtnes = 0.4f, float time = 0.5f)
        {
            Debug.Log("Light (" + tile._X + "," + tile._Y + ") bright " + brigtnes);
            DOTween.To(() => tile._Backround.GetComponent<DynamicMaterial>()._Brightness,
                x => tile._Backround.GetComponent<DynamicMaterial>().SetBrightness(x), brigtnes, time);
        }
        

        /// <summary>
        /// Target cells of the player's moves, keyed by level id, then round, giving grid (x, y).
        /// Only level 1 is defined, so any other level id throws KeyNotFoundException in
        /// HighlightTile, Step4 and Step6. The three cells (1,1), (0,2) and (2,0) all satisfy x + y
        /// = 2, so together they form a diagonal line.
        /// </summary>
        Dictionary<int, Dictionary<int, Vector2>> _Tiles = new Dictionary<int, Dictionary<int, Vector2>>
        {
            { 1, new Dictionary<int, Vector2>{{0, new Vector2(1,1)}, {1, new Vector2(0,2)}, {2, new Vector2(2,0)} } }
        };

        /// <summary>
        /// Fades the tile to zero brightness over 0.3 s if it is lit. It also strips the click
        /// listeners from the matching selected highlight, whose id is x + 3 * y; for example,
        /// (2,1) gives id 5.
        /// </summary>
        private void UnSelectTile(int x, int y)
        {
            TileView tile = InGameCore.Instace._GridSpaceView.GetTileView(x, y);
            if (tile._Backround.GetComponent<DynamicMaterial>()._Brightness > 0)
            {
                DOTween.To(() => tile._Backround.GetComponent<DynamicMaterial>()._Brightness,
                    t => tile._Backround.GetComponent<DynamicMaterial>().SetBrightness(t), 0, 0.3f);
            }
            HighlightTile h = _SelectedTiles.FirstOrDefault(s => s._Id == (tile._X + 3 * tile._Y));
            if (h != null)
            {
                h.GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }
        /// <summary>
        /// Local offsets of each cell, indexed [x, y]. X runs left to right and y runs top to
        /// bottom, so (0,0) is the top-left at (-174, 174).
        /// </summary>
        Vector2[,] _tilePositions = new Vector2[3, 3]{
            {/*0:0*/new Vector2(-174,174),/*0:1*/new Vector2(-174,0),/*0.2*/new Vector2(-174,-174)},
            {/*1:0*/new Vector2(0,174),/*1:1*/new Vector2(0,0),/*1:2*/new Vector2(0,-174)},
            {/*2:0*/new Vector2(174,174),/*2:1*/new Vector2(174,0),/*2:2*/new Vector2(174,-174)}
        };

        /// <summary>
        /// Frames the cell for a given round with the guide overlay. For example, level 1, round 1
        /// maps to cell (0,2), offset (-174,-174), giving the rect (-174, -174, 174, 174). Clicking
        /// the guide clears the outline particles and advances the step. The particles trace the
        /// guide's clickable area rather than the tile itself.
        /// </summary>
        public void HighlightTile(int round)
        {
            Vector2 tileIndex = _Tiles[GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._LevelId][round];
            Vector2 tilePos = _tilePositions[tileIndex.X(), tileIndex.Y()];
            Rect r = new Rect(tilePos.x, tilePos.y, m_tileSize, m_tileSize);
            _GuideScript.Show(r, string.Empty, () => { ClearParticles(); NextStep(); });
            m_HighlightParticles = EffectLayer.Instance.PointsMovePathParticles();
            m_HighlightParticles.Stop();
            Vector3[] worldCorners = new Vector3[4];
            _GuideScript._TutorialView._ClickAbleArea.GetComponent<RectTransform>().GetWorldCorners(worldCorners);
            PointsMove pointsMove = m_HighlightParticles.GetComponent<PointsMove>();
            foreach (Vector3 corner in worldCorners)
            {
                pointsMove.AddPosition(corner);
            }
            pointsMove._Speed = 200 * ScreenSizeHelper.GetCanvasScale().y;
            pointsMove.Reset();
            m_HighlightParticles.AdjustSize(11).Play();
        }

        public void Step1()
        {
            _Step = 1;
            HighlightTile(0);
            _TutorialHelpText.text = ScriptLocalization.Tutorial_StartPlacing;
        }

        /// <summary>
        /// The player's first circle is placed at (1,1), which is also round 0's cell in _Tiles for
        /// level 1.
        /// </summary>
        public void Step2()
        {
            _Step = 2;
            InGameCore.Instace.ProcessMove(1, 1, TYPE_CIRCLE);
            
            _TutorialHelpText.gameObject.Activate();
            _TutorialHelpText.text = ScriptLocalization.Tutorial_WaitTurn;
            // The opponent's cross goes to (2,2) after 0.5 s. Step3 starts 0.7 s after that.
            StartCoroutine(OponentMove(2, 2, 0.5f, () =>
            {
                Step3();
            }));

        }

        public void Step3()
        {
            _TutorialHelpText.text = ScriptLocalization.Tutorial_AddAnother;
            _Step = 3;
            //Highligh up second cell
            HighlightTile(1);
        }

        public void Step4()
        {
            _Step = 4;
            
            // Round 1's cell, the same one HighlightTile(1) framed in Step3.
            Vector2 tileIndex = _Tiles[GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._LevelId][1];
            
            InGameCore.Instace.ProcessMove(tileIndex.X(), tileIndex.Y(), TYPE_CIRCLE);
            _TutorialHelpText.text = ScriptLocalization.Tutorial_WaitTurn;
            // The opponent answers at (0,0). With the crosses at (2,2) and (0,0), the player's
            // final move completes the diagonal.
            StartCoroutine(OponentMove(0, 0, 0.5f, () =>
            {
                Step5();
            }));
        }

        public void Step5()
        {
            _TutorialHelpText.text = ScriptLocalization.Tutorial_Finish;
            _Step = 5;
            HighlightTile(2);
        }

        public void Step6()
        {
            _Step = 6;
            Vector2 tileIndex = _Tiles[GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._LevelId][2];
            InGameCore.Instace.ProcessMove(tileIndex.X(), tileIndex.Y(), TYPE_CIRCLE);
            // The game is finished explicitly right after the winning circle is placed.
            InGameCore.Instace.ProcessFinish();
            _OnTutorialFinished();
        }

        /// <summary>
        /// Called from the guide's click callback. It maps the current step to the next one, and
        /// any value outside 1 to 5 (including 0 and 6) restarts at Step1.
        /// </summary>
        public void NextStep()
        {
            switch (_Step)
            {
                case 1: Step2(); break;
                case 2: Step3(); break;
                case 3: Step4(); break;
                case 4: Step5(); break;
                case 5: Step6(); break;
                default: Step1(); break;
            }
        }

        /// <summary>
        /// Removes the grid click handler; OnDisable is where it gets re-added. It waits 0.5 s for
        /// each end tile that is not ignoreTile, then another 0.5 s: 1.5 s with no ignored tile, or
        /// 1.0 s when one end is ignored. It then dims the middle row's tiles with staggered
        /// durations and runs a particle line between its ends.
        /// </summary>
        public IEnumerator SelectRow(TileView ignoreTile = null)
        {
            InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.RemoveListener(_GameView.OnClick);
            TileView tile1 = InGameCore.Instace._GridSpaceView.GetTileView(0, 1);
            TileView tile2 = InGameCore.Instace._GridSpaceView.GetTileView(1, 1);
            TileView tile3 = InGameCore.Instace._GridSpaceView.GetTileView(2, 1);

            if (!IgnoreTile(ignoreTile, tile1))
                yield return new WaitForSeconds(m_SelectAnimationTime);
            if (!IgnoreTile(ignoreTile, tile3))
                yield return new WaitForSeconds(m_SelectAnimationTime);
            yield return new WaitForSeconds(m_SelectAnimationTime);
            LighUpTile(tile1, 0, 0.3f);
            LighUpTile(tile2, 0, 0.4f);
            LighUpTile(tile3, 0, 0.5f);
            ParticleLine(tile1, tile3, 0.5f);
                
        }

        /// <summary>
        /// Same timing and effect as SelectRow, applied to the middle column (1,0) to (1,2).
        /// </summary>
        public IEnumerator SelectColumn(TileView ignoreTile = null)
        {
            InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.RemoveListener(_GameView.OnClick);
            TileView tile1 = InGameCore.Instace._GridSpaceView.GetTileView(1, 0);
            TileView tile2 = InGameCore.Instace._GridSpaceView.GetTileView(1, 1);
            TileView tile3 = InGameCore.Instace._GridSpaceView.GetTileView(1, 2);

            if (!IgnoreTile(ignoreTile, tile1))
                yield return new WaitForSeconds(m_SelectAnimationTime);
            if (!IgnoreTile(ignoreTile, tile3))
                yield return new WaitForSeconds(m_SelectAnimationTime);
            yield return new WaitForSeconds(m_SelectAnimationTime);
            LighUpTile(tile1, 0, 0.3f);
            LighUpTile(tile2, 0, 0.4f);
            LighUpTile(tile3, 0, 0.5f);
            ParticleLine(tile1, tile3, 0.5f);
        }

        /// <summary>
        /// Same timing and effect as SelectRow, applied to the diagonal from (0,0) to (2,2).
        /// </summary>
        public IEnumerator SelectDiagonal(TileView ignoreTile = null)
        {
            TileView tile1 = InGameCore.Instace._GridSpaceView.GetTileView(0, 0);
            TileView tile2 = InGameCore.Instace._GridSpaceView.GetTileView(1, 1);
            TileView tile3 = InGameCore.Instace._GridSpaceView.GetTileView(2, 2);
            InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.RemoveListener(_GameView.OnClick);
            if (!IgnoreTile(ignoreTile, tile1))
                yield return new WaitForSeconds(m_SelectAnimationTime);
            if (!IgnoreTile(ignoreTile, tile3))
                yield return new WaitForSeconds(m_SelectAnimationTime);
            yield return new WaitForSeconds(m_SelectAnimationTime);
            LighUpTile(tile1, 0, 0.3f);
            LighUpTile(tile2, 0, 0.4f);
            LighUpTile(tile3, 0, 0.5f);
            ParticleLine(tile1, tile3, 0.5f);

        }

        /// <summary>
        /// True only when an ignore tile is given and it has the same grid coordinates as the tile.
        /// </summary>
        private bool IgnoreTile(TileView ignore, TileView tile)
        {
            return ignore != null && tile._X == ignore._X && tile._Y == ignore._Y;
        }

        /// <summary>
        /// Both end tiles need matching entries in _SelectedTiles (id x + 3 * y), because First
        /// throws otherwise. Zero radius and zero rotation keep the circling effect fixed at one
        /// point. That point is tweened from the first tile's position to the second over the
        /// delay.
        /// </summary>
        public void ParticleLine(TileView from, TileView to, float delay = 0.5f)
        {
            ParticlesTrailEffectScript particle = EffectLayer.Instance.CirclingPathParticles();
            particle.Stop();
            particle.GetComponent<CirclingComponent>()._rotationSpeed = 0;
            particle.GetComponent<CirclingComponent>()._Radius = 0;
            HighlightTile fromTile = _SelectedTiles.First(x => x._Id == from._X + 3 * from._Y);
            particle.GetComponent<CirclingComponent>().Move(fromTile.transform.localPosition);
            particle.AdjustLenght(1.5f);
            particle.AdjustSize(17);
            particle.Play();
            particle.EnableNoiseTrail(false);
            particle.EnableShards(false);
            Vector3 pos =  _SelectedTiles.First(x => x._Id == to._X + 3 * to._Y).transform.localPosition;
            DOTween.To(() => particle.GetComponent<CirclingComponent>().transform.localPosition,
                x => particle.GetComponent<CirclingComponent>().Move(x), pos, delay);

            // Emission stops after 0.7 s, and the object is destroyed 1.5 s later so the trail can
            // fade out.
            TimeoutSingleton.Add(0.7f, () =>
            {
                particle.Stop();
                TimeoutSingleton.Add(1.5f, () => Destroy(particle.gameObject));
            });
        }

        /// <summary>
        /// Advances the step and waits. It then removes all highlight tiles and particles before
        /// highlighting the next cell for the current level. Level 1 uses (0,1) and then (2,1),
        /// framed by the guide; level 2 uses (0,0) and then (2,2), without the guide. The guide
        /// callbacks here do nothing, so advancing is left to other code.
        /// </summary>
        IEnumerator SelectionStep()
        {
            _Step++;
            yield return new WaitForSeconds(m_SelectAnimationTime);
            _HighlightTiles.ForEach(x => Destroy(x.gameObject));
            _HighlightTiles.Clear();
            ClearParticles();
            if (GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._LevelId == 1)
            {
                if (_Step == 1)
                {
                    HighlightTile h = HighlightTile(InGameCore.Instace._GridSpaceView.GetTileView(0, 1));
                    _GuideScript.Show(new Rect(-170, 0, 170, 170), string.Empty, () => { });
                }
                if (_Step == 2)
                {
                    HighlightTile h = HighlightTile(InGameCore.Instace._GridSpaceView.GetTileView(2, 1));
                    _GuideScript.Show(new Rect(170, 0, m_tileSize, m_tileSize), string.Empty, () => { });
                }
 
            }
            else if (GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._LevelDefinition._LevelId == 2)
            {
                if (_Step == 1)
                {
                    HighlightTile h = HighlightTile(InGameCore.Instace._GridSpaceView.GetTileView(0, 0));
                }
                if (_Step == 2)
                {
                    HighlightTile h = HighlightTile(InGameCore.Instace._GridSpaceView.GetTileView(2, 2));
                }
                    

            }

        }

        /// <summary>
        /// Waits, places a cross at (x, y), then allows 0.7 s before continuing so the move is
        /// visible.
        /// </summary>
        IEnumerator OponentMove(int x, int y, float wait, Action onComplete)
        {
            yield return new WaitForSeconds(wait);
            //Place opponent to place 
            
            InGameCore.Instace.ProcessMove(x, y, TYPE_CROSS);
            yield return new WaitForSeconds(0.7f);
            onComplete();
        }

        /// <summary>
        /// Destroys only the most recent outline particles referenced by m_HighlightParticles.
        /// </summary>
        public void ClearParticles()
        {
            if (m_HighlightParticles != null)
            {
                Destroy(m_HighlightParticles.gameObject);
            }
        }
    }
}
