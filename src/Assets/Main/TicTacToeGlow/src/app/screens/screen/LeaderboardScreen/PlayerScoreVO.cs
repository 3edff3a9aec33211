/*
 * One player's leaderboard record. Each assignment to _Rank stores the old rank as the previous
 * rank, and _Move compares the two. Equality uses only id and username, so a player's record
 * matches across refreshes even after rank or score changes.
 */
using System;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen {
    [System.Serializable]
    public class PlayerScoreVO {
        private int m_Rank;
        private int m_previousRank;
        public String _Id { get; set; }
        public String _Username { get; set; }
        public int _Rank {
            get {
                return m_Rank;
            }
            set {
                // The first assignment has no old rank, so the previous rank is drawn with
                // Random.Range(1, 100), an integer from 1 to 99.
                m_previousRank = m_Rank != 0 ? m_Rank : UnityEngine.Random.Range(1, 100);

                m_Rank = value;
            }
        }
        public int _Score { get; set; }

        public LeaderboardMove _Move {
            get {
                // A larger number is a worse rank. Previous 3 and now 5 gives Down, and equal
                // ranks give Stay.
                if (m_previousRank < m_Rank) {
                    return LeaderboardMove.Down;
                } else if (m_previousRank > m_Rank) {
                    return LeaderboardMove.Up;
                } else {
                    return LeaderboardMove.Stay;
                }
            }
        }

        public int _PreviousRank {
            get { return m_previousRank; }
            set { m_previousRank = value; }
        }

        public PlayerScoreVO Clone() {
            PlayerScoreVO clone = new PlayerScoreVO();
            clone._Id = _Id;
            // Writes the backing fields directly, so the setter cannot overwrite the copied
            // previous rank.
            clone.m_Rank = _Rank;
            clone.m_previousRank = _PreviousRank;
            clone._Username = _Username;
            clone._Score = _Score;
            return clone;
        }

        /// <summary>
        /// Only objects of exactly this type can be equal, and the comparison then falls to id and
        /// username.
        /// </summary>
        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals((PlayerScoreVO)obj);
        }

        protected bool Equals(PlayerScoreVO other) {
            return string.Equals(_Id, other._Id) && string.Equals(_Username, other._Username);
        }

        public override int GetHashCode() {
            int hashCode = (_Id != null ? _Id.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_Username != null ? _Username.GetHashCode() : 0);
            return hashCode;
        }
    }
}
