/*
 * Generic scroll item that, on each reload, asks a ScrolerObjectSetupSetup<T> component on a
 * linked GameObject for the object at its index, then stores that object through SetUpItem. The
 * component is looked up once in Awake and again before every fetch.
 */
using Assets.Main.Draw_Lines_Extra.Scripts.Game;
using UnityEngine;

namespace RenbeVik.InfinityScrollView
{
	public abstract class InfinityBaseItemGeneric<T> : InfinityBaseItem
	{
		[Tooltip("Link GO with generic ScrolerObjectSetupSetup to get items for scroller")]
		public GameObject _ScrolerObjectSetup;

		protected T _item;

		protected ScrolerObjectSetupSetup<T> m_setupObject;

		void Awake()
		{
			SetupObjectPool();
		}

		void SetupObjectPool()
		{
			if (_ScrolerObjectSetup != null)
			{
				// This local hides the field of the same name; the next line copies it into the
				// field.
				ScrolerObjectSetupSetup<T> m_setupObject = _ScrolerObjectSetup.GetComponent<ScrolerObjectSetupSetup<T>>();
				this.m_setupObject = m_setupObject;
			}
		}


		public virtual void SetUpItem(T item)
		{
			this._item = item;
		}

		public virtual T GetItem(int index)
		{
			SetupObjectPool();
			return m_setupObject.GetObject(index);
		}

		public override void Reload(InfinityScrollView infinity, int _index)
		{
			base.Reload(infinity, _index);
			// The object goes through the virtual SetUpItem, so a subclass can override it to
			// react to each newly fetched object.
			SetUpItem(GetItem(_index));
		}
		protected InfinityBaseItemGeneric() { }
	}
}
