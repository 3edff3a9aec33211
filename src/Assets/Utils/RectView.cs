/*
 * Darkens everything outside a rectangle by laying four panels (Top, Bottom, Left, Right) around
 * _VisibleRect. An optional transparent clickable area can sit over the rectangle itself, and its
 * clicks are re-sent as VIEW_PORT_CLICK. SetRectangle stores a new rectangle and calls
 * RedrawBackground, which sizes and places every part from the screen size in ScreenSizeHelper.
 * Positions are local and measured from the center, with _ZLayer as depth. _Alpha sets how opaque
 * the panels are, and _MouseBlock decides whether they catch input.
 */
using System;
using strange.extensions.signal.impl;
using Assets.Main.EditorAtributes;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.utils;

namespace Assets.Utils {

	public class RectView : UpdateInEditor, IInspectable {

		public GameObject Top, Bottom, Left, Right, _ViewSelector, _ClickAbleArea;
		public Signal VIEW_PORT_CLICK = new Signal();

		[Range(0, 1)] public float _Alpha = 0.75f;
		public float _ZLayer = -99f;
		public bool _MouseBlock = true;
		public Rect _VisibleRect = new Rect();

		void Start() {
			// Subscribes only when a clickable area exists. That object must carry SaveMouseDown,
			// which CreateClickAbleArea adds.
			if (!_ClickAbleArea.IsNullOrDestroyed()) {
				this._ClickAbleArea.GetComponent<SaveMouseDown>().CLICK.AddListener(() => {
					VIEW_PORT_CLICK.Dispatch();
				});
			}
		}

		[ShowAsButton("Create Background")]
		public void CreateBackground() {
			// Existing panels are destroyed before new ones are made, so repeated use does not
			// stack duplicates. RedrawBackground then fits the new panels to the current
			// rectangle.
			Top.DestroySave();
			Bottom.DestroySave();
			Left.DestroySave();
			Right.DestroySave();
			Top = Create("Top");
			Bottom = Create("Bottom");
			Left = Create("Left");
			Right = Create("Right");

			RedrawBackground();
		}

		[ShowAsButton("Create ClickAble Area")]
		public void CreateClickAbleArea() {
			_ClickAbleArea.DestroySave();
			_ClickAbleArea = (CreateClickAbleArea("ClickAbleArea"));
			RedrawBackground();
		}

		private GameObject CreateClickAbleArea(string name) {
			// The Image is fully transparent, so the area catches clicks without hiding the
			// rectangle beneath.
			GameObject newObj = new GameObject(name, typeof(RectTransform), typeof(BoxCollider2D), typeof(Image), typeof(SaveMouseDown));
			newObj.transform.SetParent(transform, false);
			newObj.GetComponent<Image>().color = new Color(0, 0, 0, 0);
			((RectTransform)newObj.transform).SetAnchor(AnchorPresets.MiddleCenter, 0, 0);
			return newObj;
		}

		private GameObject Create(string name) {
			GameObject newObj = new GameObject(name, typeof(RectTransform), typeof(BoxCollider2D), typeof(Image));
			newObj.transform.SetParent(transform, false);
			newObj.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			((RectTransform)newObj.transform).SetAnchor(AnchorPresets.MiddleCenter, 0, 0);
			return newObj;
		}

		public void SetRectangle(Rect visibleRect) {
			_VisibleRect = visibleRect;
			RedrawBackground();
		}

		public void SetBackgroundActive(bool isActive) {
			gameObject.SetActive(isActive);
		}

