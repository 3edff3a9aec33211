using System.Collections;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    /// <summary>
    /// A Bluetooth match against the player of the other device. The player who starts a game sends the start
    /// message (board, symbols to win, symbols, who starts) and the other device plays the same game; each move
    /// goes as a click message and the opponent's moves come from the network manager's signals. A quit or a
    /// dropped connection ends the match. Init parameters: none (this player starts the match) or the opponent's
    /// TicTacToeBluetoothStarGameMessage.
    /// </summary>
    public class BluetoothMultiplayerGridView : BaseGridView
    {
        public PlayersInfoScript _PlayersInfo;
        public GameObject _LoadingPanel;
        public Text _LoadingText;

        private bool m_playing;

        private static TicTacToeBluetoothNetworkManager Manager
        {
            get { return (TicTacToeBluetoothNetworkManager)NetworkManager.singleton; }
        }

        protected override ScreenItem GetScreenName()
        {
            return ScreenIds.BluetoothMultiplayerGridScreen;
        }

        public override ScreenItem GetBackScreen()
        {
            return ScreenIds.BluetoothMultiplayerLobyScreen;
        }

        public override void Init(object[] initParams)
        {
            base.Init(new object[0]);
            _LoadingPanel.Deactivate();
            Listen(true);

            if (initParams.Length > 0)
            {
                PlayOponentGame((TicTacToeBluetoothStarGameMessage)initParams[0], true);
            }
            else
            {
                Vector2 board = GameSettings._GridDimesions[GameModel.Instance._GameState._LastMultiplayerGridIndex];
                StartGame((int)board.x, (int)board.y, GameSettings._SymbolsToWin[GameModel.Instance._GameState._LastMultiplayerSymbolsToWinIndex], true);
            }
        }

        #region Game

        // Starts this player's game on the board and tells the other device.
        private void StartGame(int w, int h, int symbolsToWin, bool newGame)
        {
            bool playerStart = Random.value < 0.5f;
            Manager.client.Send(TicTacToeBluetoothStarGameMessage.MeassgeId, new TicTacToeBluetoothStarGameMessage
            {
                _BoardDimensionX = w,
                _BoardDimensionY = h,
                _SymbolsToWin = symbolsToWin,
                _PlayerSymbol = Tile.TYPE_CIRCLE,
                _PlayerStart = playerStart,
                _OponentInitiated = true
            });
            Play(w, h, symbolsToWin, Tile.TYPE_CIRCLE, playerStart, newGame);
        }

        // The opponent's game, seen from this side: the other symbol, and the start if the opponent doesn't.
        private void PlayOponentGame(TicTacToeBluetoothStarGameMessage message, bool newGame)
        {
            Play(message._BoardDimensionX, message._BoardDimensionY, message._SymbolsToWin, BoardHelper.ReverseSymbol(message._PlayerSymbol), !message._PlayerStart, newGame);
        }

        // The opponent's next game of the match: it replaces the result on this side.
        private void OponentStart(TicTacToeBluetoothStarGameMessage message)
        {
            StopAllCoroutines();
            ScreenHolder.Instance.CloseAllPopups();
            PlayOponentGame(message, false);
        }

        private void Play(int w, int h, int symbolsToWin, int playerSymbol, bool playerStart, bool newGame)
        {
            m_w = w;
            m_h = h;
            m_symbolsToWin = GameExtensions.TrimSymbolsToWin(symbolsToWin, w, h);
            m_PlayerSymbol = playerSymbol;
            m_AISymbol = BoardHelper.ReverseSymbol(playerSymbol);
            m_ChanceToHumanStart = playerStart ? 1f : 0f;
            _sharedGridView.SetSymbolsToWin(m_symbolsToWin, m_PlayerSymbol);
            NewGame(newGame);
        }

        // The opponent is the other device: no AI.
        protected override void InitAI()
        {
            InGameCore.Instace.SetupAi(null);
        }

        public override void OnClick(int x, int y)
        {
            var core = InGameCore.Instace;
            if (!m_playing || !core.IsClicable(x, y) || core.GetCurrentTurn() != m_PlayerSymbol)
            {
                return;
            }

            core.ProcessMove(x, y, m_PlayerSymbol);
            Manager.client.Send(TicTacToeBluetoothClickMessage.MeassgeId, new TicTacToeBluetoothClickMessage { _X = x, _Y = y, _Type = m_PlayerSymbol });
            ProcessGameProgeress(false);
        }

        private void OponentMove(PlayerMove move)
        {
            StartCoroutine(PlayOponentMove(move));
        }

        // A move of the opponent is played once this side's board is ready.
        private IEnumerator PlayOponentMove(PlayerMove move)
        {
            yield return InGameCore.Instace.WaitForGridReady();
            InGameCore.Instace.ProcessMove(move._X, move._Y, move._Type);
            ProcessGameProgeress(false);
        }

        protected override void Update()
        {
            base.Update();
            _PlayersInfo.SelectPlayerTurn(InGameCore.Instace.GetCurrentTurn() == m_PlayerSymbol);
        }

        protected override void SetPlayers()
        {
            _PlayersInfo.SetPlayerInfo(GameModel.Instance._GameState._PlayerName, GameModel.Instance._GameState._PlayerIcon);
            _PlayersInfo.SetOponentInfo(Manager._OponentUsername, Manager._OponentIcon);
        }

        #endregion

        #region Game over and leaving

        protected override void ProcessWin(GameOverPopupParams gameOverParams)
        {
            gameOverParams._GameResult = GameResult.Win;
        }

        protected override void ProcessDraw(GameOverPopupParams gameOverParams)
        {
            gameOverParams._GameResult = GameResult.Draw;
        }

        protected override void ProcessLose(GameOverPopupParams gameOverParams)
        {
            gameOverParams._GameResult = GameResult.Lose;
        }

        protected override void ProcessAditionalParams(GameOverPopupParams gameOverParams, int win)
        {
            gameOverParams._UseWinGraphic = win != Tile.TYPE_NONE;
            gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetPlayerIcon(win == m_PlayerSymbol ? GameModel.Instance._GameState._PlayerIcon : Manager._OponentIcon);
        }

        // Play again starts the next game of the match on both devices; Back leaves the match.
        protected override void ShowScreen(GameOverPopupParams gameOverParams)
        {
            var popup = (CamapingGameOverPopupView)ScreenHolder.Instance.ShowScreen(ScreenIds.CampaingGameOverPopup, GetBackScreen(), gameOverParams);
            popup.Setlisteners(() => StartGame(m_w, m_h, m_symbolsToWin, false), null, Quit);
        }

        public override void Back()
        {
            Quit();
            FadeScreen(GetBackScreen());
        }

        // The player leaves: the other device is told, and the lobby ends the connection.
        private void Quit()
        {
            if (!m_playing)
            {
                return;
            }
            Listen(false);
            Manager.client.Send(TicTacToeBluetoothMessage.MeassgeId, new TicTacToeBluetoothMessage { _Message = BluetoothMessageType.Quit });
            Manager.PLAYER_QUIT_LISTENER.Dispatch();
        }

        private void OponentQuit()
        {
            Listen(false);
            StopAllCoroutines();
            ScreenHolder.Instance.CloseAllPopups();
            _LoadingText.text = I2.Loc.ScriptLocalization.Get("Disconnected");
            _LoadingPanel.Activate();
            StartCoroutine(BackToLoby());
        }

        private IEnumerator BackToLoby()
        {
            yield return new WaitForSeconds(1);
            FadeScreen(GetBackScreen());
        }

        // The manager's signals reach this screen while its match lasts.
        private void Listen(bool on)
        {
            m_playing = on;
            if (on)
            {
                Manager.OPONENT_MOVE_LISTENER.AddListener(OponentMove);
                Manager.OPONENT_START_LISTENER.AddListener(OponentStart);
                Manager.OPONENT_QUIT_LISTENER.AddListener(OponentQuit);
                Manager.DROP_CONNECTION_LISTENER.AddListener(OponentQuit);
            }
            else
            {
                Manager.OPONENT_MOVE_LISTENER.RemoveListener(OponentMove);
                Manager.OPONENT_START_LISTENER.RemoveListener(OponentStart);
                Manager.OPONENT_QUIT_LISTENER.RemoveListener(OponentQuit);
                Manager.DROP_CONNECTION_LISTENER.RemoveListener(OponentQuit);
            }
        }

        #endregion
    }
}
