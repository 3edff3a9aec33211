/*
 * Displays one board tile: it shows an empty, cross or circle state through sprite sheets and a
 * reveal effect, scales all graphics and its click collider to a requested size, dims symbols with
 * brightness tweens, and dispatches a click signal. An animated clear in SetType starts a fade-out
 * copy of the old symbol, which Update enlarges and fades each frame until hidden. Clean resets
 * position, symbol, style and label, and InPool records pooling state.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui.Grid;
using Assets.Main.TicTacToeGlow.src.game.ai;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.game.view {
public class TileView : MonoBehaviour {
	/// <summary>
	/// Carries the tile itself, so listeners can read _X, _Y and _Type.
	/// </summary>
	public strange.extensions.signal.impl.Signal < TileView > CLICK = new strange.extensions.signal.impl.Signal<TileView>();

	private int m_Type;

	public int _TextureSize = 128;

	public SpriteSheet _SpriteCircle;

	public SpriteSheet _SpriteCross;

	public Image _SpriteCircleFadeOut;

	public Image _SpriteCrossFadeOut;

	public WinScorePanelScript _TurnsLeftLabel;

	public DynamicMaterialAnimator _DynamicMaterialCircle;

	public DynamicMaterialAnimator _DynamicMaterialCross;

	public Image _BlockGraphic;

	public SymbolRevealScript _RevealEfect;

	/// <summary>
	/// Target brightness of the last style; a non-zero value means grey, as tested by IsGrey.
	/// </summary>
	public float m_GoalBrightness;

	public int _X;

	public int _Y;
	public BoxCollider2D _Collider;

	private bool m_InPool;

	private bool m_canAnimate;

	private bool m_clickable = false;

	/// <summary>
	/// Grey tweens are kept so SetStyleNormal can kill them before they overwrite the reset
	/// brightness.
	/// </summary>
	private List < Tweener > m_runnignTweens = new List<Tweener>();

	private float m_Size;

	public RectTransform _Backround;
	/// <summary>
	/// True disables both collider and Button, and OnClick also checks it, so clicks dispatch only
	/// while it is false.
	/// </summary>
	public bool _DisableClick {
		get {
			return this.m_clickable;
		}
		set {
			this.m_clickable = value;
			this._Collider.enabled = !this.m_clickable;
			this.GetComponent<Button>().enabled = !this.m_clickable;
		}
	}

	public int _Type {
		get {
			return this.m_Type;
		}
	}

	private void Awake() {
	}

	public void OnClick() {
		if (!this._DisableClick) {
			this.CLICK.Dispatch(this);
		}
	}

	public Transform GetGraphic() {
		if (this.m_Type == Tile.TYPE_CROSS) {
			return this._SpriteCross.transform;
		}

		if (this.m_Type == Tile.TYPE_CIRCLE) {
			return this._SpriteCircle.transform;
		}
		return this._Backround;
	}

	public int GetFilledType() {
		return this.m_Type;
	}

	public void SetStyleGrey() {
		this.m_GoalBrightness = -0.35f;
		// Tweens both materials toward (-0.35, -0.35) over 0.6 s, dimming whichever symbol is
		// visible.
		m_runnignTweens.Add(DOTween.To(() => _DynamicMaterialCircle._BrightnessOverride, x => _DynamicMaterialCircle._BrightnessOverride = x, new Vector2(m_GoalBrightness, m_GoalBrightness), 0.6f));
		m_runnignTweens.Add(DOTween.To(() => _DynamicMaterialCross._BrightnessOverride, x => _DynamicMaterialCross._BrightnessOverride = x, new Vector2(m_GoalBrightness, m_GoalBrightness), 0.6f));
	}

	public void SetStyleNormal() {
		this.m_GoalBrightness = 0;
		this.m_canAnimate = false;

		this.m_runnignTweens.ForEach(x => x.Kill());
		m_runnignTweens.Clear();

		// Reset sets brightness to (0, 0.3) on both materials directly, with no tween.
		this._DynamicMaterialCircle._BrightnessOverride = new Vector2(0, 0.3f);
		this._DynamicMaterialCross._BrightnessOverride = new Vector2(0, 0.3f);
	}

	public bool IsGrey() {
		// Uses a small tolerance: 0 after SetStyleNormal is not grey, -0.35 after SetStyleGrey is.
		return Mathf.Abs(this.m_GoalBrightness) > 0.01f;
	}

	public void SetLast(bool last) {
		this._RevealEfect.SetLast(last);
	}

	public void SetType(int type, bool animation) {
		this._RevealEfect.RevealSymbol(type, animation);
		// 0 clears, 1 shows the cross, 2 the circle; any other value changes no sprites but is
		// still stored in m_Type.
		if (type == 0) {
			this._SpriteCross.gameObject.SetActive(false);
			this._SpriteCircle.gameObject.SetActive(false);
			this._SpriteCross.GotoAndStop(0);
			this._SpriteCircle.GotoAndStop(0);
			this._SpriteCross.GetComponent<DynamicMaterial>().SetAlpha(1f);
			this._SpriteCircle.GetComponent<DynamicMaterial>().SetAlpha(1f);
			this._BlockGraphic.gameObject.Deactivate();
			// m_Type still holds the previous symbol here, since it is updated last, which is how
			// the fade-out knows what was cleared.
			if (animation && m_Type == Tile.TYPE_CROSS) {
				this._SpriteCrossFadeOut.gameObject.SetActive(true);
				// Starts at the tile's scale, e.g. size 256 with a 128 texture gives 2.
				this._SpriteCrossFadeOut.gameObject.transform.localScale = new Vector3(m_Size / this._TextureSize, m_Size / this._TextureSize, 0);
				this._SpriteCrossFadeOut.color = Color.white;
			}
			if (animation && m_Type == Tile.TYPE_CIRCLE) {
				this._SpriteCircleFadeOut.gameObject.SetActive(true);
				this._SpriteCircleFadeOut.gameObject.transform.localScale = new Vector3(m_Size / this._TextureSize, m_Size / this._TextureSize, 0);
				this._SpriteCircleFadeOut.color = Color.white;
			}
		} else if (type == 1) {
			this._SpriteCross.gameObject.SetActive(true);
			this._SpriteCircle.gameObject.SetActive(false);
			if (animation) {
				this._SpriteCross.GotoAndPlay(0);
			} else {
				this._SpriteCross.GotoLast();
			}		
		} else if (type == 2) {
			this._SpriteCross.gameObject.SetActive(false);
			this._SpriteCircle.gameObject.SetActive(true);
			if (animation) {
				this._SpriteCircle.GotoAndPlay(0);
			} else {
				this._SpriteCircle.GotoLast();
			}
		}
		this.m_Type = type;
	}

	/// <summary>
	/// Will resize whole tile and included computed collider and backround to match size
	/// </summary>
	/// <param name="size">Size.</param>
	public void SetSize(float size) {
		// In debug mode tiles shrink to 30%, so 200 becomes 60.
		if (AIEngine.DEBUG_MODE) {
			size *= 0.3f;
		}
		this.m_Size = size;
		Transform transform = this._SpriteCrossFadeOut.gameObject.transform;
		// Graphics are scaled by size over _TextureSize: 128 gives 1, 64 gives 0.5.
		Vector3 localScale = this._Backround.localScale = new Vector3(this.m_Size / this._TextureSize, this.m_Size / this._TextureSize, 0);
		this._SpriteCross.gameObject.transform.localScale = localScale;
		this._SpriteCircle.gameObject.transform.localScale = localScale;
		this._SpriteCircleFadeOut.gameObject.transform.localScale = localScale;
		transform.localScale = localScale;
		// Resize collider
		this._Collider.size = new Vector2(this.m_Size, this.m_Size);
		// Shifts the box half a size right and half a size down from the transform origin.
		this._Collider.offset = new Vector2(this.m_Size / 2, -this.m_Size / 2);
	}

	/// <summary>
	/// The type argument is unused; From() makes the blocker grow from zero to its current scale
	/// over 0.9 s.
	/// </summary>
	public void SetBlocker(int type) {
		_BlockGraphic.gameObject.Activate();
		_BlockGraphic.transform.DOScale(Vector3.zero, 0.9f).From();
	}

	public void Clean() {
		// int.MaxValue lies outside any real board index.
		this._X = int.MaxValue;
		this._Y = int.MaxValue;
		this._BlockGraphic.gameObject.Deactivate();
		// A non-animated clear hides the symbols without starting a fade-out; any fade-out already
		// running is hidden below.
		this.SetType(0, false);
		this.SetStyleNormal();
		this.m_Type = 0;
		this._SpriteCircleFadeOut.gameObject.SetActive(false);
		this._SpriteCrossFadeOut.gameObject.SetActive(false);
		this._TurnsLeftLabel._WinsScore.text = "0";
		this._TurnsLeftLabel.gameObject.Deactivate();
	}

	private void Update() {
		if (this._SpriteCircleFadeOut.gameObject.activeSelf) {
			// Scale grows by one unit per second, but alpha drops 0.05 per frame, so from 1 it
			// disappears after about 20 frames at any frame rate.
			this._SpriteCircleFadeOut.gameObject.transform.localScale += new Vector3(1, 1, 0) * Time.deltaTime;
			this._SpriteCircleFadeOut.color = new Color(this._SpriteCircleFadeOut.color.r, this._SpriteCircleFadeOut.color.r, this._SpriteCircleFadeOut.color.r, this._SpriteCircleFadeOut.color.a - 0.05f);
			if (this._SpriteCircleFadeOut.color.a <= 0) {
				this._SpriteCircleFadeOut.gameObject.SetActive(false);
			}
		}
		if (this._SpriteCrossFadeOut.gameObject.activeSelf) {
			this._SpriteCrossFadeOut.gameObject.transform.localScale += new Vector3(1, 1, 0) * Time.deltaTime;
			this._SpriteCrossFadeOut.color = new Color(this._SpriteCrossFadeOut.color.r, this._SpriteCrossFadeOut.color.r, this._SpriteCrossFadeOut.color.r, this._SpriteCrossFadeOut.color.a - 0.05f);
			if (this._SpriteCrossFadeOut.color.a <= 0) {
				this._SpriteCrossFadeOut.gameObject.SetActive(false);
			}
		}
	}

	public bool InPool {
		get {
			return m_InPool;
		}
		set {
			m_InPool = value;
		}
	}
}
}