		/// <summary>
		/// Top and Bottom span the whole screen width, while Left and Right span only the
		/// rectangle's height, so the four never overlap. Example with a 1080x1920 screen and a
		/// 400x600 rectangle centered at (0, 100): Top is 960 - 100 - 300 = 560 high at y = 680,
		/// which reaches the top edge at 960. Bottom is 760 high at y = -580. Left is 540 - 200 =
		/// 340 wide at x = -370, which reaches -540.
		/// </summary>
		public void RedrawBackground() {
			if (!_ViewSelector.IsNullOrDestroyed()) {
				_ViewSelector.transform.localPosition = new Vector3(_VisibleRect.position.x, _VisibleRect.position.y, _ZLayer);
			}

			if (!_ClickAbleArea.IsNullOrDestroyed()) {
				_ClickAbleArea.transform.localPosition = new Vector3(_VisibleRect.position.x, _VisibleRect.position.y, _ZLayer);
				_ClickAbleArea.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(_VisibleRect.width, _VisibleRect.height);
				_ClickAbleArea.GetComponent<BoxCollider2D>().size = new Vector2(_VisibleRect.width, _VisibleRect.height);
			}

			// Without all four panels, the selector and clickable area are still placed but the
			// panels are skipped.
			if (Top.IsNullOrDestroyed() ||
			    Bottom.IsNullOrDestroyed() ||
			    Right.IsNullOrDestroyed() ||
			    Left.IsNullOrDestroyed()) {
				Log.Debug("Pozor treba nasetovat TOP< RIGHT< BOTTOM< LEFT itemy");
				return;
			}

			// Each panel's size is the gap between the rectangle's edge and the screen's edge.
			// Each panel's center is that edge plus half the panel's size, moving outward.
			Vector2 newTopSize = new Vector2(ScreenSizeHelper._ScreenWidth, ScreenSizeHelper._ScreenHeight / 2 - _VisibleRect.position.y - _VisibleRect.height / 2);
			Top.GetComponent<RectTransform>().sizeDelta = (newTopSize);
			Top.GetComponent<BoxCollider2D>().size = newTopSize;
			// The collider and the raycast target both follow _MouseBlock, so a panel blocks both
			// collider mouse events and UI raycasts, or neither.
			Top.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Top.GetComponent<Image>().raycastTarget = _MouseBlock;
			Top.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Top.transform.localPosition = new Vector3(0, _VisibleRect.position.y + _VisibleRect.height / 2 + newTopSize.y / 2, _ZLayer);

			Vector2 newBottomSize = new Vector2(ScreenSizeHelper._ScreenWidth, ScreenSizeHelper._ScreenHeight / 2 + _VisibleRect.position.y - _VisibleRect.height / 2);
			Bottom.GetComponent<RectTransform>().sizeDelta = (newBottomSize);
			Bottom.GetComponent<BoxCollider2D>().size = newBottomSize;
			Bottom.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Bottom.GetComponent<Image>().raycastTarget = _MouseBlock;
			Bottom.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Bottom.transform.localPosition = new Vector3(0, _VisibleRect.position.y - _VisibleRect.height / 2 - newBottomSize.y / 2, _ZLayer);

			Vector2 newLeftSize = new Vector2(ScreenSizeHelper._ScreenWidth / 2 + _VisibleRect.position.x - _VisibleRect.width / 2, _VisibleRect.height);
			Left.GetComponent<RectTransform>().sizeDelta = (newLeftSize);
			Left.GetComponent<BoxCollider2D>().size = newLeftSize;
			Left.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Left.GetComponent<Image>().raycastTarget = _MouseBlock;
			Left.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Left.transform.localPosition = new Vector3(_VisibleRect.position.x - _VisibleRect.width / 2 - newLeftSize.x / 2, _VisibleRect.position.y, _ZLayer);

			Vector2 newRightSize = new Vector2(ScreenSizeHelper._ScreenWidth / 2 - _VisibleRect.position.x - _VisibleRect.width / 2, _VisibleRect.height);
			Right.GetComponent<RectTransform>().sizeDelta = (newRightSize);
			Right.GetComponent<BoxCollider2D>().size = newRightSize;
			Right.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Right.GetComponent<Image>().raycastTarget = _MouseBlock;
			Right.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Right.transform.localPosition = new Vector3(_VisibleRect.position.x + _VisibleRect.width / 2 + newRightSize.x / 2, _VisibleRect.position.y, _ZLayer);
		}
	}
}
