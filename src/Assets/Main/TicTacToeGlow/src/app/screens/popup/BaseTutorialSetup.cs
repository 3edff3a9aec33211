/*
 * A generic popup base that shows a tutorial for an object of type T. Init stores initParams[0] as
 * T and fills the icon, title and description from the abstract getters. It then shows only the
 * tutorial object chosen by GetIndex. Subclasses can read m_tutorialObject in the getters because
 * it is set before they are called.
 */
using System.Linq;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup {
    public abstract class BaseTutorialSetup<T> : BasePopupScreen
    {
        public GameObject[] _TutrorialObjects;
        public Image _Icon;
        public Text _Title;
        public Text _Description;

        protected T m_tutorialObject;

        public override void Init(object[] initParams)
        {
            base.Init(initParams);
            m_tutorialObject = (T)initParams[0];
            _Icon.sprite = GetIcon();
            _Title.text = GetTitle();
            _Description.text = GetDescription();

            // All objects are deactivated first so that only one stays visible. A GetIndex value
            // outside the array throws.
            _TutrorialObjects.ToList().ForEach(x => x.Deactivate());
            _TutrorialObjects[GetIndex()].Activate();
        }

        public abstract Sprite GetIcon();
        public abstract string GetTitle();
        public abstract string GetDescription();
        public abstract int GetIndex();
    }
}
