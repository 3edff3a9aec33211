/*
 * Displays one row of board statistics: symbols needed to win, win count, best time and fewest
 * turns to win. The owning board also stores its board size and win-symbol count on it, so the row
 * can be found and reused.
 */
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Statistics
{
    public class BoardRow : MonoBehaviour
    {
        public int _BoardSize;
        public int _WinSymbols;

        public Text _SymbolsText;
        public Text _WinText;
        public Text _BestTimeText;
        public Text _TurnsToWinText;
        public Image _RowSeparator;

        public void SetData(int symbolsTowin, int wins, System.TimeSpan bestTime, int winTrns)
        {
            // The number is placed before the localized phrase, so 3 gives "3 " followed by the
            // translated "symbols to win".
            _SymbolsText.text = string.Format("{0} {1}", symbolsTowin, I2.Loc.ScriptLocalization.Get("symbols to win"));
            _WinText.text = wins.ToString();
            // The best time is passed on as total seconds in a float, for example 90 seconds for a
            // span of 1:30.
            _BestTimeText.text = DateTimeHelper.FormatTimeIntervalDigital((float)bestTime.TotalSeconds);
            _TurnsToWinText.text = winTrns.ToString();
        }

        public void SetLast(bool last)
        {
            // Only the last row hides its separator line; every other row shows it.
            _RowSeparator.gameObject.SetActive(last == false);
        }

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
