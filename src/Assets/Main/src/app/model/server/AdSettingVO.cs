/*
 * Ad setting entry: an ID with impression and failed-impression counts.
 */
using System;

namespace Assets.Main.src.app.model.server {
    [Serializable]
    public class AdSettingVO {
        public string Id;
        public int Impresions =2 ;
        public int ImpresionsFailed = 3;
    }
}
