/*
 * Wraps a UI Image and mirrors its sprite and fades onto every Image under this object, so a
 * layered background acts as one graphic; subclasses supply the scrolling.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Linq;
using DG.Tweening;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
	[RequireComponent(typeof(Image))]
	public abstract class MoveableGraphic: MonoBehaviour{

		public Image _Graphic;
		Image[] m_children;

		public Sprite sprite{
			get{
				return _Graphic.sprite;
			}
			set{
				_Graphic.sprite = value;
				GetComponentsInChildren<Image> ().ToList ().ForEach ( x => x.sprite = value);
			}
		}

		public void DOFade(float value, float time){
			_Graphic.DOFade (value, time);
			GetComponentsInChildren<Image> ().ToList ().ForEach(x => x.DOFade (value, time));
		}

		protected void Start()
		{
			if (_Graphic == null) {
				_Graphic = GetComponent<Image> ();
			}
		}

		/// <summary>
		/// Each Image draws its own random index, so children of one object can show different
		/// sprites from the same set.
		/// </summary>
		public void SetSprites(SpriteArray array){
			_Graphic.sprite = array [Random.Range (0, array._Values.Length)];
			GetComponentsInChildren<Image> ().ToList ().ForEach ( x => x.sprite = array[ Random.Range(0, array._Values.Length)]);
		}

		public abstract void MoveGraphic (Vector2 moveInterval, float speed = 1, float shift = 0);

	}
}
