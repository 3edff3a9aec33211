/*
 * Advances sceneNow through the first six SampleScene values, wrapping 5 back to 0, and loads the
 * scene named after the new value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenbeVik.Samples    {
    public class SampleGlobalValue   
    {
        public static SampleScene sceneNow ;
        public static void GoToNextSample()
        {
            var nextItem = (int) sceneNow;
            nextItem ++;
            nextItem %= 6;
            sceneNow = (SampleScene) nextItem;
            UnityEngine.Application.LoadLevel(sceneNow.ToString());

        }

    }
}
