/*
 * Builds the mission side panel at start by creating one thumbnail prefab per configured mission
 * under the content transform and copying in its title, sprites and lock state. Every thumbnail
 * button calls Toggle, which slides the panel 2.8 world units along X over one second. _Visible
 * records which side the panel is on, and each call flips it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Main.Draw_Lines_Extra.Scripts.UI
{
    public class MissionSidePanelScript : MonoBehaviour
    {
        public MissionThumbnail[] _Missions;
        public GameObject _MissionThumbnailPrefab;

        public Transform _MissionsSidePanelContent;

        public Assets.NordeDor.Unity.Framework.MonoBehaviours.Scrolling.BackgroundScroller _Scroller;
        public bool _Visible;

        void Start()
        {
            // Runs in reverse, so the last mission is created first and ends up first among the
            // content's children.
            for (int i = _Missions.Length - 1; i >= 0; i--)
            {
                CreateMission(_Missions[i]);
            }            
        }

        void CreateMission(MissionThumbnail thumb)
        {
            GameObject go = Instantiate(_MissionThumbnailPrefab, _MissionsSidePanelContent) as GameObject;
            // Forces unit scale, whatever scale the prefab was stored with.
            go.transform.localScale = Vector3.one;

            MissionThumbnailMonoScript script = go.GetComponent<MissionThumbnailMonoScript>();

            script._CaptionText.text = thumb._Mission.missionTitle;
            script._Background.sprite = thumb._Background;
            script._Siluete.sprite = thumb._Siluete;
            script.Lock(thumb._Mission.isLocked);

            script._ThumbButton.onClick.AddListener(() =>
            {
                Toggle();
            });
        }

        public void Toggle()
        {
            if(_Visible)
            {
                // The move is measured from the current position, so toggling during a tween
                // shifts from wherever the panel is at that moment.
                transform.DOMoveX(transform.position.x - 2.8f, 1f);
            }
            else
            {
                transform.DOMoveX(transform.position.x + 2.8f, 1f);
            }
            _Visible = !_Visible;
        }
            
       
    }
}
