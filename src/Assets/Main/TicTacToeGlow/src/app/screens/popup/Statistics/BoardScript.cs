/*
 * Builds one board-size table of win statistics inside the statistics popup. SetTable sorts the
 * entries and, for each one, asks CreateBoardRow for a row, which reuses an existing row with the
 * same board size and symbols-to-win or creates one from the prefab under _BoardPanel. The row for
 * the largest symbols-to-win value is marked last so that its separator is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Statistics
{
    public class BoardScript : MonoBehaviour
    {
        public int _BoardSize;

        public GameObject _BoardRowPrefab;
        public GameObject _BoardPanel;
        public GameObject _Header;

        public Text _BoardLabel;
        private List<BoardRow> m_rows;

        private void Awake()
        {
            // CreateBoardRow reads this list, so Awake has to run before any table is set.
            m_rows = new List<BoardRow>();
        }
        

        public void SetTable(int boardSize, List<WinStatistics> stats)
        {
            // A board size of 5 gives the label "5x5".
            _BoardLabel.text = string.Format("{0}x{0}",boardSize);
            // Rows are filled in order of rising symbols-to-win. An empty list adds no rows, and
            // no existing row is hidden or cleared.
            foreach (var stat in stats.OrderBy(x => x._SymbolsToWin))
            {
                var createBoardRow = CreateBoardRow(stat, boardSize);
                // The maximum is worked out again on each pass; only the entry with the largest
                // symbols-to-win value loses its separator.
                createBoardRow.SetLast(stat._SymbolsToWin == stats.Select(x => x._SymbolsToWin).Max());
            }
        }

        public BoardRow CreateBoardRow(WinStatistics stat, int size)
        {
            BoardRow returnr;
            // A row is reused when both board size and symbols-to-win match; otherwise a new one
            // is made.
            if (m_rows.Any(x => x._BoardSize == size && x._WinSymbols == stat._SymbolsToWin))
            {
                returnr = m_rows.First(x => x._BoardSize == size && x._WinSymbols == stat._SymbolsToWin);
            }
            else
            {
                var newBoardRow = Instantiate(_BoardRowPrefab);
                // SetParent without a second argument keeps the world transform, so the scale is
                // set back to 1 to match the panel.
                newBoardRow.transform.SetParent(_BoardPanel.transform);
                newBoardRow.GetComponent<RectTransform>().localScale = new Vector3(1,1, 1);
                returnr = newBoardRow.GetComponent<BoardRow>();
                // Storing the keys on the row lets later calls find it again.
                returnr._BoardSize = size;
                returnr._WinSymbols = stat._SymbolsToWin;
            }

            // Reused rows are overwritten with the new values, so calling SetTable again refreshes
            // them.
            returnr.SetData(stat._SymbolsToWin,stat._Wins,stat._BestTime,stat._LowestTurnsToVictory);
            m_rows.Add(returnr);
            return returnr;
        }

        void Update()
        {

        }
    }
}
