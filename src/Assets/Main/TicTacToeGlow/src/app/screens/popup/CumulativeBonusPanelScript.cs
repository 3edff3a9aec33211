using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    // One mark per day in a row that the daily bonus was picked; the marks up to that count are lit.
    public class CumulativeBonusPanelScript : MonoBehaviour
    {
        public GameObject[] _DayMarks;

        public void SetBonusDays(int days)
        {
            for (int i = 0; i < _DayMarks.Length; i++)
                _DayMarks[i].SetActive(i < days);
        }
    }
}
