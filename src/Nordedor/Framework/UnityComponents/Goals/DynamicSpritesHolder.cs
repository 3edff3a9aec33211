/*
 * Central lookup of inspector-assigned sprite arrays, reached through a lazily found static
 * instance that survives scene loads. Each getter turns an enum value or number straight into an
 * array index, so the array order in the inspector must match those enums and fixed slots.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using UnityEngine;
using Assets.Main.Common.src.MonoBehaviours;

namespace Nordedor.Framework.UnityComponents.Goals {
	public class DynamicSpritesHolder : MonoBehaviour {

		private static DynamicSpritesHolder m_instance;

		public static DynamicSpritesHolder _Instance {
			// On first use this finds the instance in the scene and caches it.
			get { return m_instance ?? (m_instance = (FindObjectOfType<DynamicSpritesHolder>())); }
		}

		[Header("BoostType enum sprites")]
		[Tooltip("Sprites for boost buttons, be aware of sprite order to match BoostType enum")]
		public Sprite[] _BoostSprites;
		public Sprite[] _PlayerIcons;
		public Sprite[] _Stars;
		public Sprite[] _SideStars;
		public Sprite[] _MainStars;
		public Sprite[] _GameSymbols;

		public Sprite[] _ButtonIcons;

		public Sprite[] _MiscSprites;

		public Sprite _OptionsButton;
		public Sprite[] _GameIcons;
		public Sprite[] _GameModIcons;


		private void Awake() {
			DontDestroyOnLoad(transform.gameObject);
		}

		public Sprite GetBoostSprite(BoostType boost, bool pressed = false) {
			// Pressed sprites sit three slots after the normal ones: boost value 1, pressed, reads
			// index 4.
			return _BoostSprites[(int) boost + (pressed ? 3 : 0)];
		}

		public Sprite GetPlayerIcon(int iconId) {
			// An out-of-range ID returns null instead of throwing.
			if (iconId < _PlayerIcons.Length && iconId >= 0) {
				return _PlayerIcons[iconId];
			}
			return null;
		}

		public Sprite GetPlayerIcon() {
			// Uses the icon index saved in the game state.
			var index = GameModel.Instance._GameState._PlayerIcon;
			if (index < _PlayerIcons.Length && index >= 0) {
				return _PlayerIcons[index];
			}
			return null;
		}

		public Sprite GetStar(bool on) {
			// Index 0 is the off star and index 1 is the on star.
			return _Stars[on ? 1 : 0];
		}
		public Sprite GetSideStar(bool on) {
			return _SideStars[on ? 1 : 0];
		}
		public Sprite GetMainStar(int type) {
			return _MainStars[type];
		}

		public Sprite GetPlaySymbol(int type) {
			// Symbol types start at 1: type 1 reads index 0.
			return _GameSymbols[type - 1];
		}

		public Sprite GetButtonIcon(ButtonIcons icon) {
			return _ButtonIcons[(int) icon];
		}

		public Sprite GetInspectorCloseSprite() {
			// _MiscSprites uses fixed slots: 0 for close, 1 for score point, 2 for tutorial and 3
			// for energy.
			return _MiscSprites[0];
		}

		public Sprite GetScorePoint() {
			return _MiscSprites[1];
		}

		public Sprite GetGameIcon(int gameId) {
			return _GameIcons[gameId];
		}

		public Sprite GetGameModeIcon(GameModType type) {
			return _GameModIcons[(int)type];
		}

		public Sprite GetTutorialIcon() {
			return _MiscSprites[2];
		}

		public Sprite GetEnergyIcon() {
			return _MiscSprites[3];
		}
	}

}
