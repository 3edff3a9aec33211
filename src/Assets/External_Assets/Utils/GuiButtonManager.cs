using System;
using Object = UnityEngine.Object;

namespace Assets.External_Assets.Utils
{
	#if !RELEASE
    public class GuiButtonManager
    {
        private static GuiButtonManager m_Insance;

        private GuiLayerView m_GuiLayerView;

        public GuiButtonManager()
        {
            var instanceMonoObj = new UnityEngine.GameObject("~DynamicDebug");
            m_GuiLayerView = instanceMonoObj.AddComponent<GuiLayerView>();
        }

        public static GuiButtonManager Init()
        {
            if (m_Insance == null || m_Insance.m_GuiLayerView == null)
            {
                m_Insance = new GuiButtonManager();
            }
            return m_Insance;
        }

        public static void AddButton(String text, Action action)
        {
            Init().m_GuiLayerView.AddButton(text, action);
        }
    }
    #endif

}
