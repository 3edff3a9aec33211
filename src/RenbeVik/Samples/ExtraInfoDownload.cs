/*
 * Plain data holders: a sprite paired with its url, and a WWW request kept together with a
 * download time and a retry count.
 */
using UnityEngine;

namespace RenbeVik.Samples
{
    public class CustomSpriteData
    {
        public Sprite sprite;
        public string url;
    }


    public class ExtraInfoDownload
    {
        public ExtraInfoDownload(WWW _www, float _timeDownload, int _retryTime)
        {
            www = _www;
            timeDownload = _timeDownload;
            retryTime = _retryTime;
        }

        public WWW www;
        public float timeDownload;
        public int retryTime;
    }
}
