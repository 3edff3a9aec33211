using System;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    /// <summary>
    /// Klasa koja prikazuje trenutno najbolje skorove za datu dimenziju i broj potrebnih poteza za sation</summary>
    [Serializable]
    public class WinStatistics
    {
        //Dimenzija table za determinisanje pobednika
        public int _BoardDimension;

        //Broj poteza za sation
        public int _SymbolsToWin;

        //Ukupan broj pobeda
        public int _Wins;

        //Najbolje skoro vreme u kojem se mogao sation izvrsiti
        public TimeSpan _BestTime;

        //Najmanji broj poteza u kojem se mogao izvrsiti sation
        public int _LowestTurnsToVictory;
    }
}
