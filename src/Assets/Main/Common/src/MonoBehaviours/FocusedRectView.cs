/*
 * Dims the screen around a rectangular window by sizing four semi-transparent panels, Top, Bottom,
 * Left and Right, around _VisibleRect, and can place a selector object and a transparent clickable
 * area over the window itself. Inspector buttons create the panels and the click area,
 * SetRectangle stores a new rect, and RedrawBackground recomputes every size and position from
 * that rect and the screen size. All coordinates are local positions with the origin at the screen
 * centre, so each panel's extent is half a screen dimension plus or minus an edge of the rect.
 * Clicks on the click area are forwarded as VIEW_PORT_CLICK once Start has wired them.
 */
using Assets.Main.EditorAtributes;
using Assets.Main.src.app.utils;
using Assets.External_Assets.Utils;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.Common.src.MonoBehaviours {
	public class FocusedRectView : UpdateInEditor, IInspectable {
		public GameObject Top, Bottom, Left, Right;
		/// <summary>
		/// Its position is treated as the window's centre, not its corner: RedrawBackground offsets
		/// every panel by half the width and height from it.
		/// </summary>
		public Rect _VisibleRect;
		public GameObject _ViewSelector;
		public GameObject _ClickAbleArea;
		/// <summary>
		/// Used as the z of every object that RedrawBackground places.
		/// </summary>
		public float _ZLayer = -99;
		[Range(0, 1)]
		public float _Alpha = 0.75f;
		/// <summary>
		/// Turns the panels' colliders and Image raycasts on or off together, so input outside the
		/// window is either swallowed or passed through.
		/// </summary>
		public bool _MouseBlock = true;

		public Signal VIEW_PORT_CLICK = new Signal();

		void Start() {
			// Only a click area that exists at Start gets wired; one made later with the inspector
			// button stays unwired until Start runs again.
			if (!_ClickAbleArea.IsNullOrDestroyed()) {
				_ClickAbleArea.GetComponent<SaveMouseDown>().CLICK.AddListener(() => VIEW_PORT_CLICK.Dispatch());
			}
		}

		[ShowAsButton("Create Background")]
		public void CreateBackground() {
			// Old panels are destroyed first so that repeated button presses leave no orphan
			// objects.
			Top.DestroySave();
			Bottom.DestroySave();
			Left.DestroySave();
			Right.DestroySave();

			Top = Create("Top");
			Bottom = Create("Bottom");
			Left = Create("Left");
			Right = Create("Right");

			// New panels have no size until this redraw.
			RedrawBackground();
		}

		[ShowAsButton("Create ClickAble Area")]
		public void CreateClickAbleArea() {
			// The existing area's RectTransform rect is copied into _VisibleRect before the area
			// is destroyed, so the replacement takes over its rect.
			if (_ClickAbleArea) {
				SetRectangle(_ClickAbleArea.GetComponent<RectTransform>().rect);
			}
			_ClickAbleArea.DestroySave();
			_ClickAbleArea = CreateClickAbleArea("ClickAbleArea");

			RedrawBackground();
		}

		GameObject CreateClickAbleArea(string name) {
			// Alpha 0 keeps the area invisible, while its collider and SaveMouseDown still take
			// clicks.
			var clickAbleArea = new GameObject(name, new[] { typeof(RectTransform), typeof(BoxCollider2D), typeof(Image), typeof(SaveMouseDown) });
			// Passing false keeps the new object's local values, so it sits at the parent's
			// origin.
			clickAbleArea.transform.SetParent(transform, false);
			clickAbleArea.GetComponent<Image>().color = new Color(0, 0, 0, 0);
			((RectTransform)clickAbleArea.transform).SetAnchor(AnchorPresets.MiddleCenter);

			return clickAbleArea;
		}

		GameObject Create(string name) {
			var background = new GameObject(name, new[] { typeof(RectTransform), typeof(BoxCollider2D), typeof(Image) });
			background.transform.SetParent(transform, false);
			// Alpha is read at creation, and RedrawBackground sets it again on every redraw.
			background.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			((RectTransform)background.transform).SetAnchor(AnchorPresets.MiddleCenter);
			return background;
		}

		public void SetRectangle(Rect visibleRect) {
			_VisibleRect = visibleRect;
			RedrawBackground();
		}

		public void SetBackgroundActive(bool isActive) {
			// Toggles this whole object, including the panels and click area created here as its
			// children.
			gameObject.SetActive(isActive);
		}

		public void RedrawBackground(){
			if (!_ViewSelector.IsNullOrDestroyed()) {
				_ViewSelector.transform.localPosition = new Vector3(_VisibleRect.position.x, _VisibleRect.position.y, _ZLayer);
			}
			if (!_ClickAbleArea.IsNullOrDestroyed()) {
				_ClickAbleArea.transform.localPosition = new Vector3(_VisibleRect.position.x, _VisibleRect.position.y, _ZLayer);
				_ClickAbleArea.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(_VisibleRect.width, _VisibleRect.height);
				_ClickAbleArea.GetComponent<BoxCollider2D>().size = new Vector2(_VisibleRect.width, _VisibleRect.height);
			}
			// Returns before sizing the panels; the selector and click area above have already
			// moved by this point.
			if (Top.IsNullOrDestroyed() || Bottom.IsNullOrDestroyed() || Right.IsNullOrDestroyed() || Left.IsNullOrDestroyed()) {
				Log.Debug("Pozor treba nasetovat TOP< RIGHT< BOTTOM< LEFT itemy");
				return;
			}

			// Top spans the full width, from the window's top edge up to the screen's top. With a
			// 800x1200 screen and a 200x300 window centred at (0,100), the height is
			// 600-100-150=350 and y is 100+150+175=425, so the panel's top edge lies at 600.
			Vector2 size = new Vector2(ScreenSizeHelper._ScreenWidth, (ScreenSizeHelper._ScreenHeight/2f - _VisibleRect.position.y - _VisibleRect.height/2f));
			Top.GetComponent<RectTransform>().sizeDelta = size;
			Top.GetComponent<BoxCollider2D>().size = size;
			Top.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Top.GetComponent<Image>().raycastTarget = _MouseBlock;
			Top.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Top.transform.localPosition = new Vector3(0,(_VisibleRect.position.y + _VisibleRect.height / 2f + size.y / 2f), _ZLayer);

			// Bottom fills from the window's bottom edge down to the screen's bottom. With the
			// same numbers the height is 600+100-150=550 and y is 100-150-275=-325, so the lower
			// edge lies at -600.
			size = new Vector2(ScreenSizeHelper._ScreenWidth, ScreenSizeHelper._ScreenHeight / 2f + _VisibleRect.position.y - _VisibleRect.height / 2f);
			Bottom.GetComponent<RectTransform>().sizeDelta = size;
			Bottom.GetComponent<BoxCollider2D>().size = size;
			Bottom.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Bottom.GetComponent<Image>().raycastTarget = _MouseBlock;
			Bottom.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Bottom.transform.localPosition = new Vector3(0, (_VisibleRect.position.y - _VisibleRect.height / 2f - size.y / 2f), _ZLayer);

			// Left and Right are only as tall as the window, because Top and Bottom already cover
			// the corners. Here the width is 400+0-100=300 and x is 0-100-150=-250, so the panel
			// spans -400 to -100.
			size = new Vector2(ScreenSizeHelper._ScreenWidth / 2f + _VisibleRect.position.x - _VisibleRect.width / 2f, _VisibleRect.height);
			Left.GetComponent<RectTransform>().sizeDelta = size;
			Left.GetComponent<BoxCollider2D>().size = size;
			Left.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Left.GetComponent<Image>().raycastTarget = _MouseBlock;
			Left.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Left.transform.localPosition = new Vector3(_VisibleRect.position.x - _VisibleRect.width / 2f - size.x / 2f, _VisibleRect.position.y, _ZLayer);

			// Mirrors Left: the width is 400-0-100=300 and x is 0+100+150=250, so the panel spans
			// 100 to 400.
			size = new Vector2(ScreenSizeHelper._ScreenWidth / 2f - _VisibleRect.position.x - _VisibleRect.width / 2f, _VisibleRect.height);
			Right.GetComponent<RectTransform>().sizeDelta = size;
			Right.GetComponent<BoxCollider2D>().size = size;
			Right.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Right.GetComponent<Image>().raycastTarget = _MouseBlock;
			Right.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Right.transform.localPosition = new Vector3(_VisibleRect.position.x + _VisibleRect.width / 2f + size.x / 2f, _VisibleRect.position.y, _ZLayer);
		}
	}
}
